/*
 * Serves authorized GET endpoints that read voucher and account data, most of them scoped to the
 * caller's branch. Most actions first look up the signed-in user's BranchId through the shared
 * context. They then query Vouchers with LINQ, or run a stored procedure and return its rows. Most
 * results are wrapped in an anonymous object carrying a success or error message, while the
 * child-account list and the order balance are returned as bare values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
        int index = 0;
        /// <summary>
        /// Shared by the actions of one controller instance; the child-account action opens and
        /// disposes its own context instead.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();
        
        [Authorize]
        [HttpGet]
        [Route(@"api/voucher/voucherMax")]
        public HttpResponseMessage VoucherMax()
        {
            var val = getVoucherMax();
            return Request.CreateResponse(HttpStatusCode.OK, new { success = "data fetched successfully", val = val });
        }

        int getVoucherMax()
        {

            var userId = User.Identity.GetUserId();
            // FirstOrDefault yields 0 when no user row matches, so the queries then filter on
            // branch 0.
            int branchId=db.Users.Where(a=>a.Id==userId).Select(b=>b.BranchId).FirstOrDefault();
            // Max is taken over int? so that a branch with no vouchers gives null instead of
            // throwing; for bills 5 and 9 the result is 9, and for none it is 0.
            var val = db.Vouchers.Where(a => a.BranchId == branchId).Max(u => (int?)u.BillNo);
            return val.GetValueOrDefault();
        }

       
        [Authorize]
        [HttpGet]
        [Route(@"api/voucher/getOpeningBalances")] 
        public HttpResponseMessage GetOpeningBalances(DateTime date)
        {
            try
            {
                string userId = User.Identity.GetUserId();
                int ac = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                // Uses the context's underlying connection directly, so it is opened and closed by
                // hand around the reader.
                var dbCon = db.Database.Connection;
                DataTable table = new DataTable();
                using (var cmd = dbCon.CreateCommand())
                {
                    cmd.CommandText = "GetDashboardBalances";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The date is sent as a yyyy-MM-dd string in a Date-typed parameter, so any
                    // time of day is dropped.
                    cmd.Parameters.Add(new SqlParameter("@Date", SqlDbType.Date) { Value = date.ToString("yyyy-MM-dd") });
                    cmd.Parameters.Add(new SqlParameter("@BranchId", SqlDbType.Int) { Value = ac });

                    dbCon.Open();
                    using (DbDataReader result = cmd.ExecuteReader())
                    {
                        // Load copies every row into the table, so the reader can close before
                        // serializing.
                        table.Load(result);
                    }
                    dbCon.Close();
                }

                var json = JsonConvert.SerializeObject(table);
                // Serializing and re-parsing turns the DataTable into an array of row objects,
                // which the response then emits as nested JSON rather than as a string.
                return Request.CreateResponse(HttpStatusCode.OK, new { success = "data fetched successfully", data = JsonConvert.DeserializeObject(json) });
            }
            catch (Exception)
            {
                // Any exception still returns status 200, with only an error field for the client
                // to check.
                return Request.CreateResponse(HttpStatusCode.OK, new { error = "internal server error" });
            }


        }

        [Authorize]
        [HttpGet]
        [Route(@"api/voucher/branchBalance")]
        public HttpResponseMessage branchBalance()
        {
            try
            {
                string userId = User.Identity.GetUserId();
                int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                var val = new Dictionary<string, decimal>();
                // Distinct applies to the name and code pair, so one code listed under two names
                // appears twice.
                var childCodss = db.ChildAccounts.Where(a => a.TypeName == "Currency" || a.TypeName == "Mattel").Select(a => new
                {
                    ChildName = a.ChildName,
                    ChildCode = a.ChildCode
                }).Distinct().ToList();
                foreach (var item in childCodss)
                {
                    // Balance is debits minus credits over the branch's non-deleted vouchers; Dr
                    // 100 and Cr 30 give 70, and no matching rows give 0.
                    decimal sum = db.Vouchers.Where(a => a.AccountCode == item.ChildCode && a.Status != "Deleted" && a.BranchId == branchId).Sum(a => a.Dr - a.Cr).GetValueOrDefault();
                    // Spaces are stripped from the name to form the key; a repeated key makes Add
                    // throw, which yields the 500 response below.
                    val.Add(item.ChildName.Replace(" ", ""), sum);
                }

                return Request.CreateResponse(HttpStatusCode.OK, new { success = "balance fetched successfully", data = val });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { error = "internal server error" });
            }
        }

        [Authorize]
        [Route(@"api/voucher/getChlidAccount")]
        [HttpGet]
        public HttpResponseMessage ChlidAccount(int? val)
        {
            using (var context = new ApplicationDbContext())
            {
                // Only the first 100 child accounts in name order are returned.
                var childs = context.ChildAccounts.OrderBy(child => child.ChildName).Take(100).ToList();

                List<string> childCodes = childs.Select(x => x.ChildCode).ToList();

                List<AccountMaster> accountMasters = context.AccountMasters.Where(a => childCodes.Contains(a.ChildCode) && a.IsActive).ToList();


                // Each child gets the first matching active master, or an empty AccountMaster, so
                // AccountMasters is never null in the response.
                childs=childs.Select(x => { var accMas=accountMasters.FirstOrDefault(a => a.ChildCode == x.ChildCode); 
                    x.AccountMasters = accMas??new AccountMaster(); return x; }).ToList();

                return Request.CreateResponse(HttpStatusCode.OK, childs);
            }
        }

        [Authorize]
        [HttpGet]
        [Route(@"api/voucher/GetOrderBalancesFromVoucher")]
        public HttpResponseMessage GetOrderBalancesFromVoucher(int bilbookNo)
        {
            try
            {

                var crBalance = db.Vouchers.Where(a => a.OrderNO == bilbookNo).Select(c => c.Cr).Sum().GetValueOrDefault();
                var drBalance = db.Vouchers.Where(a => a.OrderNO == bilbookNo).Select(c => c.Dr).Sum().GetValueOrDefault();
                // Returns the credit total when it is nonzero, otherwise the debit total; Cr 0 and
                // Dr 250 give 250, while Cr 40 and Dr 250 give 40.
                var payment = crBalance != 0 ? crBalance : drBalance;
                return Request.CreateResponse(HttpStatusCode.OK, payment);

            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.OK, new { error = "internal server error" });
            }
        }



    }
}
