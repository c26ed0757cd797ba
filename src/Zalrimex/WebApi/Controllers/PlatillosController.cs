/*
 * Exposes the Platillos records over Web API. Reads, paged queries, inserts, updates and deletes
 * go to the injected IPlatillosService. Every write also records a Spartan_Bitacora_SQL entry
 * through the second service, whether it succeeds, fails with a ServiceException or fails model
 * validation. Each entry is tagged with object_id, a stored procedure name and the payload
 * serialized with JavaScriptSerializer. The Tunnel actions take a user and password, get
 * authentication headers from TokenManager, call this same controller's routes over HTTP at the
 * DBBaseURL address, and relay the result. Those tunnel URLs are built from the static
 * ApiControllerUrl set in the constructor.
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
using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Platillos;
using Zalrimex.Services.Platillos;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class PlatillosController : BaseApiController
    {
        #region Variables
        private readonly IPlatillosService service;
        private readonly ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// Passed as the object identifier on every log entry this controller writes. It is static,
        /// so all controller instances share the one value.
        /// </summary>
        private static int object_id = 43967;
        #endregion

        // En este constructor colocas todos los servicios que utilizara el controllador
        public PlatillosController(IPlatillosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // Read on every construction. If the DBBaseURL key is absent, ToString on the null
            // value throws and the controller cannot be created. The tunnel actions append
            // ApiControllerUrl directly after this value, so it must end with a slash for the URLs
            // to be well formed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Assigned here rather than at declaration, so the static property holds its value
            // only once a controller has been constructed. Every instance writes the same string.
            ApiControllerUrl = "api/Platillos";
        }

        //Api Seguras
        public static string ApiControllerUrl { get; set; }

        [Authorize]
        //NO REALIZAR CAMBIOS
        public HttpResponseMessage Get(int id)
        {
            // Passing the JSON formatter explicitly makes the body JSON whatever the client's
            // Accept header asks for. The same holds for every CreateResponse call below that
            // names it.
            Zalrimex.Core.Classes.Platillos.Platillos platillos = this.service.GetByKey(id, false);
            return Request.CreateResponse<Zalrimex.Core.Classes.Platillos.Platillos>(HttpStatusCode.OK, platillos, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        //NO REALIZAR CAMBIOS
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Platillos.Platillos> PlatillossPagingModel = this.service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, PlatillossPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        //ASGREGAR
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string @where = "", string order = "")
        {
            // The page is fetched first, then a separate count over the same filter overwrites
            // RowCount. The total therefore covers all matching rows, not just the page. Order is
            // not passed to the count because it cannot change the total.
            PlatillosPagingModel PlatillossPagingModel = this.service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            PlatillossPagingModel.RowCount = this.service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, PlatillossPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Platillos.Platillos> PlatillossPagingModel = this.service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, PlatillossPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            IList<Zalrimex.Core.Classes.Platillos.Platillos> PlatillossPagingModel = this.service.SelAll(false, @where, order);
            return Request.CreateResponse(HttpStatusCode.OK, PlatillossPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Platillos.Platillos varPlatillos)
        {
            if (this.ModelState.IsValid)
            {
                // Remains "-1" only if Insert throws, and in that case it is never sent, since the
                // catch returns its own response.
                string insert = "-1";
                try
                {

                    // The service's new key becomes a string, so one value serves as the response
                    // body and, through Convert.ToInt32, as the record id in the log entry.
                    insert = Convert.ToString(this.service.Insert(varPlatillos));

                    //Bitacora del sistema
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(insert), BitacoraHelper.TypeSql.INSERT, "sp_InsPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos));
                    serviceBitacora.Insert(Bitacora);

                    return Request.CreateResponse(HttpStatusCode.OK, insert, this.Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    // A ServiceException is logged with record id 0 because no key was produced.
                    // Exceptions of other types are not caught here and write no log entry.
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos));
                    serviceBitacora.Insert(Bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                // Flattens every model-state entry's errors into one list, using the exception's
                // message when ErrorMessage is empty. For example, a blank required field plus an
                // unparseable number give two strings. They are joined with commas for the log and
                // returned as a list in the 400 body.
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage == string.Empty) ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();

                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(Bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        //NO REALIZAR CAMBIOS
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Platillos.Platillos varPlatillos)
        {
            // Requires the route id to match the body's Folio. With id 5 and Folio 6 on an
            // otherwise valid model, control falls to the else branch. Its error list is then
            // empty, so the client receives 400 with an empty array.
            if (this.ModelState.IsValid && id == varPlatillos.Folio)
            {
                string insert = "-1";
                try
                {
                    insert = Convert.ToString(this.service.Update(varPlatillos));

                    //Bitacora del sistema
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos));
                    serviceBitacora.Insert(Bitacora);

                    return Request.CreateResponse(HttpStatusCode.OK, insert, this.Configuration.Formatters.JsonFormatter);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    //Permite controlar las excepciones para delvover el codigo de error
                    //dependiendo de la excepcion que se trate

                    //Bitacora del sistema
                    Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                        "sp_UpdPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos), false, ex.Message);
                    // The failed update is logged against the route id, with the exception text as
                    // the entry's message, before the 500 is returned.
                    serviceBitacora.Insert(Bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
            }
            else
            {
                List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage == string.Empty) ? err.Exception.Message : err.ErrorMessage).ToList()).ToList();

                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos), false, string.Join(",", errors.ToArray()));
                // Validation failures and id mismatches are both logged as failed updates against
                // the route id, carrying the comma-joined error messages.
                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpDelete]
        [Authorize]
        public HttpResponseMessage Delete(int id)
        {
            string insert = "-1";
            try
            {
                // No body is received for a delete, so the id itself, serialized as a JSON number,
                // is the logged payload.
                insert = Convert.ToString(this.service.Delete(id));

                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, insert, this.Configuration.Formatters.JsonFormatter);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Permite controlar las excepciones para delvover el codigo de error
                //dependiendo de la excepcion que se trate

                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE,
                    "sp_DelPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(Bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [Authorize]
        [HttpPut]
        //NO REALIZAR CAMBIOS
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Platillos.Platillos varPlatillos_Datos_Generales)
        {
            string insert = "-1";
            try
            {
                // No model validation or route id check happens here. The Folio inside the body is
                // the only key, used both by the service and for the log entry.
                insert = Convert.ToString(this.service.Update_Datos_Generales(varPlatillos_Datos_Generales));

                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPlatillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos_Datos_Generales));
                serviceBitacora.Insert(Bitacora);

                return Request.CreateResponse(HttpStatusCode.OK, insert, this.Configuration.Formatters.JsonFormatter);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {

                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, varPlatillos_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdPlatillos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(Bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

        }

        [Authorize]
        //ASGREGAR
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches one row through the paged query filtered on Folio; id 7 yields the filter
            // Platillos.Folio='7'. First throws InvalidOperationException when no row matches, and
            // the unhandled exception reaches the client as a server error.
            Zalrimex.Core.Classes.Platillos.Platillos varPlatillos = this.service.ListaSelAll(startRowIndex: 1, maximumRows: 1, Where: "Platillos.Folio='" + id + "'").Platilloss.First();

            // Only the general-data fields are copied into a fresh object, so every other property
            // of the loaded record is sent with its default value.
            Zalrimex.Core.Classes.Platillos.Platillos P = new Zalrimex.Core.Classes.Platillos.Platillos();


            P.Folio = varPlatillos.Folio;
            P.Fecha_de_Registro = varPlatillos.Fecha_de_Registro;
            P.Hora_de_Registro = varPlatillos.Hora_de_Registro;
            P.Usuario_que_Registra = varPlatillos.Usuario_que_Registra;
            P.Usuario_que_Registra_Spartan_User = varPlatillos.Usuario_que_Registra_Spartan_User;


            P.Nombre_de_Platillo = varPlatillos.Nombre_de_Platillo;
            P.Imagen = varPlatillos.Imagen;
            P.Imagen_Zalrimex_File = varPlatillos.Imagen_Zalrimex_File;
            P.Tipo_de_comida = varPlatillos.Tipo_de_comida;
            P.Tipo_de_comida_Tipo_de_comida_platillos = varPlatillos.Tipo_de_comida_Tipo_de_comida_platillos;
            P.Calificacion = varPlatillos.Calificacion;
            P.Modo_de_Preparacion = varPlatillos.Modo_de_Preparacion;

           

            return Request.CreateResponse(HttpStatusCode.OK, P, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        //NO REALIZAR CAMBIOS
        public HttpResponseMessage PlatillosGenerateID()
        {
            // An empty entity is inserted so the service hands back a newly assigned key, which
            // becomes the response body. This GET therefore writes a row each time it is called.
            Zalrimex.Core.Classes.Platillos.Platillos varPlatillos = new Zalrimex.Core.Classes.Platillos.Platillos();
            string insert = "-1";
            try
            {
                insert = Convert.ToString(this.service.Insert(varPlatillos));

                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(insert), BitacoraHelper.TypeSql.INSERT, "sp_PlatillosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos));
                serviceBitacora.Insert(Bitacora);

            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                //Bitacora del sistema
                Spartan_Bitacora_SQL Bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_PlatillosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varPlatillos));
                serviceBitacora.Insert(Bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            // Reached only when the insert and its log entry both completed without a
            // ServiceException.
            return Request.CreateResponse(HttpStatusCode.OK, insert, this.Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAllPlatillosDificultad(bool conRelaciones, string foliosDificultad = "")
        {
            // Forwards both arguments unchanged. An omitted foliosDificultad arrives as an empty
            // string.
            IList<Zalrimex.Core.Classes.Platillos.Platillos> PlatillossPagingModel = this.service.SelAllCompleteForDificultad(conRelaciones, foliosDificultad);
            return Request.CreateResponse(HttpStatusCode.OK, PlatillossPagingModel, this.Configuration.Formatters.JsonFormatter);
        }

        //Tunnel APIS
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            var ApiCall = new System.Net.WebClient();
            // TokenManager turns the supplied credentials into request headers, so the forwarded
            // call to GetAll is authorized as that user.
            ApiCall.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user: user, password: password);
            string jsonString = ApiCall.DownloadString(this.baseApi + ApiControllerUrl + "/GetAll");
            // The JSON from the forwarded call is parsed into entities, then serialized again by
            // this controller's formatter.
            List<Zalrimex.Core.Classes.Platillos.Platillos> Platillos = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Platillos.Platillos>>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, Platillos, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var ApiCall = new System.Net.WebClient();
            ApiCall.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user: user, password: password);
            string jsonString = ApiCall.DownloadString(this.baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Platillos.Platillos Platillos = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Platillos.Platillos>(jsonString);
            return Request.CreateResponse(HttpStatusCode.OK, Platillos, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Setting UTF8 makes DownloadString decode the forwarded response as UTF-8.
            using (var emp = new System.Net.WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user: user, password: password), Encoding = System.Text.Encoding.UTF8 })
            {
                // Where and Order are percent-encoded, and left off the query when null or empty;
                // Where "Folio=3" becomes "&Where=Folio%3D3". The page already arrives as JSON, so
                // it is passed back without parsing, although it is labelled text/plain.
                string jsonString = emp.DownloadString(this.baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                                                        (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
                return new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.OK)
                {
                    Content = new System.Net.Http.StringContent(jsonString, System.Text.Encoding.UTF8, "text/plain")
                };
            }
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Platillos.Platillos emp, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user: user, password: password);
            // Set after the authentication headers are assigned, so it is added to that collection
            // rather than being replaced by it.
            wb.Headers["Content-Type"] = "application/json";
            //Serialize the object so is posted as string in POST
            string data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // WebClient throws a WebException on a non-success status, so a 400 or 500 from Post
            // surfaces here as an exception, not as a relayed body. On success, the remote body,
            // already a JSON string, is encoded as a string a second time.
            string response = wb.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Post"), "POST", data);
            return Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Platillos.Platillos emp, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user: user, password: password);
            wb.Headers["Content-Type"] = "application/json";
            //Serialize the object so is posted as string in PUT
            string data = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            //Make sure to use the id as part of URL for WebApi
            string response = wb.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", data);
            // As in PostTunnel, the forwarded call's raw body is returned wrapped as a JSON
            // string. The URL id comes from emp.Folio, which satisfies Put's requirement that the
            // route id and body Folio match.
            return Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient wb = new WebClient();
            wb.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user: user, password: password);
            wb.Headers["Content-Type"] = "application/json";
            //Make sure to use as URL for WebApi
            string response = wb.UploadString(new Uri(this.baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            // The DELETE is sent through UploadString with an empty body; only the id in the query
            // string selects the record.
            return Request.CreateResponse(HttpStatusCode.OK, response, this.Configuration.Formatters.JsonFormatter);
        }

    }
}
