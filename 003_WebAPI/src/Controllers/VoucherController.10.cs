using System.Web.Http;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
    }
}
