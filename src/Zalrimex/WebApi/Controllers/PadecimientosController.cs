/*
 * Exposes the Padecimientos entity over Web API. Read actions pass the request to the injected
 * service and return its result as JSON. Each write action calls the service and then records an
 * audit entry through the bitacora service, noting either success or the error text. Writes catch
 * only ServiceException and answer 500 with its message, while invalid models answer 400 with the
 * collected validation messages. The tunnel actions build no data themselves: they replay the same
 * calls over HTTP against the configured base URL plus this controller's route, forwarding the
 * credentials the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Services.Padecimientos;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using oAuth.WebAPI.Consumer;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Padecimientos;

namespace Zalrimex.WebApi.Controllers
{
    public class PadecimientosController : BaseApiController
    { 
        private IPadecimientosService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Fixed object identifier stamped on every audit entry this controller writes, whatever
        /// the action.
        /// </summary>
        private static int object_id = 44315;

        #region Constructor

        /// <summary>
        /// Read from the DBBaseURL app setting in the constructor, where a missing key makes
        /// ToString throw. The tunnel actions append ApiControllerUrl with no separator, so the
        /// value needs a trailing slash.
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static, but every constructor call reassigns it to the same route. Only the tunnel
        /// actions read it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        public PadecimientosController(IPadecimientosService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Padecimientos";
        }

        #endregion Constructor

        #region Metodos

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The false flag goes unchanged to the service, and the result is answered with 200
            // whatever the service returns, null included.
            var item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var oLista = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, oLista, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// ListaSelAll to show all results using a paging in table and pass mandatory load all
        /// Lista SelAll para mostrar todos los resultados utilizando un paginado en la tabla y pasar carga obligatoria todos
        /// </summary> 
        /// <returns>A list with all the records fount in select</returns>
        /// <returns>Una lista con todos los registros encontrados de la selección</returns>
        /// <remarks>To request the method GET via JSON -> host/API/ controllerName / ListaSelAll? startRowIndex = 0 & maximumRows = 10 & where = & order = </ remarks>
        /// <remarks>Para solicitar el metodo GET via JSON -> host/API/controllerName/ListaSelAll?startRowIndex=0&maximumRows=10&where=&order=</remarks>
        [Authorize, HttpGet()]
        public HttpResponseMessage ListaSelAll(Int32 startRowIndex, Int32 maximumRows, string where = "", string order = "")
        {
            // Fetches one page with the raw where and order strings. It then overwrites RowCount
            // with a separate count under the same filter, so the client gets the total across all
            // pages rather than the size of this page.
            var oLista = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            oLista.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, oLista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var oLista = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, oLista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Same as the parameterless GetAll, but the where and order strings are passed through
            // to the service as given.
            var lista = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, lista, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Padecimientos.Padecimientos varPadecimientos)
        {
            if (ModelState.IsValid)
            {
                // Remains -1 only until Insert succeeds. Every failure path returns before this
                // value is sent.
                var Clave = "-1";
                try
                {
                    // Insert's return value is taken as the new key. It is turned into a string
                    // for the response and back into an int for the audit entry.
                    Clave = System.Convert.ToString(service.Insert(varPadecimientos));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, System.Convert.ToInt32(Clave), BitacoraHelper.TypeSql.INSERT, "sp_InsPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException Err)
                {
                    // A failed insert is logged with key 0 because no key exists yet. The audit
                    // write sits outside any catch, so an exception thrown by it escapes the
                    // action.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos), false, Err.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, Err.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, Clave, Configuration.Formatters.JsonFormatter);
            }
            // Flattens every validation error into one list. When an error carries no text, the
            // exception message is used instead, as happens when the body fails to bind.
            var messages = ModelState.Select(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).SelectMany(m => m).ToList();
            var bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos), false, string.Join(",", messages.ToArray()));
            serviceBitacora.Insert(bitacora2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
        }

        [Authorize, HttpPut()]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Padecimientos.Padecimientos varPadecimientos)
        {
            // A body whose Clave differs from the route id falls to the 400 branch. If the model
            // is otherwise valid, the message list is empty and the audit entry records an empty
            // error text.
            if (ModelState.IsValid && id == varPadecimientos.Clave)
            {
                var rows = "-1";
                try
                {
                    // The service result, converted to a string, is exactly what the client
                    // receives on success.
                    rows = Convert.ToString(service.Update(varPadecimientos));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException Err)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos), false, Err.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, Err.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, rows, Configuration.Formatters.JsonFormatter);
            }
            var messages = ModelState.Select(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).SelectMany(m => m).ToList();
            var bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos), false, string.Join(",", messages.ToArray()));
            serviceBitacora.Insert(bitacora2);
            return Request.CreateResponse(HttpStatusCode.BadRequest, messages);
        }

        [Authorize, HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var rows = "-1";
            try
            {
                rows = Convert.ToString(service.Delete(id));
                // No entity is loaded for a delete, so only the id is serialized as the audit
                // payload.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPadecimientos", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException Err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPadecimientos", new JavaScriptSerializer().Serialize(id), false, Err.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, Err.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, rows, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Unlike Put, this action has no route id and no ModelState check. The key comes only from
        /// the body's Clave.
        /// </summary>
        [Authorize, HttpPut()]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Padecimientos.Padecimientos varPadecimientos_Datos_Generales)
        {
            //###Inicio Datos Generales

            var rows = "-1";
            try
            {
                rows = Convert.ToString(service.Update_Datos_Generales(varPadecimientos_Datos_Generales));
                // Logged under the same procedure name as the full Put, so the audit log does not
                // tell the two updates apart.
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL oBitacora1 = BitacoraHelper.GetBitacora(Request, object_id, varPadecimientos_Datos_Generales.Clave,
                BitacoraHelper.TypeSql.UPDATE, "sp_UpdPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos_Datos_Generales), true);
                serviceBitacora.Insert(oBitacora1);
            }
            catch (ServiceException Err)
            {
                var bitacora2 = BitacoraHelper.GetBitacora(Request, object_id, varPadecimientos_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPadecimientos", new JavaScriptSerializer().Serialize(varPadecimientos_Datos_Generales), false, Err.Message);
                serviceBitacora.Insert(bitacora2);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, Err.Message);
            }
            //###Fin Datos Generales
            return Request.CreateResponse(HttpStatusCode.OK, rows, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Filters by key through the where string and takes the first row. First throws
            // InvalidOperationException when no row matches, so an unknown id does not produce a
            // 404.
            var os = service.ListaSelAll(1, 1, "Padecimientos.Clave='" + id.ToString() + "'", "").Padecimientoss.First();

            // Copies only the general-data fields into a fresh entity. Every other property keeps
            // its default value in the response.
            var item = new Zalrimex.Core.Classes.Padecimientos.Padecimientos();

            item.Clave = os.Clave;
            item.Descripcion = os.Descripcion;
            item.Categoria_para_Platillos = os.Categoria_para_Platillos;
            item.Categoria_para_Platillos_Categorias_de_platillos = os.Categoria_para_Platillos_Categorias_de_platillos;
            item.Visible_para_el_Paciente = os.Visible_para_el_Paciente;
            item.Aplica_a_Pediatria = os.Aplica_a_Pediatria;

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize, HttpGet()]
        public HttpResponseMessage PadecimientosGenerateID()
        {
            // Inserts an entity holding only default values so that the service assigns a new key,
            // which is then returned as a string.
            Zalrimex.Core.Classes.Padecimientos.Padecimientos entRes = new Zalrimex.Core.Classes.Padecimientos.Padecimientos();

            //Insert Process using new service
            var MaxID = "-1";
            try
            {
                MaxID = Convert.ToString(service.Insert(entRes));

                // The audit entry names sp_PadecimientosGenerateID even though the call is the
                // ordinary Insert. This keeps these entries distinguishable from those written by
                // Post.
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(MaxID), BitacoraHelper.TypeSql.INSERT, "sp_PadecimientosGenerateID", new JavaScriptSerializer().Serialize(entRes), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException Err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_PadecimientosGenerateID", new JavaScriptSerializer().Serialize(entRes), false, Err.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, Err.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, MaxID, Configuration.Formatters.JsonFormatter);
        }	    		    

		#endregion Metodos

        #region TuneleoMetodos

        /// <summary>
        /// The tunnel actions carry no Authorize attribute. They authenticate downstream with
        /// headers built from the user and password query values.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // A non-success status makes DownloadString throw WebException, and this action does
            // not catch it.
            string stream = wc.DownloadString(baseApi+ApiControllerUrl+"/GetAll");
            var jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Parses the downstream JSON into entities only to serialize them again with this
            // API's JSON formatter.
            List<Zalrimex.Core.Classes.Padecimientos.Padecimientos> oLista = jsonSerializer.Deserialize<List<Zalrimex.Core.Classes.Padecimientos.Padecimientos>>(stream);
          
            return Request.CreateResponse(HttpStatusCode.OK,oLista, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password) };
            // The id is concatenated into the query string. As an int, it needs no escaping.
            string stream = wc.DownloadString(baseApi + ApiControllerUrl+"/Get?id=" + id.ToString());
            var jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Zalrimex.Core.Classes.Padecimientos.Padecimientos item = jsonSerializer.Deserialize<Zalrimex.Core.Classes.Padecimientos.Padecimientos>(stream);
           
            return Request.CreateResponse(HttpStatusCode.OK,item, Configuration.Formatters.JsonFormatter);
        }


        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(Int32 startRowIndex, Int32 maximumRows, string Where, string Order, string user, string password)
        {
            // Setting Encoding to UTF8 makes the downloaded text decode correctly when
            // descriptions contain non-ASCII characters.
            System.Net.WebClient wc = new System.Net.WebClient() { Headers = TokenManager.GetAuthenticationHeader(user, password), Encoding = Encoding.UTF8 };
            // Where and Order are escaped, and each is left out when empty. For example, a Where
            // of a=b becomes &Where=a%3Db.
            string stream = wc.DownloadString(baseApi + ApiControllerUrl+ "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() +
                        "&maximumRows=" + maximumRows.ToString() +
                        (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                        (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            
            // The downstream body is returned untouched as UTF-8 text/plain rather than
            // re-serialized, so the page and RowCount arrive exactly as produced.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(stream, Encoding.UTF8, "text/plain")
            };

        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Padecimientos.Padecimientos emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Content-Type is set after Headers is replaced, because assigning Headers discards
            // any value set earlier.
            wc.Headers["Content-Type"] = "application/json";

            var jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string expectedMessage = jsonSerializer.Serialize(emp);

            // The downstream reply is kept as raw text and then serialized again as a JSON string.
            // The client therefore receives a string that itself contains the JSON text of the
            // key.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", expectedMessage);

            return Request.CreateResponse(HttpStatusCode.OK,result, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Padecimientos.Padecimientos emp, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";

            var jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            string expectedMessage = jsonSerializer.Serialize(emp);

            // The query id is taken from emp.Clave, so it always matches the body and passes Put's
            // key check.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", expectedMessage);

            return Request.CreateResponse(HttpStatusCode.OK,result, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.Headers = TokenManager.GetAuthenticationHeader(user, password);
            wc.Headers["Content-Type"] = "application/json";
            // WebClient has no dedicated delete call, so UploadString is used with method DELETE
            // and an empty body. The JSON content type is sent even though there is no content.
            var result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
