using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using Zalrimex.Core.Classes.Estatus_de_Pago;
using Zalrimex.Services.Estatus_de_Pago;
using System.Web.Script.Serialization;
using oAuth.WebAPI.Consumer;
using System.Configuration;
using System.Net.Http.Headers;
using System.Text;
namespace Zalrimex.WebApi.Controllers
{
    public class Estatus_de_PagoController : BaseApiController
    {
        private IEstatus_de_PagoService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Passed as the object id in every bitacora entry written by this controller.
        /// </summary>
        private static int object_id = 44401;
        public string baseApi;
        public static string ApiControllerUrl { get; set; }

        public Estatus_de_PagoController(IEstatus_de_PagoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // ToString() throws NullReferenceException when DBBaseURL is missing, so the
            // controller cannot be built without it. The tunnels append ApiControllerUrl directly,
            // so the value must end with a slash.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Static and reassigned by every constructor; all instances share this value.
            ApiControllerUrl = "api/Estatus_de_Pago";
        }










        [Authorize]
        public HttpResponseMessage Get(int id)
        {

            Estatus_de_Pago Estatus_de_Pago = service.GetByKey(id,false);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_de_Pago, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll()
        {

            IList<Estatus_de_Pago> Estatus_de_Pagos = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_de_Pagos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {

            Estatus_de_PagoPagingModel Estatus_de_Pagos = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Counted with the same where but no paging, so RowCount is the total number of
            // matches, not the page size.
            Estatus_de_Pagos.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_de_Pagos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {

            IList<Estatus_de_Pago> Estatus_de_Pagos = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_de_Pagos, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {

            IList<Estatus_de_Pago> Estatus_de_Pagos = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_de_Pagos, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Crea un nuevo registro
        /// </summary>
        /// <param name="varEstatus_de_Pago">clase que contiene los parametros necesarios para crear un registro en Estatus_de_Pago</param>
        /// <returns>Ultimo Id insertado</returns>
        [Authorize]
        public HttpResponseMessage Post(Estatus_de_Pago varEstatus_de_Pago)
        {
            // Invalid models never reach the service, but an entry is still written to the
            // bitacora with key 0 and the joined validation messages.
            if (ModelState.IsValid)
            {
                //Panel Insert Section

                String resultado = "-1";

                // Logica para Peticion



                try
                {
                    //---------- Inicio codigo generado a mano

                    //Resultado

                    resultado = Convert.ToString(service.Insert(varEstatus_de_Pago));

                    //Realizar el llamado a la bitácora de Guardar con exito
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT, 
                        "sp_InsEstatus_de_Pago", (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), true, null);
                    // The audit insert runs inside the same try, so a ServiceException from it is
                    // also answered with 500, even though the row was already inserted.
                    serviceBitacora.Insert(bitacora);

                    //---------- Fin codigo generado a mano
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException sqlEx)
                {
                    //Realizar el llamado a la bitácora de Guardar con error
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEstatus_de_Pago", 
                        (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), true, null);
                    serviceBitacora.Insert(bitacora);

                    // Only ServiceException is turned into a 500 here; any other exception
                    // propagates.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sqlEx.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // this entire list could be sent back with the response so that multiple validation errors could be displayed in the view.
                var errorList = ModelState
                    .SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList())
                    .ToList();

                //Realizar el llamado a la bitácora de Guardar con errores
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, 
                    "sp_InsEstatus_de_Pago", (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), false, string.Join(",", errorList.ToArray()));
                // An error with an empty ErrorMessage falls back to its exception's message, so
                // each entry in the list has text.
                serviceBitacora.Insert(bitacora);

                // The client receives every validation message, not just the first.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList.ToList()); ;
            }
        }

        /// <summary>
        /// Actualiza un registro en un Estatus_de_Pago
        /// </summary>
        /// <remarks>Actualiza un registro en un Estatus_de_Pago</remarks>
        /// <param name="Id">Id del registro</param>
        /// <param name="varEstatus_de_Pago">clase que contiene los parametros necesarios para crear un registro en Estatus_de_Pago</param>
        /// <returns>Numero de Registros Modificados</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Estatus_de_Pago varEstatus_de_Pago)
        {
            // The route id must equal the body's Clave. If the model is valid but the two differ,
            // control still takes the else branch, whose error list is then empty, so the client
            // gets 400 with [].
            if (ModelState.IsValid && id == varEstatus_de_Pago.Clave)
            {
                //Panel Udpate Section

                String resultado = "-1";

                // Logica para Peticion



                try
                {
                    //---------- Inicio codigo generado a mano

                    //Resultado

                    resultado = Convert.ToString(service.Update(varEstatus_de_Pago));

                    //Realizar el llamado a la bitácora de Guardar con exito
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, 
                        "sp_UpdEstatus_de_Pago", (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), true, null);
                    // The route id is logged; it equals Clave by the check above.
                    this.serviceBitacora.Insert(bitacora);

                    //---------- Fin codigo generado a mano
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException sqlEx)
                {
                    //Realizar el llamado a la bitácora de Guardar con error
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, 
                        "sp_UpdEstatus_de_Pago", (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), false, sqlEx.Message);
                    this.serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, sqlEx.Message);
                }


                return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // this entire list could be sent back with the response so that multiple validation errors could be displayed in the view.

                var errorList = ModelState
                    .SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList())
                    .ToList();

                //Realizar el llamado a la bitácora de Guardar con errores
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, 
                    "sp_UpdEstatus_de_Pago", (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), false, string.Join(",", errorList.ToArray()));
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList.ToList());
            }


        }

        /// <summary>
        /// Only the id is serialized as the bitacora payload, since there is no body.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            //Panel Udpate Section

            String resultado = "-1";

            // Logica para Peticion



            try
            {
                //---------- Inicio codigo generado a mano

                //Resultado

                resultado = Convert.ToString(service.Delete(id));

                //Realizar el llamado a la bitácora de Guardar con exito
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, 
                    "sp_DelEstatus_de_Pago", (new JavaScriptSerializer().Serialize(id)), true, null);
                this.serviceBitacora.Insert(bitacora);

                //---------- Fin codigo generado a mano
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException sqlEx)
            {
                //Realizar el llamado a la bitácora de Guardar con error
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, 
                    "sp_DelEstatus_de_Pago", (new JavaScriptSerializer().Serialize(id)), false, sqlEx.Message);
                this.serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, sqlEx.Message);
            }


            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Actualiza un registro en un Estatus_de_Pago
        /// </summary>
        /// <remarks>Actualiza un registro en un Estatus_de_Pago</remarks>
        /// <param name="varEstatus_de_Pago_Datos_Generales">clase que contiene los parametros necesarios para actualizar un registro en Estatus_de_Pago</param>
        /// <returns>Numero de Registros Modificados</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Estatus_de_Pago varEstatus_de_Pago_Datos_Generales)
        {

            // The key comes only from the body's Clave, which is also the value recorded in the
            // bitacora.
            String resultado = "-1";


            try
            {
                //---------- Inicio codigo generado a mano

                //Resultado

                resultado = Convert.ToString(service.Update_Datos_Generales(varEstatus_de_Pago_Datos_Generales));

                //Realizar el llamado a la bitácora de Guardar con exito
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_de_Pago_Datos_Generales.Clave, 
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_de_Pago",
                    (new JavaScriptSerializer().Serialize(varEstatus_de_Pago_Datos_Generales)), true, null);
                this.serviceBitacora.Insert(bitacora);

                //---------- Fin codigo generado a mano
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException sqlEx)
            {
                //Realizar el llamado a la bitácora de Guardar con error
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varEstatus_de_Pago_Datos_Generales.Clave, 
                    BitacoraHelper.TypeSql.UPDATE, "sp_UpdEstatus_de_Pago", (new JavaScriptSerializer().Serialize(varEstatus_de_Pago_Datos_Generales)), false, sqlEx.Message);
                this.serviceBitacora.Insert(bitacora);


                return Request.CreateResponse(HttpStatusCode.InternalServerError, sqlEx.Message);
            }


            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Obtiene Datos Generales para los controls de ASP.NET
        /// </summary>
        /// <remarks>Obtiene Datos Generales para los controls de ASP.NET</remarks>
        /// <param name="id">Id del registro</param>       
        /// <returns>Datos Generales del registro solicitado por Clave</returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(Int32 id)
        {

            //-- 1. Instancia Objeto Padre
            Estatus_de_Pago varEstatus_de_Pago = service.ListaSelAll(1, 1, "Estatus_de_Pago.Clave='" + id + "'", "").Estatus_de_Pagos.First();

            //--2. Reglas de negocio para reducir la salida

            Estatus_de_Pago Estatus_de_Pago = new Estatus_de_Pago();
            // Only Clave and Descripcion are copied, so every other property goes out at its
            // default value. When no row matches, First() above has already thrown
            // InvalidOperationException.
            Estatus_de_Pago.Clave = varEstatus_de_Pago.Clave;            
            Estatus_de_Pago.Descripcion = varEstatus_de_Pago.Descripcion;
            

            //--3. Entregar Objetos
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_de_Pago, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Genera un nuevo Estatus_de_PagoId
        /// </summary>
        /// <returns>Nuevo Estatus_de_PagoId</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Estatus_de_PagoGenerateID()
        {
            //Instanciar Objeto
            Estatus_de_Pago varEstatus_de_Pago = new Estatus_de_Pago();

            //Panel Insert Section

            String resultado = "-1";

            // Logica para Peticion

            try{               

                //Resultado
                resultado = Convert.ToString(service.Insert(varEstatus_de_Pago));

                //Realizar el llamado a la bitácora de Guardar con exito
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(resultado), BitacoraHelper.TypeSql.INSERT,
                    "sp_Estatus_de_PagoGenerateID",  (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), true, null);
                // A new Estatus_de_Pago is inserted with default values only to obtain a key. The
                // returned key is the new id, and the row exists from then on.
                serviceBitacora.Insert(bitacora);

               
            }catch (Zalrimex.Core.Exceptions.Service.ServiceException sqlEx)
            {
                //Realizar el llamado a la bitácora de Guardar con error
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_Estatus_de_PagoGenerateID", (new JavaScriptSerializer().Serialize(varEstatus_de_Pago)), true, null);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, sqlEx.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

		[HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            
            // This calls this same API's GetAll over HTTP with a header built from the given
            // credentials, so that request passes the [Authorize] check there.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user,password) };
            // DownloadString throws WebException on a non-success status; nothing here catches it.
            String response1 = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");            
            List<Zalrimex.Core.Classes.Estatus_de_Pago.Estatus_de_Pago> empList = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Estatus_de_Pago.Estatus_de_Pago>>(response1);
            return Request.CreateResponse(HttpStatusCode.OK, empList, Configuration.Formatters.JsonFormatter);
        }
		
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The id is an int, so appending it to the query string needs no escaping.
            String response1 = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);
            Zalrimex.Core.Classes.Estatus_de_Pago.Estatus_de_Pago Estatus_de_Pago = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Estatus_de_Pago.Estatus_de_Pago>(response1);
            return Request.CreateResponse(HttpStatusCode.OK, Estatus_de_Pago, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, String Where, string Order, string user, string password)
        {

            //Aanadir filtros a la consulta
            string strWhere = String.IsNullOrEmpty(Where) ? "" : @"&Where=" + Uri.EscapeDataString(Where);
            // Both values are escaped so that &, = or spaces in a filter stay inside their
            // parameter. Empty values drop the parameter, and the target then uses its ""
            // defaults.
            string strOrder = String.IsNullOrEmpty(Order) ? "" : @"&Order=" + Uri.EscapeDataString(Order);

            // UTF-8 is set so accented text in the downloaded JSON is decoded correctly before it
            // is re-sent.
            var client = new WebClient { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            var empList = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" 
                + maximumRows + strWhere + strOrder);
            // The JSON text is passed through unparsed as text/plain, unlike the other tunnels,
            // which deserialize and re-serialize.
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(empList, Encoding.UTF8, "text/plain") };
            return response;
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Estatus_de_Pago emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after Headers is replaced; assigning Headers swaps in a new
            // collection, so setting it earlier would lose it.
            webClient.Headers["Content-Type"] = "application/json";
            string jsonStr = new JavaScriptSerializer().Serialize(emp);
            var response1 = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonStr);
            // UploadString returns the raw response text, and the JsonFormatter encodes that
            // string again. For example, a Post body of "5" (quotes included) reaches the caller
            // as "\"5\"".
            return Request.CreateResponse(HttpStatusCode.OK, response1, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Estatus_de_Pago emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            string jsonStr = new JavaScriptSerializer().Serialize(emp);
            // Put?Id= is built from emp.Clave, so the id-versus-Clave check in Put holds by
            // construction.
            var response1 = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", jsonStr);

            return Request.CreateResponse(HttpStatusCode.OK, response1, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // WebClient has no DELETE helper, so UploadString sends the verb with an empty body.
            var response1 = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, response1, Configuration.Formatters.JsonFormatter);
        }

    }
}
