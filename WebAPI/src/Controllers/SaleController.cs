/*
 * Web API endpoints for reading, numbering, totalling and soft-deleting sale records, each
 * requiring an authenticated caller. Most actions first look up the caller's branch from their
 * user record. A branch id of 1 widens the scope: it can pick another branch, or it drops the
 * branch filter. Reads use the controller's shared context. Deletion opens its own context and
 * transaction so that the status changes, the per-detail logs and the DeleteAPI procedure commit
 * or fail together.
 */
using BusinesEntities;
using DAL;
using DAL.Helpers;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;
using Voucher = BusinesEntities.Voucher;

namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {
        int index;
        /// <summary>
        /// One context per controller instance, shared by every action except SaleDelete, which
        /// opens its own context for its transaction.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpGet]
        [Route("api/sale/SaleList")]
        public HttpResponseMessage SaleList(string childCode)
        {
            // Filters only by account code and a nonzero CashBalance, so sales of any branch and
            // any status, deleted ones included, come back.
            List<Sale> PurchaseList = db.Sales.Where(u=>u.AccountNo== childCode && u.CashBalance!=0).ToList();

            return this.Request.CreateResponse(HttpStatusCode.OK, PurchaseList);
        }

        [Authorize]
        [HttpGet]
        [Route("api/sale/SaleMax")]
        public HttpResponseMessage SaleMax()
        {
            var userId = User.Identity.GetUserId();
            // If no user row matches, SingleOrDefault yields 0, so the query below matches no
            // branch and max becomes 0.
            int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
            int max;
            // When this app setting is "newOman", numbering counts only sales whose Extra is
            // "Vat", so VAT and other sales keep separate sequences per branch.
            if (ConfigurationManager.AppSettings["OmanVatNVT"] == "newOman")
            {
                // Casting to int? makes Max return null on an empty set instead of throwing, and
                // GetValueOrDefault turns that into 0; e.g. SaleNo 5 and 9 give 9, no rows give 0.
                max = db.Sales.Where(a => a.BranchId == branchId && a.Extra == "Vat").Max(u => (int?)u.SaleNo).GetValueOrDefault();
            }
            else
            {
                 max = db.Sales.Where(a => a.BranchId == branchId).Max(u => (int?)u.SaleNo).GetValueOrDefault();
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, max);
        }

        [Authorize]
        [HttpGet]
        [Route("api/Sale/PLA")]
        public HttpResponseMessage totalPurchaseNet(DateTime Dfrom)
        {
            var userId = User.Identity.GetUserId();
            int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
            decimal Amount = 0;
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("[SalesProfitLoss]", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DFrom", Dfrom);
                    // Both bounds get the same value, so the procedure covers only the one date
                    // passed in.
                    cmd.Parameters.AddWithValue("@DTo", Dfrom);
                    // Branch 1 passes null for the branch parameter, while any other branch
                    // restricts the procedure to its own id.
                    if(branchId == 1)
                    {
                        cmd.Parameters.AddWithValue("@BranchId", null);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@BranchId", branchId);
                    }
                    cmd.Parameters.AddWithValue("@saleMenAccountCode", null);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Each row adds ProfitLoss plus DetailsVat. A row whose ProfitLoss
                                // is DBNull adds 0, and its DetailsVat is then not read; e.g. rows
                                // (100, 15) and (null, 7) total 115.
                                decimal estWt = (reader["ProfitLoss"] != DBNull.Value ? Convert.ToDecimal(reader["ProfitLoss"]) + Convert.ToDecimal(reader["DetailsVat"]) : 0);
                                Amount += estWt;
                            }
                        }
                    }
                }
                   
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, Amount);
        }

        [Authorize]
        [HttpGet]
        [Route("api/sale/getSale")]
        public HttpResponseMessage getSale(int? SaleNo, int BranchId)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                int userBranchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                // The requested BranchId is honoured only for a branch-1 user and only when
                // nonzero; e.g. a user in branch 1 asking for 3 gets 3, while a user in branch 2
                // asking for 3 gets 2.
                int branchId = BranchId != 0 && userBranchId == 1 ? BranchId : userBranchId;

                Sale sale = new Sale();
                List<SalesDetail> salesDetail = new List<SalesDetail>();
                List<SalesStoneDetail> salesStoneDetail = new List<SalesStoneDetail>();
                PaymentVm paymentVm = new PaymentVm();
                ChildAccount childAccount = new ChildAccount();
                AccountMaster accountMaster = new AccountMaster();
                List<CurrencyDetail> currencyDetail = new List<CurrencyDetail>();
                List<GoldDetail> goldDetail = new List<GoldDetail>();
                List<ChequeDetail> chequeDetail = new List<ChequeDetail>();
                List<OnlineDetail> onlineDetail = new List<OnlineDetail>();
                List<SalesStoneDetail> stoneDetail = new List<SalesStoneDetail>();

                object[] Objs = new object[3];
                string sSaleNo = Convert.ToString(SaleNo);
                // With this helper setting, the number is matched as text against BillNo instead
                // of SaleNo. Either way, only sales still marked "Available" in the resolved
                // branch are found.
                if(DALHelper.BrandAddress == "Edit By Bill Book")
                {
                    sale = db.Sales.Where(a => a.BillNo == sSaleNo && a.Status == "Available" && a.BranchId == branchId).FirstOrDefault();
                }
                else
                {
                    sale = db.Sales.Where(a => a.SaleNo == SaleNo && a.Status == "Available" && a.BranchId == branchId).FirstOrDefault();
                }
                if (sale != null)
                {
                    // Detail rows are joined on SalesNo, a different column from the SaleNo used
                    // for the lookup above and for the payment tables below, and are ordered by
                    // UniqueId.
                    salesDetail = db.SalesDetails.Where(a => a.SalesNo == sale.SalesNo && a.BranchId == branchId).OrderBy(b => b.UniqueId).ToList();
                    foreach(var dets in salesDetail)
                    {
                        // SType and IsBulk are set only on the returned objects. IsBulk is true
                        // only when SaleType is exactly "Bulk".
                        dets.SType = "Sale";
                        if(dets.SaleType == "Bulk")
                        {
                            dets.IsBulk = true;
                        }
                        else
                        {
                            dets.IsBulk = false;
                        }
                        
                        dets.SalesStoneDetails = new List<SalesStoneDetail>();
                        // Stones are matched by TagNo within the same sale and branch, so two
                        // detail lines sharing a tag receive the same stones.
                        dets.SalesStoneDetails = db.SalesStoneDetails.Where(a => a.TagNo == dets.TagNo && a.SalesNo == sale.SalesNo && a.BranchId == branchId).ToList();
                        foreach (var arrange in dets.SalesStoneDetails)
                        {
                            // Each stone loads its name, type, colour, cut and clarity with one
                            // query apiece. The stone is then also copied into the flat
                            // stoneDetail list returned beside the sale.
                            arrange.StonesName = db.StonesNames.Where(a => a.StoneId == arrange.StoneId).FirstOrDefault();
                            arrange.StonesType = db.StonesTypes.Where(a => a.StoneTypeId == arrange.StoneTypeId).FirstOrDefault();
                            arrange.StoneColor = db.StoneColors.Where(a => a.ColorId == arrange.ColorId).FirstOrDefault();
                            arrange.StoneCut = db.StoneCuts.Where(a => a.CutId == arrange.CutId).FirstOrDefault();
                            arrange.StoneClearity = db.StoneClearities.Where(a => a.ClearityId == arrange.ClearityId).FirstOrDefault();
                            stoneDetail.Add(arrange);
                        }
                    }
                    
                    sale.SalesDetails = salesDetail;
                    childAccount = db.ChildAccounts.Where(a => a.ChildCode == sale.AccountNo).FirstOrDefault();
                    accountMaster = db.AccountMasters.Where(a => a.ChildCode == sale.AccountNo).FirstOrDefault();
                    childAccount.AccountMasters = accountMaster;
                    paymentVm.ChildAccount = childAccount;
                    sale.paymentVm = paymentVm;
                    // A salesman account is loaded only when a salesman code is present.
                    if (sale.SaleMenChildCode != "" && sale.SaleMenChildCode != null)
                    {
                        sale.SalesMenAccount = db.ChildAccounts.Where(a => a.ChildCode == sale.SaleMenChildCode).FirstOrDefault();
                    }
                    // Currency, gold, cheque and online payments are all found by SaleNo with
                    // FormType "Sale", scoped to the resolved branch.
                    currencyDetail = db.CurrencyDetails.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                    sale.paymentVm.CurrencyDetails = currencyDetail;
                    goldDetail = db.GoldDetails.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                    sale.paymentVm.GoldDetails = goldDetail;
                    chequeDetail = db.ChequeDetails.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                    sale.paymentVm.ChequeDetails = chequeDetail;
                    onlineDetail = db.OnlineDetails.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                    foreach (var bank in onlineDetail)
                    {
                        // Bank and account holder are both looked up by BankId. The holder is the
                        // first row for that bank, not one tied to this payment.
                        bank.BankDetail.Bank = db.Banks.Where(a => a.BankId == bank.BankId).FirstOrDefault();
                        bank.BankDetail.BankAccountHolder = db.BankAccountHolders.Where(a => a.BankId == bank.BankId).FirstOrDefault();
                    }
                    sale.paymentVm.OnlineDetails = onlineDetail;
                }

                // The client receives a three-slot array: the sale, its detail lines, and all
                // stones flattened. When no sale matches, slot 0 is null and the two lists are
                // empty.
                Objs[0] = sale;
                Objs[1] = salesDetail;
                Objs[2] = stoneDetail;

                return this.Request.CreateResponse(HttpStatusCode.OK, Objs);
            }
            catch (Exception)
            {
                // Any exception in the lookup becomes a 500 with a generic message and no details.
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        [Authorize]
        [HttpDelete]
        [Route("api/sale/deleteSale")]
        public HttpResponseMessage SaleDelete(int? SaleNo, string Remarks, int BranchId)
        {
            Sale sale = new Sale();
            List<Voucher> voucher = new List<Voucher>();
            List<CurrencyDetail> currencyDetail = new List<CurrencyDetail>();
            List<GoldDetail> goldDetail = new List<GoldDetail>();
            List<OnlineDetail> onlineDetail = new List<OnlineDetail>();
            List<SalesDetail> salesDetail = new List<SalesDetail>();

            try
            {
                // A separate context is used so its transaction covers only this deletion's work.
                using (var Context = new ApplicationDbContext())
                {
                    using (var dbContextTransaction = Context.Database.BeginTransaction())
                    {
                        // The raw SQL transaction is taken from the EF transaction so it can be
                        // handed to AddSDeleteLog for each detail row.
                        System.Data.SqlClient.SqlTransaction SQLTransaction = dbContextTransaction.UnderlyingTransaction as System.Data.SqlClient.SqlTransaction;
                        var userId = User.Identity.GetUserId();
                        int userBranchId = Context.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                        // Same branch resolution as getSale: only a branch-1 user may target
                        // another nonzero branch.
                        int branchId = BranchId != 0 && userBranchId == 1 ? BranchId : userBranchId;
                        // SingleOrDefault throws if more than one available sale matches. That
                        // exception is caught below and returned as a 500.
                        sale = Context.Sales.Where(a => a.SaleNo == SaleNo && a.Status == "Available" && a.BranchId == branchId).SingleOrDefault();
                        if (sale != null)
                        {
                            // The deletion is soft: the status becomes "Deleted", so lookups that
                            // require "Available", including this one and getSale, no longer find
                            // the sale. Remarks are kept in Description.
                            sale.Description = Remarks;
                            sale.Status = "Deleted";
                            Context.Sales.Attach(sale);
                            Context.Entry(sale).Property(x => x.Status).IsModified = true;
                            salesDetail = Context.SalesDetails.Where(a => a.SalesNo == sale.SalesNo && a.BranchId == branchId).ToList();
                            // Detail statuses change only in memory here and are written by the
                            // SaveChanges call below.
                            salesDetail.ForEach(a => a.Status = "Deleted");
                            foreach (SalesDetail item in salesDetail)
                            {
                                PartyDAL partyDAL = new PartyDAL();
                                partyDAL.AddSDeleteLog(item, SQLTransaction);
                            }
                            // The DeleteAPI procedure receives the sale number, the form type
                            // "Sale" and the branch, and runs inside this context's open
                            // transaction.
                            Context.Database.ExecuteSqlCommand("EXEC DeleteAPI @p0, @p1, @p2", sale.SaleNo, "Sale", branchId);
                            Context.SaveChanges();
                            // Commit happens only after SaveChanges succeeds. If anything throws
                            // first, the transaction is disposed without a commit and the caller
                            // gets a 500.
                            dbContextTransaction.Commit();
                            return this.Request.CreateResponse(HttpStatusCode.OK, sale);
                        }
                        else
                        {
                            // Nothing was changed, so the transaction is rolled back and the call
                            // answers 400 rather than 500.
                            dbContextTransaction.Rollback();
                            return this.Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "sale not found" });
                        }
                    }
                }
            }
            catch (Exception)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/sale/SaleToday")]
        public HttpResponseMessage SaleToday(DateTime date)
        {
            decimal GrWeight = 0;
            decimal Amount = 0;
            var userId = User.Identity.GetUserId();
            int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
            // Branch 1 totals sales across every branch, while other branches total only their
            // own.
            if(branchId == 1)
            {
                // TruncateTime compares dates only, so any time of day on the given date counts;
                // deleted sales are excluded. The nullable Sum gives 0 when no rows match, e.g. no
                // sales that day returns Amount 0 and Weight 0.
                Amount = db.Sales.Where(u => DbFunctions.TruncateTime(u.SalesDate) == DbFunctions.TruncateTime(date) && u.Status != "Deleted").Sum(u => (decimal?)u.TotalPrice).GetValueOrDefault();
                GrWeight = db.Sales.Where(u => DbFunctions.TruncateTime(u.SalesDate) == DbFunctions.TruncateTime(date) && u.Status != "Deleted").Sum(u => (decimal?)u.TotalWeight).GetValueOrDefault();
            }
            else
            {
                Amount = db.Sales.Where(u => DbFunctions.TruncateTime(u.SalesDate) == DbFunctions.TruncateTime(date) && u.BranchId == branchId && u.Status != "Deleted").Sum(u => (decimal?)u.TotalPrice).GetValueOrDefault();
                GrWeight = db.Sales.Where(u => DbFunctions.TruncateTime(u.SalesDate) == DbFunctions.TruncateTime(date) && u.BranchId == branchId && u.Status != "Deleted").Sum(u => (decimal?)u.TotalWeight).GetValueOrDefault();
            }
            response rs = new response() { Weight = GrWeight, Amount = Amount };
            // The requested date is echoed back with the weight and amount totals.
            return this.Request.CreateResponse(HttpStatusCode.OK, new { Date = date, Sale = rs });
        }
    }
}
