/*
 * Provides authorized Web API access to Spartan_Transition_Log_Type records, with every action
 * forwarding to an injected ISpartan_Transition_Log_TypeService. Unlike the other controllers, its
 * key is a short, so Get and Put bind the route id as a 16-bit value. Reads return one record,
 * full or filtered and sorted lists, or a page plus its total count, all serialized as JSON with
 * 200. Post and Put check model validation first, and Put also checks that the ids match. They
 * then call Insert or Update, and a ServiceException is mapped to a 500 with its message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Autofac;
using Zalrimex.Core.Classes.Spartan_Transition_Log_Type;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Transition_Log_Type;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Excluded from ApiExplorer output so the actions do not appear in generated API
    /// documentation.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
	public class Spartan_Transition_Log_TypeController : BaseApiController
	{		
	    /// <summary>
	    /// Stored once by the constructor and used by every action; nothing else is kept between
	    /// calls.
	    /// </summary>
	    ISpartan_Transition_Log_TypeService service;
	
	    public Spartan_Transition_Log_TypeController(ISpartan_Transition_Log_TypeService service)
	    {
            this.service = service;
	    }

	    [Authorize]
	    public HttpResponseMessage Get(short id)
	    {
		    // The short id binds from the route, so values outside -32768 to 32767 cannot reach
		    // the service.
		    Spartan_Transition_Log_Type obj = service.GetByKey(id, false);
		    // The explicit JSON formatter overrides the client's requested media type.
		    return Request.CreateResponse(HttpStatusCode.OK, obj, Configuration.Formatters.JsonFormatter);
	    }
	
	    [Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Transition_Log_Type> objs = service.SelAll(false);
	        return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            // The paging and filter arguments are forwarded untouched; where and order default to
            // empty strings.
            Spartan_Transition_Log_TypePagingModel objs = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // A separate count call with the same filter fills RowCount after the page is fetched,
            // so the page object must not be null.
            objs.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }

	    [Authorize]
        public HttpResponseMessage GetAllComplete()
	    {
            IList<Spartan_Transition_Log_Type> objs = service.SelAllComplete(false);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string @where, string order)
        {
            // Filter and order text go to the service exactly as received.
            IList<Spartan_Transition_Log_Type> objs = service.SelAll(false, @where, order);
            return Request.CreateResponse(HttpStatusCode.OK, objs, Configuration.Formatters.JsonFormatter);
        }
	
	    [Authorize]
	    public HttpResponseMessage Post(Spartan_Transition_Log_Type varSpartan_Transition_Log_Type)
	    {
	    	if (ModelState.IsValid)
	    	{
	            // Holds -1 only until Insert returns; the 200 response always carries Insert's
	            // value.
	            int ZalrimexGeneratedId = -1;
	            try
	            {
                    ZalrimexGeneratedId = service.Insert(varSpartan_Transition_Log_Type);
                }
	            catch (ServiceException e)
	            {
	                // Only ServiceException becomes a 500; other exceptions leave the action
	                // unhandled.
	                return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
	            }
                return Request.CreateResponse(HttpStatusCode.OK, ZalrimexGeneratedId, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects all validation messages across fields; for example, one field with two
                // errors yields two strings.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                // This 400 body uses content negotiation because no formatter is passed.
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
	    }
	
	    [Authorize]
	    [HttpPut]
	    public HttpResponseMessage Put(short id, Spartan_Transition_Log_Type varSpartan_Transition_Log_Type)
        {
            // The short route id is compared with the body's Transaction_Log_Type_Id; when they
            // differ and the model is valid, the 400 carries an empty list.
            if (ModelState.IsValid && (id == varSpartan_Transition_Log_Type.Transaction_Log_Type_Id))
            {
                int recordsAffected = -1;
                try
                {
                    // Update's return value replaces the -1 set just above.
                    recordsAffected = service.Update(varSpartan_Transition_Log_Type);
                }
                catch (ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                // Sent with 200 whatever the count is, including 0.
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
