/*
 * Exposes HTTP endpoints that read, page, insert, update and delete Aseguradoras records through
 * an injected IAseguradorasService. Each write also writes an entry to a log service
 * (serviceBitacora), built by BitacoraHelper with the request, the fixed object_id, the record
 * key, the operation type, a procedure name, the serialized payload and a success flag. The tunnel
 * methods at the end do not touch the service. They call this same controller's routes on the base
 * address read from configuration, using an authentication header built from a caller-supplied
 * user and password, and relay what comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Net.Http;
using System.Web.Http;
using System.Configuration;
using System.Web.Script.Serialization;

using Zalrimex.Core.Classes.Aseguradoras;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Aseguradoras;

using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Spartan_Bitacora_SQL;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Both services arrive only through the constructor, so the dependency resolver must be able
    /// to supply IAseguradorasService and ISpartan_Bitacora_SQLService for the controller to be
    /// created.
    /// </summary>
    public class AseguradorasController : BaseApiController
    {
        private IAseguradorasService service;
        private ISpartan_Bitacora_SQLService serviceBitacora;

        /// <summary>
        /// Passed as the object identifier in every log entry this controller writes; it is static,
        /// so all instances share it.
        /// </summary>
        private static int object_id = 44422;
        public string baseApi;
        /// <summary>
        /// Static and reassigned by every constructor. The tunnel methods join baseApi and this
        /// value with no separator, so baseApi needs its own trailing slash.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public AseguradorasController(IAseguradorasService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings returns null for a missing key, and ToString then throws, so a missing
            // DBBaseURL setting makes every request to this controller fail at construction.
            baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Aseguradoras";
        }
        
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Aseguradoras AseguradorasObject = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, AseguradorasObject, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Aseguradoras> Aseguradoras = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, Aseguradoras, Configuration.Formatters.JsonFormatter);
        }

         [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string @where = "", string order = "")
        {
            // The page and its total are fetched by two service calls with the same filter.
            // RowCount lets a client work out the page count; for example, 45 matching rows with
            // maximumRows 10 give 5 pages. The order argument has no effect on the count.
            AseguradorasPagingModel Aseguradoras = service.ListaSelAll(startRowIndex, maximumRows, @where, order);
            Aseguradoras.RowCount = service.ListaSelAllCount(@where);
            return Request.CreateResponse(HttpStatusCode.OK, Aseguradoras, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Aseguradoras> Aseguradoras = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, Aseguradoras, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            IList<Aseguradoras> Aseguradoras = service.SelAll(false, @where, order);
            return Request.CreateResponse(HttpStatusCode.OK, Aseguradoras, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Aseguradoras varAseguradoras)
        {
            // Only ServiceException is caught below. Any other exception, including one thrown by
            // a log write, leaves the method without one of the responses built here.
            if (ModelState.IsValid)
            {
                string value = "-1";
                try
                {
                    // The log entry below parses this string back with Convert.ToInt32 to use as
                    // the record key, so the insert result must be numeric.
                    value = Convert.ToString(service.Insert(varAseguradoras));

                    //Almacena en bitacora
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(value), BitacoraHelper.TypeSql.INSERT, "sp_InsAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    //Almacena en bitacora
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras), false, ex.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers one message per model error, using the exception's message when
                // ErrorMessage is empty. Two errors give a list of two strings, which is joined
                // with commas for the log and returned as a list in the 400 response.
                var message = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                //Almacena en bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras), false, string.Join(",", message.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }
       
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Aseguradoras varAseguradoras)
        {
            // The route id must equal the body's Folio. With id 5 and Folio 7 the else branch
            // runs, and because ModelState may hold no errors in that case, the 400 body can be an
            // empty list.
            if (ModelState.IsValid && id == varAseguradoras.Folio)
            {
                string value = "-1";
                try
                {
                    value = Convert.ToString(service.Update(varAseguradoras));

                    //Almacena en bitacora
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException ex)
                {
                    //Almacena en bitacora
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras), false, ex.Message);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var message = ModelState.SelectMany(m => m.Value.Errors.Select(err => err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();

                //Almacena en bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras), false, string.Join(",", message.ToArray()));
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string value = "-1";
            try
            {
                // The log payload is the serialized id, because no entity body exists for a
                // delete.
                value = Convert.ToString(service.Delete(id));

                //Almacena en bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelAseguradoras", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                //Almacena en bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelAseguradoras", new JavaScriptSerializer().Serialize(id), false, ex.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
        }
		
		/// <summary>
		/// Unlike Put, this method checks neither ModelState nor a route id. The key comes from the
		/// body's Folio, and both log entries use the same procedure name as Put.
		/// </summary>
		[Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Aseguradoras varAseguradoras_Datos_Generales)
		{
			string value = "-1";
			try
			{
				value = Convert.ToString(service.Update_Datos_Generales(varAseguradoras_Datos_Generales));

				//Almacena en bitacora
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varAseguradoras_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras_Datos_Generales), true);
				serviceBitacora.Insert(bitacora);
			}
			catch (ServiceException ex)
			{
				//Almacena en bitacora
				var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varAseguradoras_Datos_Generales.Folio, BitacoraHelper.TypeSql.UPDATE, "sp_UpdAseguradoras", new JavaScriptSerializer().Serialize(varAseguradoras_Datos_Generales), false, ex.Message);
				serviceBitacora.Insert(bitacora);

				return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
			}

			return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
		}

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests a one-row page filtered on Folio. First throws InvalidOperationException
            // when no row matches, and that exception is not caught here.
            var ASO = service.ListaSelAll(1, 1, "Aseguradoras.Folio='" + id.ToString() + "'", "").Aseguradorass.First();
            // Only Folio and Nombre are copied, so every other property of the returned object
            // keeps its default value.
            Aseguradoras AseguradorasSimplificado = new Aseguradoras();
            AseguradorasSimplificado.Folio = ASO.Folio;
            AseguradorasSimplificado.Nombre = ASO.Nombre;
            return Request.CreateResponse(HttpStatusCode.OK, AseguradorasSimplificado, Configuration.Formatters.JsonFormatter);
        }
		
		[Authorize]
        [HttpGet]
        public HttpResponseMessage AseguradorasGenerateID()
        {
            // Inserts an empty object so the service assigns a new key, which is returned to the
            // caller as a string. The log entry records a procedure name different from Post's,
            // although the same service.Insert call is made.
            Aseguradoras AseguradorasObject = new Aseguradoras();
            string value = "-1";
            try
            {
                value = Convert.ToString(service.Insert(AseguradorasObject));

                //Almacena en bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(value), BitacoraHelper.TypeSql.INSERT, "sp_AseguradorasGenerateID", new JavaScriptSerializer().Serialize(AseguradorasObject), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException ex)
            {
                //Almacena en bitacora
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_AseguradorasGenerateID", new JavaScriptSerializer().Serialize(AseguradorasObject), false, ex.Message);
                serviceBitacora.Insert(bitacora);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, value, Configuration.Formatters.JsonFormatter);
        }
        
        #region --------------Tunel API---------------

        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Each tunnel call creates its own WebClient. DownloadString throws WebException on a
            // non-success status, and nothing here catches it.
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            string url = baseApi + ApiControllerUrl + "/GetAll";
            string valuesInJson = client.DownloadString(url);

            // The remote JSON is deserialized and then serialized again by the JSON formatter.
            // Properties that JavaScriptSerializer cannot map are lost on the way.
            List<Aseguradoras> Aseguradoras = new JavaScriptSerializer().Deserialize<List<Aseguradoras>>(valuesInJson);
            return Request.CreateResponse(HttpStatusCode.OK, Aseguradoras, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);

            string url = baseApi + ApiControllerUrl + "/Get?id=" + id.ToString();
            string valuesInJson = client.DownloadString(url);

            Aseguradoras Aseguradoras = new JavaScriptSerializer().Deserialize<Aseguradoras>(valuesInJson);
            return Request.CreateResponse(HttpStatusCode.OK, Aseguradoras, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel method sets UTF-8 explicitly; the others decode with the WebClient
            // default encoding.
            client.Encoding = System.Text.Encoding.UTF8;

            // Where and Order are escaped and appended only when they are non-empty. For example,
            // startRowIndex 1, maximumRows 10 and empty filters produce the path ending
            // ListaSelAll?startRowIndex=1&maximumRows=10.
            string url = baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                            (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                            (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order));
            string valuesInJson = client.DownloadString(url);

            // Para obtener el string tal cual, sin deserializar en un objeto
            HttpResponseMessage resp = new HttpResponseMessage(HttpStatusCode.OK);
            // The remote body is passed through unchanged as text/plain, so the rows and RowCount
            // arrive exactly as the remote call produced them.
            resp.Content = new StringContent(valuesInJson, System.Text.Encoding.UTF8, "text/plain");

            return resp; // Hasta acá obtenemos el JSON sin deserializar en un objeto
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Aseguradoras emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            // The entity is serialized by hand and sent as a JSON body, matching the Content-Type
            // header set above.
            string jsonInString = new JavaScriptSerializer().Serialize(emp);

            string url = baseApi + ApiControllerUrl + "/Post";
            string valuesInJson = client.UploadString(new Uri(url), "POST", jsonInString);

            // The remote reply is already a JSON string, and the JSON formatter encodes it again,
            // so the client receives a quoted string containing JSON rather than an object.
            return Request.CreateResponse(HttpStatusCode.OK, valuesInJson, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Aseguradoras emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";
            string jsonInString = new JavaScriptSerializer().Serialize(emp);

            // Taking the key from emp.Folio makes the route id match the body, which satisfies the
            // id check in Put.
            string url = baseApi + ApiControllerUrl + "/Put?Id=" + emp.Folio.ToString();
            string valuesInJson = client.UploadString(new Uri(url), "PUT", jsonInString);

            return Request.CreateResponse(HttpStatusCode.OK, valuesInJson, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = oAuth.WebAPI.Consumer.TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json";

            string url = baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString();
            // UploadString is used to send the DELETE verb, with an empty body since the key
            // travels in the query string.
            string valuesInJson = client.UploadString(new Uri(url), "DELETE", string.Empty);

            return Request.CreateResponse(HttpStatusCode.OK, valuesInJson, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
