/*
 * Exposes Spartan_Order_Type records over Web API by passing each authorized request to the
 * injected ISpartan_Order_TypeService and returning the outcome as JSON. Reads go straight through
 * to the service. The paged listing pairs a page query with a separate count under the same
 * filter. Writes check the model first, turn a ServiceException into a 500 carrying its message,
 * and return the service's integer result on success.
 */
namespace Zalrimex.WebApi.Controllers
{
  using Zalrimex.Core.Classes.Spartan_Order_Type;
  using Zalrimex.Core.Exceptions.Service;
  using Zalrimex.Services.Spartan_Order_Type;
  using System.Linq;
  using System.Net;
  using System.Net.Http;
  using System.Web.Http;
  using System.Web.Http.Description;

  [ApiExplorerSettings(IgnoreApi = true)]
  public class Spartan_Order_TypeController :  BaseApiController
  {
    /// <summary>
    /// Set by the constructor and used by every action; the controller keeps no other state.
    /// </summary>
    private ISpartan_Order_TypeService service;

    public Spartan_Order_TypeController(ISpartan_Order_TypeService service)
    {
      this.service = service;
    }

    [Authorize]
    public HttpResponseMessage Get(short id)
    {
      var varSpartan_Order_Type = service.GetByKey(id, false);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Order_Type, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage GetAll()
    {
      var varSpartan_Order_Type = service.SelAll(false);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Order_Type, Configuration.Formatters.JsonFormatter);
    }

    [HttpGet]
    [Authorize]
    public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
    {
      var varSpartan_Order_Type = service.ListaSelAll(startRowIndex, maximumRows, where, order);
      // The count uses the same where filter but no paging, so RowCount gives the total number of
      // matching rows rather than the size of the returned page.
      varSpartan_Order_Type.RowCount = service.ListaSelAllCount(where);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Order_Type, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage GetAllComplete()
    {
      var varSpartan_Order_Type = service.SelAllComplete(false);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Order_Type, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage GetAll(string where, string order )
    {
      var varSpartan_Order_Type = service.SelAll(false, where, order);
      return Request.CreateResponse(HttpStatusCode.OK, varSpartan_Order_Type, Configuration.Formatters.JsonFormatter);
    }

    [Authorize]
    public HttpResponseMessage Post(Spartan_Order_Type varSpartan_Order_Type)
    {
      if (ModelState.IsValid)
      {
        // The -1 is never sent. Either Insert's value replaces it, or the catch returns a 500
        // first.
        int result = -1;
        try
        {
           result = service.Insert(varSpartan_Order_Type);
        }
        catch (ServiceException ex)
        {
          return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
        }

        return Request.CreateResponse(HttpStatusCode.OK, result, Configuration.Formatters.JsonFormatter);
      }
      else
      {
        // Gathers the messages of every invalid property into one flat list for the 400 body.
        var errors =ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage);
        return Request.CreateResponse(HttpStatusCode.BadRequest, errors);
      }
    }

    [HttpPut]
    [Authorize]
    public HttpResponseMessage Put(short id, Spartan_Order_Type varSpartan_Order_Type)
    {
      // The route id must equal Order_Type_Id in the body. If the model is valid and only the ids
      // differ, the 400 carries an empty error list, because ModelState then holds no errors.
      if (ModelState.IsValid && id == varSpartan_Order_Type.Order_Type_Id)
      {
        int result = -1;
        try
        {
            result = service.Update(varSpartan_Order_Type);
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
