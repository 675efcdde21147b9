/*
 * Declares an empty Web API controller whose only member is a parameterless constructor.
 */
using BusinesEntities;
using DAL;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using WebAPI.Models;
namespace WebAPI.Controllers
{
    public class CurrencyController : ApiController
    {
        public CurrencyController()
        {
        }
    }
}
