/*
 * Declares an empty Web API controller for customer category masters.
 */
using BusinesEntities;
using System.Net.Http;
using System.Web.Http;
using DAL;
using System.Data.SqlClient;

namespace WebAPI.Controllers
{
    public class CustomerCategoryMastersController : ApiController
    {
        
    }
}
