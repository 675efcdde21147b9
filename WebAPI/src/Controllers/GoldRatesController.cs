/*
 * Stores and serves the latest gold rate for signed-in callers. SaveGoldRate inserts a new row
 * when the posted id is 0, filling in the caller's branch and user and a UTC+5 timestamp. For any
 * other id it rewrites the row with the highest id and keeps that row's branch and user.
 * GetGoldRate reads that same highest-id row. It returns the row only if it is dated today or
 * later in UTC+5 and the field for the requested type is nonzero; otherwise it returns the string
 * "null".
 */
using BusinesEntities;
using Microsoft.AspNet.Identity;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public class GoldRatesController : ApiController
    {
        private ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpPost]
        [Route("api/goldRate/saveGoldRate")]
        public HttpResponseMessage SaveGoldRate(GoldRate goldRate)
        {
            try
            {

                if (goldRate != null)
                {
                    string userId = User.Identity.GetUserId();
                    // The branch comes from the caller's user row; if no row matches,
                    // SingleOrDefault yields 0.
                    int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                    // A GoldRateId of 0 means a new rate; any other value takes the update path
                    // below.
                    if (goldRate.GoldRateId == 0)
                    {
                        goldRate.BranchId = branchId;
                        goldRate.UserId = userId;
                        // The timestamp is UTC shifted by a fixed five hours, the same offset
                        // GetGoldRate compares against.
                        goldRate.RateDate = DateTime.UtcNow.AddHours(5);
                        db.GoldRates.Add(goldRate);
                        db.SaveChanges();
                        return Request.CreateResponse(HttpStatusCode.OK, "Succfull");
                    }

                    // The posted id is not used here; the update targets whichever row has the
                    // highest id, and 0 means the table is empty.
                    int rateIDAdvance = db.GoldRates.OrderByDescending(c => c.GoldRateId).Select(c => c.GoldRateId).FirstOrDefault();
                    if (rateIDAdvance == 0)
                    {
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new
                        {
                            message = "please save the gold rate first"
                        });
                    }
                    
                    goldRate.GoldRateId = rateIDAdvance;
                    goldRate.RateDate = DateTime.UtcNow.AddHours(5);

                    var entry = db.Entry(goldRate);
                    entry.State = System.Data.Entity.EntityState.Modified;
                    // Marking the whole entity modified would overwrite branch and user with
                    // whatever the client sent, so both are excluded.
                    entry.Property(c => c.BranchId).IsModified = false;
                    entry.Property(c => c.UserId).IsModified = false;
                    db.SaveChanges();
                    return Request.CreateResponse(HttpStatusCode.OK, "Succfull");
                }
                return Request.CreateResponse(HttpStatusCode.BadRequest, new
                {
                    message = "invalid data"
                });
            }
            catch (Exception)
            {
                // Any exception, including a database failure, becomes a generic 500.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    message = "internal server error"
                });
            }
        }

        [Authorize]
        [Route("api/goldRate/getGoldRate")]
        [HttpGet]
        public HttpResponseMessage GetGoldRate(string type)
        {
            object msg = null;
            GoldRate gr = new GoldRate();
            gr = db.GoldRates.OrderByDescending(c => c.GoldRateId).FirstOrDefault();
            if (gr != null)
            {

                // Both dates are cut to the day, so a rate saved earlier today still counts as
                // current.
                var finalDate = gr.RateDate.ToString("yyyy-MM-dd");
                gr.RateDate = Convert.ToDateTime(finalDate);
                var dateNow = Convert.ToDateTime(DateTime.UtcNow.AddHours(5).ToString("yyyy-MM-dd"));


                if (gr.RateDate < dateNow)
                {
                    msg = "null";
                }
                else if (type == "StandardGoldRate")
                {
                    // StandardGoldRate needs K24 to be set; every other type, null included, is
                    // checked against S instead.
                    if (gr.K24 != 0)
                    {
                        msg = gr;
                    }
                    else
                    {
                        msg = "null";

                    }
                }
                else
                {
                    if (gr.S != 0)
                    {
                        msg = gr;
                    }
                    else
                    {
                        msg = "null";

                    }
                }

                return Request.CreateResponse(HttpStatusCode.OK, msg);
            }
            else
            {
                // An empty table also answers 200 with the string "null", not 404.
                return Request.CreateResponse(HttpStatusCode.OK, "null");
            }
        }
    }
}
