/*
 * Exposes one table's records through authorized Web API actions, each of which passes the request
 * straight to the injected ISpartan_Transaction_LogService and wraps the result in an HTTP
 * response. Read actions return one record by key, full lists with or without filter and sort
 * text, or one page together with the total count for the same filter. Write actions first check
 * the bound body's validation state. They then insert or update through the service, and a
 * ServiceException becomes a 500 carrying its message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Autofac;
using Zalrimex.Core.Classes.Spartan_Transaction_Log;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Transaction_Log;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Keeps these actions out of ApiExplorer descriptions, so generated API help omits them;
    /// routing is unaffected.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
	public class Spartan_Transaction_LogController : BaseApiController
	{		
	    /// <summary>
	    /// Set once in the constructor and used by every action; the controller keeps no other
	    /// state.
	    /// </summary>
	    ISpartan_Transaction_LogService service;
	
	    public Spartan_Transaction_LogController(ISpartan_Transaction_LogService service)
	    {
            this.service = service;
	    }

	    [Authorize]
	    public HttpResponseMessage Get(int id)
	    {
		    // The key goes to the service unchanged, with false as the second argument; no
		    // not-found case is handled here.
		    Spartan_Transaction_Log obj = service.GetByKey(id, false);
		    // Passing the JSON formatter explicitly skips content negotiation, so the body is JSON
		    // even when the client asks for another format.
		    return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
	    }
	
	    [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Transaction_Log> objs = service.SelAll(false);
	        return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }

        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // Paging values, filter and order reach the service exactly as received; when the
            // query string omits where and order, both are empty strings.
            Spartan_Transaction_LogPagingModel objs = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total comes from a second call with the same filter and overwrites RowCount, so
            // the page object returned above must be non-null.
            objs.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }

	    [Authorize]
        public HttpResponseMessage GetAllComplete()
	    {
            IList<Spartan_Transaction_Log> objs = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            IList<Spartan_Transaction_Log> objs = service.SelAll(false, @where, order);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }
	
	    [Authorize]
	    public HttpResponseMessage Post(Spartan_Transaction_Log varSpartan_Transaction_Log)
	    {
	    	if (ModelState.IsValid)
	    	{
	            // The -1 is a placeholder; every path that reaches the success response has
	            // replaced it with Insert's return value.
	            int ZalrimexGeneratedId = -1;
	            try
	            {
                    ZalrimexGeneratedId = service.Insert(varSpartan_Transaction_Log);
                }
	            catch (ServiceException e)
	            {
	                // Only a ServiceException is turned into a 500 here; any other exception
	                // propagates out of the action.
	                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
	            }
                return Request.CreateResponse(HttpStatusCode.OK, ZalrimexGeneratedId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every bound field into one sequence of messages; for
                // example, two fields with one error each give a two-item list.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                // No formatter is forced here, so this body's format follows content negotiation,
                // unlike the 200 responses.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
	    }
	
	    [HttpPut]
	    [Authorize]
	    public HttpResponseMessage Put(int id, Spartan_Transaction_Log varSpartan_Transaction_Log)
        {
            // An update needs a valid model and a route id equal to the body's Transaction_Log_Id;
            // if the model is valid but the ids differ, the 400 body is an empty list because
            // ModelState holds no errors.
            if (ModelState.IsValid && (id == varSpartan_Transaction_Log.Transaction_Log_Id))
            {
                int recordsAffected = -1;
                try
                {
                    recordsAffected = service.Update(varSpartan_Transaction_Log);
                }
                catch (ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                // The service's Update result is sent as it is with status 200, even when it is 0.
                return Request.CreateResponse(HttpStatusCode.OK, recordsAffected, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }
	}
}
