/*
 * Exposes HTTP endpoints for Detalle_Ejercicios_Rutinas records. Reads pass straight to the
 * injected service and come back as JSON. Each write (insert, update, delete, ID generation) calls
 * the service and then stores a log entry built by BitacoraHelper.GetBitacora through the bitacora
 * service, both after success and inside the ServiceException handler. The tunnel methods at the
 * end call this same route on the server named by the DBBaseURL setting through WebClient, sending
 * headers built from a user name and password, and pass the reply back. The constructor fills
 * baseApi and the static ApiControllerUrl, which the tunnel methods join into their target URLs.
 */
using System.Web.Http;
using System.Net.Http;
using System;
using System.Linq;
using System.Web.Http.ModelBinding;
using System.Collections.Generic;
using System.Text;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Ejercicios_RutinasController : BaseApiController
    {
        /// <summary>
        /// Passed as the object identifier to every log entry written here, so all log rows from
        /// this controller share this value.
        /// </summary>
        private static int object_id = 44575;

        /// <summary>
        /// Does all data access; the controller itself adds only logging, model-state checks and
        /// response shaping.
        /// </summary>
        Zalrimex.Services.Detalle_Ejercicios_Rutinas.IDetalle_Ejercicios_RutinasService service;
        /// <summary>
        /// Receives one log record per write attempt, whether or not the write succeeded.
        /// </summary>
        Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Read from the DBBaseURL app setting in the constructor; if that key is absent the
        /// indexer yields null and ToString throws, so the controller cannot be constructed.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it; every construction writes the same value again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Ejercicios_RutinasController( Zalrimex.Services.Detalle_Ejercicios_Rutinas.IDetalle_Ejercicios_RutinasService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService )
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            // Tunnel URLs are baseApi + this value + "/Action", with no separator added, so
            // baseApi must end with a slash for the path to join correctly.
            ApiControllerUrl = "api/Detalle_Ejercicios_Rutinas";
        }

        //Get
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The result is not checked; whatever GetByKey returns is sent with status 200.
            var varDetalle_Ejercicios_Rutinas = service.GetByKey(id, false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varDetalle_Ejercicios_Rutinas, Configuration.Formatters.JsonFormatter);
        }

        //GetAll
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Same call as the filtered GetAll overload below, but with no where or order text.
            var Detalle_Ejercicios_Rutinass = service.SelAll(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Detalle_Ejercicios_Rutinass, Configuration.Formatters.JsonFormatter);
        }

        //List SerlAll
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(
            int startRowIndex,
            int maximumRows,
            string @where = "",
            string order = ""
            )
        {
            // The page comes from ListaSelAll, and RowCount is then overwritten by a separate
            // count with the same where text. RowCount is therefore the total number of matches,
            // not the number of rows in this page.
            var Detalle_Ejercicios_RutinasPagingModel = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            Detalle_Ejercicios_RutinasPagingModel.RowCount = service.ListaSelAllCount(@where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Detalle_Ejercicios_RutinasPagingModel, Configuration.Formatters.JsonFormatter);
        }

        //GetAll Complete
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Returns SelAllComplete's result unchanged; the controller adds no filtering or
            // paging.
            var Detalle_Ejercicios_Rutinass = service.SelAllComplete(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Detalle_Ejercicios_Rutinass, Configuration.Formatters.JsonFormatter);
        }

        //GetAll with filter
        [Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            // where and order are passed through unchanged; this controller does not parse or
            // check them.
            var Detalle_Ejercicios_Rutinass = service.SelAll(false, @where, order);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, Detalle_Ejercicios_Rutinass, Configuration.Formatters.JsonFormatter);
        }

        //Post
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas varDetalle_Ejercicios_Rutinas)
        {
            // Only a bound model with no validation errors reaches the service; otherwise control
            // drops to the error-collection path below.
            if (ModelState.IsValid)
            {
                // Stays "-1" only if Insert throws; on success it holds the new key as text, which
                // is also the response body.
                var id = "-1";
                try
                {
                    id = Convert.ToString(service.Insert(varDetalle_Ejercicios_Rutinas));
                    // Convert.ToInt32 parses the returned key back to an int for the log record.
                    // The log write sits inside the try, so a ServiceException thrown by it also
                    // ends up in the catch below.
                    var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id, Convert.ToInt32(id), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas), true, null);
                    serviceBitacora.Insert(lgbitacora);
                }
                catch (Core.Exceptions.Service.ServiceException e)
                {
                    // With no key available, the failure entry records 0 as the record id.
                    var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id,0 , oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas),true,null);
                    serviceBitacora.Insert(lgbitacora);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }

            //Errores
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

            // The errors are joined with commas into a single log text, while the response carries
            // them as a list with status 400.
            var lgbitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas), false, string.Join(",", errors.ToArray()));
            serviceBitacora.Insert(lgbitacora2);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
        }

        //Put
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas varDetalle_Ejercicios_Rutinas)
        {
            // Both conditions must hold. For example, id 5 with a body whose Folio is 7 takes the
            // 400 path even if the model is valid, and then the error list is empty.
            if (ModelState.IsValid && id == varDetalle_Ejercicios_Rutinas.Folio)
            {
                var modifica = "-1";
                try
                {
                    // The service's update result is turned into a string and returned as the
                    // body; "-1" remains only if Update throws.
                    modifica = Convert.ToString(service.Update(varDetalle_Ejercicios_Rutinas));
                    var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id,id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas), true, null);
                    serviceBitacora.Insert(lgbitacora);
                }
                catch (Core.Exceptions.Service.ServiceException e)
                {
                    // Unlike Post's handler, this failure entry is flagged false and carries the
                    // exception message.
                    var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id,id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas),false,e.Message);
                    serviceBitacora.Insert(lgbitacora);
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, e.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, modifica, Configuration.Formatters.JsonFormatter);
            }

            //Errores
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

            // Logged under the route id, not the body's Folio, because on this path the two may
            // differ.
            var lgbitacora2 = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id, id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas), false,string.Join(",",errors.ToArray()));
            serviceBitacora.Insert(lgbitacora2);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
        }

        /// <summary>
        /// Only the id is serialized into the log entry, since no body is sent.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var modifica = "-1";
            try
            {
                // Delete's result, converted to a string, becomes the response body.
                modifica = Convert.ToString(service.Delete(id));
                var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id,id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(lgbitacora);
            }
            catch (Core.Exceptions.Service.ServiceException e)
            {
                // Failure entry flagged false with the exception message, then status 500 with
                // that message.
                var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id,id, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),false,e.Message);
                serviceBitacora.Insert(lgbitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, modifica, Configuration.Formatters.JsonFormatter);
        }

        //PUT DATOS GENERALES
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas varDetalle_Ejercicios_Rutinas_Datos_Generales)
        {
            // Neither ModelState nor a route id is checked here; the record is chosen by the Folio
            // inside the body, and that same Folio is used in the log.
            var modifica = "-1";
            try
            {
                // Calls Update_Datos_Generales rather than Update, but logs under the same
                // procedure name as Put.
                modifica = Convert.ToString(service.Update_Datos_Generales(varDetalle_Ejercicios_Rutinas_Datos_Generales));
                var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id, varDetalle_Ejercicios_Rutinas_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas_Datos_Generales), true, null);
                serviceBitacora.Insert(lgbitacora);
            }
            catch (Core.Exceptions.Service.ServiceException e)
            {
                // On failure the body's Folio is still logged, then status 500 with the message is
                // returned.
                var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id, varDetalle_Ejercicios_Rutinas_Datos_Generales.Folio, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Ejercicios_Rutinas", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(lgbitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, modifica, Configuration.Formatters.JsonFormatter);
        }


        //Get DATOS GENERALES
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a where text with the id quoted, e.g. id 12 gives
            // Detalle_Ejercicios_Rutinas.Folio='12', and asks for one row from index 1. First()
            // throws when nothing matches, so an unknown id does not return 200.
            var lista = service.ListaSelAll(1, 1, "Detalle_Ejercicios_Rutinas.Folio='" + id + "'","");
            var Detalle_Ejercicios_Rutinas = lista.Detalle_Ejercicios_Rutinass.First();
            // A new object is filled with just the fields below, so every other property in the
            // response keeps its default value.
            var varDetalle_Ejercicios_Rutinas = new Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas();
            
            varDetalle_Ejercicios_Rutinas.Folio = Detalle_Ejercicios_Rutinas.Folio;
            varDetalle_Ejercicios_Rutinas.Orden_de_realizacion = Detalle_Ejercicios_Rutinas.Orden_de_realizacion;
            varDetalle_Ejercicios_Rutinas.Secuencia = Detalle_Ejercicios_Rutinas.Secuencia;
            varDetalle_Ejercicios_Rutinas.Enfoque_del_Ejercicio = Detalle_Ejercicios_Rutinas.Enfoque_del_Ejercicio;
            varDetalle_Ejercicios_Rutinas.Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio = Detalle_Ejercicios_Rutinas.Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio;
            varDetalle_Ejercicios_Rutinas.Ejercicio = Detalle_Ejercicios_Rutinas.Ejercicio;
            varDetalle_Ejercicios_Rutinas.Ejercicio_Ejercicios = Detalle_Ejercicios_Rutinas.Ejercicio_Ejercicios;
            varDetalle_Ejercicios_Rutinas.Cantidad_de_series = Detalle_Ejercicios_Rutinas.Cantidad_de_series;
            varDetalle_Ejercicios_Rutinas.Cantidad_de_repeticiones = Detalle_Ejercicios_Rutinas.Cantidad_de_repeticiones;
            varDetalle_Ejercicios_Rutinas.Descanso_en_segundos = Detalle_Ejercicios_Rutinas.Descanso_en_segundos;
            

            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varDetalle_Ejercicios_Rutinas, Configuration.Formatters.JsonFormatter);

        }

        //Post generateID
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Ejercicios_RutinasGenerateID()
        {
            // A default, empty object is inserted so that the service returns a new key; the
            // caller gets that key as text and fills the record later.
            var varDetalle_Ejercicios_Rutinas = new Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas();
            var id = "-1";
            try
            {
                id = Convert.ToString(service.Insert(varDetalle_Ejercicios_Rutinas));
                var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id, Convert.ToInt32(id), oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Ejercicios_RutinasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas), true, null);
                serviceBitacora.Insert(lgbitacora);
            }
            catch (Core.Exceptions.Service.ServiceException e)
            {
                // On failure the entry records id 0 and the same name as the success entry, then
                // status 500 is returned.
                var lgbitacora = oAuth.WebApi.Helpers.BitacoraHelper.GetBitacora(Request, Detalle_Ejercicios_RutinasController.object_id, 0, oAuth.WebApi.Helpers.BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Ejercicios_RutinasGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varDetalle_Ejercicios_Rutinas), true, null);
                serviceBitacora.Insert(lgbitacora);
                return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, e.Message);
            }
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
        }

        #region URL

        /// <summary>
        /// Unlike the methods above, the tunnel methods carry no [Authorize] attribute; the caller
        /// passes user and password, which TokenManager turns into request headers for the remote
        /// call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // WebClient raises a WebException when the remote reply has an error status, so remote
            // failures surface here as exceptions, not as a response.
            var rvalue = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The remote JSON is parsed into a list and then serialized again by this controller's
            // JSON formatter.
            var types = serializer.Deserialize<List<Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas>>(rvalue);

            return Request.CreateResponse(System.Net.HttpStatusCode.OK, types, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // The id is appended to the Get route as a query value.
            var rvalue = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var type = serializer.Deserialize<Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas>(rvalue);

            return Request.CreateResponse(System.Net.HttpStatusCode.OK, type, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Tunnel for ListaSelAll; unlike the two tunnels above it does not parse the remote reply.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows ,string Where, string Order, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set only in this tunnel, so the downloaded text is decoded as UTF-8.
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are escaped and omitted when null or empty. For example,
            // startRowIndex 1, maximumRows 10 and no filter give
            // /ListaSelAll?startRowIndex=1&maximumRows=10.
            var rvalue = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll" + "?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            
            // The remote body is passed back unparsed as text/plain, so RowCount and the rows
            // arrive exactly as the remote server wrote them.
            HttpResponseMessage response = new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            response.Content = new StringContent(rvalue, System.Text.Encoding.UTF8, "text/plain");
            return response;
        }

        /// <summary>
        /// Tunnel for Post: the bound entity is sent on to the remote Post route as JSON.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the header collection is replaced, so it is not lost when Headers is
            // reassigned.
            client.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var Data = serializer.Serialize(emp);
            // The remote reply, usually the new key, is returned as a string value serialized to
            // JSON, so the caller gets it wrapped in quotes.
            string rvalue = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", Data);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, rvalue, Configuration.Formatters.JsonFormatter);
            
        }

        /// <summary>
        /// Tunnel for Put; it forwards the body and takes the route id from it.
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Detalle_Ejercicios_Rutinas.Detalle_Ejercicios_Rutinas emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var Data = serializer.Serialize(emp);
            // The entity's own Folio becomes the Id query value, so the remote Put's id == Folio
            // check is met.
            string rvalue = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT", Data);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, rvalue, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Tunnel for Delete; only the id travels, in the query string.
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // Sends the DELETE with an empty body through UploadString and returns the remote
            // reply wrapped as a JSON string.
            string rvalue = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, rvalue, Configuration.Formatters.JsonFormatter);
        }
        

        #endregion


    }
}
