/*
 * Exposes read, paged-list, create and update endpoints for Spartan_Method_Clasification records,
 * each delegating to the injected service and returning JSON. Keys are short values, and write
 * results are ints, so they serialize as JSON numbers. A ServiceException becomes a 500 carrying
 * its message, and invalid model state becomes a 400 carrying the joined validation errors.
 */
using Zalrimex.Core.Classes.Spartan_Method_Clasification;
using Zalrimex.Core.Exceptions.Service;
using Zalrimex.Services.Spartan_Method_Clasification;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// the Web API Controller Spartan_Method_Clasification" data operations
    /// </summary>
    ///
    /// RUTA CONTROLADOR:  /api/Spartan_Method_Clasification/xxxxx
    /// 
    /// Controlador API generado automáticamente con fecha  de 23/09/2018 09:43
    /// 
    /// Se exceptúa de generación automática:  SI
    ///
    [ApiExplorerSettings(IgnoreApi = true)]
    public class Spartan_Method_ClasificationController : BaseApiController
    {
        private readonly ISpartan_Method_ClasificationService service;

        public Spartan_Method_ClasificationController(ISpartan_Method_ClasificationService service)
        {
            this.service = service;
        }

        [Authorize]
        public HttpResponseMessage Get(short id)
        {
            // The result of GetByKey is returned with status 200 as it is, with no not-found check
            // here.
            Spartan_Method_Clasification res = service.GetByKey(id);
            return Request.CreateResponse(HttpStatusCode.OK, res, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll()
        {
            var respuesta = service.SelAll();          
                       
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }
                
        [Authorize]
        [HttpGet]
        public HttpResponseMessage ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "")
        {
            var data = service.ListaSelAll(startRowIndex, maximumRows, where, order);
            // RowCount is the total number of rows matching the same where filter, not the size of
            // the returned page.
            data.RowCount = service.ListaSelAllCount(where);
            return Request.CreateResponse(HttpStatusCode.OK, data, Configuration.Formatters.JsonFormatter);
        }
		
        [Authorize]
        public HttpResponseMessage GetAllComplete()
        {
            var respuesta = service.SelAllComplete();
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }

        [Authorize]
        public HttpResponseMessage GetAll(string where,string order)
        {
            // This overload passes false plus the caller's filter and order, while the
            // parameterless GetAll calls SelAll with no arguments.
            var respuesta = service.SelAll(false, where, order);
            return Request.CreateResponse(HttpStatusCode.OK, respuesta, Configuration.Formatters.JsonFormatter);
        }


        [Authorize]
        public HttpResponseMessage Post(Spartan_Method_Clasification varSpartan_Method_Clasification)
        {
            if (this.ModelState.IsValid)
            {
                // The -1 is a placeholder that is never returned: Insert's result replaces it, or
                // the catch returns first.
                int operacion_resultado = -1;
                try
                {
                    // The int result is kept as is, so an insert returning 7 is sent as the JSON
                    // number 7. Only ServiceException is caught here.
                    operacion_resultado=service.Insert(varSpartan_Method_Clasification);
                }
                catch(ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
            
            
                return Request.CreateResponse(HttpStatusCode.OK,operacion_resultado, Configuration.Formatters.JsonFormatter);
            }
            else
            {
            
                // The errors are joined with " | ", for example "Description required | Id out of
                // range".
                var message = string.Join(" | ", ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage));

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }

        }
		
        [Authorize]
        [HttpPut]
        public HttpResponseMessage Put(short id, Spartan_Method_Clasification varSpartan_Method_Clasification)
        {
            // The route id must equal Method_Classification_Id in the body, so one record cannot
            // be updated through another's route.
            if (this.ModelState.IsValid && id == varSpartan_Method_Clasification.Method_Classification_Id)
            {

                int operacion_resultado = -1;
                try
                {
                    operacion_resultado=service.Update(varSpartan_Method_Clasification);
                }
                catch(ServiceException e)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, e.Message);
                }
            
                return Request.CreateResponse(HttpStatusCode.OK, operacion_resultado, Configuration.Formatters.JsonFormatter);                
            }
            else
            {
                // When the model is valid and only the ids differ, ModelState holds no errors and
                // the 400 message is empty.
                var message = string.Join(" | ", ModelState.Values.SelectMany(v => v.Errors).Select(error => error.ErrorMessage));

                return Request.CreateResponse(HttpStatusCode.BadRequest, message);
            }
        }

    }

}
