/*
 * Serves sale lookups for the signed-in user's branch and for pending sales, lists the tag numbers
 * still available for an account, runs a SQL command inside a transaction the caller supplies, and
 * computes an item's next stock tag number. Each endpoint queries db, attaches related rows to the
 * sales it returns, and replies 200 with the list. EcomPendingSales and SaleTags turn any
 * exception into a 500 with an ErrorResponse. GetNextTagNo also stores the new number and its
 * padding width under the item id in LocalTagMax and LocalTagDigit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BusinesEntities;
using WebAPI.Models;
using Microsoft.AspNet.Identity;

namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {
        //********************************************************************************************

        #region Intial Sale
        [Authorize]
        [HttpGet]
        [Route("api/sale/RecentSales")]
        public HttpResponseMessage RecentSales()
        {
            var user_id = User.Identity.GetUserId();
            // If no user row matches, BranchId takes its type's default, and the filter below then
            // matches only sales carrying that value.
            var BranchId = db.Users.Where(a => a.Id == user_id).Select(b => b.BranchId).FirstOrDefault();
            List<Sale> SaleDetails = new List<Sale>();

            // Keeps the five sales with the highest SalesNo for this branch.
            SaleDetails = db.Sales.Where(a => a.BranchId == BranchId).OrderByDescending(a => a.SalesNo).Take(5).ToList();
            foreach (var item in SaleDetails)
            {
                // This runs one query per sale; AccountMasters stays null when no account's
                // ChildCode equals the sale's AccountNo.
                item.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == item.AccountNo).FirstOrDefault();
            }

            return Request.CreateResponse(HttpStatusCode.OK, SaleDetails);

        }

        [Authorize]
        [HttpGet]
        [Route("api/sale/EcomPendingSales")]
        public HttpResponseMessage EcomPendingSales()
        {
            List<Sale> SaleDetails = new List<Sale>();
            try
            {
                // Unlike RecentSales, there is no branch filter here, so every sale whose Status
                // is "Pending" is returned.
                SaleDetails = db.Sales.Where(a => a.Status == "Pending").ToList();
                foreach (var item in SaleDetails)
                {
                    item.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == item.AccountNo).FirstOrDefault();
                    // Lines are loaded per sale, and the loop below then copies the sale's SaleNo
                    // into each line's SalesNo before the response is serialised.
                    item.SalesDetails = db.SalesDetails.Where(a => a.SalesNo == item.SalesNo).ToList();
                    foreach (var salesdetail in item.SalesDetails)
                    {
                        salesdetail.SalesNo = item.SaleNo;
                    }
                }
                return Request.CreateResponse(HttpStatusCode.OK, SaleDetails);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new ErrorResponse(ex));
            }
        }


        #endregion
        //********************************************************************************************

        #region GetSaleTags

        [Authorize]
        [HttpGet]
        [Route("api/sale/saleTagList")]
        public HttpResponseMessage SaleTags(string code)
        {
            try
            {

                var user_id = User.Identity.GetUserId();
                var BranchId = db.Users.Where(a => a.Id == user_id).Select(b => b.BranchId).FirstOrDefault();
                // The branch test uses the detail line's BranchId, not the sale's, and only lines
                // with Status "Available" contribute their TagNo.
                var TagNo = db.Sales.Join(db.SalesDetails, s => s.SalesNo, sd => sd.SalesNo, (s, sd) => new { s, sd }).Where(h => h.s.AccountNo == code && h.sd.BranchId == BranchId && h.sd.Status == "Available").Select(x => x.sd.TagNo).ToList();
                return Request.CreateResponse(HttpStatusCode.OK, TagNo);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new ErrorResponse(ex));
            }
        }

        public void DeleteSale(string query, SqlTransaction tran)
        {
            // The command is enlisted in tran on that transaction's connection, so commit or
            // rollback stays with the caller.
            using (SqlCommand cmd = new SqlCommand(query, tran.Connection, tran))
            {
                cmd.CommandType = CommandType.Text;
                try
                {
                    // A closed connection is opened here so that ExecuteNonQuery can run.
                    if (tran.Connection.State == ConnectionState.Closed)
                    {
                        tran.Connection.Open();
                    }
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {

                    // The exception goes back to the caller, which holds the transaction.
                    throw ex;
                }
            }
        }
        #endregion

        #region Utility
        private string GetNextTagNo(ApplicationDbContext context, int itemId, string prefix)
        {
            // Highest tag that starts with this prefix for this item
            var lastTag = context.Stocks
                .Where(x => x.ItemId == itemId && x.TagNo.StartsWith(prefix))
                .Select(x => x.TagNo)
                .OrderByDescending(x => x.Length)
                .ThenByDescending(x => x)
                .FirstOrDefault();

            long currentMax = 0;
            int paddingDigits;

            if (!string.IsNullOrEmpty(lastTag) && lastTag.Length > prefix.Length)
            {
                // The ordering is by length, then by text, so a wider tag ranks above a narrower
                // one and the tag picked is the greatest by number.
                string numStr = lastTag.Substring(prefix.Length);
                paddingDigits = numStr.Length;
                // A non-numeric suffix makes TryParse fail, which leaves currentMax at 0, so the
                // next number becomes 1.
                long.TryParse(numStr, out currentMax);
            }
            else
            {
                // With no usable previous tag, numbering starts at 1 with no padding. For example,
                // prefix "GR" yields "GR1".
                paddingDigits = 0;
            }

            long nextNum = currentMax + 1;
            LocalTagMax[itemId] = nextNum;
            LocalTagDigit[itemId] = paddingDigits;
            // Worked example: lastTag "GR0099" gives numStr "0099", a width of 4 and a current max
            // of 99. The next number is 100, which format "0000" turns into "GR0100".
            string formattedNum = paddingDigits > 0 ? nextNum.ToString(new string('0', paddingDigits)) : nextNum.ToString();
            return prefix + formattedNum;
        }
        #endregion
    }
}
