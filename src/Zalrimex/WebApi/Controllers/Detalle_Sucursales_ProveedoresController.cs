/*
 * Exposes a Web API controller for supplier branch detail records (the
 * Detalle_Sucursales_Proveedores entity), covering reads, paged queries, inserts, updates, deletes
 * and generating new keys. Requests go to an injected entity service, and each write also stores
 * an entry through a second, log-table service. That entry records the outcome: success, a
 * database error or a model validation failure. A second group of actions takes a user name and
 * password, gets an auth header, and repeats the call over HTTP against this same route on the
 * configured base address. The results come back wrapped in a new response.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Detalle_Sucursales_Proveedores;
using Zalrimex.Services.Detalle_Sucursales_Proveedores;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every write action builds its log entry with BitacoraHelper.GetBitacora, passing the fixed
    /// object_id, the record key, the operation kind, a procedure name and the JSON-serialized
    /// input before storing it with serviceBitacora.
    /// </summary>
    public class Detalle_Sucursales_ProveedoresController : BaseApiController
    {        
        /// <summary>
        /// Handles all reads and writes of the entity, and is injected through the constructor.
        /// </summary>
        IDetalle_Sucursales_ProveedoresService service;
        /// <summary>
        /// Stores the log entries built for every insert, update and delete attempt, whether it
        /// succeeds or not.
        /// </summary>
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Passed unchanged as the object identifier in every log entry this controller writes.
        /// </summary>
        private static int object_id = 44593;
        /// <summary>
        /// Holds the base address that the tunnel actions put in front of ApiControllerUrl when
        /// they call back over HTTP.
        /// </summary>
        public string baseApi;

        public Detalle_Sucursales_ProveedoresController(IDetalle_Sucursales_ProveedoresService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL app setting is absent, the indexer returns null and ToString
            // throws, so the controller cannot be built.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The static route is reassigned on every construction, so all instances share the
            // same value.
            ApiControllerUrl = "api/Detalle_Sucursales_Proveedores";
        }

        #region Variables Globales

        /// <summary>
        /// Shared route prefix that the tunnel actions append action names and query strings to.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        #endregion
        
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Passes false as the service's second argument, the same value used by the other read
            // actions.
            Detalle_Sucursales_Proveedores varDetalle_Sucursales_Proveedores = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Sucursales_Proveedores, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Returns the whole unfiltered list; the GetAll(where, order) overload below forwards
            // its filter and sort text instead.
            IList<Detalle_Sucursales_Proveedores> varDetalle_Sucursales_Proveedoress = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Sucursales_Proveedoress, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from one service call and the total count from another using the same
            // where text, so RowCount reflects all matches and not just the rows returned.
            Detalle_Sucursales_ProveedoresPagingModel mdl = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            mdl.RowCount = service.ListaSelAllCount(where);
            
            return Request.CreateResponse(HttpStatusCode.OK, mdl, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll but calls SelAllComplete, so how the result differs is decided
            // by the service.
            IList<Detalle_Sucursales_Proveedores> varDetalle_Sucursales_Proveedoress = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Sucursales_Proveedoress, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Filter and sort text reach the service unchanged; the controller neither parses nor
            // checks them.
            IList<Detalle_Sucursales_Proveedores> varDetalle_Sucursales_Proveedoress = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Sucursales_Proveedoress, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Sucursales_Proveedores varDetalle_Sucursales_Proveedores)
        {
            // Only a valid bound model reaches the service; otherwise the validation messages are
            // logged and returned as a 400.
            if (ModelState.IsValid)
            {                
                // Stays "-1" until the insert succeeds, and is only returned on the success path.
                var ID = "-1";
                try
                {
                    // The service's return value becomes the new key; it is converted to text for
                    // the response and back to int for the log entry.
                    ID = Convert.ToString(service.Insert(varDetalle_Sucursales_Proveedores));
                    //Ins Bitacora
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, Convert.ToInt32(ID), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), true, null);
                    // The log entry is written after the insert, so if storing it throws a
                    // ServiceException, the catch below still runs and returns 500 even though the
                    // row was inserted.
                    serviceBitacora.Insert(oBitacora);
                    //END Ins Bitacora 
                }
                catch (ServiceException ex) //Error BD
                {
                    //Ins Bitacora                    
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), true, null);
                    // On a database error the log uses key 0, because no key was produced.
                    serviceBitacora.Insert(oBitacora);
                    //END Ins Bitacora

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // On success the response body is the new key as a JSON string, for example "15"
                // for key 15.
                return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Tengo que extrar los mensajes de validación del servidor
                var query = (from m in ModelState
                             from err in m.Value.Errors
                             select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                //Ins Bitacora
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), false, String.Join(",", query.ToArray()));
                // Each model error contributes its ErrorMessage, or its exception message when the
                // text is empty; the list is joined with commas for the log and returned as an
                // array in the response.
                serviceBitacora.Insert(oBitacora);
                //END Ins Bitacora
                
                return Request.CreateResponse(HttpStatusCode.BadRequest, query);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Sucursales_Proveedores varDetalle_Sucursales_Proveedores) //actualiza sin tocar columnas de auditoria
        {
            // The route id must equal the body's Folio. For example, id 5 with Folio 6 and a valid
            // model goes to the 400 branch with an empty message list.
            if ((ModelState.IsValid) && (id == varDetalle_Sucursales_Proveedores.Folio))
            {
                string ID = "-1";

                try
                {
                    // Updates the full record through the service; the inline comment says audit
                    // columns are left alone, which depends on the service and procedure.
                    ID = Convert.ToString(service.Update(varDetalle_Sucursales_Proveedores));
                    //Ins Bitacora
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), true, null);
                    // Uses the route id as the log key, which at this point equals the body's
                    // Folio.
                    serviceBitacora.Insert(oBitacora);
                    //END Ins Bitacora 
                }
                catch (ServiceException ex)
                {
                    //Ins Bitacora                    
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), false, ex.Message);
                    // Unlike Post, the failure entry here records the exception message along with
                    // the failed flag.
                    serviceBitacora.Insert(oBitacora);
                    //END Ins Bitacora

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Tengo que extrar los mensajes de validación del servidor
                var query = (from m in ModelState
                             from err in m.Value.Errors
                             select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                //Ins Bitacora
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), false, String.Join(",", query.ToArray()));
                // Also reached when only the id and Folio differ, in which case the joined message
                // is an empty string.
                serviceBitacora.Insert(oBitacora);
                //END Ins Bitacora
                
                return Request.CreateResponse(HttpStatusCode.BadRequest, query);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // With only an int bound, this mostly catches an id that could not be converted from
            // the request.
            if (ModelState.IsValid)
            {
                string ID = "-1";

                try
                {
                    // The response is the service's return value converted to text, not the id
                    // that was sent.
                    ID = Convert.ToString(service.Delete(id));
                    //Ins Bitacora
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(id), true, null);
                    // Logs the serialized id alone, for example "7", because no entity body comes
                    // with a delete.
                    serviceBitacora.Insert(oBitacora);
                    //END Ins Bitacora 
                }
                catch (ServiceException ex)
                {
                    //Ins Bitacora                    
                    Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                    serviceBitacora.Insert(oBitacora);
                    //END Ins Bitacora

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Tengo que extrar los mensajes de validación del servidor
                var query = (from m in ModelState
                             from err in m.Value.Errors
                             select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();
                //Ins Bitacora
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(id), false, String.Join(",", query.ToArray()));
                serviceBitacora.Insert(oBitacora);
                //END Ins Bitacora
                
                return Request.CreateResponse(HttpStatusCode.BadRequest, query);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Sucursales_Proveedores varDetalle_Sucursales_Proveedores_Datos_Generales) //actualiza las columnas indicadas
        {
            // Has no model-state check, so whatever was bound is sent straight to the service.
            string ID = "-1";

            try
            {
                // Calls Update_Datos_Generales, which the inline comment describes as updating
                // only selected columns. The log still names the full update procedure.
                ID = Convert.ToString(service.Update_Datos_Generales(varDetalle_Sucursales_Proveedores_Datos_Generales));
                //Ins Bitacora
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, varDetalle_Sucursales_Proveedores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores_Datos_Generales), true, null);
                // The key for the log comes from the body's Folio, since this action takes no
                // route id.
                serviceBitacora.Insert(oBitacora);
                //END Ins Bitacora 
            }
            catch (ServiceException ex)
            {
                //Ins Bitacora                    
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, varDetalle_Sucursales_Proveedores_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Sucursales_Proveedores", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(oBitacora);
                //END Ins Bitacora

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Gets the record through a one-row paged query filtered on Folio; id 7 gives the filter
        /// "Detalle_Sucursales_Proveedores.Folio='7'". If no row matches, First throws
        /// InvalidOperationException.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            //Util cuando el modelo esta formado por mas de un Catalogo
            //En este caso no necesitamos poner el Catalogo y si solo el resultado de la consulta
            //Util cuando usamos porciones del modelo en un Insert/Update
            //Usando el Folio del catalogo, me ahorro codificar para validaciones
            //y ahorro codificar al usar en la BD el Sp con parametros opcionales

            Detalle_Sucursales_Proveedores oDetalle_Sucursales_Proveedores = service.ListaSelAll(1, 1, "Detalle_Sucursales_Proveedores.Folio='" + id + "'", "").Detalle_Sucursales_Proveedoress.First();
            // Copies only the listed general-data fields into a new object, so every other
            // property goes back with its default value.
            return Request.CreateResponse(HttpStatusCode.OK, new Detalle_Sucursales_Proveedores
            { 
                Folio = oDetalle_Sucursales_Proveedores.Folio,
                Tipo_de_Sucursal = oDetalle_Sucursales_Proveedores.Tipo_de_Sucursal,
                Tipo_de_Sucursal_Tipo_de_Sucursal = oDetalle_Sucursales_Proveedores.Tipo_de_Sucursal_Tipo_de_Sucursal,
                Email = oDetalle_Sucursales_Proveedores.Email,
                Telefono = oDetalle_Sucursales_Proveedores.Telefono,
                Calle = oDetalle_Sucursales_Proveedores.Calle,
                Numero_exterior = oDetalle_Sucursales_Proveedores.Numero_exterior,
                Numero_interior = oDetalle_Sucursales_Proveedores.Numero_interior,
                Colonia = oDetalle_Sucursales_Proveedores.Colonia,
                C_P_ = oDetalle_Sucursales_Proveedores.C_P_,
                Ciudad = oDetalle_Sucursales_Proveedores.Ciudad,
                Estado = oDetalle_Sucursales_Proveedores.Estado,
                Pais = oDetalle_Sucursales_Proveedores.Pais
            }, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Sucursales_ProveedoresGenerateID()
        {
            // A blank entity is inserted only to get a new key from the service.
            Detalle_Sucursales_Proveedores varDetalle_Sucursales_Proveedores = new Detalle_Sucursales_Proveedores();
            
            var ID = "-1";

            try
            {
                // The new key is the service's insert result as text; the blank record stays
                // stored.
                ID = Convert.ToString(service.Insert(varDetalle_Sucursales_Proveedores));
                //Ins Bitacora
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, Convert.ToInt32(ID), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Sucursales_ProveedoresGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), true, null);
                serviceBitacora.Insert(oBitacora);
                //END Ins Bitacora 
            }
            catch (ServiceException ex) //Error BD
            {
                //Ins Bitacora
                Spartan_Bitacora_SQL oBitacora = BitacoraHelper.GetBitacora(Request, Detalle_Sucursales_ProveedoresController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Sucursales_ProveedoresGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Sucursales_Proveedores), true, null);
                serviceBitacora.Insert(oBitacora);
                //END Ins Bitacora

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            // Returns the generated key as a JSON string, for example "42", which the caller can
            // then fill in with Put or Put_Datos_Generales.
            return Request.CreateResponse(HttpStatusCode.OK, ID, Configuration.Formatters.JsonFormatter);
        }

        #region Túnel de Lectura Local <-> WebAPI

        /// <summary>
        /// Tunnel actions carry no Authorize attribute; instead they exchange the user and password
        /// for a header that the called route accepts.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {   
            // A new WebClient is made per call, with the header set from TokenManager before any
            // request is sent.
            var wc = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            // Calls this controller's GetAll over HTTP. A non-success status makes DownloadString
            // throw WebException, so no error status is passed through.
            var response = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // Deserializes and re-serializes the data, so only properties JavaScriptSerializer can
            // map to the entity survive the round trip.
            List<Detalle_Sucursales_Proveedores> items = new JavaScriptSerializer().Deserialize<List<Detalle_Sucursales_Proveedores>>(response);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var wc = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            // The id is appended as a query value to the Get route, for example ".../Get?id=7".
            var response = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Detalle_Sucursales_Proveedores item = new JavaScriptSerializer().Deserialize<Detalle_Sucursales_Proveedores>(response);

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // UTF-8 is set so accented text in the downloaded response is decoded correctly.
            var wc = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password),
                Encoding = Encoding.UTF8 //Para x ejemplo llamadas a SP que requieren este parametro
            };
            // Where and Order are added only when non-empty, escaped with Uri.EscapeDataString.
            // For example, 1, 10, empty Where and Order "Folio" give
            // "?startRowIndex=1&maximumRows=10&Order=Folio".
            var response = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            //En nuestra Interfaz con desearilzar el objeto podremos usar en la tabla de la Interfaz el campo con sus caracteres acentudaos: Spartan_Objetos.Descripcion
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(response, System.Text.Encoding.UTF8, "text/plain") };
        }

        #endregion

        #region FormView Datos Generales Tünel

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Sucursales_Proveedores emp, string user, string password)
        {
            var wc = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            // The content type is set after construction because UploadString needs it to send the
            // serialized body as JSON.
            wc.Headers["Content-Type"] = "application/json";
            string varDetalle_Sucursales_Proveedores = new JavaScriptSerializer().Serialize(emp);
            // Whatever text the remote Post returns, the new key or an error, is wrapped again as
            // a JSON string.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", varDetalle_Sucursales_Proveedores); //fijo debe usar el método Post de la WebAPi

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Sucursales_Proveedores emp, string user, string password)
        {
            var wc = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            wc.Headers["Content-Type"] = "application/json";
            string varDetalle_Sucursales_Proveedores = new JavaScriptSerializer().Serialize(emp);
            // Puts the body's Folio in the Id query value, so the remote Put's id-equals-Folio
            // check always passes.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", varDetalle_Sucursales_Proveedores); //fijo debe usar el método Put de la WebAPi

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var wc = new WebClient
            {
                Headers = TokenManager.GetAuthenticationHeader(user, password)
            };
            wc.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body; the id goes only in the query string, for example
            // ".../Delete?id=7".
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
