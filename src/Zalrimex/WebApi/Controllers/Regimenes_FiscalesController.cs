/*
 * Exposes the Regimenes_Fiscales records over ASP.NET Web API, passing each read and write to
 * IRegimenes_FiscalesService and returning the result as JSON. Every write action (insert, update,
 * delete, key generation) also adds one audit row through serviceBitacora, on success, on a
 * service failure and, for Post and Put, on a validation failure. The audit row carries object_id,
 * the affected key and the serialized payload. The Tunnel actions never call the service. They
 * call this controller's own routes on the host named by the DBBaseURL app setting, sending
 * headers built by TokenManager from the caller's user and password, and relay the upstream reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

using System.Configuration;
using System.Text;
using Zalrimex.Services.Regimenes_Fiscales;
using Zalrimex.Core.Classes.Regimenes_Fiscales;

using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;

using oAuth.WebApi.Helpers;
using Zalrimex.Core.Exceptions.Service;
using System.Web.Script.Serialization;


namespace Zalrimex.WebApi.Controllers
{
    public class Regimenes_FiscalesController : BaseApiController
    {
        //  Estas lìneas son de Base
        //Declaramos las variables globales 
        private IRegimenes_FiscalesService service;
        /// <summary>
        /// Audit log service; each write action inserts one Spartan_Bitacora_SQL row built by
        /// BitacoraHelper.GetBitacora.
        /// </summary>
        private ISpartan_Bitacora_SQLService serviceBitacora;

        //definimos el object_id de la tabla en la BD
        private static int object_id = 44382;

        //TUnel API
        public string baseApi;
        /// <summary>
        /// Tunnel URLs are built as baseApi + ApiControllerUrl + "/Action", and ApiControllerUrl
        /// has no leading slash, so DBBaseURL needs a trailing slash to form a valid path. The
        /// static value is reassigned to the same string by every constructor call.
        /// </summary>
        public static string ApiControllerUrl { get; set; }



        //Incluimos el contexto
        public Regimenes_FiscalesController(IRegimenes_FiscalesService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service; /* Regimenes_FiscalesService */
            this.serviceBitacora = bitacoraService;

            // AppSettings returns null for a missing key, so the ToString call throws and the
            // controller cannot be built without DBBaseURL.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();

            ApiControllerUrl = "api/Regimenes_Fiscales";
        }

       // ------------------------ SELECT ------------------------ //

        /// <summary>
        /// Ejemplo GetByKey #: webapi/Regimenes_Fiscales/1 - URI
        /// </summary>
        /// <param name="id">Clave del registro que se desea consultar</param>
        /// <returns> Objeto de la clase Regimenes_Fiscales </returns>

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The reply is always 200 with whatever the service returns, written by the JSON
            // formatter directly instead of through content negotiation.
            Regimenes_Fiscales varRegimenes_Fiscales  = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varRegimenes_Fiscales , Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// webapi/ Regimenes_Fiscales
        /// </summary>
        /// <returns>Retorna todos los registros de la tabla</returns>

        [Authorize]
        public HttpResponseMessage GetAll()
        {
             IList<Regimenes_Fiscales> varRegimenes_FiscalesList = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varRegimenes_FiscalesList, Configuration.Formatters.JsonFormatter);
        }



        /// <summary>
        /// Paginación de la tabla
        /// </summary>
        /// <param name="startRowIndex"> Número de fila dentro del resultado para comenzar la página </param>
        /// <param name="maximumRows"> Número de registros por página </param>
        /// <param name="where"> Condición SQL </param>
        /// <param name="order"> Orden SQL </param>
        /// <returns>Objeto JSON</returns>

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The service returns one page of rows matching the raw where and order text.
            Regimenes_FiscalesPagingModel objTypeList = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten with a separate count for the same where, so the client gets
            // the total number of matches and not the page size. For example, 45 matching rows
            // with maximumRows 10 give a page of at most 10 items and a RowCount of 45.
            objTypeList.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, objTypeList, Configuration.Formatters.JsonFormatter);

        }



        /// <summary>
        /// Ejemplo GetAllComplete  #: webapi/Regimenes_Fiscales/GetAllComplete
        /// </summary>
        /// <returns> Lista de Objeto de la clase Regimenes_Fiscales </returns>

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but the rows come from SelAllComplete.
            IList<Regimenes_Fiscales> varRegimenes_FiscalesList = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varRegimenes_FiscalesList, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Ejemplo GetAll   #: webapi/Regimenes_Fiscales?where=&order=
        /// </summary>
        /// <param name="where">Condición Where</param>
        /// <param name="order">Propiedad por la que se quiere ordenar</param>
        /// <returns> Lista de Objeto de la clase Regimenes_Fiscales </returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API routes here instead of the parameterless GetAll when both where and order
            // are given in the query string.
            IList<Regimenes_Fiscales> varRegimenes_FiscalesList = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varRegimenes_FiscalesList, Configuration.Formatters.JsonFormatter);
        }

       // ------------------------ POST ------------------------ ////

        /// <summary>
        /// Ejemplo Post  #: webapi/Regimenes_Fiscales
        /// </summary>
        /// <param name="varRegimenes_Fiscales">Objeto de la clase Regimenes_Fiscales Regimenes_Fiscales</param>
        /// <returns>En caso de inserción: La clave del registro insertado. En caso de error: el mensaje de la excepción </returns>
        [Authorize]
        public HttpResponseMessage Post(Regimenes_Fiscales varRegimenes_Fiscales)
        {
            // ModelState holds the binding and validation results for the posted body. Invalid
            // input skips the insert entirely.
            if (ModelState.IsValid)
            {
                string res = "-1";
                try
                {
                    // Insert returns the new key. It is kept as a string for the response body and
                    // converted back to int for the audit row.
                    res = Convert.ToString((service.Insert(varRegimenes_Fiscales)));

                    // This audit call is inside the try block, so a ServiceException thrown by the
                    // audit insert is also handled by the catch below.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(res), BitacoraHelper.TypeSql.INSERT,
                       "sp_InsRegimenes_Fiscales",
                       new JavaScriptSerializer().Serialize(varRegimenes_Fiscales),
                       true, null);

                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException ex)
                {
                    // No key exists after a failed insert, so the audit row records 0 as the key.
                    // The client then gets a 500 with the exception message as its body.
                    Spartan_Bitacora_SQL _varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                        "sp_InsRegimenes_Fiscales",
                        new JavaScriptSerializer().Serialize(varRegimenes_Fiscales),
                        true, null);
                    serviceBitacora.Insert(_varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every error of every model-state entry. An error with an empty
                // ErrorMessage contributes its exception's message instead, for example a body
                // field whose value could not be bound.
                var errors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();


                // The audit row records failure, and the error texts joined with commas become its
                // message.
                Spartan_Bitacora_SQL _varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT,
                    "sp_InsRegimenes_Fiscales",
                    new JavaScriptSerializer().Serialize(varRegimenes_Fiscales),
                    false, String.Join(",", errors.ToArray()));
                serviceBitacora.Insert(_varBitacora);

                // Returns a 400 whose body is the list of error texts.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

       // ------------------------ PUT ------------------------ //// 

        /// <summary>
        /// Ejemplo Put    #: webapi/Regimenes_Fiscales
        /// </summary>
        /// <param name="varRegimenes_Fiscales">Objeto de la clase Regimenes_Fiscales</param>
        /// <returns>En caso de éxito el total de registros actualizados. En caso de error: el mensaje de la excepción</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Regimenes_Fiscales varRegimenes_Fiscales)
        {

            // The route id must equal the body's Clave. If the model is valid but the ids differ,
            // the else branch still runs and returns 400 with an empty error list. For example,
            // PUT id 5 with Clave 7 gives 400 and [].
            if (ModelState.IsValid && id == varRegimenes_Fiscales.Clave)
            {
                string res = "-1";
                try
                {
                    // Update returns the number of rows affected, and that number becomes the
                    // response body.
                    res = Convert.ToString(service.Update(varRegimenes_Fiscales));
                    // The audit row uses the route id, which the check above has made equal to
                    // Clave.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, 
                        "sp_UpdRegimenes_Fiscales",
                        new JavaScriptSerializer().Serialize(varRegimenes_Fiscales), true, null);
                    
                    serviceBitacora.Insert(varBitacora);
                }
                catch (ServiceException ex)
                {
                    // A failed update is audited as unsuccessful, with the exception message,
                    // before the 500 is returned.
                    Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, 
                        "sp_UpdRegimenes_Fiscales",
                        new JavaScriptSerializer().Serialize(varRegimenes_Fiscales), false, ex.Message);
                    
                    serviceBitacora.Insert(varBitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = (from m in ModelState from err in m.Value.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();


                // The failed request is audited even when only the ids differ, and the row is
                // keyed by the route id.
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE,
                    "sp_UpdRegimenes_Fiscales",
                    new JavaScriptSerializer().Serialize(varRegimenes_Fiscales), false, String.Join(",", errors.ToArray()));
                
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Has no model validation. The audit payload is just the serialized id, so id 12 is stored
        /// as the text 12.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string res = "-1";
            try
            {
                // The service's return value is converted to text and becomes the 200 response
                // body.
                res = Convert.ToString(service.Delete(id));
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, 
                    "sp_DelRegimenes_Fiscales",
                    new JavaScriptSerializer().Serialize(id), true, null);

                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, 
                    "sp_DelRegimenes_Fiscales",
                    new JavaScriptSerializer().Serialize(id), false, ex.Message);

                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

       // ------------------------ PUT ------------------------ ////

        /// <summary>
        /// Ejemplo Put_Datos_Generales #: webapi/Regimenes_Fiscales
        /// </summary>
        /// <param name="varRegimenes_Fiscales_Datos_Generales">Objeto de la clase Regimenes_Fiscales Regimenes_Fiscales</param>
        /// <returns>En caso de éxito el total de registros actualizados. En caso de error: el mensaje de la excepción</returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Regimenes_Fiscales varRegimenes_Fiscales_Datos_Generales)
        {
            // Unlike Put, this action has no ModelState check and no route id. The key comes only
            // from the body's Clave.
            string res = "-1";
            try
            {
                // Update_Datos_Generales is used here, but the audit rows use the same procedure
                // name as the full Put.
                res = Convert.ToString(service.Update_Datos_Generales(varRegimenes_Fiscales_Datos_Generales));
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varRegimenes_Fiscales_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, 
                    "sp_UpdRegimenes_Fiscales",
                    new JavaScriptSerializer().Serialize(varRegimenes_Fiscales_Datos_Generales), 
                    true, null);
                serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, varRegimenes_Fiscales_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, 
                    "sp_UpdRegimenes_Fiscales",
                    new JavaScriptSerializer().Serialize(varRegimenes_Fiscales_Datos_Generales), 
                    false, ex.Message);
                serviceBitacora.Insert(varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

       // ------------------------ GET ------------------------ ////

        /// <summary>
        /// Ejemplo Get_Datos_Generales # : webapi/Regimenes_Fiscales
        /// </summary>
        /// <param name="id">Valor de la clave incremental </param>
        /// <returns>Objeto JSON retorna un registro con las columnas Clave y Descripcion</returns>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Builds a where clause for one key and asks for a page of one row. For id 3 the
            // clause is Regimenes_Fiscales.Clave='3'. Because id is an int, the quoted text can
            // only be digits and a sign. If nothing matches, First throws
            // InvalidOperationException.
            Regimenes_Fiscales varRegimenes_Fiscales_List = service.ListaSelAll(1, 1, "Regimenes_Fiscales.Clave='" + id.ToString() + "'", "").Regimenes_Fiscaless.First();
            // Only Clave and Descripcion are copied into a new object, so every other property
            // goes out at its default value.
            Regimenes_Fiscales varRegimenes_Fiscales = new Regimenes_Fiscales();

            varRegimenes_Fiscales.Clave = varRegimenes_Fiscales_List.Clave;
            varRegimenes_Fiscales.Descripcion = varRegimenes_Fiscales_List.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, varRegimenes_Fiscales, Configuration.Formatters.JsonFormatter);
        }

       // ------------------------ GET ------------------------ ////

        /// <summary>
        /// Ejemplo Regimenes_FiscalesGenerateID
        /// </summary>
        /// <returns>En caso de éxito retorna el valor completo de la clave incremental generada, en caso de error retorna el mensaje de la excepción</returns>
        [HttpGet]
        [Authorize]
        public HttpResponseMessage Regimenes_FiscalesGenerateID()
        {
            // Inserts an empty record to obtain a new key, and returns that key to the caller.
            Regimenes_Fiscales varRegimenes_Fiscales = new Regimenes_Fiscales();
            string res = "-1";
            
            try
            {
                // The key returned by Insert is used both in the response and, converted to int,
                // in the audit row.
                res = Convert.ToString((service.Insert(varRegimenes_Fiscales)));
                Spartan_Bitacora_SQL varBitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(res), BitacoraHelper.TypeSql.INSERT,
                    "sp_Regimenes_FiscalesGenerateID", new JavaScriptSerializer().Serialize(varRegimenes_Fiscales),
                    true, null);
                    serviceBitacora.Insert(varBitacora);
            }
            catch (ServiceException ex)
            {
                // The failure path records key 0 because no key was created.
                Spartan_Bitacora_SQL _varBitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Regimenes_FiscalesGenerateID", new JavaScriptSerializer().Serialize(varRegimenes_Fiscales), true, null);
                serviceBitacora.Insert(_varBitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }



         /// <summary>
        /// Ejemplo GetAllTunnel #: webapi/Regimenes_Fiscales/GetAllTunnel/{user}/{password}
        /// </summary>
         /// <returns>Lista de objetos de la clase Regimenes_Fiscales</returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(String user, String password)
        {

            // This action has no Authorize attribute. The user and password from the request are
            // turned into auth headers by TokenManager for the upstream call.
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Calls this controller's GetAll on the configured host. WebClient throws WebException
            // on a non-success status, and nothing here catches it.
            var res = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            // The upstream JSON is deserialized and then serialized again by the JSON formatter.
            List<Regimenes_Fiscales> objFromJson = new JavaScriptSerializer().Deserialize<List<Regimenes_Fiscales>>(res);

            return Request.CreateResponse(HttpStatusCode.OK, objFromJson, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Ejemplo GetTunnel JSON #: webapi/Regimenes_Fiscales/GetTunnel/{user}/{password}
        /// </summary>
        /// <returns>Objeto JSON</returns>
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            // Calls the upstream Get action with the id as a query parameter.
            var res = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            Regimenes_Fiscales objFromJson = new JavaScriptSerializer().Deserialize<Regimenes_Fiscales>(res);

            return Request.CreateResponse(HttpStatusCode.OK, objFromJson, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Ejemplo ListaSelAllTunnel JSON #: webapi/Regimenes_Fiscales/ListaSelAllTunnel/{user}/{password}?startRowIndex={startRowIndex}&maximumRows={maximumRows}&where={where}&order={order}
        /// </summary>
        /// <returns>Objeto JSON</returns>
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Decodes the upstream body as UTF-8 so accented text survives. The other tunnel
            // actions leave the WebClient's default encoding.
            client.Encoding = Encoding.UTF8;

            // Where and Order are appended only when non-empty, and each is percent-encoded. For
            // example, a space becomes %20 and a percent sign becomes %25.
            var res = client.DownloadString(baseApi +
                ApiControllerUrl + "/ListaSelAll" +
                "?startRowIndex=" + startRowIndex.ToString() +
                "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The upstream text is relayed unchanged as text/plain instead of being parsed and
            // serialized again.
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(res, Encoding.UTF8, "text/plain") };

            return response;
        }

        /// <summary>
        /// Ejemplo PostTunnel #: webapi/Regimenes_Fiscales/PostTunnel
        /// </summary>
        [HttpPost]
        public HttpResponseMessage PostTunnel(Regimenes_Fiscales emp, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Set after the Headers assignment, because assigning Headers replaces the whole
            // collection.
            client.Headers["Content-Type"] = "application/json";

            //Creamos un objeto de tipo Json Serializer
            var serializer = new JavaScriptSerializer();
            //Serializamos nuestro objeto
            var jsonData = serializer.Serialize(emp);

            // The upstream reply text (the new key or an error body) is wrapped again as a JSON
            // string.
            var res = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", jsonData);

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Ejemplo PutTunnel #: webapi/Regimenes_Fiscales/PutTunnel
        /// </summary>
        [HttpPut]
        public HttpResponseMessage PutTunnel(Regimenes_Fiscales emp, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            //Creamos un objeto de tipo Json Serializer
            var serializer = new JavaScriptSerializer();
            //Serializamos nuestro objeto
            var jsonData = serializer.Serialize(emp);

            // The Id query value is taken from emp.Clave, so the upstream Put's check that the
            // route id equals Clave holds.
            var res = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave), "PUT", jsonData);

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Ejemplo DeleteTunnel #: webapi/Regimenes_Fiscales/DeleteTunnel
        /// </summary>
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, String user, String password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            // Sends a DELETE with an empty body to the upstream Delete action and relays its reply
            // text as a JSON string.
            var res = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
    }
}
