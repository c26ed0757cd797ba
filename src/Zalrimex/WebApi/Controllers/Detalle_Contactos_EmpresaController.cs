/*
 * Exposes HTTP endpoints over one record type. Reads are handed straight to the injected service
 * and returned as JSON. Each write (insert, update, delete, general-data update, ID generation)
 * calls the service and then writes a log entry through the second service, both after success and
 * after a ServiceException; other exception types are not caught here and leave without a log
 * entry. The tunnel actions never touch the services. They build a token header from the user and
 * password, call this same controller's routes under the configured base URL, and pass the reply
 * back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using Zalrimex.Core.Classes;
using Zalrimex.Core.Classes.Detalle_Contactos_Empresa;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Contactos_Empresa;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Web.Http.ModelBinding;
using System.Web.Script.Serialization;
using System.Net.NetworkInformation;
using System.Net.Mail;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;

namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Contactos_EmpresaController : BaseApiController
    {
        #region IService
        /// <summary>
        /// Data service that every read and write in this controller goes through.
        /// </summary>
        private IDetalle_Contactos_EmpresaService service;
        /// <summary>
        /// Log service; it receives one entry per write attempt, whether the attempt succeeds or
        /// fails.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Tunnel URLs are built as baseApi + ApiControllerUrl + action. Because ApiControllerUrl
        /// has no leading slash, this setting must end with one to form a valid path.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it. Every construction reassigns it to the same route
        /// prefix, which the tunnel actions read.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Passed as the object id in every log entry written by this controller.
        /// </summary>
        private static int object_id = 44412;
        #endregion

        #region Constructors



        public Detalle_Contactos_EmpresaController(IDetalle_Contactos_EmpresaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer returns null for a missing key, and ToString on null throws.
            // The controller therefore cannot be constructed without the "DBBaseURL" setting.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Contactos_Empresa";



        }

        #endregion

        #region Public methods
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Returns whatever the service yields for the key, serialized with the JSON formatter.
            Detalle_Contactos_Empresa varDetalle_Contactos_Empresa = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Contactos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Unfiltered list; the where/order overload below is selected when those query
            // parameters are present.
            IList<Detalle_Contactos_Empresa> lstDetalle_Contactos_Empresa = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstDetalle_Contactos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from the service, but RowCount is then overwritten by a separate
            // count over the same filter. With RowCount 35 and maximumRows 10, a client can work
            // out that 4 pages exist.
            var paging = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            paging.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, paging, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but loaded through the service's complete-select call.
            IList<Detalle_Contactos_Empresa> lstDetalle_Contactos_Empresa = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, lstDetalle_Contactos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
		public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API chooses this overload over the parameterless GetAll by matching the where
            // and order query-string names.
            IList<Detalle_Contactos_Empresa> lstDetalle_Contactos_Empresa = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lstDetalle_Contactos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Detalle_Contactos_Empresa varDetalle_Contactos_Empresa)
        {
            // Invalid bodies skip the service entirely and go to the else branch, which logs them
            // and returns 400.
            if (ModelState.IsValid)
            {
                string varRetorno = "-1";

                try
                {
                    // The service result is kept as a string for the response body and converted
                    // back to int for the log entry's key.
                    varRetorno = Convert.ToString(service.Insert(varDetalle_Contactos_Empresa));
                    // bitacora ok OR error if exception messagge ==> fail
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varRetorno), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), true, null);
                    // The success entry is written only after Insert returns, so a throwing Insert
                    // never reaches this line.
                    serviceBitacora.Insert(bitacora);



                }
                catch (ServiceException ex)
                {
                    // bitacora  null  OR error if exception messagge ==> fail
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), true, null);
                    // A failed insert is logged with key 0 because no record id exists yet.
                    serviceBitacora.Insert(bitacora);


                    // Sends 500 with the exception message as the body.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }

                // On success the body is the service result as a JSON string, for example "17".
                return Request.CreateResponse(HttpStatusCode.OK, varRetorno, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Flattens every field's errors into one list. When an error has an empty message,
                // the exception's message is used instead. Two fields with one error each give a
                // two-item list, which is comma-joined for the log.
                List<string> errores = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                // error ModelState
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), false, string.Join(",", errores.ToArray()));
                serviceBitacora.Insert(bitacora);

                // Returns 400 with the same list that was logged.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errores);

            }

        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Contactos_Empresa varDetalle_Contactos_Empresa)
        {
            

            // The route id must equal the body's Folio. If id is 5 and Folio is 6 with an
            // otherwise valid model, the else branch runs with an empty error list and still
            // answers 400.
            if (ModelState.IsValid && id == varDetalle_Contactos_Empresa.Folio)
            {


                string varRetorno = "-1";

                try
                {
                    // The response carries the result of Update, converted to a string.
                    varRetorno = Convert.ToString(service.Update(varDetalle_Contactos_Empresa));
                    // bitacora ok OR error if exception messagge ==> fail
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), true, null);
                    // The success entry uses the route id as its key, which the check above made
                    // equal to Folio.
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    // bitacora null OR error if exception messagge ==> fail
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), false, ex.Message);
                    // A failed update is logged with the flag set to false and the exception
                    // message as its text.
                    serviceBitacora.Insert(bitacora);


                    // Sends 500 with the service exception's message.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }




                return Request.CreateResponse(HttpStatusCode.OK, varRetorno, Configuration.Formatters.JsonFormatter);


            }
            else
            {
                // Same error flattening as in Post. This list is empty when only the id/Folio
                // comparison failed.
                List<string> errores = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();


                // error ModelState
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), false, string.Join(",", errores.ToArray()));
                // Rejected updates are still logged, keyed by the route id.
                serviceBitacora.Insert(bitacora);


                return Request.CreateResponse(HttpStatusCode.BadRequest, errores);

            }


        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string varRetorno = "-1";

            try
            {
                // Deletes by key only; the log payload is just the serialized id.
                varRetorno = Convert.ToString(service.Delete(id));
                // bitacora ok OR error if exception messagge ==> fail
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(id), true, null);
                // The success entry is written after Delete returns, keyed by the id.
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                // bitacora null OR error if exception messagge ==> fail
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                // A failed delete is logged with the flag false and the exception message.
                serviceBitacora.Insert(bitacora);


                // Sends 500 with the service exception's message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }




            return Request.CreateResponse(HttpStatusCode.OK, varRetorno, Configuration.Formatters.JsonFormatter);
        }

      

        /// <summary>
        /// Unlike Put, this action checks neither ModelState nor a route id. The key comes only
        /// from the body's Folio.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Contactos_Empresa varDetalle_Contactos_Empresa_Datos_Generales)
        {

            string varRetorno = "-1";

                try
                {
                    // Calls the service's general-data update rather than the full Update.
                    varRetorno = Convert.ToString(service.Update_Datos_Generales(varDetalle_Contactos_Empresa_Datos_Generales));
                    // bitacora ok OR error if exception messagge ==> fail
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Contactos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa_Datos_Generales), true, null);
                    // The log entry reuses the full update's procedure name and is keyed by the
                    // body's Folio.
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {
                    // bitacora null OR error if exception messagge ==> fail
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Contactos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Contactos_Empresa", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa_Datos_Generales), false, ex.Message);
                    // A failed general-data update is logged with the flag false and the exception
                    // message.
                    serviceBitacora.Insert(bitacora);


                    // Sends 500 with the service exception's message.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

                }


                return Request.CreateResponse(HttpStatusCode.OK, varRetorno, Configuration.Formatters.JsonFormatter);


        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Fetches one row filtered on Folio through the where text; because id is an int, only
            // digits enter the filter. First throws InvalidOperationException when no row matches.
            var varDetalle_Contactos_Empresa = service.ListaSelAll(1, 1, "Detalle_Contactos_Empresa.Folio='" + id + "'", "").Detalle_Contactos_Empresas.First();
            // Copies a fixed set of fields into a fresh object; every field not assigned below
            // keeps its default value in the response.
            Detalle_Contactos_Empresa varDetalle_Contactos_Empresa_Datos_Generales = new Detalle_Contactos_Empresa();
            varDetalle_Contactos_Empresa_Datos_Generales.Folio                     = varDetalle_Contactos_Empresa.Folio;
            varDetalle_Contactos_Empresa_Datos_Generales.Nombre_completo           = varDetalle_Contactos_Empresa.Nombre_completo;
            varDetalle_Contactos_Empresa_Datos_Generales.Correo                    = varDetalle_Contactos_Empresa.Correo;
            varDetalle_Contactos_Empresa_Datos_Generales.Telefono                  = varDetalle_Contactos_Empresa.Telefono;
            varDetalle_Contactos_Empresa_Datos_Generales.Contacto_Principal        = varDetalle_Contactos_Empresa.Contacto_Principal;
            varDetalle_Contactos_Empresa_Datos_Generales.Area                      = varDetalle_Contactos_Empresa.Area;
            varDetalle_Contactos_Empresa_Datos_Generales.Area_areas_Empresas       = varDetalle_Contactos_Empresa.Area_areas_Empresas;
            varDetalle_Contactos_Empresa_Datos_Generales.Acceso_al_Sistema         = varDetalle_Contactos_Empresa.Acceso_al_Sistema;
            varDetalle_Contactos_Empresa_Datos_Generales.Nombre_de_usuario         = varDetalle_Contactos_Empresa.Nombre_de_usuario;
            varDetalle_Contactos_Empresa_Datos_Generales.Recibe_Alertas            = varDetalle_Contactos_Empresa.Recibe_Alertas;
            varDetalle_Contactos_Empresa_Datos_Generales.Estatus                   = varDetalle_Contactos_Empresa.Estatus;
            varDetalle_Contactos_Empresa_Datos_Generales.Estatus_Estatus           = varDetalle_Contactos_Empresa.Estatus_Estatus;
            varDetalle_Contactos_Empresa_Datos_Generales.Folio_Usuario             = varDetalle_Contactos_Empresa.Folio_Usuario;
            varDetalle_Contactos_Empresa_Datos_Generales.Folio_Usuario_Spartan_User = varDetalle_Contactos_Empresa.Folio_Usuario_Spartan_User;
            varDetalle_Contactos_Empresa_Datos_Generales.Contrasena                = varDetalle_Contactos_Empresa.Contrasena;

            // Returns the trimmed copy, not the fetched record.
            return Request.CreateResponse(HttpStatusCode.OK, varDetalle_Contactos_Empresa_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region Generate ID
        /// <summary>
        /// Obtains a new key by inserting an empty, default-constructed record and returning the id
        /// the service gives back.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Contactos_EmpresaGenerateID()
        {

            Detalle_Contactos_Empresa varDetalle_Contactos_Empresa = new Detalle_Contactos_Empresa();
            string varRetorno = "-1";

            try
            {


                // bitacora ok OR error if exception messagge ==> fail
                varRetorno = Convert.ToString(service.Insert(varDetalle_Contactos_Empresa));

                // bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(varRetorno), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Contactos_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), true, null);
                // Logged under the ID-generation procedure name, separately from regular inserts.
                serviceBitacora.Insert(bitacora);


            }
            catch (ServiceException ex)
            {
                // bitacora ok OR error if exception messagge ==> fail
                // bitacora  null  OR error if exception messagge ==> fail
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Contactos_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varDetalle_Contactos_Empresa), true, null);
                // As in Post, a failed generation is logged with key 0.
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);

            }

            // On success the body is the new id as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, varRetorno, Configuration.Formatters.JsonFormatter);


        }
        #endregion

        #region Tunnel
        /// <summary>
        /// Has no Authorize attribute; it authenticates downstream with the credentials given in
        /// the query and calls this API's GetAll route over HTTP.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            // Replaces the whole header collection with the token header built from the
            // credentials.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); // creará un token
            // DownloadString throws WebException on an error status; nothing here catches it.
            string jsonResult = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The reply is parsed into typed objects and then serialized again by the JSON
            // formatter.
            var list = serializer.Deserialize<List<Detalle_Contactos_Empresa>>(jsonResult);

            return Request.CreateResponse(HttpStatusCode.OK, list, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); // creará un token

            // The id is appended as a query parameter to the Get route.
            string jsonResult = client.DownloadString(baseApi + ApiControllerUrl + "/Get?" + "id=" + id.ToString());

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // A null upstream body deserializes to null, which is then returned with status 200.
            var value = serializer.Deserialize<Detalle_Contactos_Empresa>(jsonResult);
            return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); // creará un token
            // UTF-8 decoding keeps non-ASCII text in the downstream JSON readable.
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are appended only when non-empty and are escaped first. For example,
            // Where "Estatus=1" becomes "&Where=Estatus%3D1".
            string jsonResult = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downstream JSON is passed through as text/plain without being parsed.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(jsonResult, System.Text.Encoding.UTF8, "text/plain")
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Detalle_Contactos_Empresa emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); // creará un token
            // Set after the headers are replaced, so the downstream Post action reads the body as
            // JSON.
            client.Headers["Content-Type"] = "application/json";
            var serializer = new JavaScriptSerializer();

            var jsonObj = serializer.Serialize(emp);
            // UploadString sends the serialized record with the POST verb and returns the reply
            // body as text.
            string jsonResult = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonObj);

            // The reply text is wrapped again as a JSON string, so the client receives a string
            // that itself holds JSON.
            return Request.CreateResponse(HttpStatusCode.OK, jsonResult, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Detalle_Contactos_Empresa emp, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); // creará un token
            // Set after the token header so the downstream Put action can bind the JSON body.
            client.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            var jsonObj = serializer.Serialize(emp);



            // The route Id is taken from emp.Folio, so the downstream id/Folio check passes
            // whenever the record carries its own key.
            string jsonResult = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", jsonObj);


            // As with PostTunnel, the upstream reply is returned as a JSON string value.
            return Request.CreateResponse(HttpStatusCode.OK, jsonResult, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password); // creará un token
            // The header is set even though the DELETE request below sends an empty body.
            client.Headers["Content-Type"] = "application/json";


            // UploadString is used only to issue the DELETE verb; the id travels in the query
            // string.
            string jsonResult = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");


            // Relays the downstream reply text, wrapped as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, jsonResult, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }

}
