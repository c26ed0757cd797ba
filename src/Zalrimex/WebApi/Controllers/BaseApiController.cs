using System.Web.Http;

namespace Zalrimex.WebApi.Controllers
{
    /// <summary>
    /// Clase base de los controllers del API
    /// </summary>
    public abstract class BaseApiController : ApiController
    {
    }
}
