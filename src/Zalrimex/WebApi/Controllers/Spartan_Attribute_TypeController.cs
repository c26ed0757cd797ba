/*
 * Serves Spartan_Attribute_Type records over HTTP by passing each request to the injected service
 * and wrapping the result in a JSON response. Read actions return whatever the service hands back.
 * Post and Put first check model state. A ServiceException from the service becomes a 500 carrying
 * the exception message, and invalid input becomes a 400 listing the validation messages. Every
 * action requires an authenticated caller.
 */
namespace Zalrimex.WebApi.Controllers
{
    using Zalrimex.Core.Classes.Spartan_Attribute_Type;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.Spartan_Attribute_Type;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Web.Http.Description;

    /// <summary>
    /// IgnoreApi keeps these actions out of ApiExplorer descriptions such as generated help pages;
    /// routing to them is unaffected.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Attribute_TypeController : BaseApiController
    {

        /// <summary>
        /// Set once by the constructor and used by every action; the controller keeps no other
        /// state.
        /// </summary>
        private ISpartan_Attribute_TypeService service;
        

        public Spartan_Attribute_TypeController(ISpartan_Attribute_TypeService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            Spartan_Attribute_Type varSpartan_Attribute_Type = service.GetByKey(id , false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Attribute_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Attribute_Type> varSpartan_Attribute_Type = service.SelAll(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Attribute_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var lis = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The page and the count come from two separate service calls, and the count uses only
            // the filter, so RowCount reports total matches rather than page length. For example,
            // one page of 10 rows out of 53 matching rows still reports RowCount 53.
            lis.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, lis, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Attribute_Type> varSpartan_Attribute_Type = service.SelAllComplete(false);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Attribute_Type, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Overload that passes the caller's where and order strings to the service unchanged.
        /// </summary>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Attribute_Type> varSpartan_Attribute_Type = service.SelAll(false, where, order);
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Attribute_Type, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage Post(Spartan_Attribute_Type varSpartan_Attribute_Type)
        {
            if (ModelState.IsValid)
            {
                // The -1 is never sent back as a default: if Insert throws, the catch returns
                // first, so reaching the OK response means Insert supplied the value.
                int retorno = -1;
                try
                {
                    retorno = service.Insert(varSpartan_Attribute_Type);
                }
                catch (ServiceException ex)
                {
                    // Only ServiceException is turned into a response here; any other exception
                    // propagates to the Web API pipeline.
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            // Flattens the error messages of every model-state entry into one sequence for the 400
            // body.
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
        }

        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(int id, Spartan_Attribute_Type varSpartan_Attribute_Type)
        {
            // The route id must equal the body's Attribute_Type_Id. On a mismatch with an
            // otherwise valid model, such as id 5 against Attribute_Type_Id 7, the 400 carries an
            // empty error list.
            if (ModelState.IsValid && id == varSpartan_Attribute_Type.Attribute_Type_Id)
            {
                int retorno = -1;
                try
                {
                    retorno = service.Update(varSpartan_Attribute_Type);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(System.Net.HttpStatusCode.OK, retorno, Configuration.Formatters.JsonFormatter);
            }
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
            return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
        }
    }
}
