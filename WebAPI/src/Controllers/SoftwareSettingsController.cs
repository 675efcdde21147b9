/*
 * Two authorized endpoints read and write a setting text. One reads the setting row with the
 * highest Id, and the other inserts a new row built from the posted detail, the caller's user id
 * and that user's branch. Saving never updates an existing row, so each post becomes what the read
 * endpoint returns next. Failures return 500 with a generic message, and a missing or empty detail
 * returns 400.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Data.Entity.Validation;
using BusinesEntities;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Transactions;
using WebAPI.Models;
using Microsoft.AspNet.Identity;
using System.Net.Mail;

namespace WebAPI.Controllers
{
    public class SoftwareSettingsController : ApiController
    {
        /// <summary>
        /// Only GetSetting uses this context; the post endpoint opens its own in a using block,
        /// which hides this field there.
        /// </summary>
        private ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpGet]
        [Route("api/SoftwareSettings/getSetting")]
        public HttpResponseMessage GetSetting()
        {
            try
            {
                // The highest Id counts as the current setting; with no rows, data is null and the
                // response is still 200.
                var setting = db.SoftwareSettings.OrderByDescending(a => a.Id).FirstOrDefault();
                return Request.CreateResponse(HttpStatusCode.OK, new { message = "setting fetched successfully", data = setting });

            }
            catch (Exception e)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });

            }
        }

        [Authorize]
        [HttpPost]
        [Route("api/SoftwareSettings/add")]
        public HttpResponseMessage PostSoftwareSetting(dynamic body)
        {
            // Detail must be present and not an empty string; otherwise control falls through to
            // the 400 below.
            if (body != null && body.Value != null && body.Value.detail != null && body.Value.detail != "")
            {
                using (var db = new ApplicationDbContext())
                {
                    using (var dbContextTransaction = db.Database.BeginTransaction())
                    {
                        try
                        {

                            String userId = User.Identity.GetUserId();


                            // SingleOrDefault gives null when no user matches and throws on more
                            // than one match, which lands in the catch.
                            var branchId = db.Users
                             .Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                            
                            SoftwareSetting setting = new SoftwareSetting();
                            setting.settingDetail = body.Value.detail;
                            setting.BranchId = branchId;
                            setting.UserId = userId;
                            db.SoftwareSettings.Add(setting);
                            db.SaveChanges();

                            // If anything before this throws, the transaction is disposed
                            // uncommitted and the insert is rolled back.
                            dbContextTransaction.Commit();

                            return Request.CreateResponse(HttpStatusCode.OK, new { message = "setting updated successfully" });

                        }
                        catch (Exception e)
                        {
                            return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });

                        }

                    }
                }
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "invalid data" });
        }
    }
}
