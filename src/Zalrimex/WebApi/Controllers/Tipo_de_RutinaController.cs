/*
 * Serves HTTP endpoints for Tipo_de_Rutina records. Read endpoints pass their arguments to the
 * injected entity service and return the result as JSON. Write endpoints (insert, update, delete,
 * ID generation) call the service and then store one log record through the second service,
 * holding the stored procedure name, the serialized input, a success flag and any error text. A
 * ServiceException becomes a 500 response with its message, and invalid model state becomes a 400
 * response with the error list. The tunneling methods call this same route on the configured base
 * URL with credential headers and relay the reply.
 */
namespace Zalrimex.WebApi.Controllers
{
    using oAuth.WebAPI.Consumer;
    using oAuth.WebApi.Helpers;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Classes.Tipo_de_Rutina;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using Zalrimex.Services.Tipo_de_Rutina;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Web.Http;
    using System.Web.Http.ModelBinding;
    using System.Web.Script.Serialization;

    public class Tipo_de_RutinaController : BaseApiController
    {


        

        #region Variables

        /// <summary>
        /// Entity service that every CRUD and paging method in this controller delegates to.
        /// </summary>
        private ITipo_de_RutinaService service;

        /// <summary>
        /// Log service; each write endpoint inserts one log record on every outcome, whether
        /// success, service failure or invalid model state.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Root URL read from the DBBaseURL app setting; the tunneling methods concatenate it
        /// directly with ApiControllerUrl, so it must end with a path separator for the resulting
        /// URLs to be well formed.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by every controller instance; each constructor writes the same
        /// value to it again.
        /// </summary>
        private static string apiControllerUrl;

       

        /// <summary>
        /// Aqui se coloca el objeto de la entidad
        /// </summary>
        private static int object_id = 44609;

        /// <summary>
        /// Variable que define la URL base para poder invocar la tunelizacion
        /// </summary>
        public static string ApiControllerUrl
        {
            get { return apiControllerUrl; }
            set { apiControllerUrl = value; }
        }
        #endregion

        #region Constructor con Inyeccion de Dependencias
        public Tipo_de_RutinaController(ITipo_de_RutinaService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
			this.service = service;
			serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, so calling ToString here throws and the
            // controller cannot be built without that setting.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Relative route of this controller, used by the tunneling methods to call back into
            // its own endpoints.
            ApiControllerUrl = "api/Tipo_de_Rutina";
		}

		#endregion

        #region Métodos CRUD

        /// <summary>
        /// Metodo que permite retornar la información de una entidad dado su id
        /// </summary>
        /// <param name="id" example="1">Id del parametro a servir</param>
        /// <returns>Retorna un JSON con la información de la entidad</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            
            // Always answers 200 with whatever the service returns; this method has no separate
            // not-found branch.
            Tipo_de_Rutina tipo_de_Rutina = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, tipo_de_Rutina, Configuration.Formatters.JsonFormatter);
            
        }

        /// <summary>
        /// Metodo que retorna la colección completa de todos los registros Tipo_de_Rutina
        /// </summary>
        /// <returns>Retorna una colección de la entidad</returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            
            IList<Tipo_de_Rutina> otipo_de_RutinaList = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, otipo_de_RutinaList, Configuration.Formatters.JsonFormatter);
            
        }
        /// <summary>
        /// Usado para el grid
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="maximumRows"></param>
        /// <param name="where"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns the requested page of records.
            Tipo_de_RutinaPagingModel tipo_de_RutinaPaging = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total count is fetched in a second call with the same filter, so the client can
            // compute the number of pages and not just see the current slice.
            tipo_de_RutinaPaging.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, tipo_de_RutinaPaging, Configuration.Formatters.JsonFormatter);
            
        }
        /// <summary>
        /// Metodo que retorna lalista completa de todas las columnas Tipo_de_Rutina
        /// </summary>
        /// <returns>Retorna una colección de la entidad</returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            
            IList<Tipo_de_Rutina> otipo_de_RutinaList = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, otipo_de_RutinaList, Configuration.Formatters.JsonFormatter);
            
        }

        /// <summary>
        /// Metodo que retorna la lista de la entidad Tipo_de_Rutina filtrando por el parámetro where
        /// </summary>
        /// <param name="where" example="Where a.Id > 0">Cadena para filtrar el resultado de la lista</param>
        /// <param name="order" example="Order by a.Id">Cadena para ordenar el resultado de la lista</param>
        /// <returns>Retorna una colección de Tipo_de_Rutina</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            
            IList<Tipo_de_Rutina> otipo_de_RutinaList = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, otipo_de_RutinaList, Configuration.Formatters.JsonFormatter);
            
        }


        

        /// <summary>
        /// Inserts the record and returns the new key as a string; the try block covers both the
        /// insert and the log call.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Post(Tipo_de_Rutina varTipo_de_Rutina)
        {
            // Body binding or validation errors put the request on the 400 path below; in the
            // error list, an error with an empty ErrorMessage is reported through its exception
            // message instead.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The service's return value must parse as an integer, because the log call on
                    // the next line converts it back with Convert.ToInt32 to use as the record id.
                    result =  Convert.ToString(service.Insert(varTipo_de_Rutina));
                    // A successful insert is logged under the newly generated key.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), true);
                    this.serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException svex)
                {
                    // No key exists after a failed insert, so the failure is logged with record id
                    // 0.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), false, svex.Message);
                    this.serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, svex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //En caso de que varTipo_de_Rutina solo tenga un error devuelve un List<string> de un solo objeto
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                // All validation messages are joined with commas into the single error field of
                // the log record.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), false, String.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }




        /// <summary>
        /// Full update of a record; the key in the route and the Folio in the body must match.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_Rutina varTipo_de_Rutina)
        {
            // If the route id differs from Folio, for example id=5 with Folio=6, the else branch
            // runs even though ModelState may hold no errors, and the response is a 400 with an
            // empty list.
            if (ModelState.IsValid
                && id == varTipo_de_Rutina.Folio
                )
            {
                string result = "-1";
                try
                {
                    result =  Convert.ToString(service.Update(varTipo_de_Rutina));
                    // Update logs are keyed by the route id, which at this point equals Folio.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), true);
                    this.serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException svex)
                {
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), false, svex.Message);
                    this.serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, svex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), false, String.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Removes the record with the given key; for a single int parameter, ModelState only
        /// reflects whether id could be bound.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    result =  Convert.ToString(service.Delete(id));
                    // The logged payload is the id serialized on its own, so id 7 is stored as
                    // "7".
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Rutina", new JavaScriptSerializer().Serialize(id), true);
                    this.serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException svex)
                {
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Rutina", new JavaScriptSerializer().Serialize(id), false, svex.Message);
                    this.serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, svex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_Rutina", new JavaScriptSerializer().Serialize(id), false, String.Join(",", errors.ToArray()));
                this.serviceBitacora.Insert(varBitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }




        /// <summary>
        /// Updates the general data section; unlike Put, it performs no model-state or id check
        /// before calling the service.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_Rutina varTipo_de_Rutina_Datos_Generales)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varTipo_de_Rutina_Datos_Generales));
                // The log id comes from the body's Folio, and the procedure name is the same one
                // the full update uses.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Rutina_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina_Datos_Generales), true);
                this.serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException svex)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_Rutina_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_Rutina", new JavaScriptSerializer().Serialize(varTipo_de_Rutina_Datos_Generales), false, svex.Message);
                this.serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, svex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }




        /// <summary>
        /// Returns a copy of the record holding only Folio and Descripcion; every other property
        /// keeps its default value.
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            
            // The folio is placed into a filter string, the page request asks for one row, and
            // First throws InvalidOperationException when nothing matches; this method does not
            // catch that exception.
            Tipo_de_Rutina tipo_de_Rutina = service.ListaSelAll(1, 1, "Tipo_de_Rutina.Folio='" + id + "'", "").Tipo_de_Rutinas.First();
            Tipo_de_Rutina tipo_de_Rutina_Datos_Generales = new Tipo_de_Rutina();
            tipo_de_Rutina_Datos_Generales.Folio = tipo_de_Rutina.Folio;
            tipo_de_Rutina_Datos_Generales.Descripcion = tipo_de_Rutina.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, tipo_de_Rutina_Datos_Generales, Configuration.Formatters.JsonFormatter);
            
        }




        
        /// <summary>
        /// Inserts an empty entity so the client gets a new key before any data is filled in, and
        /// returns that key as a string.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_de_RutinaGenerateID()
        {
            Tipo_de_Rutina varTipo_de_Rutina = new Tipo_de_Rutina();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varTipo_de_Rutina));
                // As in Post, the inserted key must be numeric for Convert.ToInt32 to produce the
                // log id.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_RutinaGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), true);
                this.serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException svex)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_RutinaGenerateID", new JavaScriptSerializer().Serialize(varTipo_de_Rutina), false, svex.Message);
                this.serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, svex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Tunneling Methods

        /// <summary>
        /// Tunneling methods carry no Authorize attribute; they call the authorized endpoints over
        /// HTTP with headers built from the supplied user and password. A non-success status from
        /// WebClient surfaces as an uncaught WebException.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Calls the GetAll endpoint of this same controller, with no filter.
            String result = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The body is deserialized into entities and then written back out through the JSON
            // formatter.
            List<Tipo_de_Rutina> tipo_de_RutinaList = (new JavaScriptSerializer()).Deserialize<List<Tipo_de_Rutina>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, tipo_de_RutinaList, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id travels as a query parameter to the Get endpoint.
            String result = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Tipo_de_Rutina tipo_de_RutinaList = (new JavaScriptSerializer()).Deserialize<Tipo_de_Rutina>(result);
            return Request.CreateResponse(HttpStatusCode.OK, tipo_de_RutinaList, Configuration.Formatters.JsonFormatter);
        }



        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, String Order, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Sets the encoding WebClient uses to decode the downloaded string, so accented text
            // in descriptions comes through intact.
            wc.Encoding = UTF8Encoding.UTF8;
            // Where and Order are added only when non-empty, and their values are escaped; for
            // example, 1, 10 and "a.Id > 0" give
            // ListaSelAll?startRowIndex=1&maximumRows=10&Where=a.Id%20%3E%200.
            String result = wc.DownloadString(baseApi + ApiControllerUrl +
                "/ListaSelAll?" +
                "startRowIndex=" + startRowIndex.ToString() + "&" +
                "maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // Unlike the other tunnels, the paging JSON is relayed as raw text/plain and is not
            // parsed again.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, UTF8Encoding.UTF8, "text/plain")
            };
        }





        
        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_Rutina emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Must come after the Headers assignment, because replacing the header collection
            // would discard it.
            wc.Headers["Content-Type"] = "application/json";
            string Json = (new JavaScriptSerializer()).Serialize(emp);
            // The raw response body, a key as JSON text, is wrapped again as a JSON string.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", Json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_Rutina emp, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            string Json = (new JavaScriptSerializer()).Serialize(emp);
            // The Id in the query string is taken from Folio, so the target Put's route-and-body
            // match check passes.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", Json);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }



        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wc = new WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // A DELETE request is sent with an empty body; the key travels only in the query
            // string.
            string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString())
                    , "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        #endregion
    }
}
