/*
 * Serves Interpretacion_IMC records over HTTP by passing each action to the injected
 * IInterpretacion_IMCService. Reads come back as JSON with status 200. Each write action first
 * calls the service and then writes a row through the Spartan_Bitacora_SQL service. That row is
 * built by BitacoraHelper.GetBitacora from the request, object_id, the record key, the SQL
 * operation kind, a procedure name and the serialized payload. A ServiceException is logged and
 * turned into a 500 carrying its message, and invalid model state is logged and returned as a 400
 * with the error list. The tunnel actions call this same controller's routes over HTTP at baseApi
 * plus ApiControllerUrl, using auth headers from TokenManager, so they rely on the constructor
 * having set both values.
 */
namespace Zalrimex.WebApi.Controllers
{

    #region Using Directives
    // System.
    using System;
    using System.Linq;
    using System.Web.Http;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;

    // MyProject. 
    using Zalrimex.Core.Classes.Interpretacion_IMC;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Interpretacion_IMC;
    using Zalrimex.Services;
    // Custom.
    using System.Configuration;
    using oAuth.WebAPI.Consumer;
    using Helpers = oAuth.WebApi.Helpers;

    #endregion

    /// <summary>
    /// Controller built with its two services passed to the constructor; every instance shares the
    /// static ApiControllerUrl and object_id.
    /// </summary>
    public class Interpretacion_IMCController : BaseApiController
    {
        #region Properties
        /// <summary>
        /// Static, so one value is shared by all instances and requests; the constructor sets it,
        /// and the tunnel actions read it to build their target URLs.
        /// </summary>
        public static string ApiControllerUrl
        { get; set; }
        #endregion

        #region Constantes

        /// <summary>
        /// Passed as the second argument to every GetBitacora call, so all log rows written by this
        /// controller carry the same identifier.
        /// </summary>
        private static int object_id = 44386;

        #endregion

        #region Variables

        private Zalrimex.Services.Interpretacion_IMC.IInterpretacion_IMCService service;
        private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Prefix of every tunnel URL; it is joined to ApiControllerUrl with no separator added, so
        /// it has to end with '/' for the path to join correctly.
        /// </summary>
        public string baseApi;


        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public Interpretacion_IMCController(Zalrimex.Services.Interpretacion_IMC.IInterpretacion_IMCService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
            : base()
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // If the DBBaseURL key is absent, AppSettings returns null and ToString throws, so the
            // controller cannot be constructed.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // Written on every construction with the same relative route, so the tunnel methods
            // always see a set value once any instance exists.
            ApiControllerUrl = "api/Interpretacion_IMC";
        }
        #endregion

        #region [ GET ]
        /// <summary>
        /// GET : api/Interpretacion_IMC/Get
        /// </summary>
        /// <returns>Response with the Interpretacion_IMC entity.</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // There is no check here for a missing record; whatever GetByKey returns is serialized
            // as it is.
            Interpretacion_IMC item = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<controller>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            // Returns the whole set from SelAll with no filtering or paging.
            IList<Interpretacion_IMC> items = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The page and the total are fetched by two separate calls using the same where
            // filter.
            Interpretacion_IMCPagingModel result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // Overwrites RowCount with the total number of matching rows, so the pager gets the
            // full count and not the page size. For example, with maximumRows 10 and 25 matches,
            // the list holds at most 10 items and RowCount is 25.
            result.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        // GET api/<controller>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same response shape as GetAll, but the rows come from SelAllComplete.
            IList<Interpretacion_IMC> items = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        // GET api/<controller>
        [Authorize]
        public HttpResponseMessage GetAll(
                                          string where,
                                          string order
                                         )
        {
            // Web API picks this overload over the parameterless GetAll when where and order are
            // in the query string; both strings go to the service unchanged.
            IList<Interpretacion_IMC> items = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region [ POST ]
        /// <summary>
        /// POST : api/Interpretacion_IMC/Post
        /// </summary>
        /// <param name="varInterpretacion_IMC"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post([FromBody]Interpretacion_IMC varInterpretacion_IMC)
        {
            // ModelState reflects Web API's binding and validation of the request body.
            if (ModelState.IsValid)
            {
                // Exceptions other than ServiceException are not caught below, so they leave the
                // method without any log write.
                string result = "-1";
                try
                {
                    // The service's return value becomes the response body and is also parsed back
                    // with Convert.ToInt32 as the log key, so it must be convertible to an int.
                    result = Convert.ToString(service.Insert(varInterpretacion_IMC));

                    //inserta objeto en la bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                             object_id,
                             Convert.ToInt32(result),
                             Helpers.BitacoraHelper.TypeSql.INSERT,
                             "sp_InsInterpretacion_IMC",
                             new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC),
                             true);
                    // This log write is inside the try block, so a ServiceException thrown by it
                    // is also caught below and yields a 500 even though the insert already ran.
                    this.serviceBitacora.Insert(o);
                }
                catch (ServiceException ex)
                {
                    //inserta objeto en la bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                             object_id,
                             0,
                             Helpers.BitacoraHelper.TypeSql.INSERT,
                             "sp_InsInterpretacion_IMC",
                             new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC),
                             true);
                    // Logs under key 0, because no id was produced.
                    this.serviceBitacora.Insert(o);
                 
                    // The body is the exception message, with the format chosen by content
                    // negotiation rather than forced to JSON.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                // Success returns the inserted record's key as a JSON string.
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects every error from every model state entry. Each one uses ErrorMessage
                // unless that is empty, otherwise the attached exception's message; two invalid
                // fields give a list of two messages.
                var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                     object_id,
                     0,
                     Helpers.BitacoraHelper.TypeSql.INSERT,
                             "sp_InsInterpretacion_IMC",
                     new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC),
                     false,
                    string.Join(",", errors.ToArray()));
                // The failure row is written with flag false and the errors joined by commas as
                // its message.
                this.serviceBitacora.Insert(o);

                // The 400 body is the error list itself.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
        #endregion

        #region [ PUT ]
        /// <summary>
        /// PUT : api/Interpretacion_IMC/Put
        /// </summary>
        /// <param name="id"></param>
        /// <param name="varInterpretacion_IMC"></param>
        /// <returns></returns>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, [FromBody]Interpretacion_IMC varInterpretacion_IMC)
        {
            // The route id must equal the body's Folio. For example, id 5 with Folio 6 falls to
            // the else branch and returns a 400 even when the model is valid, in which case the
            // error list is empty.
            if (ModelState.IsValid && id == varInterpretacion_IMC.Folio)
            {
                string result = "-1";
                try
                {
                    // The response carries the Update result as a string.
                    result = Convert.ToString(service.Update(varInterpretacion_IMC));

                    //inserta objeto en la bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                             object_id,
                             id,
                             Helpers.BitacoraHelper.TypeSql.UPDATE,
                             "sp_UpdInterpretacion_IMC",
                             new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC),
                             true,
                             null);
                    // The row is logged under the route id, which the check above made equal to
                    // Folio.
                    this.serviceBitacora.Insert(o);
                }
                catch (ServiceException se_ex)
                {
                    //inserta objeto en la bitacora
                    Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                      object_id,
                             id,
                             Helpers.BitacoraHelper.TypeSql.UPDATE,
                             "sp_UpdInterpretacion_IMC",
                             new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC),
                             false,
                            se_ex.Message);
                    // The failure row carries flag false and the exception message.
                    this.serviceBitacora.Insert(o);

                    // The 500 body is only the exception message.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se_ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Builds the same error list as in Post; when only the id/Folio check failed, it
                // is empty.
                var errors = ModelState.Where(m => m.Value.Errors.Count > 0).SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                    object_id,
                             id,
                             Helpers.BitacoraHelper.TypeSql.UPDATE,
                             "sp_UpdInterpretacion_IMC",
                    new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC),
                    false,
                   string.Join(",", errors.ToArray()));
                // Logged under the route id with the joined errors, even when that list is empty.
                this.serviceBitacora.Insert(o);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Has no body and no model state; the id from the route or query is the only input.
        /// </summary>
        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string result = "-1";
            try
            {
                // Whatever Delete returns is sent back as a string.
                result = Convert.ToString(service.Delete(id));

                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                         object_id,
                         id,
                         Helpers.BitacoraHelper.TypeSql.DELETE,
                         "sp_DelInterpretacion_IMC",
                         new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),
                         true,
                         null);
                this.serviceBitacora.Insert(o);
            }
            catch (ServiceException se_ex)
            {
                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                  object_id,
                         id,
                         Helpers.BitacoraHelper.TypeSql.DELETE,
                         "sp_DelInterpretacion_IMC",
                         new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id),
                         false,
                        se_ex.Message);
                // The failure row keeps the id and the exception message.
                this.serviceBitacora.Insert(o);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, se_ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Skips model state validation and the id/Folio check that Put uses. The key comes only
        /// from the body's Folio, and the log uses the same procedure name as Put.
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales([FromBody]Interpretacion_IMC varInterpretacion_IMC_Datos_Generales)
        {
            string result = "-1";
            try
            {
                // Goes through the service's separate Update_Datos_Generales path rather than
                // Update.
                result = Convert.ToString(service.Update_Datos_Generales(varInterpretacion_IMC_Datos_Generales));

                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                         object_id,
                         varInterpretacion_IMC_Datos_Generales.Folio,
                         Helpers.BitacoraHelper.TypeSql.UPDATE,
                         "sp_UpdInterpretacion_IMC",
                         new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC_Datos_Generales),
                         true,
                         null);
                this.serviceBitacora.Insert(o);
            }
            catch (ServiceException se_ex)
            {
                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o = Helpers.BitacoraHelper.GetBitacora(Request,
                  object_id,
                         varInterpretacion_IMC_Datos_Generales.Folio,
                         Helpers.BitacoraHelper.TypeSql.UPDATE,
                         "sp_UpdInterpretacion_IMC",
                         new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varInterpretacion_IMC_Datos_Generales),
                         false,
                        se_ex.Message);
                this.serviceBitacora.Insert(o);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, se_ex.Message);
            }
            
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region [ Get ]
        // GET api/Interpretacion_IMC
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
        	
            // Loads a single row through the paged query, filtered on Folio and with no ordering.
            // First throws if nothing matches, and since that exception is not caught here it
            // becomes an error response from Web API.
            Interpretacion_IMC Interpretacion_IMCitem = service.ListaSelAll(1, 1, "Interpretacion_IMC.Folio='" + id.ToString() + "'","").Interpretacion_IMCs.First<Interpretacion_IMC>();
										
            // Copies five fields into a new object, so the response carries only these and every
            // other property keeps its default value.
            Interpretacion_IMC item = new Interpretacion_IMC();              
                        item.Folio = Interpretacion_IMCitem.Folio;
               
                        item.Nombre = Interpretacion_IMCitem.Nombre;
               
                        item.Descripcion = Interpretacion_IMCitem.Descripcion;
               
                        item.Limite_inferior = Interpretacion_IMCitem.Limite_inferior;
               
                        item.Limite_superior = Interpretacion_IMCitem.Limite_superior;
               
                      

            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region [ Metodos ]

        /// <summary>
        /// Permite Obtener el id de una nuevo Interpretacion_IMC por Aut_Incremental
        /// </summary>
        /// <returns>Returns a new id from Interpretacion_IMC.</returns>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Interpretacion_IMCGenerateID()
        {
            // A blank entity is inserted only to get a new key from the service; that key is the
            // result.
            Interpretacion_IMC o = new Interpretacion_IMC();
            string result = "-1";
            try
            {
                // The return value must be convertible to an int, because the log key below is
                // parsed from it.
                result = Convert.ToString(service.Insert(o));
                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o2 = Helpers.BitacoraHelper.GetBitacora(Request,
                         object_id,
                         Convert.ToInt32(result),
                         Helpers.BitacoraHelper.TypeSql.INSERT,
                         "sp_Interpretacion_IMCGenerateID",
                         new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(o),
                         true);
                // Logs the insert of the blank entity under the new key.
                this.serviceBitacora.Insert(o2);
            }
            catch (ServiceException ex)
            {
                //inserta objeto en la bitacora
                Zalrimex.Core.Classes.Spartan_Bitacora_SQL.Spartan_Bitacora_SQL o2 = Helpers.BitacoraHelper.GetBitacora(Request,
                         object_id,
                         0,
                         Helpers.BitacoraHelper.TypeSql.INSERT,
                         "sp_Interpretacion_IMCGenerateID",
                         new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(o),
                         true);
                // On failure the row is logged under key 0, as in Post.
                this.serviceBitacora.Insert(o2);

                // The 500 body is only the exception message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            // Success returns the new key as a JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #region [ Tuneles ]

        /// <summary>
        /// Tunel para obtener la lista de Interpretacion_IMC
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The tunnel actions have no [Authorize]; they authenticate downstream by passing the
            // given user and password to TokenManager.
            WebClient client = new WebClient();

            // Replaces the client's entire header collection with the one TokenManager returns.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // Calls this controller's GetAll over HTTP. DownloadString throws WebException on a
            // non-success status, and it is not caught here.
            string json = client.DownloadString(baseApi + Interpretacion_IMCController.ApiControllerUrl + "/GetAll");

            // The downstream JSON is parsed into entities and then serialized again by Web API's
            // JSON formatter.
            List<Interpretacion_IMC> myObject = (List<Interpretacion_IMC>)new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize(json, typeof(List<Interpretacion_IMC>));

            return Request.CreateResponse(HttpStatusCode.OK, myObject, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);

            // The id is appended to the query string as a number, so no escaping is needed.
            string json = client.DownloadString(baseApi + Interpretacion_IMCController.ApiControllerUrl + "/Get?id=" + id);

            Interpretacion_IMC myObject = (Interpretacion_IMC)new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize(json, typeof(Interpretacion_IMC));

            return Request.CreateResponse(HttpStatusCode.OK, myObject, Configuration.Formatters.JsonFormatter);
        }
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8, so only here is the downstream text decoded as UTF-8.
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are appended only when non-empty, and are escaped. For example,
            // Where "Folio=3" becomes "&Where=Folio%3D3", and Web API's case-insensitive query
            // binding matches it to the where parameter.
            string json = client.DownloadString(baseApi + Interpretacion_IMCController.ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downstream JSON is passed through unparsed as text/plain, unlike the other
            // tunnels.
            return new HttpResponseMessage()
            {
                StatusCode = HttpStatusCode.OK,
                Content = new StringContent(json, System.Text.Encoding.UTF8, "text/plain")
            };
        }
        [HttpPost]
        public HttpResponseMessage PostTunnel(Interpretacion_IMC emp, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Set after the headers were replaced, so it is added to TokenManager's collection.
            client.Headers["Content-Type"] = "application/json";
            String json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // The downstream response body is taken as raw text and then serialized again as a
            // JSON string.
            string myObject = client.UploadString(new Uri(baseApi + Interpretacion_IMCController.ApiControllerUrl + "/Post"), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, myObject, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Interpretacion_IMC emp, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            String json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);
            // Uses Folio as the query Id, so the forwarded request passes Put's check that id
            // equals Folio.
            string myObject = client.UploadString(new Uri(baseApi + Interpretacion_IMCController.ApiControllerUrl + "/Put?Id=" + emp.Folio), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, myObject, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();

            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // Sends DELETE with an empty body through UploadString; the id travels only in the
            // query string.
            string myObject = client.UploadString(new Uri(baseApi + Interpretacion_IMCController.ApiControllerUrl + "/Delete?id=" + id), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, myObject, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
