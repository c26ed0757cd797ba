/*
 * Exposes authorized HTTP endpoints that read, page, insert, update and delete
 * Template_Dashboard_Editor records through the injected service, and writes an audit entry for
 * every write attempt through serviceBitacora. Write actions share one pattern: call the service,
 * build an entry with BitacoraHelper.GetBitacora from the request, object_id, the record key, the
 * operation type, a procedure name and the JSON-serialized payload, then insert it. A
 * ServiceException still produces an entry and turns into a 500 response carrying the exception
 * message. Tunnel actions carry no Authorize attribute. Instead they take a user and password, get
 * headers from TokenManager, and call this controller's own routes over HTTP at the configured
 * DBBaseURL, relaying the result.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using oAuth.WebAPI.Consumer;
using Zalrimex.Core.Classes.Template_Dashboard_Editor;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Template_Dashboard_Editor;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System.Web.Script.Serialization;

using oAuth.WebApi.Helpers;

namespace Zalrimex.WebApi.Controllers
{
    public class Template_Dashboard_EditorController : BaseApiController
    {
        #region Init
        /// <summary>
        /// Every GetBitacora call in this class passes this value as its object identifier, so all
        /// audit rows written here share it.
        /// </summary>
        static int object_id = 40143;
        #endregion
        /// <summary>
        /// Backs every non-tunnel action; the tunnel actions never touch it and go over HTTP
        /// instead.
        /// </summary>
        private readonly ITemplate_Dashboard_EditorService service;

        /// <summary>
        /// Receives one audit entry per write attempt, on both the success and the failure paths.
        /// </summary>
        private readonly ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Tunnel URLs are formed by plain concatenation with ApiControllerUrl, so this value needs
        /// to end in a slash for the path to join correctly.
        /// </summary>
        public string baseApi;

        /// <summary>
        /// Static, so it is shared by all instances; each constructor call writes the same literal
        /// into it again.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public Template_Dashboard_EditorController(ITemplate_Dashboard_EditorService service,
         ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            serviceBitacora = bitacoraService;

            // If the DBBaseURL setting is absent, the indexer returns null and ToString throws, so
            // constructing the controller fails for every action, not only the tunnel ones.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Template_Dashboard_Editor";

		}		

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // The item is returned with 200 exactly as the service gives it; this action makes no
            // not-found check.
            Template_Dashboard_Editor item = service.GetByKey(id, false);            
 			return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
		}

		[Authorize]
        public HttpResponseMessage GetAll()
        {
			// Unfiltered, unpaged list; the false flag is passed the same way as in the other read
			// calls.
			IList<Template_Dashboard_Editor> itens = service.SelAll(false);
 			return Request.CreateResponse(HttpStatusCode.OK, itens, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,String where = "", String order = "")
        {
            // The page and the total come from two separate service calls that share the same
            // where text. RowCount therefore reflects the whole filtered set, so a client can
            // compute the page count.
            Template_Dashboard_EditorPagingModel itens = service.ListaSelAll(startRowIndex, maximumRows,where, order);
            itens.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, itens, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            // Same shape as GetAll, but loaded through SelAllComplete.
            IList<Template_Dashboard_Editor> itens = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, itens, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and sort strings reach the service unchanged.
            IList<Template_Dashboard_Editor> itens = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, itens, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Template_Dashboard_Editor varTemplate_Dashboard_Editor)
        {
			// Model binding and validation errors are checked before the service is called;
			// invalid input goes to the 400 path below.
			if (ModelState.IsValid)
			{
				String id = "-1";
				try
				{
					// The service's insert result becomes the response body as a string. It is
					// also parsed back with Convert.ToInt32 for the audit key, and a non-numeric
					// result would throw a FormatException that the ServiceException handler does
					// not catch.
					id = Convert.ToString(service.Insert(varTemplate_Dashboard_Editor));

                    var bitacora = BitacoraHelper.GetBitacora(
                                        Request, object_id,  
                                        Convert.ToInt32(id), 
                                        BitacoraHelper.TypeSql.INSERT,
                                        "sp_InsTemplate_Dashboard_Editor",
                                        new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor),                                        
                                        true,
                                        null);
                    // The entry is logged only after the insert returned, so its key is the new
                    // id.
                    serviceBitacora.Insert(bitacora);

				}
				catch (ServiceException ex)
				{
                    
                    
                    // No id exists when the insert failed, so the entry uses key 0.
                    var bitacora = BitacoraHelper.GetBitacora(
                                        Request, object_id, 
                                        0, 
                                        BitacoraHelper.TypeSql.INSERT, 
                                        "sp_InsTemplate_Dashboard_Editor",
                                        new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor),
                                        true,
                                        null);
                    serviceBitacora.Insert(bitacora);

					// The service's exception message goes back to the caller as the 500 body.
					return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
				}
				// The new id is returned as a JSON string, for example "12" rather than 12.
				return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter); ;
			}
			// For each model error, the error text is used unless it is empty, in which case the
			// attached exception's message is used. A binding failure that carries only an
			// exception still yields readable text this way.
			var errorList = (from m in ModelState.Values from err in m.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

            // Validation failures are logged with a false success flag and key 0, and with all
            // messages joined by commas as the error text.
            var bitacoraError = BitacoraHelper.GetBitacora(
                                Request, object_id, 
                                0, 
                                BitacoraHelper.TypeSql.INSERT, 
                                "sp_InsTemplate_Dashboard_Editor",
                                new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor),
                                false,
                                string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacoraError);


            // The client receives the same message list that was logged.
            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
		}

		// PUT api/<controller>/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Template_Dashboard_Editor varTemplate_Dashboard_Editor)
        {
            
            // The route id has to equal the body's Template_Id. With a valid model but ids 5 and
            // 6, control falls to the 400 branch, where errorList is empty: the response is 400
            // with [] and the logged error text is an empty string.
            if (ModelState.IsValid && id == varTemplate_Dashboard_Editor.Template_Id)
            {
                var execute = "-1";
                try
                {
                    // The update result is returned as a string; only a ServiceException leads to
                    // the 500 path.
                    execute = Convert.ToString(service.Update(varTemplate_Dashboard_Editor));
                    var bitacora = BitacoraHelper.GetBitacora(
                                        Request, 
                                        object_id,
                                        id, 
                                        BitacoraHelper.TypeSql.UPDATE, 
                                        "sp_UpdTemplate_Dashboard_Editor",                                       
                                        new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor),
                                        true, null);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    // Unlike Post, the key is known here, so the failure entry uses the route id
                    // and records the exception message.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, 
                                        BitacoraHelper.TypeSql.UPDATE, 
                                        "sp_UpdTemplate_Dashboard_Editor",                                        
                                        new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor), 
                                        false, 
                                        ex.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }


                return Request.CreateResponse(HttpStatusCode.OK, execute, Configuration.Formatters.JsonFormatter);
            }
            // Same error-message extraction as in Post.
            var errorList = (from m in ModelState.Values from err in m.Errors select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList();

            // Logged under the route id even when it disagreed with the body.
            var bitacoraError = BitacoraHelper.GetBitacora(Request, object_id, id, 
                                    BitacoraHelper.TypeSql.UPDATE, 
                                    "sp_UpdTemplate_Dashboard_Editor", 
                                    new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor),
                                    false,
                                    string.Join(",", errorList.ToArray()));
            serviceBitacora.Insert(bitacoraError);

            return Request.CreateResponse(HttpStatusCode.BadRequest, errorList);
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            var execute = "-1";
            try
            {
                // The audited payload is just the serialized id, because no entity body exists for
                // a delete.
                execute = Convert.ToString(service.Delete(id));
                var bitacora = BitacoraHelper.GetBitacora(
                                    Request, 
                                    object_id,
                                    id, 
                                    BitacoraHelper.TypeSql.DELETE, 
                                    "sp_DelTemplate_Dashboard_Editor",                                       
                                    new JavaScriptSerializer().Serialize(id),
                                    true, null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, 
                                    BitacoraHelper.TypeSql.DELETE, 
                                    "sp_DelTemplate_Dashboard_Editor",                                        
                                    new JavaScriptSerializer().Serialize(id), 
                                    false, 
                                    ex.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }


            return Request.CreateResponse(HttpStatusCode.OK, execute, Configuration.Formatters.JsonFormatter);
        }

        // PUT api/<controller>/5
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Template_Dashboard_Editor varTemplate_Dashboard_Editor_Datos_Generales)
        {

            // This action has no ModelState check and no route id. The key comes only from the
            // body's Template_Id, and the result is audited under the same procedure name as Put.
            var execute = "-1";
            try
            {
                // Update_Datos_Generales is a separate service call from the full Update that Put
                // uses.
                execute = Convert.ToString(service.Update_Datos_Generales(varTemplate_Dashboard_Editor_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTemplate_Dashboard_Editor_Datos_Generales.Template_Id, 
                                    BitacoraHelper.TypeSql.UPDATE, 
                                    "sp_UpdTemplate_Dashboard_Editor", 
                                    new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor_Datos_Generales),
                                    true,
                                    null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTemplate_Dashboard_Editor_Datos_Generales.Template_Id, 
                                    BitacoraHelper.TypeSql.UPDATE, 
                                    "sp_UpdTemplate_Dashboard_Editor",                                     
                                    new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor_Datos_Generales), 
                                    false, 
                                    ex.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }


            return Request.CreateResponse(HttpStatusCode.OK, execute, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {

            // Reads the record through the paged query with a filter on Template_Id and a page
            // size of 1. First() throws InvalidOperationException when no row matches, so an
            // unknown id ends in an unhandled error rather than a 404.
            Template_Dashboard_Editor item = service.ListaSelAll(1, 1, "Template_Dashboard_Editor.Template_Id='" + id.ToString() + "'", "").Template_Dashboard_Editors.First();
            // Only four fields are copied into a fresh object; every other property in the
            // response keeps its default value.
            Template_Dashboard_Editor item_Template_Can_Edit = new Template_Dashboard_Editor();
            item_Template_Can_Edit.Template_Id = item.Template_Id;
            item_Template_Can_Edit.Description = item.Description;
            item_Template_Can_Edit.Template_Image_Thumbnail = item.Template_Image_Thumbnail;
            item_Template_Can_Edit.Template_Image_Thumbnail_Zalrimex_File = item.Template_Image_Thumbnail_Zalrimex_File;
            return Request.CreateResponse(HttpStatusCode.OK, item_Template_Can_Edit, Configuration.Formatters.JsonFormatter);
        }

		/// <summary>
        /// Generar el ID válido del Template_Dashboard_Editor
		/// </summary>
        [Authorize]
        [HttpGet]
        public HttpResponseMessage Template_Dashboard_EditorGenerateID()
        {            

            // Inserting an empty entity creates a row just to obtain a new key, which is returned
            // to the caller.
            Template_Dashboard_Editor varTemplate_Dashboard_Editor = new Template_Dashboard_Editor();

            var execute = "-1";
            try
            {
                // The returned value is also parsed with Convert.ToInt32 for the audit key, as in
                // Post.
                execute = Convert.ToString(service.Insert(varTemplate_Dashboard_Editor));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 
                                    Convert.ToInt32(execute), 
                                    BitacoraHelper.TypeSql.INSERT, 
                                    "sp_Template_Dashboard_EditorGenerateID", 
                                    new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor),
                                    true,
                                    null);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                // As in Post, a failed generation is logged with key 0 because no id exists.
                var bitacora = BitacoraHelper.GetBitacora(Request,object_id,  
                                    0, 
                                    BitacoraHelper.TypeSql.INSERT, 
                                    "sp_Template_Dashboard_EditorGenerateID", 
                                    new JavaScriptSerializer().Serialize(varTemplate_Dashboard_Editor), 
                                    true, 
                                    null);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
                                        

            return Request.CreateResponse(HttpStatusCode.OK, execute, Configuration.Formatters.JsonFormatter);
        }

        #region AspNetUserTunnel
        /// <summary>
        /// Acceso Tunel GetAll : Retorna la lista de todos los Template_Dashboard_Editor
        /// </summary>
        /// <param name="user">Usuario en el servidor </param>
        /// <param name="password">Contraseña en el servidor </param>
        /// <returns>Lista de todos los template de las tareas a realizar.</returns> 
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // This WebClient sends the credential-derived headers to this controller's own GetAll
            // route at baseApi. A non-success status makes DownloadString throw a WebException,
            // which is not caught here.
            WebClient web = new WebClient();
            web.Headers = TokenManager.GetAuthenticationHeader(user, password);
            string json = web.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The JSON is deserialized into typed objects and then serialized again by the
            // response formatter.
            List<Template_Dashboard_Editor> Template_Dashboard_Editors = (serializer.Deserialize<List<Template_Dashboard_Editor>>(json));
            return Request.CreateResponse(HttpStatusCode.OK, Template_Dashboard_Editors, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Acceso Tunel Get : Retorna un solo Template_Dashboard_Editor
        /// </summary>
        /// <param name="id">Identificador del Template</param>
        /// <param name="user">Usuario en el servidor </param>
        /// <param name="password">Contraseña en el servidor </param>
        /// <returns>Un solo Template_Dashboard_Editor.</returns> 
        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient web = new WebClient();
            web.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id is placed in the query string of the Get route.
            string json = web.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Template_Dashboard_Editor Template_Dashboard_Editor = (serializer.Deserialize<Template_Dashboard_Editor>(json));
            return Request.CreateResponse(HttpStatusCode.OK, Template_Dashboard_Editor, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Acceso Tunel ListaSelAll : Retorna la lista de todos los Template_Dashboard_Editor
        /// </summary>
        /// <param name="user">Usuario en el servidor </param>
        /// <param name="password">Contraseña en el servidor </param>
        /// <returns>Lista de todos los template de las tareas a realizar.</returns> 
        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient web = new WebClient();
            web.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // UTF-8 decoding keeps non-ASCII characters in the returned JSON intact.
            web.Encoding = Encoding.UTF8;

            // Where and Order are left out when null or empty; otherwise they are escaped, so "a
            // b" travels as "a%20b". Web API binds query parameters case-insensitively, so Where
            // and Order reach ListaSelAll's where and order.
            string json = web.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?"
                + "startRowIndex=" + startRowIndex.ToString()
                + "&maximumRows=" + maximumRows.ToString()
                + (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where))
                + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // Unlike the other tunnels, the raw JSON is relayed as text/plain without being
            // deserialized.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "text/plain")
            };
        }

        /// <summary>
        /// Acceso Tunel Post : insert
        /// </summary>
        /// <param name="emp">Entity Framework object </param>
        /// <param name="user">Usuario en el servidor </param>
        /// <param name="password">Contraseña en el servidor</param>
        /// <returns>Un número como resultado del insert.</returns> 
        [HttpPost]
        public HttpResponseMessage PostTunnel(Template_Dashboard_Editor emp, string user, string password)
        {
            WebClient web = new WebClient();
            web.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The JSON content type lets the target Post action bind the body as a
            // Template_Dashboard_Editor.
            web.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(emp);
            // resultado is the raw response text, which is already a JSON string, and it is
            // wrapped again as a JSON string value.
            string resultado = web.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Acceso Tunel Put : update
        /// </summary>
        /// <param name="emp">Entity Framework object </param>
        /// <param name="user">Usuario en el servidor </param>
        /// <param name="password">Contraseña en el servidor</param>
        /// <returns>Un número como resultado del update.</returns> 
        [HttpPut]
        public HttpResponseMessage PutTunnel(Template_Dashboard_Editor emp, string user, string password)
        {
            WebClient web = new WebClient();
            web.Headers = TokenManager.GetAuthenticationHeader(user, password);
            web.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string json = serializer.Serialize(emp);
            // The route id is taken from the body's Template_Id, so the id check in Put passes for
            // any consistent body.
            string resultado = web.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Template_Id.ToString()), "PUT", json);
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Acceso Tunel Delete Por Id : delete
        /// </summary>
        /// <param name="id">Identificador de Id</param>
        /// <param name="user">Usuario en el servidor </param>
        /// <param name="password">Contraseña en el servidor</param>
        /// <returns>Un número como resultado del delete.</returns> 
        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient web = new WebClient();
            web.Headers = TokenManager.GetAuthenticationHeader(user, password);
            web.Headers["Content-Type"] = "application/json";
            // DELETE is sent with an empty body; the id travels only in the query string.
            string resultado = web.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, resultado, Configuration.Formatters.JsonFormatter);
        }

        #endregion AspNetUserTunnel
    }
}
