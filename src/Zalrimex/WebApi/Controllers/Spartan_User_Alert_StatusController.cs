using Zalrimex.Core.Classes.Spartan_User_Alert_Status;
using Zalrimex.Services.Spartan_User_Alert_Status;
using System.Net;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// WebApi Controller class for the Spartan_User_Alert_Status
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Alert_StatusController : BaseApiController
    {
        /// <summary>
        /// private service member
        /// </summary>
        private ISpartan_User_Alert_StatusService service;

        /// <summary>
        /// public constructor with the required service injected
        /// </summary>
        /// <param name="service">ISpartan_User_Alert_StatusService</param>
        public Spartan_User_Alert_StatusController(ISpartan_User_Alert_StatusService service)
        {
            // The service is stored as given. Nothing here checks it for null, so every action
            // relies on the container supplying one.
            this.service = service;
        }

        /// <summary>
        /// Public controller method which returns an instance of Spartan_User_Alert_Status by its primary key/id
        /// </summary>
        /// <param name="id">the primary key/id of the Spartan_User_Alert_Status to retrieve</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Status and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Get(short id)
        {
            Spartan_User_Alert_Status _varSpartan_User_Alert_Status;

            // The id binds as a short, so only keys from -32768 to 32767 reach the service.
            _varSpartan_User_Alert_Status = service.GetByKey(id, false);
            // The status is always 200, because no branch here turns an absent row into 404.
            // Passing the JSON formatter skips content negotiation, so the body is JSON whatever
            // the Accept header asks for.
            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_Status, Configuration.Formatters.JsonFormatter);

        }
        /// <summary>
        /// Public controller method which returns a collection of all Spartan_User_Alert_Status
        /// </summary>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Status collection and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            System.Collections.Generic.IList<Spartan_User_Alert_Status> _varSpartan_User_Alert_StatusCollection;
            // Every row comes back in one response. ListaSelAll is the paged alternative.
            _varSpartan_User_Alert_StatusCollection = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_StatusCollection, Configuration.Formatters.JsonFormatter);

        }


        /// <summary>
        /// Public controller method which returns a paged collection of all Spartan_User_Alert_Status
        /// </summary>
        /// <param name="startRowIndex">the zero based index of the starting row</param>
        /// <param name="maximumRows">the maximum rows to retrieve. The number of rows</param>
        /// <param name="where">SQL style where clause without preceeding WHERE</param>
        /// <param name="order">SQL Order by clause</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Status collection and http status code</returns>
        [HttpGet]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "" )
        {
            Spartan_User_Alert_StatusPagingModel _varSpartan_User_Alert_Status;
            // Paging is zero based: startRowIndex 20 with maximumRows 10 asks for the 21st to 30th
            // rows. The where and order text go to the service as received, and both default to
            // empty.
            _varSpartan_User_Alert_Status = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount comes from a second call that takes only the filter, so it counts every
            // matching row, not just those on this page. With 45 matches and the page above, the
            // page holds 10 rows and RowCount is 45.
            _varSpartan_User_Alert_Status.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_Status, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Public controller method which returns a collection of all Spartan_User_Alert_Status complete with all relationships
        /// </summary>        
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Status collection and http status code</returns>
        /// <remarks>This is quite esoteric. Result in very complex objects</remarks>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            System.Collections.Generic.IList<Spartan_User_Alert_Status> _varSpartan_User_Alert_StatusCollection;
            _varSpartan_User_Alert_StatusCollection = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_StatusCollection, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Public controller method which returns a filtered and ordered collection of all Spartan_User_Alert_Status
        /// </summary>
        /// <param name="where">SQL style where clause without preceeding WHERE</param>
        /// <param name="order">SQL Order by clause</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Status collection and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            System.Collections.Generic.IList<Spartan_User_Alert_Status> _varSpartan_User_Alert_StatusCollection;
            // Web API picks this overload only when both where and order are in the query. With
            // neither, the parameterless GetAll is chosen.
            _varSpartan_User_Alert_StatusCollection = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_StatusCollection, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Public controller method which attempts to add the post data as a new Spartan_User_Alert_Status row
        /// </summary>
        /// <param name="varSpartan_User_Alert_Status">the Spartan_User_Alert_Status containing the data to add</param>
        /// <returns>An HttpResponseMessage containing either the new primary key/id or the validation errors and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Post(Spartan_User_Alert_Status varSpartan_User_Alert_Status)
        {
            // Validation runs before the service call, so an invalid body never reaches Insert.
            if (ModelState.IsValid)
            {
                // The -1 never reaches the client. Insert either assigns the result or throws, and
                // a ServiceException returns before the success response.
                int recordsAffected = -1;
                try
                {
                    recordsAffected = service.Insert(varSpartan_User_Alert_Status);
                }
                catch(ServiceException e)
                {
                    // Only ServiceException becomes a 500 carrying its message as the body. Any
                    // other exception leaves this method unhandled.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                // The body is whatever int Insert returns, written as JSON.
                return Request.CreateResponse(HttpStatusCode.OK, recordsAffected, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Collects every message from every invalid field into one flat list for the 400
                // body.
                var errors =  ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }



        /// <summary>
        /// Public controller method which attempts to add the post data to replace an existing Spartan_User_Alert_Status row
        /// </summary>
        /// <param name="id">the primary key/id of the Spartan_User_Alert_Status to update</param>
        /// <param name="varSpartan_User_Alert_Status">the Spartan_User_Alert_Status containing the data to add</param>
        /// <returns>An HttpResponseMessage containing either the number of rows affected or the validation errors and http status code</returns>
        [HttpPut]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Put(short id, Spartan_User_Alert_Status varSpartan_User_Alert_Status)
        {
            // The route id must equal the key in the body. A valid model with a different key
            // still lands in the 400 branch, and then the error list is empty because ModelState
            // holds no errors.
            if (ModelState.IsValid && id == varSpartan_User_Alert_Status.User_Alert_Status_Id) {
				int recordsAffected = -1;
				try
				{
					recordsAffected = service.Update(varSpartan_User_Alert_Status);
				}
				catch(ServiceException e)
				{
					// As in Post, only ServiceException is mapped to 500 with its message.
					return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
				}
                // Status is 200 whatever count Update returns, including zero.
                return Request.CreateResponse(HttpStatusCode.OK, recordsAffected, Configuration.Formatters.JsonFormatter);
            }
            else {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }


    }

}
