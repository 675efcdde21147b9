/*
 * Serves branch records over HTTP. Anyone can list the branches not marked deleted, and authorized
 * users can create, update and soft delete them. Before a create or update, AccountDAL.isExist
 * runs a name query built with EscapeSql, so two live branches cannot share a name. Rows flagged
 * as deleted are ignored by that check, so a deleted branch's name can be used again. Writes go
 * through the ApplicationDbContext field, and every action turns an exception into a 500 reply
 * with a fixed message.
 */
namespace WebAPI.Controllers
{
    using BusinesEntities;
    using DAL;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http;
    using WebAPI.Models;

    public class BranchController : ApiController
    {
        AccountDAL ac = new AccountDAL();
		private ApplicationDbContext db = new ApplicationDbContext();

        [AllowAnonymous]
		[HttpGet]
		[Route("api/branch")]
		public System.Net.Http.HttpResponseMessage GetBranches() {
			try {
				// Rows flagged as deleted are left out, and sorting by id gives callers a stable
				// order.
				List<Branch> branch = db.Branchs.Where(c => c.deleteStatus != true).OrderBy(x => x.id).ToList();
				return Request.CreateResponse(System.Net.HttpStatusCode.OK, new { message = "data fetched successfully", data = branch });
			}
			catch (Exception ex) {
				Console.WriteLine(ex);
				return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { message = "internal server error" });
			}
		}


		[Authorize]
        [HttpPost]
        [Route("api/branch")]
        public System.Net.Http.HttpResponseMessage PostBranch(Branch branch)
        {
            try
            {
                if (branch != null)
                {
                    if (ac.isExist("select * from Branches where name= '" + EscapeSql(branch.name) + "' and deleteStatus=0"))
                    {
						return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest,new { message= "branch already exist" });
					}
                    db.Branchs.Add(branch);
                    db.SaveChanges();
                    return Request.CreateResponse(System.Net.HttpStatusCode.OK, new {message="data saved successfully" ,data = branch});
                }
				else
				{
					return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, new { message = "invalid data" });
				}

			}
            catch (Exception ex)
            {
                Console.WriteLine(ex);
				return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError,new {message="internal server error" });
			}

        }

		[Authorize]
		[HttpPut]
		[Route("api/branch")]
		public System.Net.Http.HttpResponseMessage PutBranch(Branch branch)
		{
			try
			{
				if (branch != null)
				{
					// The id != clause leaves out the branch being edited, so saving a branch
					// under its own unchanged name is not counted as a duplicate.
					if (ac.isExist("select * from Branches where name= '" + EscapeSql(branch.name) + "' and id != " + branch.id + " and deleteStatus=0"))
					{
						return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, new { message = "branch already exist" });
					}
					// Marking the bound object Modified makes SaveChanges write every mapped
					// column from it, so any field missing from the request body is stored as
					// whatever the bound object holds.
					db.Entry(branch).State = System.Data.Entity.EntityState.Modified;
					db.SaveChanges();
					return Request.CreateResponse(System.Net.HttpStatusCode.OK, new { message = "data saved successfully", data = branch });
				}
				else
				{
					return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, new { message = "invalid data" });
				}

			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { message = "internal server error" });
			}

		}

		[Authorize]
		[HttpDelete]
		[Route("api/branch/{id:int}")]
		public System.Net.Http.HttpResponseMessage delete(int id) {

			try {
				Branch br = db.Branchs.Find(id);
				if (br == null) {
					return Request.CreateResponse(System.Net.HttpStatusCode.BadRequest, new { message = "branch not found" });
				}
				// Only deleteStatus is marked modified, so SaveChanges updates that one column and
				// the row stays in the table.
				br.deleteStatus = true;
				db.Branchs.Attach(br);
				db.Entry(br).Property(x => x.deleteStatus).IsModified = true;
				db.SaveChanges();
				return Request.CreateResponse(System.Net.HttpStatusCode.OK, new { message = "branch deleted successfully" });
			}
		    catch (Exception ex) {
				Console.WriteLine(ex);
				return Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { message = "internal server error" });
			}

		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Hara
		/// becomes O''Hara; null is returned as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
    }
}
