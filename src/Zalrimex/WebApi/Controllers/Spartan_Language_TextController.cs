/*
 * Maps authenticated HTTP requests for Spartan_Language_Text records onto an
 * ISpartan_Language_TextService held for the controller's lifetime. Reads pass the service result
 * straight into a 200 JSON response; writes validate model binding, call Insert or Update, and
 * translate ServiceException into 500 and invalid input into 400 with the collected error
 * messages. Records here use an int key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Zalrimex.Core.Classes.Spartan_Language_Text;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Language_Text;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// To use this you have to use a header attribute for accesstoken.
    /// Use the Token.
    /// <code> 
    /// var client = new HttpClient();
    ///     client.BaseAddress = new Uri("http://localhost:28082");
    ///     client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
    ///     client.DefaultRequestHeaders.Add("Authorization", "bearer " + WebApiAccessToken);
    /// </code>
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Language_TextController : BaseApiController
    {
        /// <summary>
        /// Set once by the constructor and used by every action; the controller keeps no other
        /// state.
        /// </summary>
        private readonly ISpartan_Language_TextService service;
        public Spartan_Language_TextController(ISpartan_Language_TextService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // A missing key still yields 200; the body is whatever GetByKey returned.
            Spartan_Language_Text varSpartan_Language_Text = service.GetByKey(id, false);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Language_Text, Configuration.Formatters.JsonFormatter);
        }
        
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Language_Text> varSpartan_Language_Text = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Language_Text, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Page rows and total are fetched separately; the count call sees the same where
            // filter but neither the paging bounds nor the order, so RowCount is the full filtered
            // total.
            Spartan_Language_TextPagingModel pagingModel = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            pagingModel.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, pagingModel, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Language_Text> varSpartan_Language_Text = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Language_Text, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // where and order are forwarded to the service exactly as received; this action
            // neither parses nor checks them.
            IList<Spartan_Language_Text> varSpartan_Language_Text = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Language_Text, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Language_Text varSpartan_Language_Text)
        {
            if (ModelState.IsValid)
            {
                // Never returned as -1: the only catch returns its own response, so reaching the
                // 200 means Insert completed.
                int id = -1;
                try
                {
                    id = service.Insert(varSpartan_Language_Text);
                }
                catch (ServiceException serviceException)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, id, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects error messages from all model state entries so the 400 lists every
                // binding or validation failure.
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Language_Text varSpartan_Language_Text)
        {
            // Both conditions gate the update; an id mismatch such as route id 3 with
            // Language_Text_Id 4 returns 400 without calling Update, and its error list is empty
            // if binding succeeded.
            if (ModelState.IsValid && id == varSpartan_Language_Text.Language_Text_Id)
            {
                int rowsAffected = -1;
                try
                {
                    rowsAffected = service.Update(varSpartan_Language_Text);
                }
                catch (ServiceException serviceException)
                {
                    // The 500 body is the exception message alone.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, serviceException.Message);
                }

                return Request.CreateResponse(HttpStatusCode.OK, rowsAffected, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = from v in ModelState.Values from error in v.Errors select error.ErrorMessage;
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
    }
}
