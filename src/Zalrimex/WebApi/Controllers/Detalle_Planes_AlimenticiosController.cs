/*
 * Serves the Detalle_Planes_Alimenticios records over HTTP and returns results as JSON. Read
 * endpoints pass straight through to the injected service. Write endpoints (insert, update,
 * general-data update, delete and key generation) call the service and then write an audit entry
 * through the bitacora service. That entry records success, or records failure when a
 * ServiceException is caught, in which case the endpoint answers 500. The Tunnel endpoints take a
 * user and password and get an authentication header from TokenManager. They then call this same
 * controller's routes at the configured base URL with a WebClient and relay the remote answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Classes.Detalle_Planes_Alimenticios;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Detalle_Planes_Alimenticios;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Web.Script.Serialization;
using System.Net.Http.Formatting;
using System.Text;
using System.Net.Http.Headers;
namespace Zalrimex.WebApi.Controllers
{
    public class Detalle_Planes_AlimenticiosController : BaseApiController
    {
        /// <summary>
        /// Fixed identifier passed as the object argument to every BitacoraHelper.GetBitacora call,
        /// so all audit entries from this controller share it.
        /// </summary>
        private static int object_id = 44569;

        private IDetalle_Planes_AlimenticiosService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;


        /// <summary>
        /// Base URL read from the DBBaseURL app setting. The Tunnel methods join it directly with
        /// ApiControllerUrl, so it must already end with the path separator.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, so it is shared by all instances and reassigned to the same value each time a
        /// controller is constructed.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Detalle_Planes_AlimenticiosController(IDetalle_Planes_AlimenticiosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;

            // Llamado a webconfig
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Detalle_Planes_Alimenticios";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var result = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page comes from ListaSelAll, but RowCount comes from a separate count query with
            // the same filter. Clients therefore get the total number of matches, not just the
            // size of this page.
            var result = service.ListaSelAll(startRowIndex, maximumRows, @where, order); result.RowCount = service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var result = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Detalle_Planes_Alimenticios varDetalle_Planes_Alimenticios)
        {
            // Each of the three outcomes below (saved, service failure, invalid model) writes its
            // own audit entry before responding. Exceptions other than ServiceException propagate
            // without an audit entry.
            if (ModelState.IsValid)
            {
                string _ReturnId = "-1";

                try
                {
                    // The service's return value is turned into a string and becomes both the
                    // response body and, after conversion back to int, the audit key.
                    _ReturnId = Convert.ToString(service.Insert(varDetalle_Planes_Alimenticios));

                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(_ReturnId), BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios), true);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException e)
                {
                    // No key exists when the insert fails, so the audit entry uses 0 as the key
                    // and carries the exception message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios), false, e.Message);

                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                // On success the body is the new key as a JSON string, for example "15".
                return Request.CreateResponse(HttpStatusCode.OK, _ReturnId, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                // Gathers every model-binding error. Each error uses its ErrorMessage, or the
                // attached exception's message when ErrorMessage is empty. The result is returned
                // as the 400 body and joined with commas for the audit entry.
                List<string> _ListMessage = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();


                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios), false, string.Join(",", _ListMessage.ToArray()));

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, _ListMessage);
            }
        }


        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Detalle_Planes_Alimenticios varDetalle_Planes_Alimenticios)
        {
            // The route id must equal the body's Folio. When the model is valid but the ids
            // differ, the else branch answers 400 with an empty message list.
            if (ModelState.IsValid && id == varDetalle_Planes_Alimenticios.Folio)
            {
                string _ReturnId = "-1";

                try
                {
                    _ReturnId = Convert.ToString(service.Update(varDetalle_Planes_Alimenticios));
                    // Unlike Post, the audit key here is the route id rather than the service
                    // result.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios), true);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException e)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios), false, e.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }

                // Body is the service's Update result as a string, not the record.
                return Request.CreateResponse(HttpStatusCode.OK, _ReturnId, Configuration.Formatters.JsonFormatter);

            }
            else
            {
                List<string> _ListMessage = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios), false, string.Join(",", _ListMessage.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, _ListMessage);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string _ReturnId = "-1";

            try
            {
                // The key for both audit entries is the requested id, whether or not the delete
                // succeeds. Only the serialized id is logged, not the record.
                _ReturnId = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException e)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(id), false, e.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, _ReturnId, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, there is no ModelState check and no route id. The audit key is taken from
        /// the body's Folio, and entries are logged under the same procedure name Put uses.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Detalle_Planes_Alimenticios varDetalle_Planes_Alimenticios_Datos_Generales)
        {
            string _ReturnId = "-1";

            try
            {
                _ReturnId = Convert.ToString(service.Update_Datos_Generales(varDetalle_Planes_Alimenticios_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Planes_Alimenticios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException e)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varDetalle_Planes_Alimenticios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdDetalle_Planes_Alimenticios", new JavaScriptSerializer().Serialize(varDetalle_Planes_Alimenticios_Datos_Generales), false, e.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, _ReturnId, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for a one-row page filtered on Folio. If no row matches, First() throws, so the
            // request fails instead of returning an empty record.
            var search = service.ListaSelAll(1, 1, "Detalle_Planes_Alimenticios.Folio='" + id + "'", "");
            Detalle_Planes_Alimenticios result = search.Detalle_Planes_Alimenticioss.First();

            // Only the general-data fields are copied into a fresh object, so every other property
            // in the response keeps its default value.
            Detalle_Planes_Alimenticios result_new = new Detalle_Planes_Alimenticios();
            result_new.Folio = result.Folio;
            result_new.Tiempo_de_Comida = result.Tiempo_de_Comida;
            result_new.Tiempo_de_Comida_Tiempos_de_Comida = result.Tiempo_de_Comida_Tiempos_de_Comida;
            result_new.Numero_de_Dia = result.Numero_de_Dia;
            result_new.Numero_de_Dia_Dias_de_la_semana = result.Numero_de_Dia_Dias_de_la_semana;
            result_new.Fecha = result.Fecha;
            result_new.Platillo = result.Platillo;
            result_new.Platillo_Platillos = result.Platillo_Platillos;
            result_new.Modificado = result.Modificado;
            return Request.CreateResponse(HttpStatusCode.OK, result_new, Configuration.Formatters.JsonFormatter);
        }





        /// <summary>
        /// Inserts a default-constructed record and returns the key the service reports. Its audit
        /// entries use a procedure name distinct from Post.
        /// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Detalle_Planes_AlimenticiosGenerateID()
        {
            Detalle_Planes_Alimenticios registro_nuevo = new Detalle_Planes_Alimenticios();
            string _ReturnId = "-1";

            try
            {
                // The new key is returned as a string. On success it is also converted back to int
                // to key the audit entry.
                _ReturnId = Convert.ToString(service.Insert(registro_nuevo));

                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(_ReturnId), BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Planes_AlimenticiosGenerateID", new JavaScriptSerializer().Serialize(registro_nuevo), true);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException e)
            {
                // As in Post, a failed insert is audited with key 0.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Detalle_Planes_AlimenticiosGenerateID", new JavaScriptSerializer().Serialize(registro_nuevo), false, e.Message);

                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, _ReturnId, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // A new WebClient is created per call. The header collection is replaced wholesale by
            // the one TokenManager builds from the supplied credentials.
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The remote GetAll response is deserialized into a list and then re-serialized by
            // this endpoint's JSON formatter, so the output shape follows the local class.
            string strData = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            var dataObj = new JavaScriptSerializer().Deserialize<List<Detalle_Planes_Alimenticios>>(strData);
            return Request.CreateResponse(HttpStatusCode.OK, dataObj, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // The remote Get returns a single record, which is deserialized into the entity type
            // before being returned.
            string strData = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            var dataObj = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Detalle_Planes_Alimenticios.Detalle_Planes_Alimenticios>(strData);
            return Request.CreateResponse(HttpStatusCode.OK, dataObj, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Encoding is set to UTF-8 so the downloaded text is decoded as UTF-8 rather than with
            // the client's default.
            var client = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are appended only when non-empty and are percent-escaped, so filter
            // expressions with spaces, quotes or '&' survive the query string.
            var strRes = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                            ((string.IsNullOrEmpty(Where)) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + ((string.IsNullOrEmpty(Order)) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // Unlike the other tunnels, the remote text is passed through unchanged as text/plain
            // instead of being deserialized and re-serialized.
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(strRes, Encoding.UTF8, "text/plain") };
            return response;
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Detalle_Planes_Alimenticios.Detalle_Planes_Alimenticios emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            ((System.Collections.Specialized.NameValueCollection)client.Headers)["Content-Type"] = "application/json";
            var serdata = new JavaScriptSerializer().Serialize(emp);
            // strData is the remote response body, which is already JSON text. Returning it
            // through the JSON formatter wraps that text as a JSON string.
            string strData = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serdata);
            return Request.CreateResponse(HttpStatusCode.OK, strData, Configuration.Formatters.JsonFormatter);
        }
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Detalle_Planes_Alimenticios.Detalle_Planes_Alimenticios emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            ((System.Collections.Specialized.NameValueCollection)client.Headers)["Content-Type"] = "application/json";
            var serdata = new JavaScriptSerializer().Serialize(emp);
            // The Id query value comes from emp.Folio, which satisfies Put's check that the route
            // id equals the body's Folio.
            string strData = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", serdata);
            return Request.CreateResponse(HttpStatusCode.OK, strData, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            ((System.Collections.Specialized.NameValueCollection)client.Headers)["Content-Type"] = "application/json";
            // Sends DELETE with an empty body through UploadString. The id travels only in the
            // query string, and the remote response text is relayed as a JSON string.
            var strData = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, strData, Configuration.Formatters.JsonFormatter);
        }



    }
}
