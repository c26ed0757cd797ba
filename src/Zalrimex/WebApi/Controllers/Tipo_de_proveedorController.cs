/*
 * An ASP.NET Web API controller that reads, pages, creates, updates and deletes Tipo_de_proveedor
 * records through an injected service, and writes a log entry through a second service after each
 * write attempt. Every write action takes the same path: call the service, build an entry with
 * BitacoraHelper.GetBitacora carrying object_id, the affected key, the operation kind and a
 * procedure name, insert that entry, and then return either the service result as a string or the
 * error. A second group of "Tunnel" actions sends requests over HTTP to this same resource. They
 * build the URL from the configured base address and the static route, and they turn the caller's
 * user and password into request headers through TokenManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Script.Serialization;
using Zalrimex.Core.Classes.Tipo_de_proveedor;
using Zalrimex.Core.Classes.Spartan_Bitacora_SQL;
using Zalrimex.Services.Tipo_de_proveedor;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Net.Sockets;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using Zalrimex.Core.Exceptions.Service;
using oAuth.WebApi.Helpers;
using System.DirectoryServices.AccountManagement;
using System.Data;
using oAuth.WebApi.Controllers;
using oAuth.WebAPI.Consumer;
using System.Configuration;


namespace Zalrimex.WebApi.Controllers
{
    public class Tipo_de_proveedorController : BaseApiController
    {
        #region Campos
        /// <summary>
        /// Numeric identifier passed as the object id of every GetBitacora call in this controller,
        /// so all of its log entries share it.
        /// </summary>
        private static int object_id = 44592;
        ITipo_de_proveedorService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        public string baseApi;
        /// <summary>
        /// Static and assigned by every constructor call, so all instances share the same relative
        /// route; the tunnel actions append it to baseApi.
        /// </summary>
        public static string ApiControllerUrl { get; set; }
        #endregion
        
        #region Construcor

        public Tipo_de_proveedorController(ITipo_de_proveedorService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // The AppSettings indexer yields null for a missing key, so without DBBaseURL the
            // .ToString() call throws a NullReferenceException and the controller cannot be
            // constructed.
            baseApi = System.Configuration.ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            // The tunnel URLs are plain string concatenation, so the base URL has to end in '/'
            // for the result to read like ".../api/Tipo_de_proveedor/GetAll".
            ApiControllerUrl = "api/Tipo_de_proveedor";
        }
        #endregion

        #region Web API's

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Whatever GetByKey returns is sent with status 200, because there is no separate
            // not-found branch.
            Tipo_de_proveedor emp = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, emp, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Tipo_de_proveedor> emps = service.SelAll();

            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [Authorize][HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows,string where="", string order = "")
        {
            // The same filter goes to two service calls, one for the requested page and one for
            // the count. RowCount therefore gives the size of the whole filtered set, not of the
            // page.
            Tipo_de_proveedorPagingModel tipo_de_proveedor = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            tipo_de_proveedor.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, tipo_de_proveedor, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Tipo_de_proveedor> emps = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The filter and sort strings are passed through unchanged, with false as the first
            // argument.
            IList<Tipo_de_proveedor> emps = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

#region Operaciones CRUD

        [Authorize]
        public HttpResponseMessage Post(Tipo_de_proveedor varTipo_de_proveedor)
        {
            if (ModelState.IsValid)
            {
                // The "-1" default is replaced on success; on a ServiceException the method
                // returns early, so "-1" is never sent from here.
                string wsResult = "-1";
                try
                {
                    // The service result is turned into a string and then parsed back with
                    // Convert.ToInt32 to key the log entry. A non-numeric result raises
                    // FormatException, which this catch does not handle.
                    wsResult = Convert.ToString(service.Insert(varTipo_de_proveedor));
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(wsResult), BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException err)
                {
                    // Key 0 is logged because no record key exists when the insert failed.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor), true);
                    serviceBitacora.Insert(bitacora);

                    return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, wsResult, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Every model error is turned into one text: its ErrorMessage when that is
                // non-empty, otherwise its exception's message. For example, errors "A" and "B"
                // give "A,B", which is stored with the log entry marked as failed.
                string modelString = string.Join(",", ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != String.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToArray());
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor), false, modelString);
                serviceBitacora.Insert(bitacora);

                // The same projection goes back to the client as a list in the 400 body.
                IEnumerable<string> errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != String.Empty) ? err.ErrorMessage : err.Exception.Message));

                return Request.CreateResponse(HttpStatusCode.BadRequest, errors.ToList());
            }
        }

        [Authorize][HttpPut]
        public HttpResponseMessage Put(int id, Tipo_de_proveedor varTipo_de_proveedor)
        {
            // The route id must equal the body's Clave. If the model is valid but the keys differ,
            // the else branch still answers 400, but ModelState holds no errors, so the list is
            // empty and the log message is "".
            if (ModelState.IsValid && id == varTipo_de_proveedor.Clave)
            {
                string wsResult = "-1";
                try
                {
                    wsResult = Convert.ToString(service.Update(varTipo_de_proveedor));
                    // The log entry is keyed by the route id, which is known to match Clave at
                    // this point.
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor), true);
                    serviceBitacora.Insert(bitacora);
                }
                catch (ServiceException err)
                {
                    var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor), false, err.Message);
                    serviceBitacora.Insert(bitacora);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, wsResult, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Unlike Post, the error list is built once and used both for the log message and
                // for the response body.
                var errors = ModelState.SelectMany(m => m.Value.Errors.Select(err => (err.ErrorMessage != String.Empty) ? err.ErrorMessage : err.Exception.Message).ToList()).ToList();
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize][HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            string wsResult = "-1";
            try
            {
                wsResult = Convert.ToString(service.Delete(id));
                // Only the id is serialized for the log, so id 5 is recorded as "5".
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_proveedor", new JavaScriptSerializer().Serialize(id), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelTipo_de_proveedor", new JavaScriptSerializer().Serialize(id), false, err.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, wsResult, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// There is no ModelState or id check here: the whole body goes straight to
        /// Update_Datos_Generales, and the log entry is keyed by the body's Clave.
        /// </summary>
        [Authorize][HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Tipo_de_proveedor varTipo_de_proveedor_Datos_Generales)
        {
            string wsResult = "-1";
            try
            {
                wsResult = Convert.ToString(service.Update_Datos_Generales(varTipo_de_proveedor_Datos_Generales));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_proveedor_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor_Datos_Generales), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, varTipo_de_proveedor_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdTipo_de_proveedor", new JavaScriptSerializer().Serialize(varTipo_de_proveedor_Datos_Generales), false, err.Message);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, wsResult, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // The id is placed inside quotes in a where clause, so id 7 becomes
            // Tipo_de_proveedor.Clave='7', and a single-row page is requested. First throws
            // InvalidOperationException when no row matches.
            Tipo_de_proveedor emp = service.ListaSelAll(1, 1, "Tipo_de_proveedor.Clave='" + id + "'","").Tipo_de_proveedors.First<Tipo_de_proveedor>();
            // Only Clave and Descripcion are copied, so the response holds just these two fields
            // and every other property keeps its default.
            Tipo_de_proveedor emp_Datos_Generales = new Tipo_de_proveedor();
              emp_Datos_Generales.Clave = emp.Clave;
              emp_Datos_Generales.Descripcion = emp.Descripcion;

            return Request.CreateResponse(HttpStatusCode.OK, emp_Datos_Generales, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage Tipo_de_proveedorGenerateID()
        {
            // A blank entity is inserted, and the key the service returns is sent back as the
            // newly generated id.
            Tipo_de_proveedor emp = new Tipo_de_proveedor();

            string wsResult = "-1";
            try
            {
                wsResult = Convert.ToString(service.Insert(emp));
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(wsResult), BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_proveedorGenerateID", new JavaScriptSerializer().Serialize(emp), true);
                serviceBitacora.Insert(bitacora);
            }
            catch (ServiceException err)
            {
                var bitacora = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_Tipo_de_proveedorGenerateID", new JavaScriptSerializer().Serialize(emp), true);
                serviceBitacora.Insert(bitacora);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, err.Message);
            }

            return Request.CreateResponse(HttpStatusCode.OK, wsResult, Configuration.Formatters.JsonFormatter);
        }
#endregion
        

        #region Estructuras de Comunicacion
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user,string password)
        {
            WebClient client = new WebClient();
            // Assigning a new header collection replaces any headers the client had; the
            // credentials travel only as the headers TokenManager builds.
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // This calls the same resource's GetAll over HTTP. A non-success status surfaces as a
            // WebException, which none of the tunnel actions catch.
            String result = client.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            List<Tipo_de_proveedor> emps = new JavaScriptSerializer().Deserialize<List<Tipo_de_proveedor>>(result); //Using JavaScript Serializer
            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            String result = client.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            // The downloaded JSON is deserialized into the entity and then serialized again by the
            // Web API JSON formatter for this response.
            Tipo_de_proveedor emps = new JavaScriptSerializer().Deserialize<Tipo_de_proveedor>(result); //Using JavaScript Serializer

            return Request.CreateResponse(HttpStatusCode.OK, emps, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Setting the encoding makes DownloadString decode the response as UTF-8, so non-ASCII
            // text in filter results stays intact.
            client.Encoding = Encoding.UTF8;
            // Empty Where and Order parameters are left out; others are escaped, so Where
            // "Clave=1" is sent as "&Where=Clave%3D1".
            String result = client.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?" +
                "startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (String.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) +
                (String.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));
            // The remote text is sent back unchanged as text/plain, with no deserialization,
            // unlike the other tunnel actions.
            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(result, Encoding.UTF8, "text/plain"),
            };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Tipo_de_proveedor emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json"; //Must

            // The body is serialized with JavaScriptSerializer, the same serializer the log
            // entries use.
            string json = new JavaScriptSerializer().Serialize(emp);
            // UploadString returns the remote response body, which is wrapped here as a JSON
            // string and not parsed.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", json);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);

        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Tipo_de_proveedor emp, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json"; //Must

            string json = new JavaScriptSerializer().Serialize(emp);

            // The Id query value is taken from emp.Clave, so the remote Put passes its id == Clave
            // check.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", json);

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            WebClient client = new WebClient();
            client.Headers = TokenManager.GetAuthenticationHeader(user, password);
            client.Headers["Content-Type"] = "application/json"; //Must

            // DELETE is sent with an empty body; the id travels only in the query string.
            string result = client.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");

            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }
        #endregion
        #endregion
    }
}
