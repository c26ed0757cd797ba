/*
 * Serves HTTP endpoints for reading and writing Tipos_de_Actividades records. Every local endpoint
 * passes its work to the injected ITipos_de_ActividadesService. Each write action (insert, update,
 * delete and ID generation) then builds an audit entry with BitacoraHelper.GetBitacora and stores
 * it through serviceBitacora, both after the service call and when a ServiceException is caught.
 * The "Tunnel" endpoints do not use the service. They call this same controller route on the
 * remote root held in baseApi, send a header made from the caller's user and password, and relay
 * the reply. The constructor sets baseApi and the static ApiControllerUrl, and the tunnel methods
 * build every URL from these two values.
 */
namespace Zalrimex.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web;
    using System.Web.Http;
    using Zalrimex.Services.Tipos_de_Actividades;
    using Zalrimex.Core.Classes.Tipos_de_Actividades;
    using Zalrimex.Core.Exceptions.Service;

    
    
    using Zalrimex.Services.Spartan_Bitacora_SQL;
    using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
    using oAuth.WebApi.Helpers;
    public class Tipos_de_ActividadesController : BaseApiController
    {
        private ITipos_de_ActividadesService service;
		 
		

		/// <summary>
		/// Fixed value passed as the object argument to every GetBitacora call here, so all audit
		/// entries written by this controller carry the same object identifier.
		/// </summary>
		private static int object_id = 44434;

            /// <summary>
            /// Receives the audit entries. On each branch that a write endpoint takes (success,
            /// ServiceException or invalid model), that branch inserts one entry before it returns.
            /// </summary>
            private ISpartan_Bitacora_SQLService serviceBitacora;
		 
        public string baseApi;
        /// <summary>
        /// Static, so all instances share it, and every construction sets it to the same text. The
        /// tunnels append an action name with no extra separator. For example, baseApi "B/" gives
        /// "B/api/Tipos_de_Actividades/GetAll", so baseApi must end in a slash.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
		
		//Constructor
		public Tipos_de_ActividadesController(ITipos_de_ActividadesService service, ISpartan_Bitacora_SQLService bitacoraService)
		{
			this.service = service;
            this.serviceBitacora = bitacoraService;
            // The ToString call on a missing DBBaseURL setting throws NullReferenceException, so
            // the controller cannot be built unless that setting exists.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Tipos_de_Actividades";
        }
		
		[Authorize]
		public HttpResponseMessage Get(int id)
		{
				Tipos_de_Actividades varTipos_de_Actividades = service.GetByKey(id,false);
				return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Actividades, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
                
                IList<Tipos_de_Actividades> varTipos_de_ActividadesList = service.SelAll(false);
                return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_ActividadesList, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]

		[HttpGet]
		public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
		{
				// The page comes back first. Its RowCount is then replaced by a separate count
				// query that uses the same filter, so the client gets the total number of matching
				// rows rather than the page length.
				Tipos_de_ActividadesPagingModel varTipos_de_ActividadesList = service.ListaSelAll(startRowIndex, maximumRows, where, order);
                varTipos_de_ActividadesList.RowCount = service.ListaSelAllCount(where);
                return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_ActividadesList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
                
                IList<Tipos_de_Actividades> varTipos_de_ActividadesList = service.SelAllComplete(false);
                return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_ActividadesList, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
                // where and order reach the service unchanged. GetAll() with no arguments is the
                // same listing without them.
                IList<Tipos_de_Actividades> varTipos_de_ActividadesList = service.SelAll(false, where, order);
               
                return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_ActividadesList, Configuration.Formatters.JsonFormatter);
        }


       
        [Authorize]
		public HttpResponseMessage Post(Tipos_de_Actividades varTipos_de_Actividades)
		{

            // Invalid input never reaches the service. It goes to the else branch, which logs the
            // errors and returns 400.
            if (ModelState.IsValid)
            {
                string result = "-1";
                try
                {

                   // The key is kept as a string for the response and parsed back with
                   // Convert.ToInt32 for the audit entry. A non-numeric result would throw
                   // FormatException, which the ServiceException catch does not handle.
                   result = Convert.ToString(service.Insert(varTipos_de_Actividades));

                    // The audit entry records the new key, the procedure name and the submitted
                    // body serialized to JSON.
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result),BitacoraHelper.TypeSql.INSERT
                                        , "sp_InsTipos_de_Actividades",new System.Web.Script.Serialization.JavaScriptSerializer().Serialize( varTipos_de_Actividades), true,null);
                    serviceBitacora.Insert(bitacora);

                }
                catch (ServiceException ex)
                {

                    //Graba en Bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT
                                        , "sp_InsTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades), true, null);
                    // No record was created, so the audit entry uses key 0. The caller then gets
                    // 500 with the exception message.
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                // The body is the new key as a JSON string, for example "7" rather than 7.
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens all field errors into one list. Each error contributes its
                // ErrorMessage, or its Exception.Message when the message is empty. The audit
                // entry joins the list with commas, for example "required,bad format".
                var errorList = ModelState.SelectMany(m => m.Value.Errors.Select(err =>
                                                      err.ErrorMessage != String.Empty
                                                      ? err.ErrorMessage
                                                      : err.Exception.Message).ToList()).ToList();
                
                //Graba en Bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT
                                        , "sp_InsTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades), false, String.Join(",", errorList.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
                
		}
          
        [Authorize]
		[HttpPut]
		public HttpResponseMessage Put(int id, Tipos_de_Actividades varTipos_de_Actividades)
		{
            // A valid body whose Folio differs from the route id also falls into the else branch.
            // It gets 400 with an empty error list, because ModelState holds no errors in that
            // case.
            if (ModelState.IsValid && id == varTipos_de_Actividades.Folio)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varTipos_de_Actividades));

                    //Graba en Bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE
                                            , "sp_UpdTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades), true, null);
                    serviceBitacora.Insert(bitacora);
                   
                }
                catch (ServiceException ex)
                {               
                    //Graba en Bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE
                                            , "sp_UpdTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades), false, ex.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
                
            }
            else
            {
                // Same flattening as in Post.
                var errorList = ModelState.SelectMany(m => m.Value.Errors
                                     .Select(err => err.ErrorMessage != String.Empty
                                                 ? err.ErrorMessage
                                                 : err.Exception.Message).ToList()).ToList();

                //Graba en Bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE
                                        , "sp_UpdTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades), false, String.Join(",", errorList.ToArray()) );
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
            }
                
		}

        [Authorize]
		[HttpDelete]
		public HttpResponseMessage Delete(int id)
		{
			string result = "-1";
			try
			{
				// The service result is returned as text. The audit entry below serializes only
				// the id, so its payload is a bare JSON number.
				result = Convert.ToString(service.Delete(id));

				//Graba en Bitacora
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE
										, "sp_DelTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), true, null);
				serviceBitacora.Insert(bitacora);

			}
			catch (ServiceException ex)
			{               
				//Graba en Bitacora
				Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE
										, "sp_DelTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(id), false, ex.Message);
				serviceBitacora.Insert(bitacora);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
		[HttpPut] 
		public HttpResponseMessage Put_Datos_Generales(Tipos_de_Actividades varTipos_de_Actividades_Datos_Generales)
		{
                // Unlike Put, this action skips the ModelState check and takes no route id. The
                // audit key comes from the body's Folio, so Folio must be set.
                string result = "-1";
                try
                {
                    // Update_Datos_Generales is called where Put calls the full Update. Its audit
                    // entries name sp_UpdTipos_de_Actividades all the same.
                    result = Convert.ToString(service.Update_Datos_Generales(varTipos_de_Actividades_Datos_Generales));

                    //Graba en Bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Actividades_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE
                                            , "sp_UpdTipos_de_Actividades",new System.Web.Script.Serialization.JavaScriptSerializer().Serialize( varTipos_de_Actividades_Datos_Generales), true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {            
                    //Graba en Bitacora
                    Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipos_de_Actividades_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE
                                            , "sp_UpdTipos_de_Actividades", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades_Datos_Generales), false, ex.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Asks for a one-row page filtered on Folio and takes its first element. When nothing
            // matches, First throws InvalidOperationException instead of returning 404.
            Tipos_de_Actividades varTipos_de_Actividades = (service.ListaSelAll(1, 1, "Tipos_de_Actividades.Folio='" + id + "'", "")).Tipos_de_Actividadess.First<Tipos_de_Actividades>();
            // Copies only Folio and Descripcion into a new object, so every other field in the
            // response keeps its default value.
            Tipos_de_Actividades varTipos_de_Actividades_Datos_Generales = new Tipos_de_Actividades()
			{
					Folio = varTipos_de_Actividades.Folio, 
					Descripcion = varTipos_de_Actividades.Descripcion
			};


            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Actividades_Datos_Generales, Configuration.Formatters.JsonFormatter); ;
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipos_de_ActividadesGenerateID()
        {
            // Inserts a record with all fields at their defaults to obtain a new key, which the
            // client can then fill in with later calls.
            Tipos_de_Actividades varTipos_de_Actividades = new Tipos_de_Actividades();
            string result = "-1";
            try
            {

               result = Convert.ToString(service.Insert(varTipos_de_Actividades));

                //Graba en Bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT
                                    , "sp_Tipos_de_ActividadesGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades), true, null);
                serviceBitacora.Insert(bitacora);

            }
            catch (ServiceException ex)
            {
                //Graba en Bitacora
                Spartan_Bitacora_SQL bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT
                                    , "sp_Tipos_de_ActividadesGenerateID", new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(varTipos_de_Actividades), true, null);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
           
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

		#region  Consume de otra API para llenar combos

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllTunnel(string user,string password)
        {
            // GetAuthenticationHeader turns user and password into the headers for the remote
            // call. The JSON is deserialized into a list and serialized again, so fields the
            // remote adds that Tipos_de_Actividades lacks are dropped.
            string result = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader
                (user, password) }.DownloadString(baseApi + ApiControllerUrl + "/GetAll");

            List<Tipos_de_Actividades> varList = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<Tipos_de_Actividades>>(result);
            return Request.CreateResponse(HttpStatusCode.OK, varList, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetTunnel(int id,string user, string password)
        {
            // The id goes into the query string of the remote Get. The single record is rebuilt
            // through Tipos_de_Actividades in the same way.
            string result = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader
                (user, password) }.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Tipos_de_Actividades varTipos_de_Actividades = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Tipos_de_Actividades>(result);
            return Request.CreateResponse(HttpStatusCode.OK, varTipos_de_Actividades, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order,string user, string password)
        {
            // Setting UTF8 makes DownloadString decode the remote reply as UTF-8, so accented text
            // in Descripcion keeps its characters.
            var webClientData = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader
                (user, password), Encoding = System.Text.Encoding.UTF8 };
            
            // A null or empty Where or Order is left out, so the remote ListaSelAll falls back to
            // its "" defaults. Values that are present are escaped, for example "Folio=3" becomes
            // "Folio%3D3".
            string EmpresasResult = webClientData.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() 
               + (string.IsNullOrEmpty(Where)? "": "&Where=" + Uri.EscapeDataString(Where))
               + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order))
                );
            // Unlike the other tunnels, this one passes the remote body through untouched as
            // text/plain, including the RowCount computed remotely.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(EmpresasResult, System.Text.Encoding.UTF8, "text/plain") };

        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostTunnel(Tipos_de_Actividades emp, string user, string password)
        {

            
            var webClientData = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader
                (user, password) };
            // The Content-Type is set after the auth headers are assigned, so the remote Post
            // binds the body as JSON.
            webClientData.Headers["Content-Type"] = "application/json";

            string varTipos_de_Actividades = (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(emp);
            
            // The reply text is serialized again as a JSON string, so a remote body like "5"
            // reaches the client quoted and escaped once more.
            string result = webClientData.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", varTipos_de_Actividades);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpPut]
        public HttpResponseMessage PutTunnel(Tipos_de_Actividades emp, string user, string password)
        {

            
            var webClientData = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader
                (user, password)};
            webClientData.Headers["Content-Type"] = "application/json";

            string varTipos_de_Actividades = (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(emp);
            
            // The query Id is taken from emp.Folio, which keeps the remote Put's id == Folio check
            // satisfied.
            string result = webClientData.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString() ), "PUT", varTipos_de_Actividades);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {

            var webClientData = new WebClient() { Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader
                (user, password)};
                    
            webClientData.Headers["Content-Type"] = "application/json";

            // WebClient has no delete helper, so UploadString sends the DELETE with an empty body.
            // The remote Delete reads the id from the query string.
            string result = webClientData.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        
        #endregion
    }
}
