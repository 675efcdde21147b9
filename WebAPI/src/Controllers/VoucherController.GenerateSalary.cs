/*
 * Records extra salary details and a head salary voucher for the signed-in user's branch inside
 * one database transaction, so both writes are kept or dropped together. The Entity Framework
 * transaction is unwrapped to its SqlTransaction so that the ADO.NET detail insert and the voucher
 * step run on the same connection and commit as one unit.
 */
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;
using System.Data.Entity;
using System.Data.SqlClient;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
        [HttpPut]
        [Route("api/voucher/generateSalary")]
        [Authorize]
        public HttpResponseMessage GenerateSalaries(dynamic body)
        {
            using (var db = new ApplicationDbContext())//BEGIN
            {
                using (var dbTransaction = db.Database.BeginTransaction())
                {
                    ChildAccount oChildAccount = ((JObject)body.ChildAccount).ToObject<ChildAccount>();
                    string userId = User.Identity.GetUserId();
                    // The branch always comes from the caller's user record and replaces any
                    // BranchId the client sent; SingleOrDefault gives null when no user row
                    // matches.
                    body.BranchId.Value = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                    decimal FixedSalary = Convert.ToDecimal(body.FixedSalary.Value);
                    decimal ExtraHours = Convert.ToDecimal(body.ExtraHours.Value);
                    decimal HoursSalary = Convert.ToDecimal(body.HoursSalary.Value);
                    decimal ExtraDays = Convert.ToDecimal(body.ExtraDays.Value);
                    decimal DaysSalary = Convert.ToDecimal(body.DaysSalary.Value);
                    decimal SalaryAmount = Convert.ToDecimal(body.SalaryAmount.Value);
                    

                    //Get current database transaction
                    var currTrans = db.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    try
                    {
                        // The detail insert runs first and gets the transaction's own connection,
                        // so its rows stay invisible to other connections until the commit.
                        new VouchersDAL().ExtraSalaryDetails_Insert(body, oChildAccount, currTrans.Connection, currTrans); // Insert details
                        GenerateSalariesVouchers(body, db, currTrans); //Insert Head voucher


                        // Commit is reached only after both inserts return without throwing.
                        dbTransaction.Commit();
                        return Request.CreateResponse(HttpStatusCode.OK, new { message = "Successfull", status = 0 });


                    }
                    catch (Exception ex)
                    {
                        // Rollback discards the detail rows and the voucher together, and the
                        // client gets status 500 with the exception message.
                        dbTransaction.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = ex.Message });
                    }

                }//END
            }
        }

    }
}
