/*
 * Declares an empty Web API controller with no actions or routes.
 */
using System.Web.Http;

namespace WebAPI.Controllers
{
    public class RattiMastersController: ApiController
    {

    }
}
