using BusinesEntities;
using DAL;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;
using System.Data.SqlClient;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json.Linq;
using System.Web.Http.Routing;

namespace WebAPI.Controllers
{
    public class DefaultSettingsController : ApiController
    {
    }
}
