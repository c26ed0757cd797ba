using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Motivos;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Motivos;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    public class MotivosController : BaseApiController
    {
        private IMotivosService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Shared by every bitacora entry written from this controller, so all log rows for this
        /// entity carry the same object id.
        /// </summary>
        private static int object_id = 44453;
        public static string ApiControllerUrl { get; set; }
        public string baseApi;
        
        public MotivosController(IMotivosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // ToString() throws if the DBBaseURL key is absent, so the controller cannot be built
            // without it. The value is joined to "api/Motivos" with no separator, so it has to end
            // with "/".
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString(); 
            // The tunnel actions build their target as baseApi + this value + "/Action". Because
            // the property is static, every instance shares it.
            ApiControllerUrl = "api/Motivos";

        }

        /// <summary>
        /// Selecciona un register específico de la clase Motivos.
        /// </summary>
        /// <param name="id">Valor de la llave primaria del registro.</param>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con todos los elementos de la clase Motivos.</returns> 
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var motivos = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, motivos, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Selecciona todos los registros de la clase Motivos.
        /// </summary>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con una colección de los elementos de la clase Motivos.</returns> 
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var Motivoss = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Motivoss, Configuration.Formatters.JsonFormatter);       
        }

        /// <summary>
        /// Selecciona todos los registros de la clase Motivos que cumplen con las condciones solicitadas (WHERE) y luego en el orden solicitado.
        /// </summary>
        /// <param name="where">Condiciones separados por comas que se le pasarán al SELECT-WHERE (Opcional).</param>
        /// <param name="order">Forma de ordenamiento que se le pasará al SELECT-ORDER BY (Opcional).</param>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con una colección de los elementos de la clase Motivos (para los comboBox).</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            MotivosPagingModel MotivosModel = new MotivosPagingModel();
            MotivosModel = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            // The count uses the same filter without paging, so the client can size its pager. For
            // example, 45 matching rows with maximumRows 10 give 5 pages.
            MotivosModel.RowCount = service.ListaSelAllCount(@where);

            return Request.CreateResponse(HttpStatusCode.OK, MotivosModel, Configuration.Formatters.JsonFormatter);     
        }


        /// <summary>
        /// Selecciona todos los registros de la clase Motivos.
        /// </summary>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con una colección de los elementos de la clase Motivos.</returns> 
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var Motivoss = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Motivoss, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Selecciona todos los registros de la clase Motivos que cumplen con las condciones solicitadas (WHERE) y luego en el orden solicitado.
        /// </summary>
        /// <param name="where">Condiciones separados por comas que se le pasarán al SELECT-WHERE (Opcional).</param>
        /// <param name="order">Forma de ordenamiento que se le pasará al SELECT-ORDER BY (Opcional).</param>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con una colección de los elementos de la clase Motivos (para los comboBox).</returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var Motivoss = service.SelAll(false, @where, order);

            return Request.CreateResponse(HttpStatusCode.OK, Motivoss, Configuration.Formatters.JsonFormatter);       
        }

        /// <summary>
        /// Inserta un registro de la en la BD mediante la clase Motivos, si el model es inválido regresa los errores de validación.
        /// </summary>
        /// <param name="varMotivos">Parámetro de la clase Motivos, con los valores iniciales antes de agregar en la BD.</param>
        /// <returns>El resultado del WS http es el ID generado o los mensajes de error.</returns>  
        [Authorize]
        public HttpResponseMessage Post(Motivos varMotivos)		{
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Insert(varMotivos));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos));
                    // This log write sits inside the try. A ServiceException thrown here lands in
                    // the catch below, which logs again with id 0 and returns 500 after the insert
                    // has already run.
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // No id was generated on failure, so the entry records 0 as the record key.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0 , BitacoraHelper.TypeSql.INSERT, "sp_InsMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos));
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Binding failures can leave ErrorMessage empty and hold the cause in Exception,
                // so that message is used instead.
                var errorMessageList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos), false, string.Join(",", errorMessageList.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorMessageList);
            }
        }

        /// <summary>
        /// Actualiza un registro de la clase Motivos en la BD, si el model es inválido regresa los errores de validación.
        /// </summary>
        /// <param name="id">Valor de la llave primaria del registro (Igual al ID del parámetro varMotivos).</param>
        /// <param name="varMotivos">Parámetro de la clase Motivos, con los valores iniciales antes de agregar en la BD.</param>
        /// <returns>El resultado del WS http es el resultado de la actualización o los mensajes de error.</returns>  
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id,Motivos varMotivos)		{
            // A body whose Clave differs from the route id also falls into the else branch. In
            // that case ModelState is valid, so the 400 response carries an empty error list.
            if (ModelState.IsValid && id == varMotivos.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varMotivos));
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos));
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos), false, ex.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Same error flattening as in Post. The messages are joined with commas for the
                // log entry and returned as a list to the caller.
                var errorMessageList = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos), false, string.Join(",", errorMessageList.ToArray()));
                serviceBitacora.Insert(bitacora); 
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorMessageList);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                // For a delete only the id is serialized into the log, since no entity body
                // exists.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualiza un registro de la clase Motivos en la BD referente a los datos generales y actualiza información en la BD (sin validación de campos obligatorios).
        /// </summary>
        /// <param name="varMotivos_Datos_Generales">Parámetro de la clase Motivos, con los valores de los datos generales a actualizar en la BD.</param>
        /// <returns>El resultado del WS http es el resultado de la actualización o el mensaje de error.</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Motivos varMotivos_Datos_Generales)
        {
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varMotivos_Datos_Generales));
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMotivos_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos_Datos_Generales));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varMotivos_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdMotivos", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);          
        }

        /// <summary>
        /// Selecciona un register específico de la clase Motivos para los datos generales.
        /// </summary>
        /// <param name="id">Valor de la llave primaria del registro.</param>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con todos los elementos de la clase Motivos para los datos generales.</returns> 
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Only one row is requested, filtered on the key. First() throws
            // InvalidOperationException when no row matches, so an unknown id does not produce an
            // empty 200 response.
            var newMotivos = service.ListaSelAll(1, 1, "Motivos.Clave='" + id.ToString() + "'").Motivoss.First();

            // A fresh Motivos is built so the response carries only Clave and Descripcion. Every
            // other property keeps its default value.
            Motivos mot = new Motivos();
            mot.Clave = newMotivos.Clave;
            mot.Descripcion = newMotivos.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, mot, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Genera un nuevo registro de la clase Motivos en la BD y retorna el ID Generado.
        /// </summary>
        /// <returns>El resultado del WS http retorna él ókey y el nuevo ID generado.</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage MotivosGenerateID()
        {
            Motivos varMotivos = new Motivos();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(varMotivos));
                // The returned key is parsed back to int for the log. This assumes the service
                // returns a numeric id.
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id,Convert.ToInt32(result) , BitacoraHelper.TypeSql.INSERT, "sp_MotivosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos));
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_MotivosGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varMotivos));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }


        #region Tunnel functions

        /// <summary>
        /// Selecciona todos los registros de la clase Motivos.
        /// </summary>
        /// <param name="user">Usuario para autentificar al WS-API.</param>
        /// <param name="password">Password para autentificar al WS-API.</param>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con una colección de los elementos de la clase Motivos.</returns> 
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The tunnel calls this same API over HTTP with a header from TokenManager for the
            // given user and password. The target action's [Authorize] is therefore checked on
            // that inner call, not here. WebClient throws WebException when the inner call answers
            // with an error status.
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string respuesta = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The JSON text is parsed into Motivos objects and then serialized again by the Web
            // API JSON formatter, so the field names follow the Motivos class.
            List<Motivos> results = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Motivos>>(respuesta);
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Selecciona un register específico de la clase Motivos.
        /// </summary>
        /// <param name="id">Valor de la llave primaria del registro.</param>
        /// <param name="user">Usuario para autentificar al WS-API.</param>
        /// <param name="password">Password para autentificar al WS-API.</param>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con todos los elementos de la clase Motivos.</returns> 
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string respuesta = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Motivos results = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Motivos>(respuesta);
            return Request.CreateResponse(HttpStatusCode.OK, results, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Selecciona todos los registros de la clase Motivos que cumplen con las condciones solicitadas (WHERE) y luego en el orden solicitado.
        /// </summary>
        /// <param name="where">Condiciones separados por comas que se le pasarán al SELECT-WHERE (Opcional).</param>
        /// <param name="order">Forma de ordenamiento que se le pasará al SELECT-ORDER BY (Opcional).</param>
        /// <param name="user">Usuario para autentificar al WS-API.</param>
        /// <param name="password">Password para autentificar al WS-API.</param>
        /// <returns>El resultado del WS http es el valor de resultado de la invocación al servicio con una colección de los elementos de la clase Motivos (para los comboBox).</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order,  string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Without this setting WebClient decodes the reply with the system default encoding.
            // That would garble accented text in the returned JSON.
            client.Encoding = System.Text.Encoding.UTF8;
            string respuesta = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                                                                                                       "&maximumRows=" + maximumRows.ToString() +
                                                                                                       (string.IsNullOrEmpty(Where) == true ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                                                                                                       (string.IsNullOrEmpty(Order) == true ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The inner JSON is passed through untouched as text/plain, not parsed and
            // re-serialized. The caller receives exactly what ListaSelAll produced, RowCount
            // included.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(respuesta, System.Text.Encoding.UTF8, "text/plain")
            };
        }


        /// <summary>
        /// Inserta un registro de la en la BD mediante la clase Motivos.
        /// </summary>
        /// <param name="emp">Parámetro de la clase Motivos, con los valores iniciales antes de agregar en la BD.</param>
        /// <param name="user">Usuario para autentificar al WS-API.</param>
        /// <param name="password">Password para autentificar al WS-API.</param>
        /// <returns>El resultado del WS http es la respuesta del servicio de inserción.</returns>  
        [HttpPost]       
        public HttpResponseMessage PostTunnel(Motivos emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The inner Post binds its body through the JSON formatter, which is chosen by this
            // header.
            client.Headers["Content-Type"] = "application/json";
            var myJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            string respuesta = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", myJson);
            // The reply is already JSON text. Wrapping it again with the JSON formatter sends it
            // to the caller as one JSON string literal.
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualiza un registro de la clase Motivos en la BD.
        /// </summary>
        /// <param name="emp">Parámetro de la clase Motivos, con los valores iniciales antes de agregar en la BD.</param>
        /// <param name="user">Usuario para autentificar al WS-API.</param>
        /// <param name="password">Password para autentificar al WS-API.</param>
        /// <returns>El resultado del WS http es la respuesta del servicio de actualización.</returns>  
        [HttpPut]
        public HttpResponseMessage PutTunnel(Motivos emp, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            var myJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The id in the query is taken from emp.Clave. That way the inner Put's check that the
            // route id equals Clave is met.
            string respuesta = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", myJson);
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Elimina un register específico de la tabla Motivos.
        /// </summary>
        /// <param name="id">Valor de la llave primaria del registro.</param>
        /// <param name="user">Usuario para autentificar al WS-API.</param>
        /// <param name="password">Password para autentificar al WS-API.</param>
        /// <returns>El resultado del WS http es la respuesta del servicio de eliminación.</returns> 
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // WebClient has no dedicated delete call, so UploadString is used with the DELETE verb
            // and an empty body. The id travels only in the query string.
            string respuesta = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        #endregion
    }
}
