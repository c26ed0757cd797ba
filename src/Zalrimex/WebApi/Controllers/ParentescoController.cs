/*
 * Serves Parentesco records over HTTP by passing reads, paging and writes to the injected
 * IParentescoService. After each write attempt it builds an entry with BitacoraHelper.GetBitacora
 * and stores it through the injected ISpartan_Bitacora_SQLService. Write endpoints return the
 * service result as a string (status 200), the ServiceException message (status 500), or the
 * model-state error list (status 400). The "Tunnel" endpoints carry no Authorize attribute; they
 * take a user and password, get headers from TokenManager, call the routes under baseApi plus
 * ApiControllerUrl over HTTP, and relay the reply, so they rely on the constructor having set both
 * values.
 */
using oAuth.WebAPI.Consumer;
using oAuth.WebApi.Helpers;
using Zalrimex.Core.Classes.Parentesco;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Parentesco;
using Zalrimex.Services.Spartan_Bitacora_SQL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Script.Serialization;

namespace Zalrimex.WebApi.Controllers
{
    public class ParentescoController : BaseApiController
    {
        IParentescoService service;
        ISpartan_Bitacora_SQLService serviceBitacora;
        /// <summary>
        /// Static, so every instance passes this same value as the object identifier in each
        /// GetBitacora call.
        /// </summary>
        private static int object_id = 44332;

        /// <summary>
        /// Joined to ApiControllerUrl with no separator, so the DBBaseURL setting needs a trailing
        /// slash to form paths such as ".../api/Parentesco/GetAll".
        /// </summary>
        public string baseApi;
        /// <summary>
        /// Static but reassigned to the same value by every constructor; only the tunnel methods
        /// read it.
        /// </summary>
        public static string ApiControllerUrl { get; set; }

        public ParentescoController(IParentescoService service, ISpartan_Bitacora_SQLService bitacoraService)
        {
            this.service = service;
            this.serviceBitacora = bitacoraService;
            // AppSettings yields null for a missing key, so ToString throws here and the
            // controller cannot be constructed without DBBaseURL configured.
            this.baseApi = ConfigurationManager.AppSettings["DBBaseURL"].ToString();
            ApiControllerUrl = "api/Parentesco";
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Parentesco item = service.GetByKey(id, false);
            // The JSON formatter is named explicitly, so the body is JSON whatever the client's
            // Accept header asks for.
            return Request.CreateResponse(HttpStatusCode.OK, item, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Parentesco> items = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            ParentescoPagingModel items = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is overwritten by a separate count query using the same filter, so it
            // reports the matching total rather than the size of the returned page.
            items.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Parentesco> items = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // The where and order strings reach the service unchanged.
            IList<Parentesco> items = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, items, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Parentesco varParentesco)
        {
            if (this.ModelState.IsValid)
            {
                string result = "-1";
                try
                {
                    // The insert result goes out as a string and is parsed back with
                    // Convert.ToInt32 for the log entry; a non-numeric result raises
                    // FormatException, which the ServiceException handler below does not catch.
                    result = Convert.ToString(service.Insert(varParentesco));
                    var Log = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_InsParentesco", new JavaScriptSerializer().Serialize(varParentesco), true, null);
                    serviceBitacora.Insert(Log);  // Insertamos en la Bitacora
                }
                catch (ServiceException se)
                {
                    // No key was produced, so the entry records 0 as the object key.
                    var Log = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsParentesco", new JavaScriptSerializer().Serialize(varParentesco), true, null);
                    serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                    // No formatter is passed here, so the error body follows normal content
                    // negotiation.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens every model-state error into one string each, using its exception
                // message when ErrorMessage is empty; two failing fields with one error each give
                // two strings, joined with commas for the log entry.
                var errors = new List<string>(
                    from m in ModelState
                    from err in m.Value.Errors
                    select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
                );

                var Log = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_InsParentesco", new JavaScriptSerializer().Serialize(varParentesco), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Parentesco varParentesco)
        {
            // A valid body whose Clave differs from the route id also lands in the else branch;
            // there ModelState has no errors, so the client gets 400 with an empty list.
            if (this.ModelState.IsValid && id == varParentesco.Clave)
            {
                string result = "-1";
                try
                {
                    result = Convert.ToString(service.Update(varParentesco));
                    var Log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentesco", new JavaScriptSerializer().Serialize(varParentesco), true, null);
                    serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                }
                catch (ServiceException se)
                {
                    // Unlike the success entry, this one carries false and the exception message.
                    var Log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentesco", new JavaScriptSerializer().Serialize(varParentesco), false, se.Message);
                    serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = new List<string>(
                    from m in ModelState
                    from err in m.Value.Errors
                    select err.ErrorMessage != string.Empty ? err.ErrorMessage : err.Exception.Message
                );

                var Log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentesco", new JavaScriptSerializer().Serialize(varParentesco), false, string.Join(",", errors.ToArray()));
                serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpDelete]
        public HttpResponseMessage Delete(int id)
        {
            // No model validation applies; the log payload is just the id serialized as a JSON
            // number.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Delete(id));
                var Log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelParentesco", new JavaScriptSerializer().Serialize(id), true, null);
                serviceBitacora.Insert(Log); // Insertamos en la Bitacora
            }
            catch (ServiceException se)
            {
                var Log = BitacoraHelper.GetBitacora(Request, object_id, id, BitacoraHelper.TypeSql.DELETE, "sp_DelParentesco", new JavaScriptSerializer().Serialize(id), false, se.Message);
                serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put_Datos_Generales(Parentesco varParentesco_Datos_Generales)
        {
            // Unlike Put, there is no ModelState check and no route id; the log key comes from the
            // body's Clave, under the same procedure name as Put.
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Update_Datos_Generales(varParentesco_Datos_Generales));
                var Log = BitacoraHelper.GetBitacora(Request, object_id, varParentesco_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentesco", new JavaScriptSerializer().Serialize(varParentesco_Datos_Generales), true, null);
                serviceBitacora.Insert(Log); // Insertamos en la Bitacora
            }
            catch (ServiceException se)
            {
                var Log = BitacoraHelper.GetBitacora(Request, object_id, varParentesco_Datos_Generales.Clave, BitacoraHelper.TypeSql.UPDATE, "sp_UpdParentesco", new JavaScriptSerializer().Serialize(varParentesco_Datos_Generales), false, se.Message);
                serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);            
        }

        [Authorize]
        public HttpResponseMessage Get_Datos_Generales(int id)
        {
            // Requests one row filtered on Parentesco.Clave built from the integer id; First
            // throws InvalidOperationException when nothing matches, so an unknown id surfaces as
            // an unhandled exception rather than a not-found status.
            Parentesco VarParentesco = service.ListaSelAll(1, 1, "Parentesco.Clave='" + id.ToString() + "'", "").Parentescos.First();
            // Only Clave and Descripcion are copied, so every other property of the reply keeps
            // its default value.
            Parentesco Variable = new Parentesco();
            Variable .Clave = VarParentesco.Clave;
            Variable .Descripcion = VarParentesco.Descripcion;
            return Request.CreateResponse(HttpStatusCode.OK, Variable, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ParentescoGenerateID()
        {
            // Though routed as GET, each call inserts a default-constructed Parentesco and returns
            // the key the service reports.
            Parentesco emp = new Parentesco();
            string result = "-1";
            try
            {
                result = Convert.ToString(service.Insert(emp));
                var Log = BitacoraHelper.GetBitacora(Request, object_id, Convert.ToInt32(result), BitacoraHelper.TypeSql.INSERT, "sp_ParentescoGenerateID", new JavaScriptSerializer().Serialize(emp), true, null);
                serviceBitacora.Insert(Log);  // Insertamos en la Bitacora
            }
            catch (ServiceException se)
            {
                // As in Post, a failed insert is recorded with key 0.
                var Log = BitacoraHelper.GetBitacora(Request, object_id, 0, BitacoraHelper.TypeSql.INSERT, "sp_ParentescoGenerateID", new JavaScriptSerializer().Serialize(emp), true, null);
                serviceBitacora.Insert(Log); // Insertamos en la Bitacora
                return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
            }
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        #region Métodos_Tunnel_Pagination
        /// <summary>
        /// Anyone can reach these methods without a token, because credentials arrive as parameters
        /// and TokenManager turns them into headers for the outgoing call.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetAllTunnel(string user, string password)
        {
            // Consumimos al Servicio Web de "ParentescoController"
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // DownloadString throws WebException on a non-success status, and nothing here catches
            // it.
            String JSONSourceCode = webClient.DownloadString(baseApi + ApiControllerUrl + "/GetAll");
            // The downloaded JSON is deserialized and then serialized again by the JSON formatter,
            // so property names and shapes follow the Parentesco class.
            List<Parentesco> Emps = new JavaScriptSerializer().Deserialize<List<Parentesco>>(JSONSourceCode);

            return Request.CreateResponse(HttpStatusCode.OK, Emps, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage GetTunnel(int id, string user, string password)
        {
            // Consumimos al Servicio Web de "ParentescoController"
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // The id travels as a query value, e.g. id 7 gives "api/Parentesco/Get?id=7" after
            // baseApi.
            String JSONSourceCode = webClient.DownloadString(baseApi + ApiControllerUrl + "/Get?id=" + id.ToString());
            Parentesco Empresa = new JavaScriptSerializer().Deserialize<Parentesco>(JSONSourceCode);

            return Request.CreateResponse(HttpStatusCode.OK, Empresa, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        public HttpResponseMessage ListaSelAllTunnel(int startRowIndex, int maximumRows, string Where, string Order, string user, string password)
        {
            // Consumimos al Servicio Web de "ParentescoController"
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Only this tunnel sets UTF-8 decoding; the others read the body with WebClient's
            // default encoding.
            webClient.Encoding = Encoding.UTF8;
            // Where and Order are added only when non-empty and are escaped with
            // Uri.EscapeDataString; startRowIndex 0, maximumRows 10, empty Where and Order
            // "Descripcion" give "ListaSelAll?startRowIndex=0&maximumRows=10&Order=Descripcion".
            string JSONSourceCode = webClient.DownloadString(baseApi + ApiControllerUrl + "/ListaSelAll?startRowIndex=" + startRowIndex.ToString() + "&maximumRows=" + maximumRows.ToString() +
                (string.IsNullOrEmpty(Where) ? "" : "&Where=" + Uri.EscapeDataString(Where)) + (string.IsNullOrEmpty(Order) ? "" : "&Order=" + Uri.EscapeDataString(Order)));

            // The downstream JSON is passed on as text/plain without parsing, so RowCount and the
            // page arrive exactly as the target produced them.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JSONSourceCode, Encoding.UTF8, "text/plain") };
        }

        [HttpPost]
        public HttpResponseMessage PostTunnel(Parentesco emp, string user, string password)
        {
            // Consumimos al Servicio Web "ParentescoController"
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            // Declaring JSON lets the target action bind the serialized body to its Parentesco
            // parameter.
            webClient.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer jss = new JavaScriptSerializer();
            string JSONPost = jss.Serialize(emp);
            string JSONSourceCode = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Post"), "POST", JSONPost);

            // The reply text is already JSON, and serializing it again as a string wraps it in
            // another layer of quotes; a downstream body of "5" in quotes reaches the client as an
            // escaped, quoted string.
            return Request.CreateResponse(HttpStatusCode.OK, JSONSourceCode, Configuration.Formatters.JsonFormatter);
        }

        [HttpPut]
        public HttpResponseMessage PutTunnel(Parentesco emp, string user, string password)
        {
            // Consumimos al Servicio Web "ParentescoController"
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            JavaScriptSerializer jss = new JavaScriptSerializer();
            string JSONPost = jss.Serialize(emp);
            // The query Id is taken from emp.Clave, so the target Put's id-equals-Clave check
            // holds for this object.
            string JSONSourceCode = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Put?Id=" + emp.Clave.ToString()), "PUT", JSONPost);

            return Request.CreateResponse(HttpStatusCode.OK, JSONSourceCode, Configuration.Formatters.JsonFormatter);
        }

        [HttpDelete]
        public HttpResponseMessage DeleteTunnel(int id, string user, string password)
        {
            // Consumimos al Servicio Web "ParentescoController"
            WebClient webClient = new WebClient();
            webClient.Headers = TokenManager.GetAuthenticationHeader(user, password);
            webClient.Headers["Content-Type"] = "application/json";
            // UploadString with an empty body is how WebClient sends a DELETE here; the target
            // reads only the id from the query.
            string JSONSourceCode = webClient.UploadString(new Uri(baseApi + ApiControllerUrl + "/Delete?id=" + id.ToString()), "DELETE", "");
            return Request.CreateResponse(HttpStatusCode.OK, JSONSourceCode, Configuration.Formatters.JsonFormatter);
        }
        #endregion
    }
}
