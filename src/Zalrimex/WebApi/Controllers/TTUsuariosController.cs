/*
 * Exposes a user resource over HTTP by passing each authorized request straight to the injected
 * ITTUsuariosService and wrapping the result in a JSON response. Read actions return 200 with
 * whatever the service hands back. The paged listing makes two service calls, one for the page and
 * one for the row count. Insert and update check model binding first, answer 400 with the
 * validation messages, and turn exceptions into 500 carrying only the exception message.
 */
using Zalrimex.Core.Classes.TTUsuarios;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.TTUsuarios;
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Security.Claims;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// IgnoreApi keeps these actions out of the ApiExplorer description, so generated help pages do
    /// not list them.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi=true)]
    public class TTUsuariosController : BaseApiController
    {
        /// <summary>
        /// The only state, assigned once by the constructor and shared by every action on this
        /// instance.
        /// </summary>
        private ITTUsuariosService service;

        
        public TTUsuariosController(ITTUsuariosService service)
        {
            this.service = service;
        }

        // GET api/TTUsuarios/5
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var retorno = service.GetByKey(id, false);
            // Passing the JSON formatter explicitly makes the body JSON regardless of the
            // request's Accept header.
            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }

        // GET api/TTUsuarios
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var retorno = service.SelAll(false);
            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The where and order strings go to the service unchanged.
            var lred = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count call receives only the where filter, not the paging arguments or order,
            // and its result overwrites RowCount on the page object before it is returned.
            lred.RowCount = service.ListaSelAllCount(where); 
            return Request.CreateResponse(HttpStatusCode.OK, lred, Configuration.Formatters.JsonFormatter);
        }

        // GET api/TTUsuarios
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var retorno = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }

        // GET api/TTUsuarios
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            // Web API selects this overload over the parameterless GetAll when both where and
            // order are present in the query string.
            var retorno = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
        }

        // POST api/TTUsuarios
        [Authorize]
        public HttpResponseMessage Post(Zalrimex.Core.Classes.TTUsuarios.TTUsuarios varTTUsuarios)
        {
            try
            {
                if (ModelState.IsValid)
                {
                int retorno = -1;
                try
                {
                        retorno = this.service.Insert(varTTUsuarios);
                }
                catch (ServiceException se)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            else      
            {
                // Flattens the errors of every bound property into one list of message strings for
                // the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
            }
            catch (Exception excepcion)
            {
                // Any other exception, from binding checks or the service, also becomes a 500 with
                // just its message.
                var mensajeError = excepcion.Message;
                return Request.CreateResponse(HttpStatusCode.InternalServerError, mensajeError);
            }
        }

        // PUT api/TTUsuarios/5
        [HttpPut]
        [Authorize]
        public HttpResponseMessage Put(int id, Zalrimex.Core.Classes.TTUsuarios.TTUsuarios varTTUsuarios)
        {
            try
            {
                // A mismatch between the route id and the body's IdUsuario also yields 400. For
                // example, id 5 with IdUsuario 7 on an otherwise valid model returns an empty
                // error list.
                if (ModelState.IsValid && id == varTTUsuarios.IdUsuario)
                {
                int retorno = -1;
                try
                {
                        retorno = this.service.Update(varTTUsuarios);
                }
                catch (ServiceException se)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, se.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
                }
                else
                {
                    var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                    return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
                }
            }
            catch (Exception excepcion)
            {
                var mensajeError = excepcion.Message;
                return Request.CreateResponse(HttpStatusCode.InternalServerError, mensajeError);
            }
        }
    }
}
