/*
 * Serves the purchase endpoints: the next purchase number, a one-day weight and gold summary, and
 * loading, deleting, returning and saving a purchase with its detail lines, stone lines and
 * payment lines. Plain reads go through the class-level db context. Delete, return and save each
 * open their own context and transaction, and pass its underlying SqlTransaction to the DAL
 * helpers so their commands can run inside it. Return and save build ledger vouchers through the
 * four VoucherEntry helpers, which do not save vouchers themselves but append them to the shared
 * VouchersEntryList field; the endpoint then adds that list to its context and commits. Each
 * routed endpoint starts from the caller's branch in the user record, and a branch 1 user may
 * address another branch where a BranchId argument exists.
 */
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Core;
using WebAPI.Models;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.OleDb;
using System.IO;
using System.Web;
using WebAPI.Helpers;


namespace WebAPI.Controllers
{
    /// <summary>
    /// All per-request state lives in the three fields below. Web API normally builds a new
    /// controller for each request, so the voucher list and the index start fresh for each call.
    /// </summary>
    public class PurchasesController : ApiController
    {
        /// <summary>
        /// Context used by the read endpoints, by the branch-name lookups in the voucher helpers
        /// and by the edit-path deletions in SavePurchase. It is separate from the DBContext that
        /// the delete, return and save endpoints open with a transaction.
        /// </summary>
        private ApplicationDbContext db = new ApplicationDbContext();
        /// <summary>
        /// Vouchers collected by the VoucherEntry helpers during one request. PurchaseReturn and
        /// SavePurchase add the whole list to their context only after every helper call, so all
        /// debit and credit lines are saved in one SaveChanges.
        /// </summary>
        List<Voucher> VouchersEntryList = new List<Voucher>();
        /// <summary>
        /// Offset passed to VouchersDAL.CreateVNO. SavePurchase increments it after each payment
        /// line and resets it to 0 after each payment group, so lines in one group pass 0, 1, 2 and
        /// so on.
        /// </summary>
        private int index;

        /// <summary>
        /// Returns the highest PurchaseNo in the caller's branch, or 0 when the branch has none.
        /// The cast to int? makes Max yield null on an empty set instead of throwing, and ?? turns
        /// that null into 0. SavePurchase numbers a new purchase as this value plus 1.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/purchase/purchaseMax")]
        public HttpResponseMessage PurchaseMax()
        {
            // GetUserId reads the id claim of the authenticated caller; [Authorize] rejects
            // anonymous calls before the body runs.
            string userId = User.Identity.GetUserId();
            // SingleOrDefault throws if two users share the id. A missing user yields BranchId 0.
            var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
            int PurchaseNo = db.Purchases.Where(a => a.BranchId == branchId).Max(u => (int?)u.PurchaseNo) ?? 0;
            return Request.CreateResponse(HttpStatusCode.OK, PurchaseNo);
        }

        /// <summary>
        /// Totals one day of PurchaseReports rows into a WeightProfitData: net weight, a
        /// brand-dependent profit figure and gold payment. DFrom and DTo both receive Dfrom, so the
        /// procedure is asked for the single date passed in.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/purchase/totalPurchaseNet")]
        public HttpResponseMessage totalPurchaseNet(DateTime Dfrom)
        {
            string userId = User.Identity.GetUserId();
            var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
            decimal totalsaleweight = 0, totalprofit = 0, GoldPayment = 0;

            // Opens its own connection from the DefaultConnection string. The using blocks close
            // the reader, the command and the connection even when reading throws.
            using (SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString))
            {
                cn.Open();
                using (SqlCommand cmd = new SqlCommand("[PurchaseReports]", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DFrom", Dfrom);
                    cmd.Parameters.AddWithValue("@DTo", Dfrom);
                    // A branch 1 user sends null as the branch value; every other user sends their
                    // own branch.
                    if (branchId == 1)
                    {
                        cmd.Parameters.AddWithValue("@BranchId", null);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@BranchId", branchId);
                    }
                    // No value is given for the remaining filters.
                    cmd.Parameters.AddWithValue("@itemid", null);
                    cmd.Parameters.AddWithValue("@karat", null);
                    cmd.Parameters.AddWithValue("@billbook", null);
                    cmd.Parameters.AddWithValue("@purchasenofrom", null);
                    cmd.Parameters.AddWithValue("@purchasenoto", null);
                    cmd.Parameters.AddWithValue("@itemtype", null);
                    cmd.Parameters.AddWithValue("@AccCode", null);

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // With no rows the loop is skipped and all three totals stay 0.
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // A DBNull column counts as 0 in every sum below, so a row with
                                // one missing value still adds its other columns.
                                var netweight = dr["NetWeight"] != DBNull.Value ? Convert.ToDecimal(dr["NetWeight"]) : 0m;
                                totalsaleweight = totalsaleweight + netweight;
                                // For the brand tested here, each row adds (ExtraInt - ItemRate) ×
                                // NetWeight to the profit; for example ExtraInt 105, ItemRate 100
                                // and NetWeight 2 add 10. For any other brand the GrossWeight
                                // column is summed into the same total instead.
                                if (DALHelper.BrandName == "zenlanex")
                                {
                                    var extraInt = dr["ExtraInt"] != DBNull.Value ? Convert.ToDecimal(dr["ExtraInt"]) : 0m;
                                    var itemRate = dr["ItemRate"] != DBNull.Value ? Convert.ToDecimal(dr["ItemRate"]) : 0m;
                                    var weight = dr["NetWeight"] != DBNull.Value ? Convert.ToDecimal(dr["NetWeight"]) : 0m;
                                    totalprofit += (extraInt - itemRate) * weight;
                                }
                                else
                                {
                                    var grossweight = dr["GrossWeight"] != DBNull.Value ? Convert.ToDecimal(dr["GrossWeight"]) : 0m;
                                    totalprofit += grossweight;
                                }
                                // GoldPayment is summed for every brand.
                                var GPWeight = dr["GoldPayment"] != DBNull.Value ? Convert.ToDecimal(dr["GoldPayment"]) : 0m;
                                GoldPayment += GPWeight;
                            }
                        }
                    }
                }
            }
            // TotalAvailableWeight carries the summed net weight, and TotalProfitLoss carries the
            // brand-dependent total built above.
            var modelX = new WeightProfitData
            {
                TotalAvailableWeight = totalsaleweight,
                TotalProfitLoss = totalprofit,
                GoldPayment = GoldPayment
            };

            return Request.CreateResponse(HttpStatusCode.OK, modelX);
        }

        /// <summary>
        /// Loads one available purchase by number, with its detail lines, stone lines, party
        /// account and payment lines, for display or editing. The response body is null when no
        /// available purchase matches or when the match has no detail lines. Any exception returns
        /// a generic 500.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/purchase/getPurchase")]
        public HttpResponseMessage getPurchase(int? PurchaseNo, int BranchId)
        {
            try
            {
                string userId = User.Identity.GetUserId();
                int userBranchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                // A branch 1 user may pass another BranchId; anyone else, or a BranchId of 0,
                // reads their own branch. For example, a branch 1 user asking for 4 reads branch
                // 4, while a branch 3 user asking for 4 still reads branch 3.
                var branchId = BranchId != 0 && userBranchId == 1 ? BranchId : userBranchId;
                // These start as empty objects. Only purchase is replaced by the query, and the
                // others are filled only for a purchase that has detail lines.
                Purchase purchase = new Purchase();
                List<PurchaseDetail> purchaseDetail = new List<PurchaseDetail>();
                List<PurchaseStoneDetail> stonedetailsM = new List<PurchaseStoneDetail>();
                PaymentVm paymentVms = new PaymentVm();
                ChildAccount ca = new ChildAccount();
                AccountMaster am = new AccountMaster();
                List<CurrencyDetail> CurrencyDetails = new List<CurrencyDetail>();
                List<GoldDetail> GoldDetails = new List<GoldDetail>();
                List<ChequeDetail> ChequeDetails = new List<ChequeDetail>();
                List<OnlineDetail> OnlineDetails = new List<OnlineDetail>();

                // Only Status "Available" matches, so deleted and returned purchases read as
                // missing. FirstOrDefault takes the first row if a number repeats within the
                // branch.
                purchase = db.Purchases.Where(a => a.PurchaseNo == PurchaseNo && a.Status == "Available" && a.BranchId == branchId).FirstOrDefault();


                if (purchase != null)
                {
                    purchaseDetail = db.PurchaseDetails.Where(a => a.PurchaseId == purchase.PurchaseId && a.BranchId == branchId).ToList();
                    if (purchaseDetail.Count > 0)
                    {
                        foreach (PurchaseDetail item in purchaseDetail)
                        {
                            // PStatus is set in memory only. SavePurchase later treats lines with
                            // PStatus "Purchase" as purchase lines and every other line as a
                            // return line, so a purchase sent back unchanged keeps its lines as
                            // purchases.
                            item.PStatus = "Purchase";
                        }

                        purchase.PurcahseDetails = purchaseDetail;


                        // Stone lines are matched by PurchaseId. Each stone type name is filled
                        // with one extra query per stone line.
                        stonedetailsM = db.PurchaseStoneDetails.Where(a => a.PurchaseId == purchase.PurchaseId && a.BranchId == branchId).ToList();
                        foreach (var item in stonedetailsM)
                        {
                            item.StoneTypeName = db.StonesTypes.Where(a => a.StoneTypeId == item.StoneTypeId).Select(b => b.StoneTypeName).FirstOrDefault();
                        }
                        purchase.StoneDetails = stonedetailsM;

                        // The party account is matched by the purchase's AccountNo. If no
                        // ChildAccount matches, ca is null and the assignment below throws, which
                        // the catch turns into a 500.
                        ca = db.ChildAccounts.Where(a => a.ChildCode == purchase.AccountNo).FirstOrDefault();
                        //for partytype
                        am = db.AccountMasters.Where(a => a.ChildCode == purchase.AccountNo).FirstOrDefault();
                        ca.AccountMasters = am;

                        // The account travels inside paymentVm, and the four payment lists are
                        // attached to that same PaymentVm.
                        paymentVms.ChildAccount = ca;
                        purchase.paymentVm = paymentVms;

                        // Payment lines are keyed by PurchaseNo and FormType "Purchase", while
                        // detail and stone lines use PurchaseId. SavePurchase writes them with the
                        // same keys.
                        CurrencyDetails = db.CurrencyDetails.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                        purchase.paymentVm.CurrencyDetails = CurrencyDetails;

                        GoldDetails = db.GoldDetails.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                        purchase.paymentVm.GoldDetails = GoldDetails;

                        ChequeDetails = db.ChequeDetails.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                        purchase.paymentVm.ChequeDetails = ChequeDetails;

                        OnlineDetails = db.OnlineDetails.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                        purchase.paymentVm.OnlineDetails = OnlineDetails;
                    }
                    else
                    {
                        // A purchase header with no detail lines is reported as not found.
                        purchase = null;
                    }
                }
                return Request.CreateResponse(HttpStatusCode.OK, purchase);
            }
            catch (Exception e)
            {
                // The exception itself is not returned; the client only sees the generic message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
            }
        }

        /// <summary>
        /// Soft-deletes an available purchase. Each detail line is logged, then it and the header
        /// get Status "Deleted", and the DeleteAPI stored procedure runs with the purchase number,
        /// the form name and the branch. All of it shares one transaction, committed after
        /// SaveChanges. When no purchase matches, the transaction is rolled back and the response
        /// is still 200, with a null body.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/purchase/deletePurchase")]
        public HttpResponseMessage PurchaseDelete(int? PurchaseNo, int BranchId)
        {
            Purchase purchase = new Purchase();
            List<Voucher> voucher = new List<Voucher>();
            List<PurchaseDetail> pDetail = new List<PurchaseDetail>();
            List<CurrencyDetail> CurrencyDetails = new List<CurrencyDetail>();
            List<GoldDetail> GoldDetails = new List<GoldDetail>();
            List<OnlineDetail> OnlineDetails = new List<OnlineDetail>();

            using (ApplicationDbContext DBContext = new ApplicationDbContext())
            {
                using (DbContextTransaction dbTran = DBContext.Database.BeginTransaction())
                {
                    try
                    {
                        // The EF transaction's SqlTransaction is handed to PartyDAL so its log
                        // writes can run inside the same transaction.
                        SqlTransaction tran = DBContext.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                        string userId = User.Identity.GetUserId();
                        int userBranchId = DBContext.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                        // Same branch rule as getPurchase: only a branch 1 user can target another
                        // branch.
                        var branchId = BranchId != 0 && userBranchId == 1 ? BranchId : userBranchId;

                        // SingleOrDefault throws if two available purchases share the number in
                        // the branch; the catch then rolls back.
                        purchase = DBContext.Purchases.Where(a => a.PurchaseNo == PurchaseNo && a.Status == "Available" && a.BranchId == branchId).SingleOrDefault();

                        if (purchase != null)
                        {
                            purchase.Status = "Deleted";
                            // Only the Status column is marked modified, so SaveChanges updates
                            // that one column of the header.
                            DBContext.Purchases.Attach(purchase);
                            DBContext.Entry(purchase).Property(x => x.Status).IsModified = true;

                            pDetail = DBContext.PurchaseDetails.Where(a => a.PurchaseId == purchase.PurchaseId && a.BranchId == branchId).ToList();
                            foreach (var item in pDetail)
                            {

                                PartyDAL pdAL = new PartyDAL();
                                // The log is written before Status changes, so it records each
                                // line as it was.
                                pdAL.AddPDeleteLog(item, tran);

                                item.Status = "Deleted";
                                DBContext.PurchaseDetails.Attach(item);
                                DBContext.Entry(item).Property(c => c.Status).IsModified = true;
                            }

                            // ExecuteSqlCommand runs on DBContext inside its open transaction. The
                            // positional @p0..@p2 receive the purchase number, the literal
                            // "Purchase" and the branch.
                            DBContext.Database.ExecuteSqlCommand("EXEC DeleteAPI @p0, @p1, @p2", purchase.PurchaseNo, "Purchase", branchId);

                            // SaveChanges writes the Status updates, and Commit then makes them
                            // and the procedure's work permanent together.
                            DBContext.SaveChanges();
                            dbTran.Commit();
                        }
                        else
                        {
                            // Nothing was changed, so rolling back only closes the transaction
                            // before the null response.
                            dbTran.Rollback();
                        }
                        return Request.CreateResponse(HttpStatusCode.OK, purchase);

                    }

                    catch (Exception e)
                    {
                        // Rollback undoes the work done in this transaction so far, and the client
                        // gets a generic 500.
                        dbTran.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
                    }
                }
            }
        }
        /// <summary>
        /// Runs the given SQL text on the connection of the given transaction, opening that
        /// connection first if it is closed. The caller owns the transaction and must commit or
        /// roll it back. Any exception from execution is passed back to the caller.
        /// </summary>
        public void DeletePurchase(string query, SqlTransaction tran)
        {
            using (SqlCommand cmd = new SqlCommand(query, tran.Connection, tran))
            {
                cmd.CommandType = CommandType.Text;
                try
                {
                    if (tran.Connection.State == System.Data.ConnectionState.Closed)
                    {
                        tran.Connection.Open();
                    }
                    cmd.ExecuteNonQuery();


                }
                catch (Exception e)
                {

                    throw e;
                }
            }
        }



        /// <summary>
        /// Marks an available purchase as "Returned" and posts reversing vouchers: the gold and
        /// cash bill amounts with voucher type PRV, and the stored cash and gold payment lines with
        /// their direction swapped. Payment lines that were converted between cash and gold are
        /// reposted in the other medium through temporary detail objects that only feed voucher
        /// creation. Everything commits together; an unknown purchase gives 400 and any exception a
        /// 500 after rollback.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/purchase/returnPurchase")]
        public HttpResponseMessage PurchaseReturn(int? PurchaseNo)
        {
            Purchase purchase = new Purchase();
            List<Voucher> voucher = new List<Voucher>();
            List<PurchaseDetail> pDetail = new List<PurchaseDetail>();
            ChildAccount childAccount = new ChildAccount();
            AccountDAL AD = new AccountDAL();
            using (ApplicationDbContext DBContext = new ApplicationDbContext())
            {
                using (DbContextTransaction dbTran = DBContext.Database.BeginTransaction())
                {
                    try
                    {
                        // The SqlTransaction is passed to the voucher helpers so account lookups,
                        // account creation and voucher numbering can run inside this transaction.
                        SqlTransaction tran = DBContext.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;

                        string userId = User.Identity.GetUserId();
                        // There is no BranchId argument, so a return only finds purchases of the
                        // caller's own branch.
                        var branchId = DBContext.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                        purchase = DBContext.Purchases.Where(a => a.PurchaseNo == PurchaseNo && a.Status == "Available" && a.BranchId == branchId).SingleOrDefault();

                        if (purchase != null)
                        {
                            purchase.Status = "Returned";
                            DBContext.Purchases.Attach(purchase);
                            DBContext.Entry(purchase).Property(x => x.Status).IsModified = true;

                            #region ItemTransactions Reverse
                            List<GoldDetail> totalGoldDetails = new List<GoldDetail>();
                            List<CurrencyDetail> totalCurrency = new List<CurrencyDetail>();

                            // Currency lines are loaded only when the header shows a cash payment
                            // or receipt. They are tracked by DBContext, so the Status and Vno
                            // changes made below are saved by the final SaveChanges.
                            if (purchase.CashPayment > 0 || purchase.CashReceive > 0)
                            {
                                var CurrencyDetails = DBContext.CurrencyDetails.Where(a => a.FormType == "Purchase" && a.TransactionId == purchase.PurchaseNo && a.BranchId == branchId).ToList();
                                foreach (CurrencyDetail obj in CurrencyDetails)
                                {
                                    // Direction flips: "Paid" becomes "Received", and every other
                                    // value becomes "Paid".
                                    obj.Status = obj.Status == "Paid" ? "Received" : "Paid";
                                    // A cash line that had been converted to gold is reposted as a
                                    // gold detail converted to cash. Its Net becomes Weight and
                                    // Pureweight, its Amount becomes Net, and CAPV maps to GORV
                                    // while any other Vno maps to GOPV. This object is never added
                                    // to the context.
                                    if (obj.ConvertType == "Gold")
                                    {
                                        GoldDetail gd = new GoldDetail
                                        {
                                            PaymentId = 2,
                                            PaymentType = "Gold",
                                            Description = obj.Net + " gram; Kaat: 0 ratti; PureWeight: " + obj.Net + " gram; " + obj.Status + "; Convert To Cash; Date: " + DateTime.UtcNow.AddHours(5) + "; GoldRate: " + obj.GoldRate,
                                            MasterType = "Mattel",
                                            ConvertType = "Cash",
                                            TransactionId = purchase.PurchaseId,
                                            FormType = "Purchase",
                                            ChildCode = purchase.AccountNo,
                                            GoldRate = obj.GoldRate,
                                            Weight = obj.Net,
                                            Pureweight = obj.Net,
                                            Net = obj.Amount,
                                            Status = obj.Status,
                                            Vno = obj.Vno == "CAPV" ? "GORV" : "GOPV",
                                            Date = DateTime.UtcNow.AddHours(5),
                                            BranchId = branchId,
                                            UserId = userId
                                        };
                                        totalGoldDetails.Add(gd);
                                    }
                                    else
                                    {
                                        // CAPV becomes CARV, and every other voucher type becomes
                                        // CAPV.
                                        obj.Vno = obj.Vno == "CAPV" ? "CARV" : "CAPV";
                                        totalCurrency.Add(obj);
                                    }
                                }
                            }
                            // Gold lines follow the same scheme, again only when the header shows
                            // gold paid or received.
                            if (purchase.GoldPayment > 0 || purchase.GoldReceive > 0)
                            {
                                List<GoldDetail> GoldDetails = DBContext.GoldDetails.Where(a => a.FormType == "Purchase" && a.BranchId == branchId && a.TransactionId == purchase.PurchaseNo).ToList();
                                foreach (GoldDetail obj in GoldDetails)
                                {
                                    obj.Status = obj.Status == "Paid" ? "Received" : "Paid";
                                    // A gold line converted to cash becomes a temporary currency
                                    // line converted to gold, with Net moved to Amount and
                                    // Pureweight to Net. GOPV maps to CARV, and anything else maps
                                    // to CAPV.
                                    if (obj.ConvertType == "Cash")
                                    {
                                        CurrencyDetail cd = new CurrencyDetail
                                        {
                                            PaymentId = 1,
                                            PaymentType = "Cash",
                                            Description = "@1; Amount " + obj.Net + " " + obj.Status + "Convert To Gold " + obj.Pureweight + " gram; Date: " + DateTime.UtcNow.AddHours(5) + "; GoldRate: " + obj.GoldRate,
                                            Amount = obj.Net,
                                            Net = obj.Pureweight,
                                            CurrencyRate = 1,
                                            ConvertType = "Gold",
                                            GoldRate = obj.GoldRate,
                                            MasterType = "Currency",
                                            TransactionId = purchase.PurchaseId,
                                            FormType = "Purchase",
                                            ChildCode = purchase.AccountNo,
                                            Status = obj.Status,
                                            Vno = obj.Vno == "GOPV" ? "CARV" : "CAPV",
                                            Date = DateTime.UtcNow.AddHours(5),
                                            BranchId = branchId,
                                            UserId = userId
                                        };
                                        totalCurrency.Add(cd);
                                    }
                                    else
                                    {
                                        // GOPV becomes GORV, and every other type becomes GOPV.
                                        obj.Vno = obj.Vno == "GOPV" ? "GORV" : "GOPV";
                                        totalGoldDetails.Add(obj);
                                    }
                                }
                            }

                            #endregion

                            #region Purchase Account Entry
                            // Each bill amount is posted as a pair. The first call (no account, v
                            // 2) keeps only the in-hand side, a credit on the PURCHASES RETURN In
                            // Hand account because the status is "Paid". The second call (party
                            // account, v 1) keeps only the party side, a debit of the same amount.
                            // For example, PurchaseBillinGold 12 credits the return account 12 and
                            // debits the party 12.
                            if (purchase.PurchaseBillinGold > 0)
                            {
                                VoucherEntry("GOLD", "PRV", purchase.PurchaseId, purchase, "Paid", null, purchase.PurchaseBillinGold, 2, null, tran, branchId, userId);
                                VoucherEntry("GOLD", "PRV", purchase.PurchaseId, purchase, "Paid", purchase.AccountNo, purchase.PurchaseBillinGold, 1, null, tran, branchId, userId);
                            }
                            if (purchase.PurchaseBillinCash > 0)
                            {
                                VoucherEntry("CASH", "PRV", purchase.PurchaseId, purchase, "Paid", null, purchase.PurchaseBillinCash, 2, null, tran, branchId, userId);
                                VoucherEntry("CASH", "PRV", purchase.PurchaseId, purchase, "Paid", purchase.AccountNo, purchase.PurchaseBillinCash, 1, null, tran, branchId, userId);
                            }
                            // Payment lines use v 4, which keeps both the in-hand side and the
                            // party side.
                            foreach (CurrencyDetail item in totalCurrency)
                            {
                                VoucherEntry(item.PaymentType.ToUpper(), item.Vno, purchase.PurchaseId, purchase, item.Status, purchase.AccountNo, item.Net, 4, item, tran, branchId, userId);
                            }
                            foreach (GoldDetail item in totalGoldDetails)
                            {
                                VoucherEntryForGoldDetails(item.PaymentType.ToUpper(), item.Vno, purchase.PurchaseId, purchase, item.Status, purchase.AccountNo, item.Pureweight, 4, item, tran, branchId, userId);
                            }
                            // The helpers only filled VouchersEntryList. Adding it here and saving
                            // once puts all vouchers in the same transaction as the status
                            // changes.
                            if (VouchersEntryList.Count > 0)
                            {
                                DBContext.Vouchers.AddRange(VouchersEntryList);
                            }
                            #endregion
                            DBContext.SaveChanges();
                            dbTran.Commit();
                            return Request.CreateResponse(HttpStatusCode.OK, new Response<string>("purchase returned successfully"));
                        }
                        else
                        {
                            // No available purchase matched in the caller's branch, so nothing is
                            // kept and the client gets 400.
                            dbTran.Rollback();
                            return Request.CreateResponse(HttpStatusCode.BadRequest, new Response<string>("purchase not found"));
                        }

                    }

                    catch (Exception e)
                    {
                        // Rollback also discards the flipped Status and Vno values on the tracked
                        // payment lines.
                        dbTran.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
                    }
                }
            }
        }

        /// <summary>
        /// Creates a purchase, or with Update 1 replaces an existing one, together with its detail
        /// lines, return lines, stone lines, payment lines and vouchers, all under one DBContext
        /// transaction. The edit path logs and removes the old rows, then writes the request object
        /// over the stored header. The new path copies the request into a fresh Purchase that gets
        /// the next branch number. Both paths then share the line, payment and voucher steps, which
        /// read ids and numbers from purchaseObj. Any exception rolls back and returns 500.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/purchase/savePurchase")]
        public HttpResponseMessage SavePurchase(Purchase purchase)
        {
            using (ApplicationDbContext DBContext = new ApplicationDbContext())
            {
                using (DbContextTransaction dbTran = DBContext.Database.BeginTransaction())
                {
                    // ca is the party account sent by the client. Its ChildCode is the party side
                    // of every voucher and the ChildCode on every payment line.
                    ChildAccount ca = new ChildAccount();
                    ca = purchase.ChildAccounts;

                    int maxValueT = 0;
                    int maxValue = 0;
                    try
                    {
                        // The SqlTransaction is handed to PartyDAL and to the voucher helpers so
                        // their commands can run inside this transaction.
                        SqlTransaction tran = DBContext.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;

                        string userId = User.Identity.GetUserId();
                        var branchId = DBContext.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                        // When editing, the stored purchase's branch and user replace the
                        // caller's, so the rows rebuilt below keep the original branch and user.
                        if (purchase.Update == 1)
                        {
                            branchId = DBContext.Purchases.Where(a => a.PurchaseId == purchase.PurchaseId).Select(b => b.BranchId).SingleOrDefault();  //Edit main store sale issue
                            var USERId = DBContext.Purchases.Where(a => a.PurchaseId == purchase.PurchaseId).Select(b => b.UserId).SingleOrDefault();
                            userId = USERId.ToString();

                        }
                        var purchaseObj = new Purchase();

                        if (purchase.Update == 1)
                        {
                            // An edit of a PurchaseId that does not exist is rejected with 400
                            // before anything is written.
                            if (DBContext.Purchases.Where(a => a.PurchaseId == purchase.PurchaseId).SingleOrDefault() == null)
                            {
                                dbTran.Rollback();
                                return Request.CreateResponse(HttpStatusCode.BadRequest, new Response<string>("sale not found."));

                            }
                            // maxValueT starts one above the highest UniqueId across all detail
                            // lines of every branch. It is handed out to detail lines added during
                            // this edit.
                            maxValueT = DBContext.PurchaseDetails.Max(u => (int?)u.UniqueId) ?? 0;
                            maxValueT++;
                            var stockout = new PurchaseDetail();
                            // PurcahseDetails1 holds the lines as they were before editing. A line
                            // absent from the new PurcahseDetails list, matched by
                            // PurcahseDetailId, is logged as deleted; otherwise it is logged as
                            // edited. SingleOrDefault throws if the new list repeats an id.
                            foreach (var item in purchase.PurcahseDetails1)
                            {
                                var obj = new PurchaseDetail();
                                if (purchase.PurcahseDetails.Where(a => a.PurcahseDetailId == item.PurcahseDetailId).SingleOrDefault() == null)
                                {
                                    PartyDAL pdAL = new PartyDAL();
                                    pdAL.AddPDeleteLog(item, tran);
                                }
                                else
                                {
                                    PartyDAL pdAL = new PartyDAL();
                                    pdAL.AddPEditLog(item, tran);
                                }

                            }

                            // On the edit path purchaseObj and purchase are the same object, so
                            // the header fields set here are what the later steps read.
                            purchaseObj = purchase;
                            purchase.BranchId = (int)branchId;
                            purchase.UserId = userId;
                            // ChildAccounts and its AccountMasters must be present in the request;
                            // the party name, code and master id come from them.
                            purchase.AccountName = purchase.ChildAccounts.ChildName;
                            purchase.AccountNo = purchase.ChildAccounts.ChildCode;
                            purchase.AccountMasterId = purchase.ChildAccounts.AccountMasters.AccountMasterId;
                            purchase.Status = "Available";
                            // Keeps the date part sent by the client and replaces the time with
                            // the current time at UTC+5. For example, a client date D with 07:00
                            // UTC on the server becomes D 12:00:00.
                            var dateText = purchase.PurchaseDate.ToString("yyyy-MM-dd") + " " + DateTime.UtcNow.AddHours(5).ToString("HH:mm:ss");
                            purchase.PurchaseDate = Convert.ToDateTime(dateText);



                            //this methods calls for Edit Sale

                            var pDetail = db.PurchaseDetails.Where(a => a.PurchaseId == purchase.PurchaseId && a.BranchId == branchId).ToList();
                            // The old detail lines, vouchers and gold, currency and online payment
                            // lines of this purchase are removed through the class-level db
                            // context, each batch saved before the next query. The rows built
                            // below replace them.
                            db.PurchaseDetails.RemoveRange(pDetail);
                            db.SaveChanges();

                            // Vouchers and payment lines are matched by PurchaseNo with FormType
                            // "Purchase", the same keys that the save steps below write.
                            var vouchers = db.Vouchers.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                            db.Vouchers.RemoveRange(vouchers);
                            db.SaveChanges();

                            var GDetails = db.GoldDetails.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                            db.GoldDetails.RemoveRange(GDetails);
                            db.SaveChanges();

                            var CDetails = db.CurrencyDetails.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                            db.CurrencyDetails.RemoveRange(CDetails);
                            db.SaveChanges();

                            var ODetails = db.OnlineDetails.Where(a => a.TransactionId == purchase.PurchaseNo && a.FormType == "Purchase" && a.BranchId == branchId).ToList();
                            db.OnlineDetails.RemoveRange(ODetails);
                            db.SaveChanges();

                            // AddOrUpdate matches on the entity key, so the stored header row with
                            // this PurchaseId is overwritten with the request's values.
                            DBContext.Purchases.AddOrUpdate(purchase);
                        }
                        else
                        {

                            // For a new purchase maxValue starts at the highest UniqueId across
                            // all detail lines, and each purchase line below takes the next value.
                            maxValue = DBContext.PurchaseDetails.Max(u => (int?)u.UniqueId) ?? 0;

                            purchaseObj = new Purchase();
                            var dateText = purchase.PurchaseDate.ToString("yyyy-MM-dd") + " " + DateTime.UtcNow.AddHours(5).ToString("HH:mm:ss");

                            purchaseObj.PurchaseDate = Convert.ToDateTime(dateText);
                            purchaseObj.CreatedOn = DateTime.UtcNow.AddHours(5);
                            // The new number is one above the branch's highest PurchaseNo, or 1
                            // when the branch has no purchase; for example, a branch at 57 gets
                            // 58. Numbers are per branch, so two branches can each hold a purchase
                            // 58.
                            purchaseObj.PurchaseNo = DBContext.Purchases.Where(a => a.BranchId == branchId).Max(u => (int?)u.PurchaseNo + 1) ?? 1;
                            purchaseObj.AccountName = purchase.ChildAccounts.ChildName;
                            purchaseObj.AccountNo = purchase.ChildAccounts.ChildCode;
                            purchaseObj.AccountMasterId = purchase.ChildAccounts.AccountMasters.AccountMasterId;
                            purchaseObj.BranchId = (int)branchId;
                            purchaseObj.UserId = userId;
                            // An empty BillNo is stored as null.
                            if (purchase.BillNo == "")
                            {
                                purchase.BillNo = null;
                            }
                            purchaseObj.BillNo = purchase.BillNo;
                            purchaseObj.Status = "Available";

                            // The remaining totals, balances and bill amounts are copied unchanged
                            // from the request. The voucher steps below read the bill amounts from
                            // purchaseObj.
                            purchaseObj.RateCode = purchase.RateCode;
                            purchaseObj.GoldRate = purchase.GoldRate;
                            purchaseObj.Description = purchase.Description;
                            purchaseObj.TotalQty = purchase.TotalQty;
                            purchaseObj.TotalWeight = purchase.TotalWeight;
                            purchaseObj.TotalPureWeight = purchase.TotalPureWeight;
                            purchaseObj.TotalPurchasePureWeight = purchase.TotalPurchasePureWeight;
                            purchaseObj.TotalSilverWeight = purchase.TotalSilverWeight;
                            purchaseObj.TotalPurchaseSilverWeight = purchase.TotalPurchaseSilverWeight;
                            purchaseObj.PaymentUnit = purchase.PaymentUnit;
                            purchaseObj.GoldPrice = purchase.GoldPrice;
                            purchaseObj.TotalMaking = purchase.TotalMaking;
                            purchaseObj.TotalPrice = purchase.TotalPrice;
                            purchaseObj.GoldPayment = purchase.GoldPayment;
                            purchaseObj.CashPayment = purchase.CashPayment;
                            purchaseObj.GoldReceive = purchase.GoldReceive;
                            purchaseObj.CashReceive = purchase.CashReceive;
                            purchaseObj.GoldDiscount = purchase.GoldDiscount;
                            purchaseObj.DiscountPerc = purchase.DiscountPerc;
                            purchaseObj.Discount = purchase.Discount;
                            purchaseObj.CashBalance = purchase.CashBalance;
                            purchaseObj.vat = purchase.vat;
                            purchaseObj.Extra = purchase.Extra;
                            purchaseObj.GoldBalance = purchase.GoldBalance;
                            purchaseObj.TotalStonePrice = purchase.TotalStonePrice;

                            purchaseObj.BillinGold = purchase.BillinGold;
                            purchaseObj.PurchaseBillinGold = purchase.PurchaseBillinGold;
                            purchaseObj.BillinCash = purchase.BillinCash;
                            purchaseObj.PurchaseBillinCash = purchase.PurchaseBillinCash;
                            purchaseObj.ReturnBillinCash = purchase.ReturnBillinCash;

                            purchaseObj.PreviousCash = purchase.PreviousCash;
                            purchaseObj.PreviousGold = purchase.PreviousGold;
                            purchaseObj.RemainingGoldBalance = purchase.RemainingGoldBalance;
                            purchaseObj.RemainingCashBalance = purchase.RemainingCashBalance;
                            purchaseObj.RPWeight = purchase.RPWeight;
                            purchaseObj.RSilverWeight = purchase.RSilverWeight;

                            DBContext.Purchases.Add(purchaseObj);
                        }

                        // For the brand tested here, BillNo must hold a sale number, and
                        // Int32.Parse throws on a null or non-numeric value, which rolls
                        // everything back. If that sale exists with OrderNo 0, one cash voucher is
                        // posted and the sale takes this PurchaseNo as its OrderNo. A second
                        // purchase against the same bill therefore posts nothing here.
                        if (DALHelper.BrandName == "Tradeing")
                        {
                            int billNo = Int32.Parse(purchaseObj.BillNo);
                            Sale getSaleBill = DBContext.Sales.FirstOrDefault(a => a.SaleNo == billNo);
                            if (getSaleBill != null)
                            {
                                if (getSaleBill.OrderNo == 0)
                                {
                                    // With v 1 only the party-side voucher is kept, and "Received"
                                    // credits the party. For example, a sale total of 9000 and a
                                    // purchase total of 8000 credit 1000. A difference of zero or
                                    // below posts nothing. Vno CARV makes the voucher's FormType
                                    // "Sale" and its TransactionId the sale number.
                                    VoucherEntry("CASH", "CARV", getSaleBill.SaleNo, purchase, "Received", ca.ChildCode, getSaleBill.TotalPrice - purchase.TotalPrice, 1, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);

                                    //update sale profit with order purchase
                                    getSaleBill.OrderNo = purchaseObj.PurchaseNo;
                                    // This save runs inside the same transaction, so the link is
                                    // undone if a later step fails.
                                    DBContext.SaveChanges();
                                }
                            }
                        }



                        // Saving here gives the new header its store-assigned PurchaseId, which
                        // every detail, stone and payment row below references.
                        DBContext.SaveChanges();
                        var purchaseDetails = new List<PurchaseDetail>();
                        var purchaseDetailsReturn = new List<PurchaseDetailReturn>();

                        // Lines with PStatus "Purchase" become new PurchaseDetail rows; every
                        // other line becomes a PurchaseDetailReturn row.
                        foreach (PurchaseDetail item in purchase.PurcahseDetails)
                        {

                            if (item.PStatus == "Purchase")
                            {
                                // On a new purchase maxValue counts up from the table maximum, so
                                // a maximum of 40 gives 41, 42 and so on. On any update maxValue
                                // is reset to 0. With Update 1, a line with PurcahseDetailId 0
                                // takes maxValueT (41, then 42). A line that still has maxValue 0
                                // keeps its own UniqueId.
                                maxValue++;
                                if (purchase.Update != 0)
                                {
                                    maxValue = 0;
                                }

                                if (purchase.Update == 1)
                                {
                                    if (item.PurcahseDetailId == 0)
                                    {
                                        maxValue = maxValueT;
                                        maxValueT++;
                                    }
                                }

                                if (maxValue == 0)
                                {
                                    // An existing line keeps the UniqueId it already had; the cast
                                    // throws if that value is null, which ends in the 500 path.
                                    maxValue = (int)item.UniqueId;
                                }
                                //put the 'UniqueId' inside our loop
                                item.UniqueId = maxValue;

                                // image stays empty when the line has no Image, so the saved row
                                // gets an empty path.
                                string image = "";
                                if (item.Image != "")
                                {
                                    // item.Image is a path relative to the site root. The file is
                                    // renamed to the line's PurchaseLineCode plus the original
                                    // extension; for example, Temp/x.jpg on line code P12 becomes
                                    // P12.jpg.
                                    string Extenstion = Path.GetExtension(item.Image);
                                    string filePath = HttpContext.Current.Server.MapPath("~/" + item.Image);
                                    string path = HttpContext.Current.Server.MapPath("~/" + (item.Image));
                                    string imageName = item.PurchaseLineCode + Extenstion;
                                    // The source must resolve inside the site root, and the new
                                    // name must resolve inside both target folders. A path or line
                                    // code that resolves outside them, for example through ..\,
                                    // makes withinFolders false, and no file is moved.
                                    bool withinFolders = IsInsideFolder(HttpContext.Current.Server.MapPath("~/") + (item.Image), HttpContext.Current.Server.MapPath("~/"))
                                        && IsInsideFolder(HttpContext.Current.Server.MapPath("~/Image/Purchase/") + imageName, HttpContext.Current.Server.MapPath("~/Image/Purchase/"))
                                        && IsInsideFolder(HttpContext.Current.Server.MapPath("~/Temp/") + imageName, HttpContext.Current.Server.MapPath("~/Temp/"));
                                    if (withinFolders && File.Exists(filePath))
                                    {
                                        image = item.PurchaseLineCode + Extenstion;
                                        string destFile = HttpContext.Current.Server.MapPath("~/Image/Purchase/") + image;
                                        // File.Move throws when the target exists, so an older
                                        // image with the same name is deleted first.
                                        if (File.Exists(destFile))
                                        {
                                            File.Delete(destFile);
                                        }
                                        File.Move(HttpContext.Current.Server.MapPath("~/") + (item.Image), HttpContext.Current.Server.MapPath("~/Image/Purchase/") + image);
                                    }
                                    else if (withinFolders && File.Exists(path))
                                    {
                                        image = item.PurchaseLineCode + Extenstion;
                                        string destFile = HttpContext.Current.Server.MapPath("~/Temp/") + image;
                                        if (File.Exists(destFile))
                                        {
                                            File.Delete(destFile);
                                        }
                                        File.Move(HttpContext.Current.Server.MapPath("~/") + (item.Image), HttpContext.Current.Server.MapPath("~/Temp/") + image);

                                        destFile = HttpContext.Current.Server.MapPath("~/Image/Purchase/") + image;
                                        if (File.Exists(destFile))
                                        {
                                            File.Delete(destFile);
                                        }
                                        File.Move(HttpContext.Current.Server.MapPath("~/Temp/") + image, HttpContext.Current.Server.MapPath("~/Image/Purchase/") + image);
                                    }

                                    // The stored Image is the site-relative path under
                                    // Image/Purchase. If no file was moved, image was still empty
                                    // here, so only the folder path is stored.
                                    image = "/Image/Purchase/" + image;
                                }


                                // The detail row takes its BranchId from the submitted line rather
                                // than from branchId, and always starts as Available.
                                purchaseDetails.Add(new PurchaseDetail
                                {
                                    UniqueId = item.UniqueId,
                                    CreatedOn = DateTime.UtcNow.AddHours(5),
                                    Image = image,
                                    PurchaseId = purchaseObj.PurchaseId,
                                    BranchId = (int)item.BranchId,
                                    UserId = userId,
                                    PurchaseLineCode = item.PurchaseLineCode,
                                    PureWeight = item.PureWeight,
                                    Description = item.Description,
                                    ItemType = item.ItemType,
                                    ItemId = item.ItemId,
                                    ItemName = item.ItemName,
                                    GrossWeight = item.GrossWeight,
                                    ItemRate = item.ItemRate,
                                    ItemPrice = item.ItemPrice,
                                    NetWeight = item.NetWeight,
                                    WastegePercent = item.WastegePercent,
                                    TotalWeight = item.TotalWeight,
                                    Karat = item.Karat,
                                    MakingType = item.MakingType,
                                    Purity = item.Purity,
                                    Status = "Available",
                                    Quantity = item.Quantity,
                                    TotalMaking = item.TotalMaking,
                                    TotalPrice = item.TotalPrice,
                                    MakingRate = item.MakingRate,
                                    StoneWeight = item.StoneWeight,
                                    StonePrice = item.StonePrice,
                                    OtherCharges = item.OtherCharges,
                                    ExtraInt = item.ExtraInt,
                                    ChildCode = purchase.ChildAccounts.ChildCode,

                                });
                            }
                            else
                            {
                                // Return lines take branchId and the header's AccountNo, and carry
                                // no UniqueId, image, OtherCharges or ExtraInt.
                                purchaseDetailsReturn.Add(new PurchaseDetailReturn
                                {
                                    CreatedOn = DateTime.UtcNow.AddHours(5),
                                    PurchaseId = purchaseObj.PurchaseId,
                                    PurchaseLineCode = item.PurchaseLineCode,
                                    BranchId = (int)branchId,
                                    UserId = userId,
                                    PureWeight = item.PureWeight,
                                    Description = item.Description,
                                    ItemId = item.ItemId,
                                    ItemName = item.ItemName,
                                    GrossWeight = item.GrossWeight,
                                    ItemType = item.ItemType,
                                    ItemRate = item.ItemRate,
                                    ItemPrice = item.ItemPrice,
                                    NetWeight = item.NetWeight,
                                    WastegePercent = item.WastegePercent,
                                    TotalWeight = item.TotalWeight,
                                    Karat = item.Karat,
                                    MakingType = item.MakingType,
                                    Purity = item.Purity,
                                    Status = "Available",
                                    Quantity = item.Quantity,
                                    TotalMaking = item.TotalMaking,
                                    TotalPrice = item.TotalPrice,
                                    MakingRate = item.MakingRate,
                                    StoneWeight = item.StoneWeight,
                                    StonePrice = item.StonePrice,
                                    ChildCode = purchaseObj.AccountNo,
                                });
                            }
                        }

                        // Both line sets are saved in one call before the stone and payment rows.
                        DBContext.PurchaseDetails.AddRange(purchaseDetails);
                        DBContext.PurchaseDetailReturns.AddRange(purchaseDetailsReturn);
                        DBContext.SaveChanges();

                        var PurchaseStoneDetails = new List<PurchaseStoneDetail>();
                        // StoneDetails must not be null; an empty list adds nothing.
                        if (purchase.StoneDetails.Count > 0)
                        {
                            foreach (PurchaseStoneDetail item in purchase.StoneDetails)
                            {
                                PurchaseStoneDetails.Add(new PurchaseStoneDetail
                                {
                                    Createdon = DateTime.UtcNow.AddHours(5),
                                    PurchaseId = purchaseObj.PurchaseId,
                                    BranchId = (int)branchId,
                                    UserId = userId,
                                    PurchaseLineCode = item.PurchaseLineCode,
                                    StoneWeight = item.StoneWeight,
                                    StoneTypeId = item.StoneTypeId,
                                    Qty = item.Qty,
                                    Rate = item.Rate,
                                    Price = item.Price
                                });
                            }

                            DBContext.PurchaseStoneDetails.AddRange(PurchaseStoneDetails);
                            DBContext.SaveChanges();
                        }
                        var CurrencyD = new List<CurrencyDetail>();
                        // Payment lines are copied field by field and tied to this purchase by
                        // PurchaseNo and FormType "Purchase", and to the party by ca.ChildCode.
                        // The client's own TransactionId, ChildCode, branch and user are replaced.
                        if (purchase.paymentVm.CurrencyDetails.Count > 0)
                        {
                            foreach (CurrencyDetail item in purchase.paymentVm.CurrencyDetails)
                            {
                                CurrencyD.Add(new CurrencyDetail
                                {
                                    PaymentId = item.PaymentId,

                                    PaymentType = item.PaymentType,
                                    ConvertType = item.ConvertType,
                                    CurrencyRate = item.CurrencyRate,
                                    Net = item.Net,
                                    Date = item.Date,
                                    GoldRate = item.GoldRate,
                                    Amount = item.Amount,
                                    MasterType = item.MasterType,
                                    Description = item.Description,
                                    Status = item.Status,
                                    Vno = item.Vno,
                                    TransactionId = purchaseObj.PurchaseNo,
                                    ChildCode = ca.ChildCode,
                                    FormType = "Purchase",
                                    BranchId = (int)branchId,
                                    UserId = userId

                                });
                            }

                            DBContext.CurrencyDetails.AddRange(CurrencyD);
                            DBContext.SaveChanges();
                        }
                        var GoldD = new List<GoldDetail>();

                        // Gold lines follow the same copy rules as the currency lines.
                        if (purchase.paymentVm.GoldDetails.Count > 0)
                        {
                            foreach (GoldDetail item in purchase.paymentVm.GoldDetails)
                            {
                                GoldD.Add(new GoldDetail
                                {
                                    PaymentId = item.PaymentId,
                                    PaymentType = item.PaymentType,
                                    ConvertType = item.ConvertType,
                                    Kaat_Point = item.Kaat_Point,
                                    Karat = item.Karat,
                                    ItemId = item.ItemId,
                                    Date = item.Date,
                                    Pureweight = item.Pureweight,
                                    GoldRate = item.GoldRate,
                                    Weight = item.Weight,
                                    Description = item.Description,
                                    MasterType = item.MasterType,
                                    Net = item.Net,
                                    Vno = item.Vno,
                                    Status = item.Status,

                                    TransactionId = purchaseObj.PurchaseNo,
                                    ChildCode = ca.ChildCode,
                                    FormType = "Purchase",
                                    BranchId = (int)branchId,
                                    UserId = userId
                                });
                            }

                            DBContext.GoldDetails.AddRange(GoldD);
                            DBContext.SaveChanges();
                        }
                        var OnlineD = new List<OnlineDetail>();

                        // Online lines also get the client's date combined with the current time
                        // of day, as the header date does.
                        if (purchase.paymentVm.OnlineDetails.Count > 0)
                        {
                            foreach (OnlineDetail item in purchase.paymentVm.OnlineDetails)
                            {
                                OnlineD.Add(new OnlineDetail
                                {
                                    PaymentId = item.PaymentId,
                                    PaymentType = item.PaymentType,
                                    ConvertType = item.ConvertType,
                                    Date = Convert.ToDateTime(item.Date.ToString("yyyy-MM-dd") + " " + DateTime.UtcNow.AddHours(5).ToString("HH:mm:ss")),
                                    BankId = item.BankId,
                                    BankAccountHolderId = item.BankAccountHolderId,
                                    AccountNo = item.AccountNo,
                                    Amount = item.Amount,
                                    Vno = item.Vno,
                                    Net = item.Net,
                                    Description = item.Description,
                                    Status = item.Status,
                                    TransactionId = purchaseObj.PurchaseNo,
                                    FormType = "Purchase",
                                    ChildCode = ca.ChildCode,
                                    BranchId = (int)branchId,
                                    UserId = userId

                                });
                            }

                            DBContext.OnlineDetails.AddRange(OnlineD);
                            DBContext.SaveChanges();
                        }

                        // The voucher helpers read purchase.PurchaseNo, so the request object gets
                        // the number here; on a new purchase it had none until now.
                        purchase.PurchaseNo = purchaseObj.PurchaseNo;

                        #region Purchase Account Entry
                        // Bill amounts are posted as pairs: no account with v 2 keeps the in-hand
                        // side, and the party account with v 1 keeps the party side.
                        // ReturnBillinCash is posted net of vat; for example, 1000 with vat 50
                        // posts 950 as a PRV, credited to PURCHASES RETURN In Hand and debited to
                        // the party.
                        if (purchaseObj.ReturnBillinCash > 0)
                        {
                            VoucherEntry("CASH", "PRV", purchaseObj.PurchaseId, purchaseObj, "Paid", null, purchaseObj.ReturnBillinCash - purchaseObj.vat, 2, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                            VoucherEntry("CASH", "PRV", purchaseObj.PurchaseId, purchaseObj, "Paid", ca.ChildCode, purchaseObj.ReturnBillinCash - purchaseObj.vat, 1, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                        }
                        // A negative BillinGold is posted as its positive size (for example, -3
                        // posts 3) as a paid PAV pair: a credit on PURCHASES In Hand and a debit
                        // on the party.
                        if (purchaseObj.BillinGold < 0)
                        {
                            VoucherEntry("GOLD", "PAV", purchaseObj.PurchaseId, purchaseObj, "Paid", null, -purchaseObj.BillinGold, 2, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                            VoucherEntry("GOLD", "PAV", purchaseObj.PurchaseId, purchaseObj, "Paid", ca.ChildCode, -purchaseObj.BillinGold, 1, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                        }
                        // PurchaseBillinGold and PurchaseBillinCash are posted as received PAV
                        // pairs: a debit on PURCHASES In Hand and a credit on the party. Cash is
                        // skipped for the brand tested in the condition.
                        if (purchaseObj.PurchaseBillinGold > 0)
                        {
                            VoucherEntry("GOLD", "PAV", purchaseObj.PurchaseId, purchase, "Received", null, purchaseObj.PurchaseBillinGold, 2, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                            VoucherEntry("GOLD", "PAV", purchaseObj.PurchaseId, purchase, "Received", ca.ChildCode, purchaseObj.PurchaseBillinGold, 1, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                        }
                        if (purchaseObj.PurchaseBillinCash > 0 && DALHelper.BrandName != "Tradeing")
                        {
                            VoucherEntry("CASH", "PAV", purchaseObj.PurchaseId, purchase, "Received", null, purchaseObj.PurchaseBillinCash, 2, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                            VoucherEntry("CASH", "PAV", purchaseObj.PurchaseId, purchase, "Received", ca.ChildCode, purchaseObj.PurchaseBillinCash, 1, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                        }
                        // For that brand, a BillNo of 0 or below posts one party-side voucher to
                        // the fixed account code at 1.56 per unit of TotalQty. For example,
                        // TotalQty 10 debits 15.6 because the status is "Paid".
                        if (DALHelper.BrandName == "Tradeing" && Int32.Parse(purchase.BillNo) <= 0)
                        {
                            VoucherEntry("CASH", "PAV", purchase.PurchaseNo, purchase, "Paid", "1-001-00008", 1.56m * purchaseObj.TotalQty, 1, null, tran, (int)branchId, userId, purchaseObj.PurchaseDate);
                        }
                        // Each payment line is posted with v 4, which keeps both sides. index
                        // steps so consecutive lines in a group pass 0, 1, 2 to voucher numbering,
                        // and it returns to 0 after each group.
                        if (purchase.paymentVm.CurrencyDetails.Count > 0)
                        {
                            foreach (var item in purchase.paymentVm.CurrencyDetails)
                            {
                                VoucherEntry(item.PaymentType.ToUpper(), item.Vno, purchaseObj.PurchaseId, purchase, item.Status, ca.ChildCode, item.Net, 4, item, tran, (int)branchId, userId);
                                index++;
                            }
                            index = 0;
                        }
                        if (purchase.paymentVm.GoldDetails.Count > 0)
                        {
                            foreach (var item in purchase.paymentVm.GoldDetails)
                            {
                                VoucherEntryForGoldDetails(item.PaymentType.ToUpper(), item.Vno, purchaseObj.PurchaseId, purchase, item.Status, ca.ChildCode, item.Pureweight, 4, item, tran, (int)branchId, userId);
                                index++;
                            }
                            index = 0;
                        }
                        if (purchase.paymentVm.ChequeDetails.Count > 0)
                        {
                            foreach (var item in purchase.paymentVm.ChequeDetails)
                            {
                                // For cheques and online lines, the line's AccountNo is passed as
                                // the type, so the in-hand account is named after it.
                                VoucherEntryForCheque(item.AccountNo, item.Vno, purchaseObj.PurchaseId, purchase, item.Status, ca.ChildCode, item.Net, 4, item, tran, (int)branchId, userId);
                                index++;
                            }
                            index = 0;
                        }
                        // Online lines are looped without a count check; an empty list posts
                        // nothing.
                        foreach (var item in purchase.paymentVm.OnlineDetails)
                        {
                            VoucherEntryForOnline(item.AccountNo, item.Vno, purchaseObj.PurchaseId, purchase, item.Status, ca, item.Net, 4, item, tran, (int)branchId, userId);
                            index++;
                        }
                        index = 0;
                        // All vouchers gathered by the helpers are saved in one call just before
                        // commit.
                        if (VouchersEntryList.Count > 0)
                        {
                            DBContext.Vouchers.AddRange(VouchersEntryList);
                            DBContext.SaveChanges();
                        }
                        #endregion

                        // Commit happens only after every header, line and voucher has been saved;
                        // a failure at any earlier step reaches the catch instead.
                        dbTran.Commit();
                        return Request.CreateResponse(HttpStatusCode.OK, new Response<string>("Purchase Updated Successfully"));
                    }
                    catch (Exception e)
                    {
                        // Rollback discards everything DBContext wrote in this transaction, and
                        // the client gets a generic 500.
                        dbTran.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether path lies inside folder after both are made absolute; GetFullPath first
        /// resolves . and .. segments. A separator is appended to the folder so a sibling with the
        /// same prefix does not match: C:\site\Temp becomes C:\site\Temp\, which rejects
        /// C:\site\TempOld\a.jpg. C:\site\Temp\..\web.config resolves to C:\site\web.config and is
        /// rejected too. The prefix test ignores case.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string fullPath = Path.GetFullPath(path);
            string fullFolder = Path.GetFullPath(folder);
            if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullFolder += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds up to two vouchers for a cash or gold amount and appends them to
        /// VouchersEntryList without saving them. The in-hand side goes on a Current Asset account.
        /// When accountcode is given, a party side goes on that account with the opposite
        /// direction. v 1 drops the in-hand side, and any other v keeps it. The party side is kept
        /// only when its amount is above zero. For v 4, obj must be a payment line.
        /// </summary>
        public void VoucherEntry(string type, string vno, int adNo, Purchase purchase, string paiding, string accountcode, decimal? tx, int v, CurrencyDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "", DateTime? date = null)
        {
            Voucher voucherCr;

            ChildAccount child = new ChildAccount();
            AccountDAL AD = new AccountDAL();
            VouchersDAL VD = new VouchersDAL();

            Voucher voucherDr = new Voucher();
            voucherDr.BranchId = (int)branchId;
            voucherDr.UserId = userId;
            var branchName = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();

            // delivered is appended to descriptions: a marker when the purchase has vat or Extra
            // equals "Vat", otherwise a single space.
            string delivered = (purchase.vat != 0 || purchase.Extra == "Vat") ? "VT001" : " ";
            string AccCodes = type;
            // With no party account, the in-hand account is chosen by voucher type: PRV uses
            // PURCHASES RETURN, CARV uses CASH, and everything else uses PURCHASES. With a party
            // account it is named after type, for example GOLD In Hand.
            if (accountcode == null)
            {
                if (vno == "PRV")
                {
                    AccCodes = "PURCHASES RETURN";
                }
                else if (vno == "CARV")
                {
                    AccCodes = "CASH";
                }
                else
                {
                    AccCodes = "PURCHASES";
                }
            }
            // The in-hand account is looked up inside the caller's transaction and, when missing,
            // created with zero opening values and read again, so tr must not be null.
            child = AD.GetAccount(1, "Current Asset", AccCodes + " In Hand", tr.Connection, tr);
            if (child == null)
            {
                AD.CreateAccount(1, "Current Asset", AccCodes + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                child = AD.GetAccount(1, "Current Asset", AccCodes + " In Hand", tr.Connection, tr);
            }
            voucherDr.ChildAccount = child;
            voucherDr.AccountCode = child.ChildCode;
            voucherDr.AccountName = child.ChildName;
            voucherDr.HeadCode = child.HeadCode;
            voucherDr.ParentCode = child.ParentCode;
            // A CARV voucher belongs to a sale: FormType becomes "Sale" and TransactionId is adNo.
            // Every other voucher uses the purchase number.
            voucherDr.FormType = vno == "CARV" ? "Sale" : "Purchase";
            voucherDr.PaymentType = "Cash";
            voucherDr.TransactionId = vno == "CARV" ? adNo : purchase.PurchaseNo;
            // "Received" debits the in-hand account, and any other status credits it. For v 4, a
            // received entry debits obj.Amount, while a paid entry credits tx.
            if (paiding == "Received")
            {
                voucherDr.Dr = (v == 4) ? obj.Amount : FormControl.GetDoubleValue(tx);
                voucherDr.Cr = 0;
            }
            else
            {
                voucherDr.Cr = FormControl.GetDoubleValue(tx);
                voucherDr.Dr = 0;
            }
            voucherDr.DDate = purchase.PurchaseDate;
            voucherDr.CreatedOn = DateTime.UtcNow.AddHours(5);
            // VouchersDAL supplies a number for vno within the transaction, with index as the
            // offset; the party side reuses this number.
            voucherDr.VoucheNo = VD.CreateVNO(vno, tr.Connection, tr, index);

            // For the brand tested here, the description names the purchase number, party and
            // TotalQty; otherwise it names the return or purchase, party, branch and, for
            // purchases, the total weight.
            if (vno == "PRV")
            {
                voucherDr.Description = DALHelper.BrandName == "Tradeing" ? ("Bill of Buying No." + purchase.PurchaseNo + " from " + purchase.AccountName + " of TT Bars " + purchase.TotalQty) : ("Bill of Purchase Return of Purchase No." + purchase.PurchaseNo + " from " + purchase.AccountName + " From Branch " + branchName + delivered);
            }
            else
            {
                voucherDr.Description = DALHelper.BrandName == "Tradeing" ? ("Bill of Buying No." + purchase.PurchaseNo + " from " + purchase.AccountName + " of TT Bars " + purchase.TotalQty) : ("Bill of Purchase No." + purchase.PurchaseNo + " from " + purchase.AccountName + " of Weight " + purchase.TotalWeight + " From Branch " + branchName + delivered);
            }

            // For payment lines the description starts with the amount, type and status. When
            // obj.ConvertType differs from type, it also names the conversion and the gold rate.
            if (v == 4)
            {
                voucherDr.Description = obj.Amount + " " + type + " " + paiding + (type == obj.ConvertType.ToUpper() ? (" for Purchase  No." + purchase.PurchaseNo) : (" Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Purchase  No." + purchase.PurchaseId)) + " From Branch " + branchName + delivered;
            }
            voucherDr.Type = type;
            // v 1 means the caller wants only the party side from this call.
            if (v != 1)
                VouchersEntryList.Add(voucherDr);



            //Account Entry
            if (accountcode != null)
            {
                voucherCr = new Voucher();
                ChildAccount child1 = new ChildAccount();
                // GetChildByCode must find the party, because its fields are copied onto the party
                // voucher.
                child1 = AD.GetChildByCode(accountcode, tr.Connection, tr);
                voucherCr.ChildAccount = child1;
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.AccountName = child1.ChildName;
                voucherCr.HeadCode = child1.HeadCode;
                voucherCr.ParentCode = child1.ParentCode;
                // The party side mirrors the in-hand side: a received amount credits the party,
                // and a paid amount debits it, always using tx, even for v 4.
                if (paiding == "Received")
                {
                    voucherCr.Cr = FormControl.GetDoubleValue(tx);
                    voucherCr.Dr = 0;
                }
                else
                {
                    voucherCr.Dr = FormControl.GetDoubleValue(tx);
                    voucherCr.Cr = 0;
                }
                // The party side shares date, creation time, payment type, number, description,
                // form and transaction id with the in-hand side.
                voucherCr.DDate = voucherDr.DDate;
                voucherCr.CreatedOn = voucherDr.CreatedOn;
                voucherCr.PaymentType = voucherDr.PaymentType;
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.VoucheNo = voucherDr.VoucheNo;
                voucherCr.BranchId = (int)branchId;
                voucherCr.UserId = userId;
                // For payment lines the party voucher is typed with the converted medium; for
                // example, a cash line converted to gold is typed GOLD on the party side.
                voucherCr.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                voucherCr.Description = voucherDr.Description;
                voucherCr.FormType = voucherDr.FormType;
                voucherCr.TransactionId = voucherDr.TransactionId;
                // A zero or negative amount leaves no party voucher.
                if (voucherCr.Cr > 0 || voucherCr.Dr > 0)
                    VouchersEntryList.Add(voucherCr);


            }
        }

        /// <summary>
        /// Gold counterpart of VoucherEntry. The in-hand account is always type plus " In Hand",
        /// and the vouchers carry PaymentType "Gold" and the purchase number. For v 4 the in-hand
        /// side takes obj.Pureweight. The party side takes obj.Net for a line converted to cash,
        /// otherwise Pureweight, and it reads obj whatever v is. For example, received 5 g pure
        /// converted to cash at Net 60000 debits GOLD In Hand 5 and credits the party 60000.
        /// </summary>
        public void VoucherEntryForGoldDetails(string type, string vno, int adNo, Purchase purchase, string paiding, string accountcode, decimal tx, int v, GoldDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher voucherCr;
            ChildAccount child = new ChildAccount();
            AccountDAL AD = new AccountDAL();
            VouchersDAL VD = new VouchersDAL();

            Voucher voucherDr = new Voucher();
            voucherDr.BranchId = (int)branchId;
            voucherDr.UserId = userId;
            var branchName = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
            string delivered = (purchase.vat != 0 || purchase.Extra == "Vat") ? "VT001" : " ";
            // No mapping by voucher type is done here, unlike VoucherEntry; the type argument
            // alone names the account.
            child = AD.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (child == null)
            {
                AD.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                child = AD.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            voucherDr.ChildAccount = child;
            voucherDr.AccountCode = child.ChildCode;
            voucherDr.AccountCode = child.ChildCode;
            voucherDr.AccountName = child.ChildName;
            voucherDr.HeadCode = child.HeadCode;
            voucherDr.ParentCode = child.ParentCode;
            voucherDr.FormType = "Purchase";
            voucherDr.PaymentType = "Gold";
            voucherDr.TransactionId = purchase.PurchaseNo;
            // "Received" debits the in-hand account, and any other status credits it, with
            // obj.Pureweight for payment lines.
            if (paiding == "Received")
            {
                voucherDr.Dr = (v == 4) ? obj.Pureweight : FormControl.GetDoubleValue(tx);
                voucherDr.Cr = 0;
            }
            else
            {
                voucherDr.Cr = (v == 4) ? obj.Pureweight : FormControl.GetDoubleValue(tx);
                voucherDr.Dr = 0;
            }
            voucherDr.DDate = purchase.PurchaseDate;
            voucherDr.CreatedOn = DateTime.UtcNow.AddHours(5);
            // Numbered the same way as VoucherEntry, with the shared index as offset.
            voucherDr.VoucheNo = VD.CreateVNO(vno, tr.Connection, tr, index);

            // For v 4 the gold line's own Description is used for both vouchers.
            if (v == 4)
            {
                voucherDr.Description = obj != null ? obj.Description : (obj.Net + "Gold is " + obj.Weight + " gram On Point" + obj.Kaat_Point + type + " " + paiding + (type == obj.ConvertType.ToUpper() ? (" GoldRate: " + obj.GoldRate + " for Purchase  No." + purchase.PurchaseNo) : (" Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Purchase  No." + purchase.PurchaseNo)) + " From Branch " + branchName + delivered);
            }
            voucherDr.Type = type;
            if (v != 1)
                VouchersEntryList.Add(voucherDr);


            //Account Entry
            if (accountcode != null)
            {
                voucherCr = new Voucher();
                ChildAccount child1 = new ChildAccount();
                child1 = AD.GetChildByCode(accountcode, tr.Connection, tr);
                voucherCr.ChildAccount = child1;
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.AccountName = child1.ChildName;
                voucherCr.HeadCode = child1.HeadCode;
                voucherCr.ParentCode = child1.ParentCode;
                // The party amount comes from obj, not from tx: Net for a line converted to cash,
                // otherwise Pureweight.
                if (paiding == "Received")
                {
                    voucherCr.Cr = obj.ConvertType == "Cash" ? obj.Net : obj.Pureweight;
                    voucherCr.Dr = 0;
                }
                else
                {
                    voucherCr.Dr = obj.ConvertType == "Cash" ? obj.Net : obj.Pureweight;
                    voucherCr.Cr = 0;
                }
                voucherCr.DDate = voucherDr.DDate;
                voucherCr.CreatedOn = DateTime.UtcNow.AddHours(5);
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.VoucheNo = voucherDr.VoucheNo;
                voucherCr.BranchId = (int)branchId;
                voucherCr.UserId = userId;
                // For v 4 the party voucher is typed with the converted medium in upper case.
                voucherCr.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                voucherCr.Description = voucherDr.Description;
                voucherCr.FormType = voucherDr.FormType;
                voucherCr.PaymentType = voucherDr.PaymentType;
                voucherCr.TransactionId = voucherDr.TransactionId;
                // A zero or negative amount leaves no party voucher.
                if (voucherCr.Cr > 0 || voucherCr.Dr > 0)
                    VouchersEntryList.Add(voucherCr);


            }


        }

        /// <summary>
        /// Posts an online payment line. type carries the line's AccountNo, which names the in-hand
        /// account, and account is the party. The in-hand side uses obj.Net for v 4 and is dated
        /// obj.Date; the party side always uses tx. Both vouchers are typed CASH with PaymentType
        /// "Online". account must not be null, and the party side is skipped when its ChildCode is
        /// null or its amount is not above zero.
        /// </summary>
        public void VoucherEntryForOnline(string type, string vno, int adNo, Purchase purchase, string paiding, ChildAccount account, decimal tx, int v, OnlineDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher voucherCr;
            ChildAccount child = new ChildAccount();
            AccountDAL AD = new AccountDAL();
            VouchersDAL VD = new VouchersDAL();

            Voucher voucherDr = new Voucher();
            voucherDr.BranchId = (int)branchId;
            voucherDr.UserId = userId;
            var branchName = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
            string delivered = (purchase.vat != 0 || purchase.Extra == "Vat") ? "VT001" : " ";
            child = AD.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (child == null)
            {
                AD.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                child = AD.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            voucherDr.ChildAccount = child;
            voucherDr.AccountCode = child.ChildCode;
            voucherDr.AccountName = child.ChildName;
            voucherDr.HeadCode = child.HeadCode;
            voucherDr.ParentCode = child.ParentCode;
            voucherDr.FormType = "Purchase";
            voucherDr.PaymentType = "Online";
            voucherDr.TransactionId = purchase.PurchaseNo;
            // "Received" debits the in-hand account, and any other status credits it.
            if (paiding == "Received")
            {
                voucherDr.Dr = (v == 4) ? obj.Net : FormControl.GetDoubleValue(tx);
                voucherDr.Cr = 0;
            }
            else
            {
                voucherDr.Cr = (v == 4) ? obj.Net : FormControl.GetDoubleValue(tx);
                voucherDr.Dr = 0;
            }
            // The voucher date comes from the online line, not from the purchase header, so obj is
            // required whatever v is.
            voucherDr.DDate = obj.Date;
            voucherDr.CreatedOn = DateTime.UtcNow.AddHours(5);
            voucherDr.VoucheNo = VD.CreateVNO(vno, tr.Connection, tr, index);

            string Type = "";
            // For v 4 the description names the bank through obj.BankDetail.Bank, so that chain
            // must be loaded. Vno OBV replaces it with an opening-balance text that says Payable
            // for received entries and Receivable otherwise.
            if (v == 4 || vno == "OBV")
            {
                voucherDr.Description = Type + obj.Amount + " Cash " + paiding + " in " + obj.BankDetail.Bank.BankName + " for Purchase No." + purchase.PurchaseNo + " From Branch " + branchName + delivered;
                if (vno == "OBV")
                {
                    voucherDr.Description = "As Opening " + obj.Amount + " Cash" + (paiding == "Received" ? "Payable" : "Receivable") + " for Purchase No." + purchase.PurchaseNo + " From Branch " + branchName + delivered;
                }
            }
            voucherDr.Type = "CASH";
            if (v != 1)
                VouchersEntryList.Add(voucherDr);


            //Account Entry
            if (account.ChildCode != null)
            {
                // The party side mirrors the in-hand side in direction and takes every shared
                // field from it.
                voucherCr = new Voucher();
                ChildAccount child1 = new ChildAccount();
                child1 = AD.GetChildByCode(account.ChildCode, tr.Connection, tr);
                voucherCr.ChildAccount = child1;
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.AccountName = child1.ChildName;
                voucherCr.HeadCode = child1.HeadCode;
                voucherCr.ParentCode = child1.ParentCode;
                if (paiding == "Received")
                {
                    voucherCr.Cr = FormControl.GetDoubleValue(tx);
                    voucherCr.Dr = 0;
                }
                else
                {
                    voucherCr.Dr = FormControl.GetDoubleValue(tx);
                    voucherCr.Cr = 0;
                }
                voucherCr.DDate = voucherDr.DDate;
                voucherCr.CreatedOn = voucherDr.CreatedOn;
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.VoucheNo = voucherDr.VoucheNo;
                voucherCr.BranchId = (int)branchId;
                voucherCr.UserId = userId;
                voucherCr.Type = voucherDr.Type;
                voucherCr.Description = voucherDr.Description;
                voucherCr.TransactionId = voucherDr.TransactionId;
                voucherCr.PaymentType = voucherDr.PaymentType;
                voucherCr.FormType = voucherDr.FormType;
                // A zero or negative amount leaves no party voucher.
                if (voucherCr.Cr > 0 || voucherCr.Dr > 0)
                    VouchersEntryList.Add(voucherCr);


            }

        }

        /// <summary>
        /// Posts a cheque line like VoucherEntryForOnline but with a string party code. type is the
        /// line's AccountNo and names the in-hand account. The in-hand side takes obj.Amount for v
        /// 4, the party side takes tx, and both are dated now at UTC+5 rather than at the purchase
        /// date. The in-hand voucher is typed CASH, while the party voucher takes obj.ConvertType
        /// in upper case for v 4.
        /// </summary>
        public void VoucherEntryForCheque(string type, string vno, int adNo, Purchase purchase, string paiding, string accountcode, decimal tx, int v, ChequeDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher voucherCr;
            ChildAccount child = new ChildAccount();
            AccountDAL AD = new AccountDAL();
            VouchersDAL VD = new VouchersDAL();

            Voucher voucherDr = new Voucher();
            voucherDr.BranchId = (int)branchId;
            voucherDr.UserId = userId;


            child = AD.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (child == null)
            {
                AD.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                child = AD.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }

            child = AD.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            voucherDr.ChildAccount = child;
            voucherDr.AccountCode = child.ChildCode;
            voucherDr.AccountCode = child.ChildCode;
            voucherDr.AccountName = child.ChildName;
            voucherDr.HeadCode = child.HeadCode;
            voucherDr.ParentCode = child.ParentCode;
            voucherDr.FormType = "Purchase";
            voucherDr.PaymentType = "Cheque";
            voucherDr.TransactionId = purchase.PurchaseNo;
            // "Received" debits the in-hand account, and any other status credits it.
            if (paiding == "Received")
            {
                voucherDr.Dr = (v == 4) ? obj.Amount : FormControl.GetDoubleValue(tx);
                voucherDr.Cr = 0;
            }
            else
            {
                voucherDr.Cr = (v == 4) ? obj.Amount : FormControl.GetDoubleValue(tx);
                voucherDr.Dr = 0;
            }
            // Date and creation time are both set to the current time at UTC+5.
            voucherDr.DDate = voucherDr.CreatedOn = DateTime.UtcNow.AddHours(5);
            voucherDr.VoucheNo = VD.CreateVNO(vno, tr.Connection, tr, index);
            if (v == 4)
            {
                // The description quotes PurchaseId, and it adds the conversion and the gold rate
                // unless ConvertType is CASH.
                voucherDr.Description = obj.Amount + " " + type + " " + paiding + (obj.ConvertType.ToUpper() == "CASH" ? (" for Purchase  No." + purchase.PurchaseId) : (" Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Purchase  No." + purchase.PurchaseId));
            }
            voucherDr.Type = "CASH";

            if (v != 1)
                VouchersEntryList.Add(voucherDr);


            //Account Entry
            if (accountcode != null)
            {
                voucherCr = new Voucher();
                ChildAccount child1 = new ChildAccount();
                // GetChildByCode must find the party code, because its fields are copied onto the
                // party voucher.
                child1 = AD.GetChildByCode(accountcode, tr.Connection, tr);
                voucherCr.ChildAccount = child1;
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.AccountName = child1.ChildName;
                voucherCr.HeadCode = child1.HeadCode;
                voucherCr.ParentCode = child1.ParentCode;
                if (paiding == "Received")
                {
                    voucherCr.Cr = FormControl.GetDoubleValue(tx);
                    voucherCr.Dr = 0;
                }
                else
                {
                    voucherCr.Dr = FormControl.GetDoubleValue(tx);
                    voucherCr.Cr = 0;
                }
                voucherCr.DDate = voucherCr.CreatedOn = DateTime.UtcNow.AddHours(5);
                voucherCr.AccountCode = child1.ChildCode;
                voucherCr.VoucheNo = voucherDr.VoucheNo;
                voucherCr.BranchId = (int)branchId;
                voucherCr.UserId = userId;
                voucherCr.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                voucherCr.Description = voucherDr.Description;
                voucherCr.FormType = voucherDr.FormType;
                voucherCr.TransactionId = voucherDr.TransactionId;
                // A zero or negative amount leaves no party voucher.
                if (voucherCr.Cr > 0 || voucherCr.Dr > 0)
                    VouchersEntryList.Add(voucherCr);


            }

        }

    }
}
