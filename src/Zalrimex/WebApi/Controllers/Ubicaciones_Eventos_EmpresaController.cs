#region Using Directives

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.ModelBinding;

using System.Web.Script.Serialization;

using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Services.Ubicaciones_Eventos_Empresa;



using oAuth.WebApi.Helpers;

#endregion

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Every write action records a Spartan_Bitacora_SQL entry through serviceBitacora with
    /// object_id, the operation type, a stored procedure name, the JSON of the payload, a success
    /// flag and the error text. The *Tunnel actions call this same controller again over HTTP at
    /// baseApi + ApiControllerUrl.
    /// </summary>
    public class Ubicaciones_Eventos_EmpresaController : BaseApiController
    {
        #region Fields (2)

        private IUbicaciones_Eventos_EmpresaService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;
        
        public string baseApi;
        
        #endregion Fields

        #region Constructors (1)
        public static string ApiControllerUrl { get; set; }
        /// <summary>
        /// Este constructor se encarga de instanciar la clase.
        /// </summary>
        public Ubicaciones_Eventos_EmpresaController(IUbicaciones_Eventos_EmpresaService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;
            // If the "DBBaseURL" key is absent, ToString on the null value throws and the
            // controller cannot be built. The tunnel URLs append ApiControllerUrl with no
            // separator, so this value must end with a slash.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            
            // This static property is reassigned on every construction, always with the same
            // value, and every tunnel URL starts from it.
            ApiControllerUrl = "api/Ubicaciones_Eventos_Empresa";

        }

        #endregion Constructors

        #region Methods (15)

        #region Public Methods (14)

        #region Catalogued

        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener un objeto Ubicaciones_Eventos_Empresa y mandarlo en formato Json.
        /// </summary>
        /// <param name="id">Corresponde al identificador único para obtener un objeto Ubicaciones_Eventos_Empresa.</param>
        /// <returns>HttpResponseMessage</returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa Ubicaciones_Eventos_Empresa = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, Ubicaciones_Eventos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener todas las Ubicaciones_Eventos_Empresas.
        /// </summary>
        /// <returns>HttpResponseMessage</returns>        
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa> Ubicaciones_Eventos_Empresas = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, Ubicaciones_Eventos_Empresas, Configuration.Formatters.JsonFormatter);
        }
        
        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener todos los registros paginados.
        /// </summary>
        /// <returns>HttpResponseMessage</returns>					
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Ubicaciones_Eventos_EmpresaPagingModel pagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            
            // The count uses the same where filter as the page, so RowCount is the total of
            // matching rows, not the number of rows in this page.
            pagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, pagingModel, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener todas las Ubicaciones_Eventos_Empresas,Incluyendo Sus FK.
        /// </summary>
        /// <returns>HttpResponseMessage</returns>        
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa> Ubicaciones_Eventos_Empresas = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, Ubicaciones_Eventos_Empresas, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener todas las Ubicaciones_Eventos_Empresas.
        /// </summary>
        /// <returns>HttpResponseMessage</returns>        
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa> Ubicaciones_Eventos_Empresas = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, Ubicaciones_Eventos_Empresas, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para agregar nuevos Ubicaciones_Eventos_Empresa al sistema mediante un objeto en formato Json.
        /// </summary>
        /// <param name="varUbicaciones_Eventos_Empresa">Es un objeto Ubicaciones_Eventos_Empresa validado que debe ser guardado en la bd.</param>
        /// <returns>HttpResponseMessage</returns>        
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa varUbicaciones_Eventos_Empresa)
        {
            if (ModelState.IsValid)
            {
                string res = "-1";

				try
				{
                    res = Convert.ToString(service.Insert(varUbicaciones_Eventos_Empresa));

					// Convert.ToInt32(res) needs the insert result to be numeric. Only
					// ServiceException is caught, so any other exception here propagates without a
					// log entry.
					Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(res), BitacoraHelper.TypeSql.INSERT,
                        "sp_InsUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), true, null);
					serviceBitacora.Insert(log);
				}
				catch (ServiceException dex)
				{
					// No key was produced, so 0 stands in as the record id in the failure log.
					Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, 
					    "sp_InsUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), false, dex.Message);
					serviceBitacora.Insert(log);

					// The service message goes back as the body of the 500 response.
					return Request.CreateResponse(HttpStatusCode.InternalServerError, dex.Message);
				}
                return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
            }

            // Al llegar acá algo anduvo mal retornar un error de validación.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
			
			// The messages are joined with commas for the single log field, while the response
			// keeps them as a list.
			Spartan_Bitacora_SQL logError = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsUbicaciones_Eventos_Empresa", 
				new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), false, string.Join(",", errors.ToArray()));
			serviceBitacora.Insert(logError);
				
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }
		
		/// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para actualizar la información de un objeto Ubicaciones_Eventos_Empresa en caso de que ya exista,
        /// para ello debe mandar el objeto Json y el id.
        /// </summary>
        /// <param name="id">Corresponde al identificador único de un objeto Ubicaciones_Eventos_Empresa.</param>
        /// <param name="varUbicaciones_Eventos_Empresa">Es el objeto Ubicaciones_Eventos_Empresa que se desea actualizar en la base de datos.</param>
        /// <returns>HttpResponseMessage</returns>        
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa varUbicaciones_Eventos_Empresa)
        {
            // The route id must equal the body's Folio. When the model is valid but the ids
            // differ, the request falls through to the 400 branch with an empty error list and an
            // empty log message.
            if (ModelState.IsValid && id == varUbicaciones_Eventos_Empresa.Folio)
            {
                string res = "-1";
				
				try
				{
                    res = Convert.ToString(service.Update(varUbicaciones_Eventos_Empresa));

					Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, 
					    "sp_UpdUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), true, null);
					serviceBitacora.Insert(log);
				}
				catch (ServiceException dex)
				{
					Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, 
					    "sp_UpdUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), false, dex.Message);
					serviceBitacora.Insert(log);
	
					return Request.CreateResponse(HttpStatusCode.InternalServerError, dex.Message);
				}
				
                return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
            }

            // Al llegar acá algo anduvo mal retornar un error de validación.
            var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message)).ToList();
			
			Spartan_Bitacora_SQL logError = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdUbicaciones_Eventos_Empresa", 
				new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), false, string.Join(",", errors.ToArray()));
			serviceBitacora.Insert(logError);
            return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string res = "-1";

            try
            {
                res = Convert.ToString(service.Delete(id));

                // Only the id is serialized as the payload, because no entity is sent for a
                // delete.
                Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, 
                    "sp_DelUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(log);
            }
            catch (ServiceException dex)
            {
                Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, 
                    "sp_DelUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(id), false, dex.Message);
                serviceBitacora.Insert(log);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, dex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Especificamente para el formulario
        /// </summary>
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa varUbicaciones_Eventos_Empresa_Datos_Generales)
        {
            string res = "-1";
				
			try
			{
                res = Convert.ToString(service.Update_Datos_Generales(varUbicaciones_Eventos_Empresa_Datos_Generales));

				// The log uses the same procedure name as Put, so entries from the two actions
				// cannot be told apart by that field.
				Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, varUbicaciones_Eventos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, 
				    "sp_UpdUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa_Datos_Generales), true, null);
				serviceBitacora.Insert(log);
			}
			catch (ServiceException dex)
			{
				Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, varUbicaciones_Eventos_Empresa_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, 
				    "sp_UpdUbicaciones_Eventos_Empresa", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa_Datos_Generales), false, dex.Message);
				serviceBitacora.Insert(log);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, dex.Message);
			}
				
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
        /// <summary>
        /// Se utiliza especificamente para las pestaña datos generales del formulario
        /// </summary>
        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // The filter is where-clause text handed to ListaSelAll. For example, id 7 gives
            // "Ubicaciones_Eventos_Empresa.Folio='7'".
            string varUbicaciones_Eventos_Empresa_Filtro = "Ubicaciones_Eventos_Empresa.Folio='" + id + "'";

            // The call asks for one row. First() throws InvalidOperationException when no row
            // matches, so a missing record surfaces as an error, not as an empty 200.
            Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa Ubicaciones_Eventos_Empresa_t = service.ListaSelAll(1, 1, varUbicaciones_Eventos_Empresa_Filtro,"").Ubicaciones_Eventos_Empresas.First();
            // Only the fields copied below are sent, and every other property keeps its default
            // value. The braces that follow only group the assignments.
            Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa Ubicaciones_Eventos_Empresa = new Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa();
            { 
            Ubicaciones_Eventos_Empresa.Folio = Ubicaciones_Eventos_Empresa_t.Folio;
            Ubicaciones_Eventos_Empresa.Fecha_de_Registro = Ubicaciones_Eventos_Empresa_t.Fecha_de_Registro;
            Ubicaciones_Eventos_Empresa.Hora_de_Registro = Ubicaciones_Eventos_Empresa_t.Hora_de_Registro;
            Ubicaciones_Eventos_Empresa.Usuario_que_Registra = Ubicaciones_Eventos_Empresa_t.Usuario_que_Registra;
            Ubicaciones_Eventos_Empresa.Usuario_que_Registra_Spartan_User = Ubicaciones_Eventos_Empresa_t.Usuario_que_Registra_Spartan_User;
            Ubicaciones_Eventos_Empresa.Nombre = Ubicaciones_Eventos_Empresa_t.Nombre;
            Ubicaciones_Eventos_Empresa.Descripcion = Ubicaciones_Eventos_Empresa_t.Descripcion;
            Ubicaciones_Eventos_Empresa.Cupo = Ubicaciones_Eventos_Empresa_t.Cupo;
            Ubicaciones_Eventos_Empresa.Ubicacion_externa = Ubicaciones_Eventos_Empresa_t.Ubicacion_externa;
            Ubicaciones_Eventos_Empresa.Ubicacion_externa_Respuesta_Logica = Ubicaciones_Eventos_Empresa_t.Ubicacion_externa_Respuesta_Logica;
            Ubicaciones_Eventos_Empresa.Nombre_del_Lugar = Ubicaciones_Eventos_Empresa_t.Nombre_del_Lugar;
            Ubicaciones_Eventos_Empresa.Empresa = Ubicaciones_Eventos_Empresa_t.Empresa;
            Ubicaciones_Eventos_Empresa.Empresa_Empresas = Ubicaciones_Eventos_Empresa_t.Empresa_Empresas;
            Ubicaciones_Eventos_Empresa.Estatus = Ubicaciones_Eventos_Empresa_t.Estatus;
            Ubicaciones_Eventos_Empresa.Estatus_Estatus = Ubicaciones_Eventos_Empresa_t.Estatus_Estatus;
            }
            return Request.CreateResponse(HttpStatusCode.OK, Ubicaciones_Eventos_Empresa, Configuration.Formatters.JsonFormatter);
        }

        #region Generate ID
		
				
		/// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para agregar nuevos Ubicaciones_Eventos_Empresa al sistema generando un ID para el objeto y regresandolo
        /// para poder hacer el POST con dicho ID.
        /// </summary>
        /// <returns>HttpResponseMessage</returns>        
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Ubicaciones_Eventos_EmpresaGenerateID()
        {
            // An empty entity is inserted only to obtain a new key. The client then uses the
            // returned value as the Folio for a later Put.
            Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa varUbicaciones_Eventos_Empresa = new Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa();
            string res = "-1";

            try
            {
                res = Convert.ToString(service.Insert(varUbicaciones_Eventos_Empresa));

                // This is logged under the GenerateID procedure name even though the call is the
                // same service.Insert that Post uses.
                Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(res), BitacoraHelper.TypeSql.INSERT,
                    "sp_Ubicaciones_Eventos_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), true, null);
                serviceBitacora.Insert(log);
            }
            catch (ServiceException dex)
            {
                Spartan_Bitacora_SQL log = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, 
                    "sp_Ubicaciones_Eventos_EmpresaGenerateID", new JavaScriptSerializer().Serialize(varUbicaciones_Eventos_Empresa), false, dex.Message);
                serviceBitacora.Insert(log);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, dex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }
		
        #endregion

     

        #endregion

        #region Catalogued

        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener todos las Ubicaciones_Eventos_Empresas a través de un WebClient para mandarlo a llamar
        /// directamente desde el archivo .cshtml y pintarlo dentro de un script de javascript para el 
        /// despliegue de la vista bajo ciertas circunstancias.
        /// </summary>
        /// <returns>HttpResponseMessage</returns>        
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // The tunnel actions carry no [Authorize]. They build the auth header from the
            // supplied user and password and then call the authorized endpoint. A non-success
            // status makes WebClient throw WebException, which is not caught here.
            var webClient = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };

            // The list is deserialized and then serialized again, so the caller gets the same
            // shape as GetAll.
            var jsonString = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            List<Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa> varUbicaciones_Eventos_Empresas =
                new JavaScriptSerializer().Deserialize<List<Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa>>(jsonString);

            return Request.CreateResponse(HttpStatusCode.OK, varUbicaciones_Eventos_Empresas, Configuration.Formatters.JsonFormatter);        
        }

        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener un objeto Ubicaciones_Eventos_Empresa y mandarlo en formato Json a través de un WebClient
        /// esto sin la necesidad de pasar por el servidor para poder manipular dicha información dentro del archivo
        /// .cshtml.
        /// </summary>
        /// <param name="id">Corresponde al identificador único para obtener un objeto Ubicaciones_Eventos_Empresa.</param>
        /// <returns>HttpResponseMessage</returns>        
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            var webClient = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };

            var jsonString = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id);

            Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa varUbicaciones_Eventos_Empresa =
                new JavaScriptSerializer().Deserialize<Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa>(jsonString);
            
            return Request.CreateResponse(HttpStatusCode.OK, varUbicaciones_Eventos_Empresa, Configuration.Formatters.JsonFormatter);
        }


        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para obtener todos los registros paginados directamente de la página.
        /// </summary>
        /// <returns>HttpResponseMessage</returns>					
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // The Encoding is set to UTF-8 so that non-ASCII text in the downloaded JSON is
            // decoded correctly. DownloadString otherwise uses WebClient's default encoding.
            var webClient = new WebClient
            {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password),
                Encoding = System.Text.Encoding.UTF8
            };
            // Where and Order are escaped and appended only when non-empty. Web API binds query
            // names without regard to case, so they reach the where and order parameters. For
            // example, 1, 10 and an empty Where give
            // ".../ListaSelAll?startRowIndex=1&maximumRows=10".
            var jsonString = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex + "&maximumRows=" + maximumRows +
                (string.IsNullOrEmpty(Where)?"":"&Where="+Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order)?"":"&Order="+Uri.EscapeDataString(Order)));

            // The downstream JSON is passed through as text/plain without being deserialized.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(jsonString, System.Text.Encoding.UTF8, "text/plain") };
        }

        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para agregar nuevos Ubicaciones_Eventos_Empresa al sistema mediante un WebClient y un objeto Json
        /// pudiendo ser utilizado directamente desde el archivo .cshtml.
        /// </summary>
        /// <param name="emp">Es un objeto Ubicaciones_Eventos_Empresa validado que debe ser guardado en la bd.</param>
        /// <returns>HttpResponseMessage</returns>        
        [HttpPost]
        public HttpResponseMessage PostTunnel(Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa emp, string user, string password)
        {
            var webClient = new WebClient {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            // Content-Type is set after the initializer because assigning Headers replaces the
            // whole collection. Setting it earlier would lose it.
            webClient.Headers["Content-Type"] = "application/json";
            var entity = new JavaScriptSerializer().Serialize(emp);
            string uri = baseApi + ApiControllerUrl + "/Post";

            var jsonString = webClient.UploadString(new Uri(uri), "POST", entity);

            // jsonString is already JSON text, and passing it through the JSON formatter sends it
            // as a quoted JSON string.
            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }
        
                
        /// <summary>
        /// Cuando se utiliza el API el catálogo de Ubicaciones_Eventos_Empresa este método se utiliza
        /// para actualizar la información de un objeto Ubicaciones_Eventos_Empresa en caso de que ya exista,
        /// para ello debe mandar el objeto Json y el id a través de un WebClient pudiendo ser utilizado directamente en el 
        /// archivo .cshtml y la lógica de javascript del mismo.
        /// </summary>
        /// <param name="emp">Es el objeto Ubicaciones_Eventos_Empresa que se desea actualizar en la base de datos.</param>
        /// <returns>HttpResponseMessage</returns>        
        [HttpPut]
        public HttpResponseMessage PutTunnel(Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa.Ubicaciones_Eventos_Empresa emp,string user, string password)
        {
            var webClient = new WebClient {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            webClient.Headers["Content-Type"] = "application/json";
            var entity = new JavaScriptSerializer().Serialize(emp);
            // Folio is used as the Id so that the downstream Put's id check matches the body.
            string uri = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio;

            var jsonString = webClient.UploadString(new Uri(uri), "PUT", entity);
            
            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }


        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            var webClient = new WebClient {
                Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password)
            };
            webClient.Headers["Content-Type"] = "application/json";
            string uri = baseApi + ApiControllerUrl + "/Delete?id=" + id;

            // UploadString is used because it accepts an arbitrary method such as DELETE, which is
            // why an empty body is passed. DownloadString only issues GET.
            var jsonString = webClient.UploadString(new Uri(uri), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, jsonString, Configuration.Formatters.JsonFormatter);
        }

        #endregion

        #endregion Public Methods

        #endregion Methods


        #region Fields (1)

/// <summary>
/// This value is sent with every log entry this controller writes, and it is shared by all
/// instances.
/// </summary>
private static int object_id = 44435;
#endregion Fields
    }

}
