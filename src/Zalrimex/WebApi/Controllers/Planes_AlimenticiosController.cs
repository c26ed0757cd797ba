/*
 * Serves HTTP endpoints for Planes_Alimenticios records by passing each request to the injected
 * IPlanes_AlimenticiosService and recording writes through ISpartan_Bitacora_SQLService. Read
 * actions return the service result as JSON with status 200. The insert, update, delete,
 * ID-generation, email and format actions call the service inside a try block. On both the success
 * path and the ServiceException path they build a Spartan_Bitacora_SQL entry with
 * BitacoraHelper.GetBitacora and insert it, then answer 200 with the service result or 500 with
 * the exception message. The Tunnel actions never touch the service; they call this controller's
 * own routes over HTTP at baseApi plus ApiControllerUrl, both set in the constructor, using
 * headers from TokenManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net;
using System.Security.Claims;
using System.Web.Http;

// ReSharper disable once RedundantUsingDirective
// ReSharper disable once CheckNamespace
using System.Web.Http.Results;

using oAuth.WebApi.Providers;

using System.Web.Http.ModelBinding;
using System.Text;
using System.Web.Security;
using System.Web.Script.Serialization;
using System.Net.Http.Formatting;
using System.Web;
using System.Data;

using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using oAuth.WebApi.Helpers;
using System.Configuration;

using Zalrimex.Core.Classes.Planes_Alimenticios;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// The two services and baseApi belong to each instance. ApiControllerUrl and object_id are
    /// static, so every instance of the controller shares them.
    /// </summary>
    public class Planes_AlimenticiosController : BaseApiController
    {
        #region Methods

            #region Constructors

                /// <summary>
                /// Both services arrive by constructor injection. The actions use them without null
                /// checks, so whoever builds the controller has to pass non-null instances.
                /// </summary>
                public Planes_AlimenticiosController(Zalrimex.Services.Planes_Alimenticios.IPlanes_AlimenticiosService service, Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService bitacoraService)
                {
                    this.service = service;
                    this.serviceBitacora = bitacoraService;

                    // Reads the DBBaseURL app setting, which the Tunnel actions put in front of
                    // ApiControllerUrl. If the key is absent, AppSettings yields null and ToString
                    // throws, so construction fails.
                    this.baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
                    // Because this is static, each construction rewrites the shared value with the
                    // same text. No separator is added between baseApi and this path, so baseApi
                    // has to end where "api/..." can follow directly.
                    ApiControllerUrl = "api/Planes_Alimenticios";
                }

            #endregion //Constructors

            #region Read Services Methods

                /// <summary>
                /// The false flag goes to GetByKey unchanged. The result is sent with status 200
                /// without a null check, so the client gets whatever the service returned for that
                /// id.
                /// </summary>
                [Authorize]
                public HttpResponseMessage Get(int id)
                {
                    // Obtener un objeto a partir de su identificador.
                    Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios ItemResult = service.GetByKey(id, false);

                    // Escribe un objeto en el cuerpo de la respuesta.

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemResult, Configuration.Formatters.JsonFormatter);
                }

                [Authorize]
                public HttpResponseMessage GetAll()
                {
                    // Returns the whole list from SelAll with no paging. GetAllTunnel downloads
                    // this route and serializes the result again.
                    IList<Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios> ItemsResult = service.SelAll(false);

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemsResult, Configuration.Formatters.JsonFormatter);
                }

                /// <summary>
                /// Paged read. The where and order strings default to empty when the query string
                /// leaves them out, and both go to the service as they are.
                /// </summary>
                [Authorize]
                [HttpGet]
                public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
                {
                    Zalrimex.Core.Classes.Planes_Alimenticios.Planes_AlimenticiosPagingModel ItemsResult = service.ListaSelAll(startRowIndex, maximumRows, where, order);

                    // The count uses the same where but no paging, so RowCount is the total of
                    // matching rows and not the page size. For example, asking for 10 rows when 37
                    // match returns 10 items with RowCount 37.
                    ItemsResult.RowCount = service.ListaSelAllCount(where);

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemsResult, Configuration.Formatters.JsonFormatter);
                }

                [Authorize]
                public HttpResponseMessage GetAllComplete()
                {
                    // Same shape as GetAll, except that it calls SelAllComplete with the same
                    // false flag.
                    IList<Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios> ItemsResult = service.SelAllComplete(false);

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemsResult, Configuration.Formatters.JsonFormatter);
                }

                /// <summary>
                /// Web API picks this overload when both where and order appear in the query
                /// string. They are passed straight to SelAll.
                /// </summary>
                [Authorize]
                public HttpResponseMessage GetAll(string where, string order)
                {
                    IList<Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios> ItemsResult = service.SelAll(false, where, order);

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemsResult, Configuration.Formatters.JsonFormatter);
                }

            #endregion //Read Services Methods

            #region Insert Service Method

                /// <summary>
                /// Has three outcomes. A valid model with a successful insert gives 200 and the
                /// service's Insert result as a string. A ServiceException gives 500 with its
                /// message. An invalid model gives 400 with the list of validation messages. A log
                /// entry is inserted on each of these paths.
                /// </summary>
                [Authorize]
                public HttpResponseMessage Post(Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios varPlanes_Alimenticios)
                {
                    // Validacion del entity
                    if (ModelState.IsValid)
                    {
                        // Inicializamos con -1 para identificar si hay algún error en el service
                        string ItemResult = "-1";

                        // Convert.ToInt32(ItemResult) further down needs Insert's result to be
                        // text that parses as an integer. A FormatException from that call is not
                        // caught here, because the catch handles only ServiceException.
                        try //Primero se intenta ejecutar el sig. codigo
                        {
                            //Se da el valor devuelto por service.Insert a ItemResult
                            ItemResult = Convert.ToString(service.Insert(varPlanes_Alimenticios));

                            // Create bitacora.
                            Spartan_Bitacora_SQL _bitacora = BitacoraHelper
                                .GetBitacora(
                                Request,
                                Planes_AlimenticiosController.object_id,
                                Convert.ToInt32(ItemResult),
                                BitacoraHelper.TypeSql.INSERT,
                                "sp_InsPlanes_Alimenticios",
                                new System.Web.Script.Serialization.JavaScriptSerializer()
                                    .Serialize(varPlanes_Alimenticios),
                                true);

                            // Insert bitacora.
                            serviceBitacora.Insert(_bitacora);
                        }
                        catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) //En caso de haber errores en el service entra al proceso catch para el control de errores
                        {
                            // No key exists when Insert fails, so 0 is logged as the record id.
                            Spartan_Bitacora_SQL _bitacora = BitacoraHelper
                                .GetBitacora(
                                Request,
                                Planes_AlimenticiosController.object_id,
                                0,
                                BitacoraHelper.TypeSql.INSERT,
                                "sp_InsPlanes_Alimenticios",
                                new System.Web.Script.Serialization.JavaScriptSerializer()
                                    .Serialize(varPlanes_Alimenticios),
                                true);

                            // Insert bitacora.
                            serviceBitacora.Insert(_bitacora);

                            //Response de sistemas
                            return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                        }

                        //Response de sistemas
                        return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemResult, Configuration.Formatters.JsonFormatter);
                    }

                    //Se obtienen los errores del entity
                    List<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                    // Each model-state error contributes its ErrorMessage, or its Exception's
                    // message when ErrorMessage is empty. The messages are joined with commas for
                    // the log, while the list itself becomes the 400 body. For example, errors
                    // "Semana required" and "Paciente required" are logged as "Semana
                    // required,Paciente required".
                    Spartan_Bitacora_SQL _bitacoraError = BitacoraHelper
                        .GetBitacora(
                        Request,
                        Planes_AlimenticiosController.object_id,
                        0,
                        BitacoraHelper.TypeSql.INSERT,
                        "sp_InsPlanes_Alimenticios",
                        new System.Web.Script.Serialization.JavaScriptSerializer()
                            .Serialize(varPlanes_Alimenticios),
                        false, 
                        String.Join(",", errors.ToArray()));
                    // Insert bitacora.
                    serviceBitacora.Insert(_bitacoraError);

                    //Se envian los errores al cliente
                    return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
                }

            #endregion //Insert Service Method

            #region Update Services Methods

                /// <summary>
                /// Both conditions must hold before updating: the model must be valid and the route
                /// id must equal the body's Folio. Failing either one takes the same 400 path.
                /// </summary>
                [Authorize]
                [HttpPut]
                public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios varPlanes_Alimenticios)
                {
                    // If the model is valid but id differs from Folio, ModelState holds no errors.
                    // The 400 body is then an empty list and the logged message is empty.
                    if (ModelState.IsValid && id == varPlanes_Alimenticios.Folio)
                    {
                        // "-1" is never sent to the client: Update overwrites it, or the catch
                        // returns 500 first.
                        string ItemResult = "-1";

                        try 
                        {
                            //Se manda actualizar el registro
                            ItemResult = Convert.ToString(service.Update(varPlanes_Alimenticios));

                            // Create bitacora.
                            Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPlanes_Alimenticios", new JavaScriptSerializer().Serialize(varPlanes_Alimenticios), true);

                            // Insert bitacora.
                            serviceBitacora.Insert(_bitacora);
                        }
                        catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) 
                        {
                            // This failure entry is flagged false and carries the exception
                            // message. The route id is logged because the record key is already
                            // known.
                            Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPlanes_Alimenticios", new JavaScriptSerializer().Serialize(varPlanes_Alimenticios), false, ex.Message);
                            // Insert bitacora.
                            serviceBitacora.Insert(_bitacora);

                            return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                        }

                        //Response sobre el service
                        return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemResult, Configuration.Formatters.JsonFormatter);
                    }
                    //Se obtienen los errores
                    var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();

                    // Logs the route id, which may differ from Folio when that mismatch is what
                    // led here.
                    Spartan_Bitacora_SQL _bitacoraError = BitacoraHelper
                       .GetBitacora(
                       Request,
                       Planes_AlimenticiosController.object_id,
                       id,
                       BitacoraHelper.TypeSql.UPDATE,
                       "sp_UpdPlanes_Alimenticios",
                       new System.Web.Script.Serialization.JavaScriptSerializer()
                           .Serialize(varPlanes_Alimenticios),
                       false,
                       String.Join(",", errors.ToArray()));
                    // Insert bitacora.
                    serviceBitacora.Insert(_bitacoraError);

                    //Se envian los errores al cliente
                    return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
                }

                /// <summary>
                /// Has no validation step: id goes straight to service.Delete. The id serialized as
                /// a bare JSON number is the logged payload on both paths.
                /// </summary>
                [Authorize]
                [HttpDelete]
                public HttpResponseMessage Delete(int id)
                {
                    // As in Put, "-1" is overwritten by Delete's result or never returned, because
                    // the catch returns first.
                    string ItemResult = "-1";

                    try 
                    {
                        //Se manda eliminar el registro
                        ItemResult = Convert.ToString(service.Delete(id));

                        // Create bitacora.
                        Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPlanes_Alimenticios", new JavaScriptSerializer().Serialize(id), true);

                        // Insert bitacora.
                        serviceBitacora.Insert(_bitacora);
                    }
                    catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) 
                    {
                        // Failure entry flagged false, with the exception message as its detail.
                        Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelPlanes_Alimenticios", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                        // Insert bitacora.
                        serviceBitacora.Insert(_bitacora);

                        return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                    }

                    //Response sobre el service
                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemResult, Configuration.Formatters.JsonFormatter);
                }

                /// <summary>
                /// Updates through Update_Datos_Generales without the ModelState or id checks that
                /// Put performs. The log's record key comes from the body's Folio, and the entry
                /// names the same stored procedure as Put.
                /// </summary>
                [Authorize]
                [HttpPut]
                public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios varPlanes_Alimenticios_Datos_Generales)
                {
                        string ItemResult = "-1";

                        try 
                        {
                            // Whatever Update_Datos_Generales returns is sent back as text with
                            // status 200.
                            ItemResult = Convert.ToString(service.Update_Datos_Generales(varPlanes_Alimenticios_Datos_Generales));

                            // Create bitacora.
                            Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, varPlanes_Alimenticios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPlanes_Alimenticios", new JavaScriptSerializer().Serialize(varPlanes_Alimenticios_Datos_Generales), true);

                            // Insert bitacora.
                            serviceBitacora.Insert(_bitacora);
                        }
                        catch (Zalrimex.Core.Exceptions.Service.ServiceException ex) 
                        {
                            // Reads Folio from the body again, so the failure entry points at the
                            // same record as the success entry would have.
                            Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, varPlanes_Alimenticios_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdPlanes_Alimenticios", new JavaScriptSerializer().Serialize(varPlanes_Alimenticios_Datos_Generales), false, ex.Message);
                            // Insert bitacora.
                            serviceBitacora.Insert(_bitacora);
                            return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                        }

                        return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemResult, Configuration.Formatters.JsonFormatter);

                }

                /// <summary>
                /// Reads one record through the paging query instead of GetByKey, filtering on
                /// Folio with a where string built from id. ListaSelAll(1, 1, ...) asks for the
                /// first row, at most one. First() throws InvalidOperationException when no record
                /// has that Folio, so an unknown id ends in a server error rather than a 200.
                /// </summary>
                [Authorize]
                public HttpResponseMessage Get_Datos_Generales(int id)
                {
                    // Obtener un objeto a partir de su identificador.
                    Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios ItemResult = service.ListaSelAll(1,1, "Planes_Alimenticios.Folio='" + id.ToString() + "'", "").Planes_Alimenticioss.First();
                    // A fresh instance is filled field by field. Any property not copied below
                    // keeps its default value in the response.
                    Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios Planes_Alimenticios = new Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios();

                    // Each stored field is copied together with its companion property of the same
                    // prefix, such as Paciente with Paciente_Pacientes, so both reach the client.
                    Planes_Alimenticios.Folio = ItemResult.Folio;
                    Planes_Alimenticios.Fecha_de_Registro = ItemResult.Fecha_de_Registro;
                    Planes_Alimenticios.Hora_de_Registro = ItemResult.Hora_de_Registro;
                    Planes_Alimenticios.Usuario_que_Registra = ItemResult.Usuario_que_Registra;
                    Planes_Alimenticios.Usuario_que_Registra_Spartan_User = ItemResult.Usuario_que_Registra_Spartan_User;
                    Planes_Alimenticios.Fecha_inicio_del_Plan = ItemResult.Fecha_inicio_del_Plan;
                    Planes_Alimenticios.Fecha_fin_del_Plan = ItemResult.Fecha_fin_del_Plan;
                    Planes_Alimenticios.Semana = ItemResult.Semana;
                    Planes_Alimenticios.Paciente = ItemResult.Paciente;
                    Planes_Alimenticios.Paciente_Pacientes = ItemResult.Paciente_Pacientes;
                    Planes_Alimenticios.Estatus = ItemResult.Estatus;
                    Planes_Alimenticios.Estatus_Estatus = ItemResult.Estatus_Estatus;
                    

                    // Escribe un objeto en el cuerpo de la respuesta.

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, Planes_Alimenticios, Configuration.Formatters.JsonFormatter);
                }

            #endregion //Update Services Methods

            #region Services discretionaly created

                /// <summary>
                /// Inserts a Planes_Alimenticios with all defaults and returns the key the service
                /// produces for it. Each call creates a new row.
                /// </summary>
                [Authorize]
                [HttpGet]
                public HttpResponseMessage Planes_AlimenticiosGenerateID()
                {
                    Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios Planes_Alimenticios = new Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios();

                    // Inicializacion de la propiedad
                    string ItemResult = "-1";

                    try
                    {
                        // The same Insert as Post, but without model validation, since the object
                        // is built here and not bound from the request.
                        ItemResult = Convert.ToString(service.Insert(Planes_Alimenticios));

                        // Create bitacora.
                        Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, Convert.ToInt32(ItemResult), BitacoraHelper.TypeSql.INSERT, "sp_Planes_AlimenticiosGenerateID", new JavaScriptSerializer().Serialize(Planes_Alimenticios), true);

                        // Insert bitacora.
                        serviceBitacora.Insert(_bitacora);
                    }
                    catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                    {
                        // Logged with 0 as the record id because no key was produced.
                        Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, Planes_AlimenticiosController.object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Planes_AlimenticiosGenerateID", new JavaScriptSerializer().Serialize(Planes_Alimenticios), true);
                        // Insert bitacora.
                        serviceBitacora.Insert(_bitacora);

                        return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                    }

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, ItemResult, Configuration.Formatters.JsonFormatter);
                }

                /// <summary>
                /// Copies the four Datos_Correo fields and asks the service to send. A true result
                /// gives 200 with true, false gives 400 with false, and a ServiceException gives
                /// 500 with its message. The recipient address, not the body, is logged as the
                /// payload.
                /// </summary>
                [Authorize]
                [HttpPost]
                public HttpResponseMessage SenEmailFormat(Datos_Correo dtoscorreo)
                {
                    int iddocum = dtoscorreo.id;
                    string to = dtoscorreo.to;
                    string subject = dtoscorreo.subject;
                    string body = dtoscorreo.body;

                    // Starts as an empty entry and is replaced by GetBitacora on every path before
                    // it is inserted.
                    Spartan_Bitacora_SQL _bitacora = new Spartan_Bitacora_SQL();
                    try
                    {
                        bool respuesta = service.SenEmailFormat(iddocum, to, subject, body);
                        if (respuesta)
                        {
                            // Flagged true only when the service reports the send succeeded.
                            _bitacora = BitacoraHelper.GetBitacora(Request, object_id, iddocum, BitacoraHelper.TypeSql.DELETE, "Send_Email_Format services", to, true);
                            serviceBitacora.Insert(_bitacora);
                            return Request.CreateResponse(System.Net.HttpStatusCode.OK, true);
                        }
                        else
                        {
                            // A false result from the service is logged as failed, but without a
                            // message, since no exception was thrown.
                            _bitacora = BitacoraHelper.GetBitacora(Request, object_id, iddocum, BitacoraHelper.TypeSql.DELETE, "Send_Email_Format services", to, false);
                            serviceBitacora.Insert(_bitacora);
                            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, false);
                        }
                    }
                    catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                    {
                        _bitacora = BitacoraHelper.GetBitacora(Request, object_id, iddocum, BitacoraHelper.TypeSql.DELETE, "Send_Email_Format services", to, false, ex.Message);
                        serviceBitacora.Insert(_bitacora);

                        return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                    }
                }

                /// <summary>
                /// Has the service write the format for id under the mapped file folder. Returns a
                /// relative URL made by appending the service's returned text to a fixed prefix.
                /// </summary>
                [Authorize]
                [HttpGet]
                public HttpResponseMessage ObtenerFormato(int id)
                {
                    // The prefix has no trailing "/", so the service's text is joined directly. If
                    // GuardaFormat returned "/plan.pdf", the response would be
                    // "api/Planes_Alimenticios/ObtenerFormato/Files/plan.pdf".
                    string url = "api/Planes_Alimenticios/ObtenerFormato/Files";

                    try
                    {
                    // MapPath turns the configured virtual folder into a physical server path. It
                    // depends on HttpContext.Current, so it works only while an ASP.NET request is
                    // being handled.
                    string filename = System.Web.HttpContext.Current.Server.MapPath(oAuth.WebApi.GlobalParameterConfiguration.FileFolderLocation); ;

                    url += service.GuardaFormat(id, filename);

                        // Insert bitacora.
                        Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, id, id, BitacoraHelper.TypeSql.INSERT, "Obtener Formato Planes Alimenticios", url, true);
                        // The success entry passes id in both the object and record positions, and
                        // logs the full URL as its payload.
                        serviceBitacora.Insert(_bitacora);
                    }
                    catch (Zalrimex.Core.Exceptions.Service.ServiceException ex)
                    {
                        // On failure, url still holds the bare prefix because the append never
                        // happened, so that is what is logged.
                        Spartan_Bitacora_SQL _bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "Obtener Formato Planes Alimenticios", url, true);
                        // Insert bitacora.
                        serviceBitacora.Insert(_bitacora);
                        return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                    }


                    // The relative path is sent as a JSON string. The client resolves it against
                    // the API root.
                    return Request.CreateResponse(System.Net.HttpStatusCode.OK,url, Configuration.Formatters.JsonFormatter);
                }

            #endregion

            #region Tunnel Methods

                /// <summary>
                /// Method with web Client that recive all records from Planes_Alimenticios table
                /// </summary>
                /// <param name="user">System user</param>
                /// <param name="password">User's password</param>
                /// <returns>Http Response</returns>
                [HttpGet]
                public HttpResponseMessage GetAllTunnel(string user, string password)
                {
                    // New object Webclient
                    WebClient wc = new WebClient();
                    // The returned header collection replaces the WebClient's headers entirely,
                    // which sets the credentials for the call to the GetAll route.
                    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                    // Get all WebAPI results JSON and save in string
                    string ItemResult = wc.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

                    // Deserealize JSON and save in object
                    List<Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios> sd = new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios>>(ItemResult);

                    // Return http reponse with object
                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, sd, Configuration.Formatters.JsonFormatter);
                }

                /// <summary>
                /// Method with web Client that recive specific records from Planes_Alimenticios table
                /// </summary>
                /// <param name="id">Planes_Alimenticios ID to search for</param>
                /// <param name="user">System user</param>
                /// <param name="password">User's password</param>
                /// <returns>Http Response</returns>
                [HttpGet]
                public HttpResponseMessage GetTunnel(int id, string user, string password)
                {
                    //Cliente web
                    WebClient wc = new WebClient();
                    // DownloadString throws WebException when the target route answers with a
                    // non-success status. This action does not catch it.
                    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

                    //url "http://{ip}/{aplicacion}/api/{controlador}?id={1...N}"
                    string ItemResult = wc.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());

                    // The downstream JSON is deserialized and then serialized again by the JSON
                    // formatter, so the client gets the same shape the Get route produced.
                    Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios sd = new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios>(ItemResult);

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, sd, Configuration.Formatters.JsonFormatter);

                }

                /// <summary>
                /// Escapes Where and Order and adds them only when they are non-empty, so otherwise
                /// ListaSelAll falls back to its empty defaults. Setting UTF-8 makes non-ASCII
                /// characters in the response decode correctly.
                /// </summary>
                [HttpGet]
                public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
                {
                    // Call do Object Client and save WebService Response
                    WebClient wc = new WebClient { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password), Encoding = UTF8Encoding.UTF8 };

                    //"http://{ip}/{aplicacion}/api/{controlador}?startRowIndex={1}&maximumRows={1}&Where={LINQ}&Order={1}"
                    string ItemResult = wc.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() + (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

                    // Unlike the other tunnels, this one returns the downstream body unchanged as
                    // text/plain instead of deserializing it.
                    HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK)
                    {
                        Content = new StringContent(ItemResult, Encoding.UTF8, "text/plain")
                    };

                    return result;
                }

                /// <summary>
                /// Method with web Client that insert a record from table Planes_Alimenticios
                /// </summary>
                /// <param name="emp">Planes_Alimenticios Object</param>
                /// <param name="user">System user</param>
                /// <param name="password">User's password</param>
                /// <returns>Http Response</returns>
                [HttpPost]
                public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios emp, string user, string password)
                {
                    //web Client Object
                    WebClient wc = new WebClient();
                    // Gets the credential headers for the call to the Post route.
                    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                    // Content-Type is set after the header collection is replaced; setting it
                    // earlier would lose it. It lets the Post route bind the JSON body.
                    wc.Headers["Content-Type"] = "application/json";

                    //Serealize
                    string ItemResult = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp);

                    //PostObject - "http://{ip}/{aplicacion}/api/{controlador}/{metodos}"
                    string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", ItemResult);

                    // result is the Post route's raw response text. It is returned as a string, so
                    // that JSON text is itself serialized as a JSON string.
                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }

                /// <summary>
                /// Method that update a record on table Planes_Alimenticios
                /// </summary>
                /// <param name="emp">Planes_Alimenticios Object</param>
                /// <param name="user">System user</param>
                /// <param name="password">User's password</param>
                /// <returns>Http Response</returns>
                [HttpPut]
                public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Planes_Alimenticios.Planes_Alimenticios emp, string user, string password)
                {
                    //web Client Object
                    WebClient wc = new WebClient();
                    // Replaces the headers with the credential set before Content-Type is added on
                    // the next line.
                    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                    wc.Headers["Content-Type"] = "application/json";

                    //Serealize
                    string ItemResult = (new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(emp)); 
                    
                    // The route id is taken from emp.Folio, so Put's id-to-Folio check passes
                    // whenever the body arrives intact.
                    string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString()), "PUT",ItemResult);

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }

                [HttpDelete]
                public HttpResponseMessage DeleteTunnel(int id, string user, string password)
                {
                    //web Client Object
                    WebClient wc = new WebClient();
                    // Same header order as the other write tunnels: the credentials first, then
                    // Content-Type on top.
                    wc.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
                    wc.Headers["Content-Type"] = "application/json";

                    // UploadString needs a body argument, so an empty string is sent. The id
                    // travels in the query string, which the Delete route binds.
                    string result = wc.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                }

                #endregion //Tunnel Methods

        #endregion

        #region Objects

                /// <summary>
                /// Request body for SenEmailFormat. id names the record the email is about; it is
                /// passed to the service and logged as the record key.
                /// </summary>
                public class Datos_Correo
                {
                    public int id { get; set; }
                    public string to { get; set; }
                    public string subject { get; set; }
                    public string body { get; set; }
                }

        #endregion

        #region Properties

            /// <summary>
            /// The data service used by every action except the Tunnel ones. It is set only in the
            /// constructor.
            /// </summary>
            private Zalrimex.Services.Planes_Alimenticios.IPlanes_AlimenticiosService service;
            /// <summary>
            /// Receives one log entry for each write-path outcome in the actions above.
            /// </summary>
            private Zalrimex.Services.Spartan_Bitacora_SQL.ISpartan_Bitacora_SQLService serviceBitacora;

            /// <summary>
            /// Public and set only by the constructor from DBBaseURL. The Tunnel actions put it in
            /// front of every downstream URL.
            /// </summary>
            public string baseApi;
            /// <summary>
            /// Static and rewritten by each constructor, so all instances read the same route
            /// prefix.
            /// </summary>
            public static string ApiControllerUrl { get; set; }

        #endregion // Properties

        /// <summary>
        /// Passed as the object identifier in most of the log entries built here. The success path
        /// of ObtenerFormato passes the record id in that position instead.
        /// </summary>
        private static int object_id = 44568;
    }
}
