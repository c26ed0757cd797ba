using Zalrimex.Core.Classes.Spartan_User_Favorite_List;
using Zalrimex.Services.Spartan_User_Favorite_List;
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
    /// WebApi Controller class for the Spartan_User_Favorite_List
    /// </summary>
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Favorite_ListController : BaseApiController
    {
        /// <summary>
        /// private service member
        /// </summary>
        private ISpartan_User_Favorite_ListService service;

        /// <summary>
        /// public constructor with the required service injected
        /// </summary>
        /// <param name="service">ISpartan_User_Favorite_ListService</param>
        public Spartan_User_Favorite_ListController(ISpartan_User_Favorite_ListService service)
        {
            // No null check is made on the injected service, so every action depends on the
            // container providing it.
            this.service = service;
        }

        /// <summary>
        /// Public controller method which returns an instance of Spartan_User_Favorite_List by its primary key/id
        /// </summary>
        /// <param name="id">the primary key/id of the Spartan_User_Favorite_List to retrieve</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Favorite_List and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Get(int id)
        {
            // Unlike the alert controllers, this key is an int, so the full int range reaches the
            // service.
            Spartan_User_Favorite_List _varSpartan_User_Favorite_List;

            _varSpartan_User_Favorite_List = service.GetByKey(id, false);
            // Always answers 200, so a missing row gets no 404 here. Naming the JSON formatter
            // fixes the body to JSON regardless of the Accept header.
            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Favorite_List, Configuration.Formatters.JsonFormatter);

        }
        /// <summary>
        /// Public controller method which returns a collection of all Spartan_User_Favorite_List
        /// </summary>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Favorite_List collection and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll()
        {
            System.Collections.Generic.IList<Spartan_User_Favorite_List> _varSpartan_User_Favorite_ListCollection;
            // Loads every row at once. ListaSelAll offers paging instead.
            _varSpartan_User_Favorite_ListCollection = service.SelAll(false);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Favorite_ListCollection, Configuration.Formatters.JsonFormatter);

        }


        /// <summary>
        /// Public controller method which returns a paged collection of all Spartan_User_Favorite_List
        /// </summary>
        /// <param name="startRowIndex">the zero based index of the starting row</param>
        /// <param name="maximumRows">the maximum rows to retrieve. The number of rows</param>
        /// <param name="where">SQL style where clause without preceeding WHERE</param>
        /// <param name="order">SQL Order by clause</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Favorite_List collection and http status code</returns>
        [HttpGet]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "" )
        {
            Spartan_User_Favorite_ListPagingModel _varSpartan_User_Favorite_List;
            // Rows are counted from zero: startRowIndex 40 and maximumRows 20 request the 41st
            // through 60th rows. where and order are passed on exactly as received and default to
            // empty.
            _varSpartan_User_Favorite_List = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // The count ignores paging and uses only the filter, so it reflects all matching rows.
            // With 130 matches and the page above, the response holds 20 rows and RowCount 130.
            _varSpartan_User_Favorite_List.RowCount = this.service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Favorite_List, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Public controller method which returns a collection of all Spartan_User_Favorite_List complete with all relationships
        /// </summary>        
        /// <returns>An HttpResponseMessage containing the Spartan_User_Favorite_List collection and http status code</returns>
        /// <remarks>This is quite esoteric. Result in very complex objects</remarks>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAllComplete()
        {
            System.Collections.Generic.IList<Spartan_User_Favorite_List> _varSpartan_User_Favorite_ListCollection;
            _varSpartan_User_Favorite_ListCollection = service.SelAllComplete(false);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Favorite_ListCollection, Configuration.Formatters.JsonFormatter);

        }

        /// <summary>
        /// Public controller method which returns a filtered and ordered collection of all Spartan_User_Favorite_List
        /// </summary>
        /// <param name="where">SQL style where clause without preceeding WHERE</param>
        /// <param name="order">SQL Order by clause</param>
        /// <returns>An HttpResponseMessage containing the Spartan_User_Favorite_List collection and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage GetAll(string where, string order)
        {
            System.Collections.Generic.IList<Spartan_User_Favorite_List> _varSpartan_User_Favorite_ListCollection;
            // Only a query that supplies both where and order selects this overload. A query with
            // neither goes to the parameterless GetAll.
            _varSpartan_User_Favorite_ListCollection = service.SelAll(false, where, order);

            return Request.CreateResponse(HttpStatusCode.OK, _varSpartan_User_Favorite_ListCollection, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Public controller method which attempts to add the post data as a new Spartan_User_Favorite_List row
        /// </summary>
        /// <param name="varSpartan_User_Favorite_List">the Spartan_User_Favorite_List containing the data to add</param>
        /// <returns>An HttpResponseMessage containing either the new primary key/id or the validation errors and http status code</returns>
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Post(Spartan_User_Favorite_List varSpartan_User_Favorite_List)
        {
            // A body failing validation is answered with 400 and never passed to Insert.
            if (ModelState.IsValid)
            {
                // The -1 cannot be returned. Insert either assigns the value or throws, and a
                // ServiceException exits through the catch.
                int recordsAffected = -1;
                try
                {
                    recordsAffected = service.Insert(varSpartan_User_Favorite_List);
                }
                catch(ServiceException e)
                {
                    // Only ServiceException is turned into a 500 with its message. Anything else
                    // escapes this action.
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
                // Returns the int produced by Insert as JSON.
                return Request.CreateResponse(HttpStatusCode.OK, recordsAffected, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Gathers each invalid field's messages into one list for the 400 response.
                var errors =  ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }

        }



        /// <summary>
        /// Public controller method which attempts to add the post data to replace an existing Spartan_User_Favorite_List row
        /// </summary>
        /// <param name="id">the primary key/id of the Spartan_User_Favorite_List to update</param>
        /// <param name="varSpartan_User_Favorite_List">the Spartan_User_Favorite_List containing the data to add</param>
        /// <returns>An HttpResponseMessage containing either the number of rows affected or the validation errors and http status code</returns>
        [HttpPut]
        [System.Web.Http.AuthorizeAttribute]
        public HttpResponseMessage Put(int id, Spartan_User_Favorite_List varSpartan_User_Favorite_List)
        {
            // The int route id must match User_Favorite_List_Id in the body. If the model is valid
            // but the ids differ, the 400 body is an empty list.
            if (ModelState.IsValid && id == varSpartan_User_Favorite_List.User_Favorite_List_Id) {
				int recordsAffected = -1;
				try
				{
					recordsAffected = service.Update(varSpartan_User_Favorite_List);
				}
				catch(ServiceException e)
				{
					// Mirrors Post: a ServiceException becomes a 500 carrying its message.
					return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
				}
                // Responds 200 with Update's count, zero included.
                return Request.CreateResponse(HttpStatusCode.OK, recordsAffected, Configuration.Formatters.JsonFormatter);
            }
            else {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }


    }

}
