/*
 * Maintains karat master records: anyone signed in can list the active ones by descending
 * KaratCode, and authorized users can add, edit or remove them. Results are sent as plain strings
 * in a 200 reply, such as "duplicate" or "Invalid", rather than as status codes. Duplicate checks
 * pass raw queries, with KaratCode run through EscapeSql, to AccountDAL.isExist.
 */
namespace WebAPI.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using WebAPI.Models;
    using BusinesEntities;
	using DAL;
	using System.Data.SqlClient;
	using Newtonsoft.Json.Linq;
    using System.Web.Http.Results;

    public class KaratMastersController : ApiController
    {
        AccountDAL ac = new AccountDAL();
        private ApplicationDbContext db = new ApplicationDbContext();
        [Authorize]
        [HttpGet]
        [Route("api/GetKaratMasters")]
        public System.Net.Http.HttpResponseMessage GetKaratMasters()
        {
            var list = db.KaratMasters.Where(c => c.IsActive == true).OrderByDescending(x => x.KaratCode).ToList();
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, list);

        }
        [Authorize]
        [HttpPost]
        [Route("api/karatMaster/add")]
        public IHttpActionResult PostKaratMaster(KaratMaster karatMaster)
        {
            decimal json = karatMaster != null ? karatMaster.StandredPurity : 0m;
            if (karatMaster != null)
            {
                bool exist = ac.isExist("select * from KaratMasters where KaratCode= '" + EscapeSql(karatMaster.KaratCode) + "'");
                // An update value above -1 means insert, which is allowed only if no row has this
                // KaratCode; otherwise the row with KaratMasterId is edited.
                if (karatMaster.update > -1)
                {
                    if (!exist)
                    {
                        karatMaster.IsActive = true;
                        karatMaster.StandredPurity = json;
                        karatMaster.CreatedOn = System.DateTime.Now;
                        db.KaratMasters.Add(karatMaster);
                        db.SaveChanges();
                        return Ok("SuccessfullSave");
                    }
                    return Ok("duplicate");
                }
                else
                {
                    // An edit goes ahead when the code is unused or when the row already holding
                    // it has this same KaratMasterId, so a record can keep its own code.
                    if (ac.isExist("select * from KaratMasters where KaratCode= '" + EscapeSql(karatMaster.KaratCode) + "' and KaratMasterId=" + karatMaster.KaratMasterId) || !exist)
                    {
                        karatMaster.IsActive = true;
                        karatMaster.CreatedOn = System.DateTime.Now;
                        // The Modified state writes every column, with IsActive forced back to
                        // true and CreatedOn reset to local time.
                        db.Entry(karatMaster).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                        return Ok("SuccessfullUpdate");
                    }
                    return Ok("duplicate");
                }
            }
            return Ok("Invalid");
        }
        [Authorize]
        [HttpDelete]
        [Route("api/karatMaster/delete")]
        public IHttpActionResult KaratDelate(int id)
        {
            var result = db.KaratMasters.Find(id);
            try
            {
                db.KaratMasters.Remove(result);
                db.SaveChanges();
            } 
            catch(Exception)
            {
                // Any exception from Remove or SaveChanges, including a null result for an unknown
                // id, is answered with "Invalid".
                return Ok("Invalid");
            }
            return Ok("Succfull");

        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
