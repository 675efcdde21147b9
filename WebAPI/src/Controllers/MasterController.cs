/*
 * An API controller class that declares no actions of its own.
 */
using Microsoft.AspNet.Identity;
namespace WebAPI.Controllers
{
    public class MasterController : System.Web.Http.ApiController
    {
    }
}
