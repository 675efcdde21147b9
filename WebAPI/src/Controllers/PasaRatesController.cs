/*
 * Web API controller with no actions; it declares only an empty parameterless constructor.
 */
using BusinesEntities;
using DAL;
using System.Net.Http;
using System.Web.Http;

namespace WebAPI.Controllers
{
    public class PasaRatesController : ApiController
    {
        public PasaRatesController()
        {
        }
    }
}
