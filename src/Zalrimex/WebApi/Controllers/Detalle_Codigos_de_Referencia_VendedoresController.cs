/*
 * Exposes the Detalle_Codigos_de_Referencia_Vendedores records over ASP.NET Web API. The
 * authorized read actions pass straight through to the injected
 * IDetalle_Codigos_de_Referencia_VendedoresService and return its result as JSON. Each write
 * action calls the service and then records the outcome through BitacoraHelper.GetBitacora and
 * serviceBitacora.Insert, whether the call succeeded or raised a ServiceException. Failed writes
 * answer 500 with the exception message, and invalid models answer 400 with the collected
 * ModelState errors. The tunnel actions at the end never call the service: they call this
 * controller's own routes over HTTP at baseApi plus ApiControllerUrl, with headers built from a
 * user and password, and relay the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Linq.Expressions;
using Zalrimex.Services.Detalle_Codigos_de_Referencia_Vendedores;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Core.Classes.Detalle_Codigos_de_Referencia_Vendedores;
using System.Collections.Generic;
using oAuth.WebAPI.Consumer;
using System.Web.Script.Serialization;
using System.Text;


namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every write action pairs its service call with a log record, so a change to a write path
    /// should keep both the success and the failure branch writing one.
    /// </summary>
    public class Detalle_Codigos_de_Referencia_VendedoresController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier to every BitacoraHelper.GetBitacora call in this
        /// controller, so all log rows written here share this value.
        /// </summary>
        static int object_id = 44587;

        /// <summary>
        /// Injected through the constructor; every non-tunnel action reads or writes data only
        /// through this service.
        /// </summary>
        IDetalle_Codigos_de_Referencia_VendedoresService service;
        /// <summary>
        /// Receives every log record built in the write actions; read actions never use it.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Static, so one value is shared by all controller instances; each constructor call
        /// reassigns it, and the tunnel actions append route names to it.
        /// </summary>
        public static string ApiControllerUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Base address for the tunnel actions, concatenated directly in front of ApiControllerUrl,
        /// so any separator between them must already be part of the configured value.
        /// </summary>
        public string baseApi;

        public Detalle_Codigos_de_Referencia_VendedoresController(IDetalle_Codigos_de_Referencia_VendedoresService service, ISpartan_Bitacora_SQLService bitacoraService)
            : base()
        {
	        this.service = service; 
            this.serviceBitacora = bitacoraService;
            // The DBBaseURL key must exist in appSettings: a missing key makes the indexer return
            // null and ToString throws, so the controller cannot be constructed.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Codigos_de_Referencia_Vendedores";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Passes false as the second argument, as every read action here does, and serializes
            // whatever the service returns, including null, with a 200 status.
            Detalle_Codigos_de_Referencia_Vendedores _Detalle_Codigos_de_Referencia_Vendedores = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, _Detalle_Codigos_de_Referencia_Vendedores, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Detalle_Codigos_de_Referencia_Vendedores> _Detalle_Codigos_de_Referencia_Vendedores = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, _Detalle_Codigos_de_Referencia_Vendedores, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]       
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "") 
        {
            Detalle_Codigos_de_Referencia_VendedoresPagingModel _Detalle_Codigos_de_Referencia_Vendedores = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is filled by a separate count query over the same filter, so it describes
            // every match rather than just the page; if the count reports 45 and the page holds 10
            // rows, the response carries 10 items and RowCount 45.
            _Detalle_Codigos_de_Referencia_Vendedores.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, _Detalle_Codigos_de_Referencia_Vendedores, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Detalle_Codigos_de_Referencia_Vendedores> _Detalle_Codigos_de_Referencia_Vendedores = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, _Detalle_Codigos_de_Referencia_Vendedores, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order) 
        {
            // The where and order strings are handed to the service unchanged; this action adds no
            // validation or escaping of its own.
            IList<Detalle_Codigos_de_Referencia_Vendedores> _Detalle_Codigos_de_Referencia_Vendedores = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, _Detalle_Codigos_de_Referencia_Vendedores, Configuration.Formatters.JsonFormatter);
        }
       
        [Authorize]
        public HttpResponseMessage Post(Detalle_Codigos_de_Referencia_Vendedores varDetalle_Codigos_de_Referencia_Vendedores) 
        {
            // Created up front so every branch below can overwrite it with the record built for
            // that outcome.
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = new Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL();
            if (ModelState.IsValid)
            {
                // Stays "-1" only if the insert throws before assignment; in that case the catch
                // returns early, so a successful response always carries the service's value.
                string id = "-1";
                
                try
                {
                    // The service result is turned into a string here and then parsed back with
                    // Convert.ToInt32 for the log, so it must be numeric; a FormatException is not
                    // a ServiceException and would escape this handler.
                    id = Convert.ToString(service.Insert(varDetalle_Codigos_de_Referencia_Vendedores));

                    // The success record carries the new key, the procedure name, the JSON of the
                    // submitted entity, true and no message.
                    bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_Codigos_de_Referencia_Vendedores",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), true, null);

                    serviceBitacora.Insert(bitacora);                    
                }
                catch (ServiceException ex)
                {
                    // The failure record uses key 0 because no key exists yet, and stores the
                    // exception message.
                    bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_Codigos_de_Referencia_Vendedores", 
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), false, ex.Message);

                    serviceBitacora.Insert(bitacora);

                    // Only ServiceException is turned into a 500 here; any other exception thrown
                    // above propagates to the Web API pipeline without a log record.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                 
                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every ModelState entry into one sequence; an error with
                // an empty ErrorMessage falls back to its Exception's message, so a binding
                // failure from a malformed number still yields readable text.
                var errorList = (from m in ModelState
                                 where m.Value.Errors.Any()
                                 select m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList().SelectMany(m => m);

                // The joined error messages become the log message, for example "Field
                // required,Invalid date" for two errors.
                bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_InsDetalle_Codigos_de_Referencia_Vendedores",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), false, String.Join(",", errorList.ToArray()));

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize, HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Codigos_de_Referencia_Vendedores varDetalle_Codigos_de_Referencia_Vendedores) 
        {
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = new Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL();
            // Both the model and the route value must agree: a body whose Folio is 7 sent to Put
            // with id 8 goes to the else branch even when ModelState is valid.
            if (ModelState.IsValid && id == varDetalle_Codigos_de_Referencia_Vendedores.Folio)
            {
                string folio = "-1";

                try
                {
                    // The response value is the service's return value as a string, not the route
                    // id.
                    folio = Convert.ToString(service.Update(varDetalle_Codigos_de_Referencia_Vendedores));

                    bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Codigos_de_Referencia_Vendedores",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), true, null);

                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Codigos_de_Referencia_Vendedores",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), false, ex.Message);

                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // When the only problem is an id and Folio mismatch, no ModelState entry has
                // errors, so errorList is empty and the 400 below carries an empty list.
                var errorList = (from m in ModelState
                                 where m.Value.Errors.Any()
                                 select m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList().SelectMany(m => m);

                bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Codigos_de_Referencia_Vendedores",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), false, String.Join(",", errorList.ToArray()));

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // Delete has no model, so there is no validation branch; only the service call and its
            // logging can fail.
            Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL bitacora = new Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL();
            string folio = "-1";

            try
            {
                // The service result is returned as the response body on success, as a string.
                folio = Convert.ToString(service.Delete(id));

                bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDetalle_Codigos_de_Referencia_Vendedores",
                    new JavaScriptSerializer().Serialize(id), true, null);

                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelDetalle_Codigos_de_Referencia_Vendedores",
                    new JavaScriptSerializer().Serialize(id), false, ex.Message);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Updates the general-data fields with no ModelState check and no route id; the key comes
        /// only from the body's Folio.
        /// </summary>
        [Authorize, HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Codigos_de_Referencia_Vendedores varDetalle_Codigos_de_Referencia_Vendedores_Datos_Generales)
        {
            string folio = "-1";
            try
            {
                folio = Convert.ToString(service.Update_Datos_Generales(varDetalle_Codigos_de_Referencia_Vendedores_Datos_Generales));

                // Logged under the same procedure name as Put, so log rows from the two actions
                // share that name and differ only in payload.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Codigos_de_Referencia_Vendedores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Codigos_de_Referencia_Vendedores",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores_Datos_Generales), true, null);

                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Codigos_de_Referencia_Vendedores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdDetalle_Codigos_de_Referencia_Vendedores",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores_Datos_Generales), false, ex.Message);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, folio, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
        // Builds a filter on Folio and asks ListaSelAll for one row starting at 1, then takes the
        // first item; when nothing matches, First throws InvalidOperationException, which this
        // action does not catch.
        Detalle_Codigos_de_Referencia_Vendedores model = service.ListaSelAll(1, 1, "Detalle_Codigos_de_Referencia_Vendedores.Folio='" + id.ToString() + "'", "").Detalle_Codigos_de_Referencia_Vendedoress.First<Detalle_Codigos_de_Referencia_Vendedores>();
            // A fresh entity is filled field by field, so only the fields copied below reach the
            // client and every other property keeps its default value.
            Detalle_Codigos_de_Referencia_Vendedores Detalle_Codigos_de_Referencia_VendedoresPE = new Detalle_Codigos_de_Referencia_Vendedores();

			
			Detalle_Codigos_de_Referencia_VendedoresPE.Folio = model.Folio;
			Detalle_Codigos_de_Referencia_VendedoresPE.Porcentaje_de_descuento = model.Porcentaje_de_descuento;
			Detalle_Codigos_de_Referencia_VendedoresPE.Fecha_inicio_vigencia = model.Fecha_inicio_vigencia;
			Detalle_Codigos_de_Referencia_VendedoresPE.Fecha_fin_vigencia = model.Fecha_fin_vigencia;
			Detalle_Codigos_de_Referencia_VendedoresPE.Cantidad_maxima_de_referenciados = model.Cantidad_maxima_de_referenciados;
			Detalle_Codigos_de_Referencia_VendedoresPE.Codigo_para_referenciados = model.Codigo_para_referenciados;
			Detalle_Codigos_de_Referencia_VendedoresPE.Autorizado = model.Autorizado;
			Detalle_Codigos_de_Referencia_VendedoresPE.Usuario_que_autoriza = model.Usuario_que_autoriza;
			// The related user and status objects are copied alongside their raw key fields so the
			// client receives both forms.
			Detalle_Codigos_de_Referencia_VendedoresPE.Usuario_que_autoriza_Spartan_User = model.Usuario_que_autoriza_Spartan_User;
			Detalle_Codigos_de_Referencia_VendedoresPE.Fecha_de_autorizacion = model.Fecha_de_autorizacion;
			Detalle_Codigos_de_Referencia_VendedoresPE.Hora_de_autorizacion = model.Hora_de_autorizacion;
			Detalle_Codigos_de_Referencia_VendedoresPE.Estatus = model.Estatus;
			Detalle_Codigos_de_Referencia_VendedoresPE.Estatus_Estatus = model.Estatus_Estatus;

            // The response is the trimmed copy, not the model returned by the query.
            return Request.CreateResponse(HttpStatusCode.OK, Detalle_Codigos_de_Referencia_VendedoresPE, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet]
        public HttpResponseMessage Detalle_Codigos_de_Referencia_VendedoresGenerateID()
        {
            // An entity with only default values is inserted, so the call creates a row just to
            // obtain a new key.
            Detalle_Codigos_de_Referencia_Vendedores varDetalle_Codigos_de_Referencia_Vendedores = new Detalle_Codigos_de_Referencia_Vendedores();
            string id = "-1";
            
            try
            {
               // The new key is also parsed with Convert.ToInt32 for the log, so it must be
               // numeric, as in Post.
               id = Convert.ToString(service.Insert(varDetalle_Codigos_de_Referencia_Vendedores));

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(id), BitacoraHelper.TypeSql.INSERT,
                        "sp_Detalle_Codigos_de_Referencia_VendedoresGenerateID",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), true, null);

                serviceBitacora.Insert(bitacora);               
            }
            catch (ServiceException ex)
            {
                // Key 0 marks the failed attempt since no row was created.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_Detalle_Codigos_de_Referencia_VendedoresGenerateID",
                        new JavaScriptSerializer().Serialize(varDetalle_Codigos_de_Referencia_Vendedores), false, ex.Message);

                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // The new key is returned as a JSON string, for example "15" rather than 15.
            return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }
        #region Metodos de tunel

        /// <summary>
        /// The tunnel actions carry no Authorize attribute; authentication happens on the inner
        /// call through the headers built from user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wc = new WebClient();
            // The header collection from TokenManager replaces the client's headers entirely, so
            // any header needed later must be added after this line, as the write tunnels do with
            // Content-Type.
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
	        // Calls this controller's GetAll through the configured base address; a non-success
	        // status makes DownloadString throw a WebException, which is not caught here.
	        string json = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
	        // The reply is deserialized and then serialized again by the JSON formatter rather
	        // than relayed as raw text.
	        List<Detalle_Codigos_de_Referencia_Vendedores> _Detalle_Codigos_de_Referencia_Vendedores = new JavaScriptSerializer().Deserialize<List<Detalle_Codigos_de_Referencia_Vendedores>>(json);
            return Request.CreateResponse(HttpStatusCode.OK, _Detalle_Codigos_de_Referencia_Vendedores, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
	        // The id is placed in the query string of the inner Get call.
	        string json = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
	        Detalle_Codigos_de_Referencia_Vendedores _Detalle_Codigos_de_Referencia_Vendedores = new JavaScriptSerializer().Deserialize<Detalle_Codigos_de_Referencia_Vendedores>(json);
            return Request.CreateResponse(HttpStatusCode.OK, _Detalle_Codigos_de_Referencia_Vendedores, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Forwards the paging request and relays the inner reply unchanged.
        /// </summary>
        [HttpGet]        
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password) 
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8 on the client, so the downloaded text is decoded as
            // UTF-8 before it is relayed.
            wc.Encoding = Encoding.UTF8;
            // Where and Order are escaped and appended only when non-empty; startRowIndex 1,
            // maximumRows 10, Where "Folio=5" and an empty Order give
            // "/ListaSelAll?startRowIndex=1&maximumRows=10&Where=Folio%3D5".
            string json = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The raw JSON is sent as text/plain without being parsed, so the client receives
            // exactly the inner body, including RowCount.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Codigos_de_Referencia_Vendedores emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the authentication headers are assigned so it is not overwritten; the
            // inner Post reads a JSON body.
            wc.Headers["Content-Type"] = "application/json";
	        JavaScriptSerializer ser = new JavaScriptSerializer();
	        string json = ser.Serialize(emp);
            // The inner reply string is wrapped by the JSON formatter, so the outer client
            // receives it as a quoted JSON string.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Codigos_de_Referencia_Vendedores emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
	        JavaScriptSerializer ser = new JavaScriptSerializer();
	        string json = ser.Serialize(emp);
            // The target id comes from the body's Folio, which lets the inner Put pass its id and
            // Folio equality check.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body; the inner Delete reads only the id from the query
            // string.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion    
    }
}
