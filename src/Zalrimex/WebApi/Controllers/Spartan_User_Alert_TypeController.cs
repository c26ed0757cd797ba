using Zalrimex.Core.Classes.Spartan_User_Alert_Type;
using Zalrimex.Services.Spartan_User_Alert_Type;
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
    /// WebApi Controller class for the Spartan_User_Alert_Type
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Alert_TypeController : BaseApiController
    {
        /// <summary>
        /// private service member
        /// </summary>
        private ISpartan_User_Alert_TypeService service;

        /// <summary>
        /// public constructor with the required service injected
        /// </summary>
        /// <param name="service">ISpartan_User_Alert_TypeService</param>
        public Spartan_User_Alert_TypeController(ISpartan_User_Alert_TypeService service)
        {
            // The injected service is kept without a null check. Every action calls through it, so
            // the container must always supply one.
            this.service = service;
        }

        /// <summary>
        /// Public controller method which returns an instance of Spartan_User_Alert_Type by its primary key/id
        /// </summary>
        /// <param name="id">the primary key/id of the Spartan_User_Alert_Type to retrieve</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Type and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Get(short id)
        {
            Spartan_User_Alert_Type _varSpartan_User_Alert_Type;

            // The key is a short, so ids outside -32768 to 32767 cannot be bound here.
            _varSpartan_User_Alert_Type = service.GetByKey(id, false);
            // The response is 200 in every case, with no 404 path for a missing row. The explicit
            // JSON formatter bypasses content negotiation.
            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_Type, Configuration.Formatters.JsonFormatter);

        }
        /// <summary>
        /// Public controller method which returns a collection of all Spartan_User_Alert_Type
        /// </summary>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Type collection and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            System.Collections.Generic.IList<Spartan_User_Alert_Type> _varSpartan_User_Alert_TypeCollection;
            // Returns the whole set unpaged. Use ListaSelAll when the table may grow large.
            _varSpartan_User_Alert_TypeCollection = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_TypeCollection, Configuration.Formatters.JsonFormatter);

        }


        /// <summary>
        /// Public controller method which returns a paged collection of all Spartan_User_Alert_Type
        /// </summary>
        /// <param name="startRowIndex">the zero based index of the starting row</param>
        /// <param name="maximumRows">the maximum rows to retrieve. The number of rows</param>
        /// <param name="where">SQL style where clause without preceeding WHERE</param>
        /// <param name="order">SQL Order by clause</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Type collection and http status code</returns>
        [HttpGet]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "" )
        {
            Spartan_User_Alert_TypePagingModel _varSpartan_User_Alert_Type;
            // startRowIndex is zero based: 0 with maximumRows 25 asks for the first 25 rows, and
            // 25 with 25 asks for the next 25. The filter and sort strings are forwarded
            // untouched, and they are empty when omitted.
            _varSpartan_User_Alert_Type = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The total is fetched separately with the filter alone and no paging. For 60 matching
            // rows read 25 at a time, each page reports RowCount 60.
            _varSpartan_User_Alert_Type.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_Type, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Public controller method which returns a collection of all Spartan_User_Alert_Type complete with all relationships
        /// </summary>        
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Type collection and http status code</returns>
        /// <remarks>This is quite esoteric. Result in very complex objects</remarks>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            System.Collections.Generic.IList<Spartan_User_Alert_Type> _varSpartan_User_Alert_TypeCollection;
            _varSpartan_User_Alert_TypeCollection = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_TypeCollection, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Public controller method which returns a filtered and ordered collection of all Spartan_User_Alert_Type
        /// </summary>
        /// <param name="where">SQL style where clause without preceeding WHERE</param>
        /// <param name="order">SQL Order by clause</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Alert_Type collection and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            System.Collections.Generic.IList<Spartan_User_Alert_Type> _varSpartan_User_Alert_TypeCollection;
            // Action selection reaches this overload only when the query carries both where and
            // order. Otherwise the parameterless GetAll handles the request.
            _varSpartan_User_Alert_TypeCollection = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Alert_TypeCollection, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Public controller method which attempts to add the post data as a new Spartan_User_Alert_Type row
        /// </summary>
        /// <param name="varSpartan_User_Alert_Type">the Spartan_User_Alert_Type containing the data to add</param>
        /// <returns>An HttpResponseMessage containing either the new primary key/id or the validation errors and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Post(Spartan_User_Alert_Type varSpartan_User_Alert_Type)
        {
            // Invalid input is rejected before Insert is ever called.
            if (ModelState.IsValid)
            {
                // This starting value is never sent. Insert either sets the result or throws, and
                // a ServiceException returns first.
                int recordsAffected = -1;
                try
                {
                    recordsAffected = service.Insert(varSpartan_User_Alert_Type);
                }
                catch(ServiceException e)
                {
                    // A ServiceException turns into a 500 whose body is its message. Other
                    // exception types are not caught here.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                // Sends back the int Insert returned, as JSON.
                return Request.CreateResponse(HttpStatusCode.OK, recordsAffected, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the errors of every field into one list of messages.
                var errors =  ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }



        /// <summary>
        /// Public controller method which attempts to add the post data to replace an existing Spartan_User_Alert_Type row
        /// </summary>
        /// <param name="id">the primary key/id of the Spartan_User_Alert_Type to update</param>
        /// <param name="varSpartan_User_Alert_Type">the Spartan_User_Alert_Type containing the data to add</param>
        /// <returns>An HttpResponseMessage containing either the number of rows affected or the validation errors and http status code</returns>
        [HttpPut]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Put(short id, Spartan_User_Alert_Type varSpartan_User_Alert_Type)
        {
            // The body's User_Alert_Type_Id has to match the route id. When the model is valid but
            // the ids differ, the 400 carries an empty list, since ModelState has no errors to
            // report.
            if (ModelState.IsValid && id == varSpartan_User_Alert_Type.User_Alert_Type_Id) {
				int recordsAffected = -1;
				try
				{
					recordsAffected = service.Update(varSpartan_User_Alert_Type);
				}
				catch(ServiceException e)
				{
					// Same mapping as Post: only ServiceException yields 500 with its message.
					return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
				}
                // Returns 200 with Update's count even when that count is zero.
                return Request.CreateResponse(HttpStatusCode.OK, recordsAffected, Configuration.Formatters.JsonFormatter);
            }
            else {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }


    }

}
