/*
 * Serves session log records over HTTP, passing each action to an injected log service and
 * wrapping its result in an HTTP response. Reads always reply with status 200. The paged read
 * fills in its row count with a separate count call that uses the same filter. Post and Put check
 * model binding first, then call Insert or Update. A ServiceException becomes a 500 response
 * carrying its message, while any other exception propagates. Every action shares the service
 * reference set by the constructor.
 */
using Zalrimex.Services.Spartan_Session_Log;
using Zalrimex.Core.Classes.Spartan_Session_Log;
using Zalrimex.Core.Exceptions.Service;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using System.Web.Http.Description;
using System.Collections.Generic;

namespace Zalrimex.WebApi.Controllers 
{   
	/// <summary>
	/// IgnoreApi keeps these actions out of ApiExplorer output, but their routes still respond.
	/// </summary>
	[ApiExplorerSettingsAttribute( IgnoreApi = true )]
	public class Spartan_Session_LogController : BaseApiController
    {
        private ISpartan_Session_LogService service;
		
        /// <summary>
        /// The service is supplied from outside, so the controller holds no data of its own between
        /// requests.
        /// </summary>
        public Spartan_Session_LogController(ISpartan_Session_LogService service)          
        {
            this.service = service;                       
        }
		
        // GET /api/Spartan_Session_Log/5
		[Authorize]
        public HttpResponseMessage Get(int id)
        {
            // Unlike the event type controller, the key here is an int, and the result goes out
            // with 200 even when nothing is found.
            Spartan_Session_Log varSpartan_Session_Log = service.GetByKey(id, false);
			
			return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Session_Log, Configuration.Formatters.JsonFormatter);
        }
		
        // GET /api/Spartan_Session_Log/
		[Authorize]
        public HttpResponseMessage GetAll()
        {
            IList<Spartan_Session_Log> varSpartan_Session_Log = service.SelAll(false);
			
			return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Session_Log, Configuration.Formatters.JsonFormatter);
        }
		
		/// <summary>
		/// The explicit HttpGet is needed because Web API treats an action with no verb prefix in
		/// its name as POST.
		/// </summary>
		[System.Web.Http.HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            Spartan_Session_LogPagingModel varSpartan_Session_Log = service.ListaSelAll(startRowIndex, maximumRows, where, order);
			// RowCount is replaced with the count for the same where filter, without startRowIndex
			// or maximumRows, so two service calls build one response.
			varSpartan_Session_Log.RowCount = service.ListaSelAllCount(where);
			
			return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Session_Log, Configuration.Formatters.JsonFormatter);
        }
		
		// GET /api/Spartan_Session_Log/GetAllComplete/
		[Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            IList<Spartan_Session_Log> varSpartan_Session_Log = service.SelAllComplete(false);
			
			return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Session_Log, Configuration.Formatters.JsonFormatter);
        }
		
		/// <summary>
		/// Web API binds this overload when the query string carries both where and order.
		/// </summary>
		[Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            IList<Spartan_Session_Log> varSpartan_Session_Log = service.SelAll(false, where, order);
			
			return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, varSpartan_Session_Log, Configuration.Formatters.JsonFormatter);
        }
		
        // POST /api/Spartan_Session_Log/
        [Authorize]
        public HttpResponseMessage Post(Spartan_Session_Log varSpartan_Session_Log)
        {
			if(ModelState.IsValid)
			{
			    int resultOperation = -1;
			
			    try
			    {
			        // Insert's int result is returned as the 200 body; the -1 set just above is
			        // never sent, because a failure returns from the catch block instead.
			        resultOperation = service.Insert(varSpartan_Session_Log);
			    }
			    catch (ServiceException se)
			    {
			        return this.Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
			    }
			    return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, resultOperation, Configuration.Formatters.JsonFormatter);
			}
			else
            {
                // The error messages from all ModelState entries are joined into one sequence for
                // the 400 response.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return this.Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);
            }
        }
        
        // PUT /api/Spartan_Session_Log/5
		[System.Web.Http.HttpPut]
        [Authorize]
        public HttpResponseMessage Put(int id, Spartan_Session_Log varSpartan_Session_Log)
        {
            // A valid model whose Session_Log_Id does not match the route id still takes the else
            // branch, returning 400, often with no error messages.
            if (ModelState.IsValid && id == varSpartan_Session_Log.Session_Log_Id)
            {
                int resultOperation = -1;
                
                try
                {
					resultOperation = service.Update(varSpartan_Session_Log);
                }
			    catch (ServiceException se)
			    {
			        return this.Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, se.Message);
			    }
			    return this.Request.CreateResponse(System.Net.HttpStatusCode.OK, resultOperation, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
				return this.Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, errors);				
            }
        }
	}
}
