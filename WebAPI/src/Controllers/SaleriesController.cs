/*
 * Declares an empty Web API controller with no actions.
 */
using BusinesEntities;
using DAL;
using System.Web.Http;
using WebAPI.Models;


namespace WebAPI.Controllers
{
    public class SaleriesController : ApiController
    {
    }
}
