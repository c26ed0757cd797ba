using Zalrimex.Core.Classes.Spartan_User_Favorite_Object;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_User_Favorite_Object;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Provides a set of functions for access the data in the Spartan_User_Favorite_Object table
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_User_Favorite_ObjectController : BaseApiController
    {
        /// <summary>
        /// Inject the service goes to the constructor from Ioc.cs
        /// </summary>
        /// <param name="service"></param>
        private ISpartan_User_Favorite_ObjectService service;
        /// <summary>
        /// The service comes in through the constructor. No action checks it for null, so it must
        /// be non-null for every call.
        /// </summary>
        public Spartan_User_Favorite_ObjectController(ISpartan_User_Favorite_ObjectService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Call from the service to select the only one record by pkey.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Get(int id)
        {
            var result = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service to select all the records
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var result = service.SelAll();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service to select and return a list of records based on simple filter
        /// </summary>
        /// <returns></returns>		
        [HttpGet]
        [Authorize]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var result = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is a second query using the same filter, so it is the total number of
            // matches, not the page size. For example, startRowIndex 20, maximumRows 10 and 57
            // matches give at most 10 rows with RowCount 57.
            result.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service to select all the records but doesn't return the id
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var result = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service to select all the records with a filter and sort expression
        /// </summary>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage GetAll(string where, string order)
        {
            var result = service.SelAll(where, order);
            return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
        }

        /// <summary>
        /// Call from the service passing the object to insert the new record.
        /// </summary>
        /// <param name="varSpartan_User_Favorite_Object"></param>
        /// <returns></returns>
        [Authorize]
        public HttpResponseMessage Post(Spartan_User_Favorite_Object varSpartan_User_Favorite_Object)
        {
            if (ModelState.IsValid)
            {
                // The -1 is never sent. Insert either assigns result or throws. Only
                // ServiceException becomes a 500 carrying its message; any other exception
                // propagates.
                int result = -1;
                try
                {
                    result = service.Insert(varSpartan_User_Favorite_Object);

                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                // Flattens the messages of every invalid field into one list for the 400 body.
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

        /// <summary>
        /// Call from the service passing the object to update one existing record.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="varSpartan_User_Favorite_Object"></param>
        /// <returns></returns>		
        [AcceptVerbs("PUT")]
        [Authorize]
        public HttpResponseMessage Put(int id, Spartan_User_Favorite_Object varSpartan_User_Favorite_Object)
        {
            // The route id must equal the body's User_Favorite_Object_Id. If the model is valid
            // but the ids differ, this still returns 400, with an empty error list.
            if (ModelState.IsValid && id == varSpartan_User_Favorite_Object.User_Favorite_Object_Id)
            {
                int result = -1;
                try
                {
                    result = service.Update(varSpartan_User_Favorite_Object);
                }
                catch (ServiceException ex)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
                }
                return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
            }
            else
            {
                var errors = ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
                return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
            }
        }

    }
}
