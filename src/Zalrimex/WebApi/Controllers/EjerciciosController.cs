/*
 * Exposes create, read, update and delete actions for Ejercicios records over HTTP, passing each
 * call on to IEjerciciosService and returning its result as JSON. Post, Put, Delete,
 * Put_Datos_Generales and EjerciciosGenerateID also write an audit entry through
 * BitacoraHelper.GetBitacora and serviceBitacora.Insert, marked as a success or as a failure with
 * the error text, before they respond. The Tunnel actions call this same controller again over
 * HTTP at baseApi plus ApiControllerUrl, using an authentication header built from a user and
 * password, and relay the answer. The constructor sets both URL parts, so every action can rely on
 * them.
 */
using System;
using Zalrimex.Services.Ejercicios;
using System.Web.Http;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Linq;
using oAuth.WebAPI.Consumer;
using System.Text;
using System.Collections;
using System.Web.Script.Serialization;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
namespace Zalrimex.WebApi.Controllers
{
    public class EjerciciosController : BaseApiController
    {
      


        #region "Properties, Variables & Constructor"


        /// <summary>
        /// Data access for Ejercicios; every read and write action goes through it, and it is
        /// injected through the constructor.
        /// </summary>
        private IEjerciciosService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;   
        /// <summary>
        /// Static, so it is shared by all instances and overwritten with the same value on each
        /// construction; the Tunnel methods add an action path after it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        /// <summary>
        /// Passed as the object identifier to every GetBitacora call, so all audit entries from
        /// this controller carry the same value.
        /// </summary>
        static int object_id = 44289;

        public EjerciciosController(IEjerciciosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;  
            // The DBBaseURL setting must exist: a missing key makes the indexer return null and
            // ToString throw, so the controller cannot be built.
            baseApi= ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/" + "Ejercicios";
        }
        public string baseApi;
        #endregion  





        #region "Comandos"       
                 
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
           
            // The service result is returned as is, with no null or not-found check, so the status
            // is always 200.
            var Item = service.GetByKey(id, false);

            
            return Request.CreateResponse(HttpStatusCode.OK, Item,Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll()
        {
          
            IList<Zalrimex.Core.Classes.Ejercicios.Ejercicios> ListEjercicios = service.SelAll(false);

            
            return Request.CreateResponse(HttpStatusCode.OK, ListEjercicios,Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "") {

          

            var Paging = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is replaced by a separate count call on the same filter, so it does not
            // depend on startRowIndex or maximumRows.
            Paging.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, Paging, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {

            IList<Zalrimex.Core.Classes.Ejercicios.Ejercicios> ListEjercicios = service.SelAllComplete(false);
           
            return Request.CreateResponse(HttpStatusCode.OK, ListEjercicios,Configuration.Formatters.JsonFormatter);
        }
        [Authorize]
        public HttpResponseMessage GetAll(string where,string order)
        {

            IList<Zalrimex.Core.Classes.Ejercicios.Ejercicios> ListEjercicios = service.SelAll(false, where, order);

            
            return Request.CreateResponse(HttpStatusCode.OK, ListEjercicios,Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Ejercicios.Ejercicios varEjercicios)
        {
            // Only ServiceException is caught below; any other exception, including one from the
            // audit insert or the int conversion of the key, leaves the action without a response
            // built here.
            if (ModelState.IsValid)
            {
                string strReturn = "-1";
                try
                {
                    // The service result becomes the response body and, converted to int, the
                    // record key in the audit entry.
                    strReturn = Convert.ToString(service.Insert(varEjercicios));
                    Spartan_Bitacora_SQL serviceBitacora1;
                    serviceBitacora1 = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strReturn), BitacoraHelper.TypeSql.INSERT, "sp_InsEjercicios", new JavaScriptSerializer().Serialize(varEjercicios), true, null);
                    serviceBitacora.Insert(serviceBitacora1);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    Spartan_Bitacora_SQL serviceBitacora2;
                    // No key exists after a failed insert, so the audit entry uses 0 as the record
                    // key.
                    serviceBitacora2 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEjercicios", new JavaScriptSerializer().Serialize(varEjercicios), false, ex.Message);
                    serviceBitacora.Insert(serviceBitacora2);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, strReturn,Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Each model error contributes its message or, when that is empty, its exception's
                // message; with errors "A" and "B" the audit text below becomes "A,B".
                List<string> errorDetails =
                ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                Spartan_Bitacora_SQL serviceBitacora3;
                serviceBitacora3 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsEjercicios", new JavaScriptSerializer().Serialize(varEjercicios), false, String.Join(",", errorDetails.ToArray()));
                serviceBitacora.Insert(serviceBitacora3);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorDetails);
            }
        }
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Ejercicios.Ejercicios varEjercicios)
        {
            // A route id that differs from the body's Clave also falls into the else branch. With
            // an otherwise valid model, errorDetails is then empty, so the client gets 400 with an
            // empty list and the audit message is "".
            if (ModelState.IsValid && id == varEjercicios.Clave)
            {
                string strReturn = "-1";
                try
                {
                    strReturn = Convert.ToString(service.Update(varEjercicios));
                    Spartan_Bitacora_SQL serviceBitacora1;
                    // The audit key is the route id, which equals Clave on this path.
                    serviceBitacora1 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEjercicios", new JavaScriptSerializer().Serialize(varEjercicios), true, null);
                    serviceBitacora.Insert(serviceBitacora1);
                }
                catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                {
                    Spartan_Bitacora_SQL serviceBitacora2;
                    serviceBitacora2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEjercicios", new JavaScriptSerializer().Serialize(varEjercicios), false, ex.Message);
                    serviceBitacora.Insert(serviceBitacora2);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, strReturn,Configuration.Formatters.JsonFormatter);
            }
            else
            {


                List<string> errorDetails =
            ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
                            
                Spartan_Bitacora_SQL serviceBitacora3;
                serviceBitacora3 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEjercicios", new JavaScriptSerializer().Serialize(varEjercicios), false, String.Join(",", errorDetails.ToArray()));
                serviceBitacora.Insert(serviceBitacora3);


                return Request.CreateResponse(HttpStatusCode.BadRequest, errorDetails);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string strReturn = "-1";
            try
            {
                // Nothing checks that the record exists; the service result as a string is
                // returned. The audit payload is the serialized id, so id 5 is logged as "5".
                strReturn = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL serviceBitacora1;
                serviceBitacora1 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEjercicios", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(serviceBitacora1);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL serviceBitacora2;
                serviceBitacora2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelEjercicios", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(serviceBitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, strReturn,Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Ejercicios.Ejercicios varEjercicios_Datos_Generales)
        {

            // Unlike Put, there is no ModelState check and no route id; the key for the audit
            // entry comes from the body's Clave.
            string strReturn = "-1";
            try
            {
                strReturn = Convert.ToString(service.Update_Datos_Generales(varEjercicios_Datos_Generales));
                Spartan_Bitacora_SQL serviceBitacora1;
                // Logged under the same procedure name as Put, so the audit log does not tell the
                // two update paths apart.
                serviceBitacora1 = BitacoraHelper.GetBitacora(Request, object_id, varEjercicios_Datos_Generales.Clave,BitacoraHelper.TypeSql.UPDATE, "sp_UpdEjercicios", new JavaScriptSerializer().Serialize(varEjercicios_Datos_Generales), true, null);
                serviceBitacora.Insert(serviceBitacora1);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL serviceBitacora2;
                serviceBitacora2 = BitacoraHelper.GetBitacora(Request, object_id, varEjercicios_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdEjercicios", new JavaScriptSerializer().Serialize(varEjercicios_Datos_Generales), false, ex.Message);
                serviceBitacora.Insert(serviceBitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, strReturn,Configuration.Formatters.JsonFormatter);

        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Reads one row through the paged query with a filter on the key: id 7 gives the
            // filter "Ejercicios.Clave='7'". First throws InvalidOperationException when no row
            // matches.
            var ItemData = service.ListaSelAll(1, 1, "Ejercicios.Clave='" + id.ToString() + "'", "").Ejercicioss.First();
            // Copies only the general-data fields into a new object, so the response holds those
            // fields and defaults for all others.
            var Item = new Zalrimex.Core.Classes.Ejercicios.Ejercicios();
            
            //Set Item Properties
            Item.Clave = ItemData.Clave;
            Item.Fecha_de_Registro = ItemData.Fecha_de_Registro;
            Item.Hora_de_Registro = ItemData.Hora_de_Registro;
            Item.Usuario_que_Registra = ItemData.Usuario_que_Registra;
            Item.Usuario_que_Registra_Spartan_User = ItemData.Usuario_que_Registra_Spartan_User;
            Item.Nombre_del_Ejercicio = ItemData.Nombre_del_Ejercicio;
            Item.Descripcion_del_Ejercicio = ItemData.Descripcion_del_Ejercicio;
            Item.Imagen = ItemData.Imagen;
            Item.Imagen_Zalrimex_File = ItemData.Imagen_Zalrimex_File;
            Item.Video = ItemData.Video;
            Item.Video_Zalrimex_File = ItemData.Video_Zalrimex_File;
            Item.Enfoque_del_Ejercicio = ItemData.Enfoque_del_Ejercicio;
            Item.Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio = ItemData.Enfoque_del_Ejercicio_Tipo_de_Enfoque_del_Ejercicio;
            Item.Estatus = ItemData.Estatus;
            Item.Estatus_Estatus = ItemData.Estatus_Estatus;
           
            return Request.CreateResponse(HttpStatusCode.OK, Item,Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage EjerciciosGenerateID()
        {

            // A GET that writes: it inserts a default entity so the service creates a new key, and
            // returns that key as a string for the client to use later.
            Zalrimex.Core.Classes.Ejercicios.Ejercicios emp = new Zalrimex.Core.Classes.Ejercicios.Ejercicios();
            string strReturn = "-1";
            try
            {
                strReturn = Convert.ToString(service.Insert(emp));
                Spartan_Bitacora_SQL serviceBitacora1;
                // Audited under its own procedure name, so these key-reservation inserts can be
                // told apart from normal Post inserts.
                serviceBitacora1 = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(strReturn), BitacoraHelper.TypeSql.INSERT, "sp_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(emp), true, null);
                serviceBitacora.Insert(serviceBitacora1);
            }
            catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
            {
                Spartan_Bitacora_SQL serviceBitacora2;
                serviceBitacora2 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_EjerciciosGenerateID", new JavaScriptSerializer().Serialize(emp), false, ex.Message);
                serviceBitacora.Insert(serviceBitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, strReturn,Configuration.Formatters.JsonFormatter);
        }

        #endregion



        #region "Private methods"

        #endregion





        #region "Tunnel Methods"
        /// <summary>
        /// No Authorize attribute; the downstream call carries a header that TokenManager builds
        /// from the supplied user and password.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {

            WebClient webClient = new WebClient();

            // Replaces the whole header collection, so any header has to be set after this line.
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            string strUri = baseApi + ApiControllerUrl + "/GetAll";

            // DownloadString throws WebException when the inner call returns an error status, so
            // an inner 401 or 500 is not relayed as a status code.
            string strData = webClient.DownloadString(strUri);

            var serializer = new JavaScriptSerializer();
            // The list is deserialized and then serialized again by the JSON formatter, so only
            // properties known to the local class reach the caller.
            List<Zalrimex.Core.Classes.Ejercicios.Ejercicios> Ejercicioss = serializer.Deserialize<List<Zalrimex.Core.Classes.Ejercicios.Ejercicios>>(strData);

            return Request.CreateResponse(HttpStatusCode.OK, Ejercicioss, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {

            WebClient webClient = new WebClient();

            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Calls the inner Get action with the id as a query string value.
            string strUri = baseApi + ApiControllerUrl + "/Get?id=" + id; ;

            string strData = webClient.DownloadString(strUri);

            var serializer = new JavaScriptSerializer();
            Zalrimex.Core.Classes.Ejercicios.Ejercicios Ejercicios = serializer.Deserialize<Zalrimex.Core.Classes.Ejercicios.Ejercicios>(strData);

            return Request.CreateResponse(HttpStatusCode.OK, Ejercicios, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient webClient = new WebClient();

            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Makes DownloadString decode the body as UTF-8, so non-ASCII text in the returned
            // records stays intact.
            webClient.Encoding = Encoding.UTF8;

            // Where and Order are added only when they are non-empty, and they are escaped: Where
            // "Estatus=1" becomes "&Where=Estatus%3D1".
            string strUri = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));

            string strData = webClient.DownloadString(strUri);



            // Unlike the other tunnels, the inner JSON text is passed through unparsed as
            // text/plain, so RowCount and the page items arrive exactly as the inner action
            // produced them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(strData, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Ejercicios.Ejercicios emp, string user, string password)
        {
            WebClient webClient = new WebClient();

            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Set after the header collection is replaced above; in the other order the assignment
            // would erase it.
            webClient.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            string serializedEjercicios = serializer.Serialize(emp);

            // json is the inner response text; the JSON formatter wraps it again, so the caller
            // receives a JSON string that contains JSON.
            string json = webClient.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Post"), "POST", serializedEjercicios);

            return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Ejercicios.Ejercicios emp, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";

            var serializer = new JavaScriptSerializer();
            string serializedEjercicios = serializer.Serialize(emp);

            // The query Id is taken from emp.Clave, which meets Put's rule that the route id must
            // equal the body key.
            string json = webClient.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", serializedEjercicios);

            return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";



            // UploadString with an empty body is used to send the DELETE; the inner response text
            // is returned wrapped as a JSON string, as in PostTunnel.
            string json = webClient.UploadString(new System.Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, json, Configuration.Formatters.JsonFormatter);
        }
        #endregion




    }
}
