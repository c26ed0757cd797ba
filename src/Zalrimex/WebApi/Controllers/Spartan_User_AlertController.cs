/*
 * Exposes Spartan_User_Alert records over HTTP as authorized actions that delegate every read and
 * write to ISpartan_User_AlertService. Each action returns the service result through the JSON
 * formatter. Inserts and updates run only when model binding succeeds; they answer a
 * ServiceException with a 500 carrying its message and return a 400 listing the binding errors
 * otherwise. Unlike the user controller, it has no tunnel actions and reads no base URL.
 */
using Zalrimex.Core.Classes.Spartan_User_Alert;
using Zalrimex.Core.Exceptions;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services;
using Zalrimex.Services.Spartan_User;
using Zalrimex.Services.Spartan_User_Alert;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_AlertController : BaseApiController
    {
        ISpartan_User_AlertService service;

        /// <summary>
        /// The injected service is the controller's only state.
        /// </summary>
        public Spartan_User_AlertController(ISpartan_User_AlertService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            // A missing id still answers 200 with whatever GetByKey yields.
            var spartan_User_Alert = service.GetByKey(id, false);
            return Request.CreateResponse(HttpStatusCode.OK, spartan_User_Alert, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_User_Alert> spartanUsers = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartanUsers, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Runs the page query, then a separate count with the same where filter. The count
            // replaces RowCount, so clients size their pager from the total match count rather
            // than from the returned page.
            var runList = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            runList.RowCount = service.ListaSelAllCount(where);

            return Request.CreateResponse(HttpStatusCode.OK, runList, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_User_Alert> spartanUsers = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, spartanUsers, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_User_Alert> spartanUsers = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, spartanUsers, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Alert varSpartan_User_Alert)
        {
            if (ModelState.IsValid)
            {
                // Insert returns an int here, so the body is a number, not a string. -1 never
                // reaches the client because a ServiceException returns before the OK response.
                int result = -1;
                try
                {
                    result = service.Insert(varSpartan_User_Alert);
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException becomes a 500; any other exception propagates to the
                    // pipeline.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Obtém os erros do HTTP request
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                //Devolve a coleção transformada em um HTTP response...
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(int id, Spartan_User_Alert varSpartan_User_Alert)
        {
            // The route id must equal User__Alert_Id. A mismatch on an otherwise valid model
            // yields a 400 with an empty error list, since ModelState holds no errors.
            if (ModelState.IsValid && id == varSpartan_User_Alert.User__Alert_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_User_Alert);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                //Obtém os erros do HTTP request
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);

                //Devolve a coleção transformada em um HTTP response...
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

    }
}
