using System.Web;
using System.Web.Http;
using DAL;
using System.Net.Http;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using System.Data.SqlClient;
using System.Data.Entity;
using WebAPI.Models;
using static BusinesEntities.enums;
using System.Web.Mvc;

namespace WebAPI.Controllers
{
    /// <summary>
    /// An MVC controller with no actions, so it exposes no routes.
    /// </summary>
    public class AccountTypes1Controller : Controller
    {
    }
    #region Load Accounts
    public class MainHeadAccount
    {
        public int Id { get; set; }
        public string MainHeadName { get; set; }
    }
    #endregion
    #region Load Sub Head Accounts
    public class SubHeadAccount
    {
        public int Id { get; set; }
        public string SubHeadName { get; set; }
        public int MainHeadAccountsId { get; set; }
    }
    #endregion

    /// <summary>
    /// HeadCode is an int here, while the ledger code built from it is handled as text elsewhere.
    /// </summary>
    public class HeadAccountAsParent
    {
        public int HeadAccountId { get; set; }
        public int HeadCode { get; set; }
        public string HeadName { get; set; }
    }
}
