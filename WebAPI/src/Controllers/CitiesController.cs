/*
 * Declares an MVC controller with no actions, so it handles no requests.
 */
namespace WebAPI.Controllers
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Net.Http;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;
    using BusinesEntities;
    using WebAPI.Models;

    public class CitiesController : Controller
    {
    }
}
