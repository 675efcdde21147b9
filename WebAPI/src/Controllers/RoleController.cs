/*
 * Answers authorized HTTP GET requests with role and permission lookups. Each action opens its own
 * ApplicationDbContext and runs one query, filtered by the name query-string parameter except for
 * the full role list. It materializes the rows with ToList and returns them in a 200 response.
 * Requests share no state.
 */
using DAL;
using BusinesEntities;
using WebAPI.Models;
using AutoMapper;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using System.Collections.Generic;

namespace WebAPI.Controllers
{
    public class RoleController : ApiController
    {
        ApplicationDbContext _dbContext = null;
        [Authorize]
        [HttpGet]
        [Route("api/role/getAllRoles")]
        public HttpResponseMessage GetRoles()
        {
            var context = new ApplicationDbContext();
            var roleStore = new RoleStore<IdentityRole>(context);
            var roleMgr = new RoleManager<IdentityRole>(roleStore);
            // Projects to Id and Name only, so each role is serialized as those two fields rather
            // than a whole IdentityRole; ToList runs the query before the response is built.
            var v = (from vr in roleMgr.Roles
                     select new
                     {
                         vr.Id,
                         vr.Name
                     }).ToList(); 
            return Request.CreateResponse(HttpStatusCode.OK, v);
        }
        [Authorize]
        [HttpGet]
        [Route("api/role/UserRoleRoutingList")]
        public HttpResponseMessage GetList1(string name)
        {
            var context = new ApplicationDbContext();
            // Matches name against User_Roll exactly, so an unknown or missing name yields an
            // empty list with status 200 rather than an error.
            var v = context.MenuMaster.Where(c => c.User_Roll == name).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, v);
        }
        [Authorize]
        [HttpGet]
        [Route("api/role/RoleEdit")]
        public HttpResponseMessage RoleEdit(string name)
        {
            var context = new ApplicationDbContext();
            // Returns one Route and Permission pair per matching UserPermissions row, keeping
            // duplicates.
            var v = (from menu in context.UserPermissions
                     where menu.RoleName == name
                     select new
                     {
                         menu.Route,
                         menu.Permission                        
                     }).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, v);
        }

        [Authorize]
        [HttpGet]
        [Route("api/role/RolePermission")]
        public HttpResponseMessage RolePermission(string name)
        {
            var context = new ApplicationDbContext();
            // Uses the same role filter as RoleEdit but returns only the Route strings, one per
            // matching row.
            var v = context.UserPermissions.Where(c => c.RoleName == name).Select(c=>c.Route).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, v);
        }
    }

    /// <summary>
    /// Holds a user's account fields with both a single Role and a Roles collection; BranchId stays
    /// 0 when not supplied.
    /// </summary>
    public class UserRoleViewModel
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Role { get; set; }
        public IEnumerable<string> Roles { get; set; }
        public int BranchId { get; set; }
    }
}
