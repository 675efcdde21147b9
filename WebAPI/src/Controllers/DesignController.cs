using BusinesEntities;
using DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Windows.Forms;
using Microsoft.Reporting.WebForms;
using WebAPI.Models;
using Exception = System.Exception;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Newtonsoft.Json;

namespace WebAPI.Controllers
{
    public class DesignController : ApiController
    {
        private AccountDAL ac = new AccountDAL();
        private ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpGet]
        [Route("api/design")]
        public HttpResponseMessage GetDesigns()
        {
            List<Design> designs = db.Designs.Where(c=>c.isActive == true).OrderByDescending(x => x.id).ToList();

            return Request.CreateResponse(HttpStatusCode.OK, designs);
        }

        [Authorize]
        [HttpPost]
        [Route("api/design/add")]
        public HttpResponseMessage Post(Design design)
        {
            try
            {
                if (design != null)
                {
                    bool isExist = false;
                    string userId = User.Identity.GetUserId();
                    int branchId = Convert.ToInt32(db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault());
                    isExist = db.Designs.Any(d => d.name == design.name && d.isActive == true);
                    if (design.update > -1)
                    {
                        if (!isExist)
                        {
                            design.BranchId = branchId;
                            design.UserId = userId;
                            design.isActive = true;
                            design.createdOn = DateTime.Now;
                            db.Designs.Add(design);
                            db.SaveChanges();

                            return Request.CreateResponse(HttpStatusCode.OK, new { message = "design created successfully." });
                        }
                        else
                        {
                            return Request.CreateResponse(HttpStatusCode.OK, new { message = "duplicate" });
                        }
                    }
                    else
                    {
                        if (db.Designs.Any(d => d.name == design.name && d.id == design.id && d.isActive == true) ||
                            !isExist)
                        {
                            design.isActive = true;
                            design.createdOn = DateTime.Now;
                            db.Entry(design).State = System.Data.Entity.EntityState.Modified;
                            db.SaveChanges();

                            return Request.CreateResponse(HttpStatusCode.OK, new { message = "design updated successfully." });
                        }
                        else
                        {
                            return Request.CreateResponse(HttpStatusCode.OK, new { message = "duplicate" });
                        }

                    }
                }

                return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "invalid data" });

            }

            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }


    }
}
