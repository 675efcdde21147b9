/*
 * Web API endpoints for a jewellery-style repair job ledger. A POST records a job and its line
 * items as "repairing". A PUT either marks submitted items "repaired" or, for status "deliver",
 * closes the job as "delivered" and posts payment vouchers. The GET endpoints read the highest job
 * number, job numbers by status, and one job with its items and accounts. Write endpoints open
 * their own ApplicationDbContext with a transaction and hand its underlying SqlTransaction to the
 * account and voucher DAL, so those lookups, account creation and voucher numbering run inside it.
 * The two voucher helpers only append Voucher rows to VouchersEntryList, which UpdateStatus then
 * adds to its context and saves before committing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.UI;
using AutoMapper;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using WebAPI.Core;
using WebAPI.Models;
using System.Data.SqlClient;
using DAL;
using System.Linq.Expressions;

namespace WebAPI.Controllers
{
    public class RepairingController : ApiController
    {
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(DALHelper.ConnectionString);
            /// <summary>
            /// Controller-level context used by the GET actions and for the customer lookup during
            /// delivery; the write actions use their own context inside a using block.
            /// </summary>
            ApplicationDbContext db = new ApplicationDbContext();
        /// <summary>
        /// Collects the vouchers built by VoucherEntry and VoucherEntryForOnline; neither helper
        /// saves them, UpdateStatus adds this list to its own context before committing.
        /// </summary>
        List<Voucher> VouchersEntryList = new List<Voucher>();
        /// <summary>
        /// Offset passed to CreateVNO by both voucher helpers; UpdateStatus raises it once per
        /// online payment line and sets it back to 0 afterwards.
        /// </summary>
        int index = 0;

        [Authorize]
        [HttpGet]
        [Route("api/repairing/repairMax")]
        public HttpResponseMessage RepairMax()
        {
            // Casting to int? makes Max return null on an empty table instead of throwing, and ??
            // turns that into 0.
            var no = db.Repairing.Max(u => (int?)u.RepairingNo) ?? 0;
            return Request.CreateResponse(HttpStatusCode.OK, new { meaasge = "max no fetched successfully", data = no });
        }

        /// <summary>
        /// Lists repair numbers whose header Status equals the given value exactly; without a query
        /// parameter it returns open jobs ("repairing"), and an unknown status yields an empty list
        /// rather than an error.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/repairing/repairNoList")]
        public HttpResponseMessage RepairNoList(string status = "repairing")
        {
            var repairNoList = db.Repairing.Where(a =>a.Status==status).Select(a => a.RepairingNo).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, new { meaasge = "repair no list fetch successfully", data = repairNoList });

        }
        /// <summary>
        /// Returns one repair header with its customer and receiving-salesman accounts and the
        /// items in the given status, each item carrying its worker account and, outside the
        /// "repairing" view, the salesman who took it back from the worker.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/repairing/repairDetailList")]
        public HttpResponseMessage RepairDetailNoList(int repairNo = 0,string status="repairing")
        {
            var repairDetailList = new List<RepairingDetail>();

            // SingleOrDefault gives null when the number is absent, answered with 400, and throws
            // if two headers share the number.
            var repairing = db.Repairing.Where(a => a.RepairingNo == repairNo).SingleOrDefault();
            if(repairing == null)
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest, new { meaasge = "repairing data not found" });

            }
            // Accounts are looked up by ChildCode and the AccountMaster with the same ChildCode is
            // hung onto each ChildAccount, so the response nests master data under every attached
            // account.
            repairing.ChildAccount = db.ChildAccounts.Where(a => a.ChildCode == repairing.ChildCode).SingleOrDefault();
            var accountMaster = db.AccountMasters.Where(a => a.ChildCode == repairing.ChildCode).SingleOrDefault();
            repairing.ChildAccount.AccountMasters = new AccountMaster();
            repairing.ChildAccount.AccountMasters = accountMaster;

            repairing.CustReceiveSalesMens = db.ChildAccounts.Where(a => a.ChildCode == repairing.CustReceiveSalesMen).SingleOrDefault();
            accountMaster = db.AccountMasters.Where(a => a.ChildCode == repairing.CustReceiveSalesMen).SingleOrDefault();
            repairing.CustReceiveSalesMens.AccountMasters = new AccountMaster();
            repairing.CustReceiveSalesMens.AccountMasters = accountMaster;
          
            // Items are filtered by the same status argument and ordered by LineItemId; with the
            // default "repairing" a fully repaired job comes back with an empty item list.
            repairDetailList = db.RepairingDetails.Where(a => a.RepairingId==repairing.RepairingId && a.Status== status).OrderBy(a => a.LineItemId).ToList();

            foreach(RepairingDetail repairingDetail in repairDetailList)
            {
                repairingDetail.WorkerChildAccount = db.ChildAccounts.Where(a => a.ChildCode == repairingDetail.WorkerChildCode).SingleOrDefault();

                accountMaster = db.AccountMasters.Where(a => a.ChildCode == repairingDetail.WorkerChildCode).SingleOrDefault();
                repairingDetail.WorkerChildAccount.AccountMasters = new AccountMaster();
                repairingDetail.WorkerChildAccount.AccountMasters = accountMaster;

                // WorkerReceiveSalesMen is written by the repaired path of UpdateStatus, not by
                // SaveRepairing, so the lookup is skipped for the "repairing" view and for items
                // whose code is null or empty.
                if(status !="repairing" && repairingDetail.WorkerReceiveSalesMen!=null && repairingDetail.WorkerReceiveSalesMen !="")
                {
                    repairingDetail.SalesMenChildAccount = db.ChildAccounts.Where(a => a.ChildCode == repairingDetail.WorkerReceiveSalesMen).SingleOrDefault();
                    accountMaster = db.AccountMasters.Where(a => a.ChildCode == repairingDetail.WorkerReceiveSalesMen).SingleOrDefault();
                    repairingDetail.SalesMenChildAccount.AccountMasters = new AccountMaster();
                    repairingDetail.SalesMenChildAccount.AccountMasters = accountMaster;
                }


            }

            // The filtered list replaces the header's navigation collection, so the response
            // carries only items matching status.
            repairing.RepairingDetails = new List<RepairingDetail>();
            repairing.RepairingDetails = repairDetailList;

            return Request.CreateResponse(HttpStatusCode.OK, new { meaasge = "repair no list fetch successfully", data = repairing });

        }
        /// <summary>
        /// Moves a job forward inside one transaction. Status "deliver" closes the whole job and
        /// posts payment vouchers; any other value treats the submitted items as returned from the
        /// worker and marks them "repaired". Any exception rolls everything back and answers 500.
        /// </summary>
        [Authorize]
        [HttpPut]
        [Route("api/repairing/updateStatus")]
        public HttpResponseMessage UpdateStatus(updateRepairStatus updateRepairStatus)
        {
            using (ApplicationDbContext con = new ApplicationDbContext())
            {
                using (DbContextTransaction ctx = con.Database.BeginTransaction())
                {
                    // This SqlTransaction is what the voucher helpers pass to AccountDAL and
                    // VouchersDAL, so their connection work joins the EF transaction.
                    SqlTransaction tr = con.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    try
                    {
                        var userId = User.Identity.GetUserId();
                        // When no user row matches, SingleOrDefault on the int column yields 0,
                        // and the vouchers then carry branch 0.
                        int branchId = con.Users.Where(a =>a.Id==userId).Select(b => b.BranchId).SingleOrDefault();

                        Repairing repairing = new Repairing();
                        RepairingDetail repairingDetailDB = new RepairingDetail();
                        var lineItemIds = new List<string>();
                        if(updateRepairStatus.status == "deliver")
                        {
                            repairing = con.Repairing.Where(a => a.RepairingNo == updateRepairStatus.repairNo).SingleOrDefault();

                            if (repairing == null)
                            {
                                ctx.Rollback();
                               return Request.CreateResponse(HttpStatusCode.BadRequest, new { meaasge = "repairing data not found" });

                            }
                            // Delivery is refused while any item of the job is still "repairing";
                            // every item must first pass through the repaired path below.
                            if (con.RepairingDetails.Any(a => a.RepairingId == repairing.RepairingId && a.Status == "repairing"))
                            {
                                ctx.Rollback();
                                return Request.CreateResponse(HttpStatusCode.BadRequest, new { meaasge = "items are repairing" });
                            }
                            // Read through the db field rather than con; it supplies the
                            // customer's ChildCode and name used by the voucher entries.
                            repairing.ChildAccount = db.ChildAccounts.Where(a => a.ChildCode == repairing.ChildCode).SingleOrDefault();

                            repairing.Status = "delivered";
                            repairing.Discount = updateRepairStatus.discount;
                            // BillinCash and CashReceive both start as the submitted cashReceive,
                            // so the bill amount is whatever the client sends; CashReceive is
                            // replaced below by the sum of the cash currency lines.
                            repairing.BillinCash = repairing.CashReceive = updateRepairStatus.cashReceive;
                            repairing.RemainingCashBalance = 0;
                            repairing.RemainingCashBalance = repairing.BillinCash - repairing.CashReceive;
                            repairing.CustDeliverSalesMen = updateRepairStatus.CustDeliverSalesMens.ChildCode;

                            // The header changes, the item statuses and the vouchers are all
                            // written together by the SaveChanges calls at the end.
                            con.Set<Repairing>().AddOrUpdate(repairing);

                          
                            foreach (var gs in updateRepairStatus.RepairingDetails)
                            {
                                lineItemIds.Add(gs.LineItemId);
                               
                            }

                            // Only stored items whose LineItemId appears in the request become
                            // "delivered"; the change is tracked by con and saved with the header.
                            con.RepairingDetails.Where(a => lineItemIds.Contains(a.LineItemId)).ToList().ForEach(a => a.Status = "delivered");

                            decimal payAmount = 0;
                            // Received cash is the sum of the currency lines and the balance is
                            // bill minus that sum, e.g. bill 5000 with lines of 3000 and 1000
                            // gives CashReceive 4000 and RemainingCashBalance 1000.
                            foreach (var currency in updateRepairStatus.paymentVm.CurrencyDetails)
                            {
                                payAmount += currency.Amount;
                            }
                            repairing.CashReceive = payAmount;
                            repairing.RemainingCashBalance = repairing.BillinCash - repairing.CashReceive;
                            // Vouchers are posted only for a positive bill. The v argument picks
                            // which rows VoucherEntry keeps: v = 1 drops the cash-in-hand row and
                            // keeps only the customer ledger row, v = 2 with no account code keeps
                            // only the cash-in-hand row.
                            if (repairing.BillinCash > 0)
                            {
                                // Debits the customer ledger with the bill, e.g. Dr 5000.
                                VoucherEntry("CASH", "REPV", repairing.RepairingNo, repairing, "Paid", repairing.ChildAccount.ChildCode, repairing.BillinCash, 1, null, tr, branchId, userId);
                                // Debits cash in hand with the amount received, e.g. Dr 4000; this
                                // row is appended even when the amount is 0.
                                VoucherEntry("CASH", "REPV", repairing.RepairingNo, repairing, "Received", null, repairing.CashReceive, 2, null, tr, branchId, userId);
                                // Credits the customer ledger with the amount received, e.g. Cr
                                // 4000, leaving the customer 1000 in debit; a zero receipt adds no
                                // row here.
                                VoucherEntry("CASH", "REPV", repairing.RepairingNo, repairing, "Received", repairing.ChildAccount.ChildCode, repairing.CashReceive, 1, null, tr, branchId, userId);
                            }
                            // One CurrencyDetail row summarises all cash lines with the total
                            // received and links to the job by RepairingId; its description quotes
                            // BillinCash, not the received amount.
                            if (updateRepairStatus.paymentVm.CurrencyDetails.Count > 0)
                            {
                                CurrencyDetail obj = new CurrencyDetail()
                                {
                                    PaymentId = 1,
                                    PaymentType = "Cash",
                                    ConvertType = "Cash",
                                    CurrencyRate = 1,
                                    GoldRate = "",
                                    Net = repairing.CashReceive,
                                    Amount = repairing.CashReceive,
                                    TransactionId = repairing.RepairingId,
                                    FormType = "Repairing",
                                    Description = "@1; Amount: "+(repairing.BillinCash)+" Received",
                                    MasterType = "Currency",
                                    Status = "Received",
                                    Vno = "CARV",
                                    BranchId = branchId,
                                    UserId = userId,
                                    Date = repairing.ReceiveDate
                                };
                                con.CurrencyDetails.Add(obj);
                            }
                            // Each online line posts through VoucherEntryForOnline with v = 4, so
                            // the bank-side row uses the line's Amount while the customer row uses
                            // its Net.
                            if (updateRepairStatus.paymentVm.OnlineDetails.Count > 0)
                            {
                                foreach (var d in updateRepairStatus.paymentVm.OnlineDetails)
                                {

                                    VoucherEntryForOnline(d.AccountNo, d.Vno, repairing.RepairingNo, repairing, d.Status, repairing.ChildAccount, d.Net, 4, d, tr, branchId, userId);
                                    // Raising index after each line gives CreateVNO a different
                                    // offset per online voucher; it is reset because the field
                                    // lives on the controller instance.
                                    index++;
                                }
                                index = 0;
                            }
                          
                            // Vouchers exist only in VouchersEntryList until here; they are added
                            // to con and saved inside the transaction, and the next SaveChanges
                            // covers the case with no vouchers.
                            if (VouchersEntryList.Count > 0)
                            {
                                con.Vouchers.AddRange(VouchersEntryList);
                                con.SaveChanges();
                            }
                            con.SaveChanges();
                            ctx.Commit();

                            return Request.CreateResponse(HttpStatusCode.OK, new { meaasge = "repair items delivered successfully", data = repairing });

                        }


                        // Non-deliver path: the submitted items are recorded as collected back
                        // from the worker.
                        repairing = con.Repairing.Where(a => a.RepairingNo == updateRepairStatus.repairNo).SingleOrDefault();

                        if (repairing == null)
                        {
                            ctx.Rollback();
                            return Request.CreateResponse(HttpStatusCode.BadRequest, new { meaasge = "repairing data not found" });

                        }

                        foreach (RepairingDetail detail in updateRepairStatus.RepairingDetails)

                        {
                            // Each submitted item is matched by LineItemId alone, and the stored
                            // row takes the submitted weights, rates, charges and prices.
                            repairingDetailDB = con.RepairingDetails.Where(a => a.LineItemId == detail.LineItemId).SingleOrDefault();
                            lineItemIds.Add(detail.LineItemId);
                            // Totals are added onto the header's stored values rather than
                            // recomputed from all items, e.g. TotalQty 2 plus a submitted Qty of 1
                            // becomes 3.
                            repairing.TotalQty += detail.Qty;
                            repairing.TotalGoldPrice += detail.ItemPrice;
                            repairing.TotalPrice += detail.TotalPrice;

                            // CreatedOn is reset to the current time at UTC plus five hours each
                            // time an item is repaired.
                            repairingDetailDB.CreatedOn = DateTime.UtcNow.AddHours(5);
                            repairingDetailDB.RepairWeight = detail.RepairWeight;
                            repairingDetailDB.Karat = detail.Karat;
                            repairingDetailDB.ItemRate = detail.ItemRate;
                            repairingDetailDB.ItemPrice = detail.ItemPrice;
                            repairingDetailDB.Making = detail.Making;
                            repairingDetailDB.Lacker = detail.Lacker;
                            repairingDetailDB.StoneWeight = detail.StoneWeight;
                            repairingDetailDB.StonePrice = detail.StonePrice;
                            repairingDetailDB.RepairCharges = detail.RepairCharges;
                            repairingDetailDB.TotalPrice = detail.TotalPrice;
                            repairingDetailDB.Status = "repaired";
                            repairingDetailDB.WorkerReceiveDate = detail.WorkerReceiveDate;
                            // Each submitted item must carry SalesMenChildAccount; its ChildCode
                            // is what RepairDetailNoList later resolves as the salesman account.
                            repairingDetailDB.WorkerReceiveSalesMen = detail.SalesMenChildAccount.ChildCode;
                      
                           

                         
                            con.Set<RepairingDetail>().AddOrUpdate(repairingDetailDB);
                        }

                        // The header becomes "repaired" only when no other item of the job is
                        // still "repairing". Submitted IDs are excluded because their new status
                        // is not saved yet and the database still shows them as "repairing", e.g.
                        // with items A and B repaired, submitting C flips the job.
                        if (!con.RepairingDetails.Any(a => a.RepairingId == repairing.RepairingId && a.Status == "repairing" && !lineItemIds.Contains(a.LineItemId)))
                        {
                            repairing.Status = "repaired";

                        }

                        con.Set<Repairing>().AddOrUpdate(repairing);
                        con.SaveChanges();
                        ctx.Commit();

                        return Request.CreateResponse(HttpStatusCode.OK, new { meaasge = "repaired item collected successfully" });


                    }
                    catch (Exception)
                    {
                        // Rollback undoes the EF changes and the DAL work done on tr, including
                        // any account created by the voucher helpers.
                        ctx.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { meaasge = "internal server error" });

                    }
                }
            }
        }

        /// <summary>
        /// Creates a job in status "repairing" with its items; the header is saved first so its key
        /// is available to the item rows, and both saves commit together.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/repairing")]
        public HttpResponseMessage SaveRepairing(Repairing repairing)
        {
            using (ApplicationDbContext con = new ApplicationDbContext())
            {
                using (DbContextTransaction ctx = con.Database.BeginTransaction())
                {
                    SqlTransaction tr = con.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;

                    try
                    {
                        var userId = User.Identity.GetUserId();
                        int branchId = con.Users.Where(a =>a.Id==userId).Select(b => b.BranchId).SingleOrDefault();

                        // The customer and receiving salesman arrive as nested accounts
                        // (ChildAccount, SaleMenChildAccount); only their ChildCodes are stored,
                        // and a missing one throws and rolls back. The header time is UTC plus six
                        // hours, the items below use plus five.
                        repairing.CreatedOn = DateTime.UtcNow.AddHours(6);
                        repairing.ChildCode = repairing.ChildAccount.ChildCode;
                        repairing.Status = "repairing";
                        repairing.CustReceiveSalesMen = repairing.SaleMenChildAccount.ChildCode;
                        con.Repairing.Add(repairing);
                        // This first SaveChanges fills RepairingId, which each item row below
                        // refers to.
                        con.SaveChanges();

                        List<RepairingDetail> repairingDetails = new List<RepairingDetail>();
                        foreach (RepairingDetail repairingDetail in repairing.RepairingDetails)
                        {
                            // Items are rebuilt from a few submitted fields; the worker code comes
                            // from WorkerChildAccount, both dates are now at UTC plus five hours,
                            // and rates, prices and repair weight are filled later by
                            // UpdateStatus.
                            RepairingDetail obj = new RepairingDetail()
                            {
                                RepairingId = repairing.RepairingId,
                                LineItemId = repairingDetail.LineItemId,
                                ItemName = repairingDetail.ItemName,
                                ReceivedWeight = repairingDetail.ReceivedWeight,
                                Qty = repairingDetail.Qty,
                                Description = repairingDetail.Description,
                                WorkerChildCode = repairingDetail.WorkerChildAccount.ChildCode,
                                CreatedOn = DateTime.UtcNow.AddHours(5),
                                WorkerReceiveDate = DateTime.UtcNow.AddHours(5),
                                Status = "repairing",
                            };
                            repairingDetails.Add(obj);

                        }
                        con.RepairingDetails.AddRange(repairingDetails);
                        con.SaveChanges();
                       
                        ctx.Commit();

                        return Request.CreateResponse(HttpStatusCode.OK, new { meaasge = "Repairing Successfully Added" });


                    }
                    catch (Exception)
                    {
                        // Rollback also undoes the header insert from the first SaveChanges, since
                        // it ran inside the same transaction.
                        ctx.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { meaasge = "internal server error" });
                    }
                }
            }

          
        }
        
        /// <summary>
        /// Builds the rows for one cash posting and appends them to VouchersEntryList without
        /// saving: one row for the type + " In Hand" current-asset account and an optional row for
        /// accountcode on the opposite side. v = 1 drops the asset row, v = 4 takes the asset
        /// amount from obj.Amount and rewrites the description. tr must not be null, since its
        /// Connection is read.
        /// </summary>
        public void VoucherEntry(string type, string vno, int adNo, Repairing repairing, string paiding, string accountcode, decimal? tx, int v, CurrencyDetail obj = null, SqlTransaction tr = null,int branchId =0,string userId = "")
        {
            Voucher vchrlr;
            Voucher Accountlr;
            ChildAccount childAccountM = new ChildAccount();
            AccountDAL accountDAL = new AccountDAL();
            VouchersDAL vouchersDAL = new VouchersDAL();
            vchrlr = new Voucher();
            vchrlr.BranchId = branchId;
            vchrlr.UserId = userId;
            // Lookup, creation and re-read all run on tr, so a newly created account is seen by
            // the re-read and disappears if the transaction rolls back.
            childAccountM = accountDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (childAccountM == null)
            {
                accountDAL.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                childAccountM = accountDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }

            vchrlr.ChildAccount = childAccountM;
            vchrlr.AccountCode = childAccountM.ChildCode;
            vchrlr.AccountName = childAccountM.ChildName;
            vchrlr.HeadCode = childAccountM.HeadCode;
            vchrlr.ParentCode = childAccountM.ParentCode;
            vchrlr.FormType = "Repairing";
            vchrlr.TransactionId = repairing.RepairingNo;
            vchrlr.PaymentType = "Cash";

            // "Received" debits the asset account; any other value, such as "Paid", credits it.
            if (paiding == "Received")
            {
                vchrlr.Dr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vchrlr.Cr = 0;

            }
            else
            {
                vchrlr.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vchrlr.Dr = 0;

            }
            // Both dates come from the job's DeliveryDate, not the current time.
            vchrlr.DDate = vchrlr.CreatedOn = repairing.DeliveryDate;
            // The number from CreateVNO is also copied onto the ledger row below, so both sides of
            // one posting share a voucher number.
            vchrlr.VoucheNo = vouchersDAL.CreateVNO(vno, tr.Connection, tr,index);
            if (vno == "REPV")
            {
                // Needs repairing.ChildAccount loaded, since the customer's name goes into the
                // description along with RepairingId.
                vchrlr.Description ="Bill of Reparing No."+ repairing.RepairingId.ToString()+" to "+repairing.ChildAccount.ChildName;
            }
           
            // With v = 4 obj must not be null; its Amount text replaces the description set above.
            if (v == 4)
            {
                vchrlr.Description = obj.Amount.ToString() + " " + type + " " + paiding + " for Repairing No." + repairing.RepairingNo.ToString();
            }
            vchrlr.Type = type;
            // v = 1 keeps only the ledger row, which is how UpdateStatus posts customer debits and
            // credits without a cash row.
            if (v != 1)
            {
                VouchersEntryList.Add(vchrlr);
            }
            // The ledger row takes the opposite side with the raw tx amount: "Received" credits
            // the account, anything else debits it, e.g. "Paid" with 5000 gives Dr 5000 on the
            // customer.
            if (accountcode != null)
            {
                //--------------------------Account Leadger Entry

                Accountlr = new Voucher();
                ChildAccount accountM = new ChildAccount();
                // The result is dereferenced right away, so accountcode must name an existing
                // account.
                accountM = accountDAL.GetChildByCode(accountcode, tr.Connection, tr);
                Accountlr.ChildAccount = accountM;
                Accountlr.AccountCode = accountM.ChildCode;
                Accountlr.AccountName = accountM.ChildName;
                Accountlr.HeadCode = accountM.HeadCode;
                Accountlr.ParentCode = accountM.ParentCode;

                if (paiding == "Received")
                {
                    Accountlr.Cr = FormControl.GetDoubleValue(tx);
                    Accountlr.Dr = 0;

                }
                else
                {
                    Accountlr.Dr = FormControl.GetDoubleValue(tx);
                    Accountlr.Cr = 0;
                }
                Accountlr.DDate = Accountlr.CreatedOn = vchrlr.DDate;
                Accountlr.AccountCode = accountM.ChildCode;
                Accountlr.VoucheNo = vchrlr.VoucheNo;
                Accountlr.BranchId = branchId;
                Accountlr.UserId = userId;

                // With v = 4 the Type is obj.ConvertType in upper case, otherwise the passed type.
                Accountlr.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                Accountlr.Description = vchrlr.Description;

                Accountlr.FormType = vchrlr.FormType;
                Accountlr.TransactionId = vchrlr.TransactionId;
                Accountlr.PaymentType = vchrlr.PaymentType;


                // Zero-amount ledger rows are dropped, unlike the asset row above.
                if (Accountlr.Cr > 0 || Accountlr.Dr > 0)
                {
                    VouchersEntryList.Add(Accountlr);
                }

            }
        }

        /// <summary>
        /// Online counterpart of VoucherEntry: UpdateStatus passes the online line's AccountNo as
        /// type, so the asset account is named after it, rows are marked PaymentType "Online" and
        /// Type "CASH", and the ledger row goes to account.ChildCode. The asset row's CreatedOn is
        /// the current time while DDate is the job's DeliveryDate.
        /// </summary>
        public void VoucherEntryForOnline(string type, string vno, int adNo, Repairing repairing, string paiding, ChildAccount account, decimal tx, int v, OnlineDetail obj = null, SqlTransaction tr = null,int branchId=0,string userId="")
        {
            Voucher vchrlr;
            Voucher Accountlr;
            ChildAccount childAccountM = new ChildAccount();
            AccountDAL accountDAL = new AccountDAL();
            VouchersDAL vouchersDAL = new VouchersDAL();
            vchrlr = new Voucher();
            vchrlr.BranchId = branchId;
            vchrlr.UserId = userId;
            childAccountM = accountDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (childAccountM == null)
            {
                accountDAL.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                childAccountM = accountDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }

            vchrlr.ChildAccount = childAccountM;
            vchrlr.AccountCode = childAccountM.ChildCode;
            vchrlr.AccountName = childAccountM.ChildName;
            vchrlr.HeadCode = childAccountM.HeadCode;
            vchrlr.ParentCode = childAccountM.ParentCode;
            vchrlr.FormType = "Repairing";
            vchrlr.PaymentType = "Online";
            vchrlr.TransactionId = repairing.RepairingNo;

            // With v = 4 the asset row uses obj.Amount while the ledger row below uses tx, which
            // UpdateStatus passes as the line's Net, e.g. Amount 1000 and Net 980 give a 1000
            // asset row and a 980 ledger row.
            if (paiding == "Received")
            {
                vchrlr.Dr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vchrlr.Cr = 0;

            }
            else
            {
                vchrlr.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vchrlr.Dr = 0;

            }
            vchrlr.DDate = repairing.DeliveryDate;
            vchrlr.CreatedOn = DateTime.UtcNow.AddHours(5);
            vchrlr.VoucheNo = vouchersDAL.CreateVNO(vno, tr.Connection, tr,index);
            // Both description branches read obj, and the first also needs obj.BankDetail.Bank
            // loaded; for vno "OBV" the text is replaced by an opening-balance description.
            if (v == 4 || vno == "OBV")
            {
                vchrlr.Description = obj.Amount.ToString() + " Cash " + paiding + " in "+obj.BankDetail.Bank.BankName+ " for Repairing No." + repairing.RepairingNo.ToString();
                if(vno == "OBV")
                {
                    vchrlr.Description = "As Opening "+obj.Amount.ToString() + " Cash"+( paiding =="Received" ?"Payable":"Receivable")+" for Repairing No." + repairing.RepairingNo.ToString();
                }
            }           
            vchrlr.Type = "CASH";
            // UpdateStatus always passes v = 4, so the asset row is kept.
            if (v != 1)
            {
                VouchersEntryList.Add(vchrlr);
            }
            // account must not be null; only its ChildCode is used, and the stored account is
            // re-read through tr.
            if (account.ChildCode != null)
            {
                //--------------------------Account Leadger Entry

                Accountlr = new Voucher();
                ChildAccount accountM = new ChildAccount();
                accountM = accountDAL.GetChildByCode(account.ChildCode, tr.Connection, tr);
                Accountlr.ChildAccount = accountM;
                Accountlr.AccountCode = accountM.ChildCode;
                Accountlr.AccountName = accountM.ChildName;
                Accountlr.HeadCode = accountM.HeadCode;
                Accountlr.ParentCode = accountM.ParentCode;

                if (paiding == "Received")
                {
                    Accountlr.Cr = FormControl.GetDoubleValue(tx);
                    Accountlr.Dr = 0;

                }
                else
                {
                    Accountlr.Dr = FormControl.GetDoubleValue(tx);
                    Accountlr.Cr = 0;
                }
                Accountlr.DDate = vchrlr.DDate;
                Accountlr.CreatedOn = DateTime.UtcNow.AddHours(5);
                Accountlr.AccountCode = accountM.ChildCode;
                Accountlr.VoucheNo = vchrlr.VoucheNo;
                Accountlr.BranchId = branchId;
                Accountlr.UserId = userId;

                Accountlr.Type = vchrlr.Type;
                Accountlr.Description = vchrlr.Description;
                Accountlr.TransactionId = vchrlr.TransactionId;
                Accountlr.FormType = vchrlr.FormType;
                Accountlr.PaymentType = vchrlr.PaymentType;

                // Zero-amount ledger rows are not appended.
                if (Accountlr.Cr > 0 || Accountlr.Dr > 0)
                {
                    VouchersEntryList.Add(Accountlr);
                }

            }
        }
    }
}
