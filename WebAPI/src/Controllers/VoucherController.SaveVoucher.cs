/*
 * Saves a posted voucher as one database transaction. For an update, it first deletes the existing
 * currency, gold, online and voucher rows that have FormType "Voucher" for the same transaction
 * id. It then rebuilds the currency, gold and online detail rows from the request, and adjusts the
 * received cash and remaining balance of any Sale or Order a line points at. Next, each currency,
 * gold, cheque and online line is passed, with the shared SqlTransaction, to a VoucherEntry
 * helper, and VouchersEntryList is saved. Success commits and returns a three-item array, any
 * exception in the try block rolls back and returns 500, and a null body returns 400.
 */
using AutoMapper;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Models;
using WebAPI.Helpers;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
        /// <summary>
        /// Handles POST api/voucher/saveVoucher for an authenticated user. The CurrencyDetails,
        /// GoldDetails, ChequeDetails and OnlineDetails lists are read with Count or enumerated,
        /// and ChildAccounts and JvChildAccounts are dereferenced, all inside the try block, so a
        /// null in any of them ends in the rollback and the 500 response.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/voucher/saveVoucher")]
        public HttpResponseMessage Save(Voucher voucher)
        {

            // A null body, for example one that failed model binding, skips all work and falls
            // through to the 400 response at the end.
            if (voucher != null)
            {
                // The caller's branch is looked up through the class-level db context, and
                // SingleOrDefault yields 0 when no user row matches. That branch id, with this
                // user id, is stamped on every detail row below.
                var userId = User.Identity.GetUserId();
                int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                // A fresh ApplicationDbContext owns the transaction, and all deletes, detail
                // inserts and Sale or Order adjustments below go through it.
                using (var context = new ApplicationDbContext())
                {

                    var dbs = new Voucher();

                    // Placeholder instances that are replaced by the request's AccountMasters and
                    // ChildAccounts before they are used.
                    AccountMaster accounts = new AccountMaster();
                    ChildAccount childAccount = new ChildAccount();
                    // Every SaveChanges on context below runs inside this transaction, so a
                    // rollback also restores the rows deleted for an update.
                    using (var dbtran = context.Database.BeginTransaction())
                    {

                    // Update == 1 means an edit. The earlier rows in four tables with this
                    // TransactionId and FormType "Voucher" are removed so the inserts below
                    // replace them rather than add to them. Rows with another FormType for the
                    // same id are kept.
                    if (voucher.Update == 1)
                    {
                        var voucherList = context.Vouchers
                        .Where(a => a.TransactionId == voucher.TransactionId && a.FormType == "Voucher").ToList();
                        context.Vouchers.RemoveRange(voucherList);
                        context.SaveChanges();

                        var goldList = context.GoldDetails
                        .Where(a => a.TransactionId == voucher.TransactionId && a.FormType == "Voucher").ToList();
                        context.GoldDetails.RemoveRange(goldList);
                        context.SaveChanges();

                        var currencyList = context.CurrencyDetails
                           .Where(a => a.TransactionId == voucher.TransactionId && a.FormType == "Voucher").ToList();
                        context.CurrencyDetails.RemoveRange(currencyList);
                        context.SaveChanges();

                        var onlineList = context.OnlineDetails
                      .Where(a => a.TransactionId == voucher.TransactionId && a.FormType == "Voucher").ToList();
                        context.OnlineDetails.RemoveRange(onlineList);
                        context.SaveChanges();
                    }


                    // childAccount supplies the ChildCode stamped on every currency, online and
                    // first-pass gold row, and it is also handed to each entry helper.
                    accounts = voucher.AccountMasters;
                    childAccount = voucher.ChildAccounts;

                    // A new voucher (TransactionId 0) takes the next number: if getVoucherMax
                    // returns 41, BillNo becomes 42 and the next statement copies 42 into
                    // TransactionId. An existing id such as 17 sets both to 17. The next statement
                    // reads BillNo, so this one must come first.
                    voucher.BillNo = voucher.TransactionId == 0 ? getVoucherMax() + 1 : voucher.TransactionId;
                    voucher.TransactionId = voucher.TransactionId == 0 ? voucher.BillNo : voucher.TransactionId;


                        // The raw SqlTransaction behind dbtran is handed to each entry helper
                        // below, so their work can join the same transaction.
                        var transaction = context.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;

                        try
                        {

                            // Response payload is [status, currency flag, gold flag]. It starts as
                            // "error", false, false, and on success reads, for example,
                            // ["Success", true, false] when only currency lines were sent.
                            object[] listObj = new object[3];
                            bool IsCurrency = false;
                            bool IsGold = false;

                            listObj[0] = "error";
                            listObj[1] = IsCurrency;
                            listObj[2] = IsGold;
                            dbs.AccountName = voucher.ChildAccounts.ChildName;


                            var currencyDetails = new List<CurrencyDetail>();
                            // Each posted currency line is copied into a new entity stamped with
                            // the request's child code, branch and user, rather than the posted
                            // object being attached directly.
                            if (voucher.CurrencyDetails.Count > 0)
                            {
                                IsCurrency = true;
                                listObj[1] = IsCurrency;

                                foreach (var v in voucher.CurrencyDetails)
                                {

                                    CurrencyDetail cur = new CurrencyDetail();
                                    cur.PaymentId = v.PaymentId;
                                    cur.PaymentType = v.PaymentType;
                                    cur.ConvertType = v.ConvertType;
                                    cur.CurrencyRate = v.CurrencyRate;
                                    cur.GoldRate = v.GoldRate;
                                    cur.Net = v.Net;
                                    cur.Amount = v.Amount;
                                    cur.Remarks = v.Remarks;
                                    cur.Date = v.Date;
                                    cur.MasterType = v.MasterType;
                                    cur.Description = v.Description;
                                    cur.Status = v.Status;
                                    cur.Vno = v.Vno;
                                    // TransactionId and FormType come from each line, not from the
                                    // voucher header, which lets a single line refer to a Sale or
                                    // Order number.
                                    cur.TransactionId = v.TransactionId;
                                    cur.FormType = v.FormType;
                                    cur.ChildCode = childAccount.ChildCode;
                                    cur.BranchId = branchId;
                                    cur.UserId = userId;
                                    currencyDetails.Add(cur);


                                    // Lines tied to a Sale or Order move money on that record.
                                    // "Received" adds Net to CashReceive and subtracts it from the
                                    // balance, and "Paid" does the reverse. For example,
                                    // CashReceive 500 and balance 300 with a Received Net of 100
                                    // become 600 and 200. Other FormType and Status pairs change
                                    // nothing. If no record has that number, FirstOrDefault
                                    // returns null and the dereference throws, sending control to
                                    // the rollback.
                                    if (v.FormType != "Voucher")
                                    {
                                        if (v.FormType == "Sale" && v.Status == "Received")
                                        {
                                            var sDetail = context.Sales.Where(a => a.SaleNo == v.TransactionId).FirstOrDefault();
                                            sDetail.CashReceive = sDetail.CashReceive + v.Net;
                                            sDetail.RemainingCashBalance = sDetail.RemainingCashBalance - v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Order" && v.Status == "Received")
                                        {
                                            var oDetail = context.Orders.Where(a => a.OrderNo == v.TransactionId).FirstOrDefault();
                                            oDetail.CashReceive = oDetail.CashReceive + v.Net;
                                            oDetail.CashBalance = oDetail.CashBalance - v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Sale" && v.Status == "Paid")
                                        {
                                            var sDetail = context.Sales.Where(a => a.SaleNo == v.TransactionId).FirstOrDefault();
                                            sDetail.CashReceive = sDetail.CashReceive - v.Net;
                                            sDetail.RemainingCashBalance = sDetail.RemainingCashBalance + v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Order" && v.Status == "Paid")
                                        {
                                            var oDetail = context.Orders.Where(a => a.OrderNo == v.TransactionId).FirstOrDefault();
                                            oDetail.CashReceive = oDetail.CashReceive - v.Net;
                                            oDetail.CashBalance = oDetail.CashBalance + v.Net;
                                            context.SaveChanges();
                                        }
                                    }
                                }
                                // The currency rows are inserted in one batch after the loop,
                                // while each Sale or Order change was already saved line by line
                                // inside it.
                                context.CurrencyDetails.AddRange(currencyDetails);
                                context.SaveChanges();

                            }

                            var goldDetails = new List<GoldDetail>();

                            if (voucher.GoldDetails.Count > 0)
                            {
                                IsGold = true;
                                listObj[2] = IsGold;

                                foreach (var v in voucher.GoldDetails)
                                {
                                    GoldDetail gold = new GoldDetail();
                                    gold.PaymentId = v.PaymentId;
                                    gold.PaymentType = v.PaymentType;
                                    gold.ConvertType = v.ConvertType;
                                    gold.Kaat_Point = v.Kaat_Point;
                                    gold.Karat = v.Karat;
                                    // ItemId is forced to 0 whenever a JV child code is present,
                                    // and taken from the line otherwise.
                                    gold.ItemId = voucher.JvChildAccounts.ChildCode != "" ? 0 : v.ItemId;
                                    gold.Date = v.Date;
                                    gold.GoldRate = v.GoldRate;
                                    gold.Pureweight = v.Pureweight;
                                    gold.Weight = v.Weight;
                                    gold.Description = v.Description;
                                    gold.MasterType = v.MasterType;
                                    gold.Net = v.Net;
                                    gold.Vno = v.Vno;
                                    gold.Status = v.Status;
                                    gold.TransactionId = v.TransactionId;
                                    gold.FormType = v.FormType;
                                    gold.ChildCode = childAccount.ChildCode;
                                    gold.BranchId = branchId;
                                    gold.UserId = userId;
                                    goldDetails.Add(gold);

                                    // Applies the same Sale or Order adjustment as the currency
                                    // loop, using the gold line's Net.
                                    if (v.FormType != "Voucher")
                                    {
                                        if (v.FormType == "Sale" && v.Status == "Received")
                                        {
                                            var sDetail = context.Sales.Where(a => a.SaleNo == v.TransactionId).FirstOrDefault();
                                            sDetail.CashReceive = sDetail.CashReceive + v.Net;
                                            sDetail.RemainingCashBalance = sDetail.RemainingCashBalance - v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Order" && v.Status == "Received")
                                        {
                                            var oDetail = context.Orders.Where(a => a.OrderNo == v.TransactionId).FirstOrDefault();
                                            oDetail.CashReceive = oDetail.CashReceive + v.Net;
                                            oDetail.CashBalance = oDetail.CashBalance - v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Sale" && v.Status == "Paid")
                                        {
                                            var sDetail = context.Sales.Where(a => a.SaleNo == v.TransactionId).FirstOrDefault();
                                            sDetail.CashReceive = sDetail.CashReceive - v.Net;
                                            sDetail.RemainingCashBalance = sDetail.RemainingCashBalance + v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Order" && v.Status == "Paid")
                                        {
                                            var oDetail = context.Orders.Where(a => a.OrderNo == v.TransactionId).FirstOrDefault();
                                            oDetail.CashReceive = oDetail.CashReceive - v.Net;
                                            oDetail.CashBalance = oDetail.CashBalance + v.Net;
                                            context.SaveChanges();
                                        }
                                    }

                                }

                                context.GoldDetails.AddRange(goldDetails);
                                context.SaveChanges();

                            }


                            // With a non-empty JV child code, each gold line is written a second
                            // time under that code with ItemId 0, so one posted gold line yields
                            // two GoldDetail rows, one for each account. This pass makes no Sale
                            // or Order adjustment.
                            if (voucher.JvChildAccounts.ChildCode != "")
                            {
                                if (voucher.GoldDetails.Count > 0)
                                {
                                    IsGold = true;
                                    listObj[2] = IsGold;
                                    // Clearing only resets the list for reuse, because the
                                    // first-pass gold entities were already saved.
                                    goldDetails.Clear();

                                    foreach (var v in voucher.GoldDetails)
                                    {
                                        GoldDetail gold = new GoldDetail();
                                        gold.PaymentId = v.PaymentId;
                                        gold.PaymentType = v.PaymentType;
                                        gold.ConvertType = v.ConvertType;
                                        gold.Kaat_Point = v.Kaat_Point;
                                        gold.Karat = v.Karat;
                                        gold.ItemId = 0;
                                        gold.Date = v.Date;
                                        gold.GoldRate = v.GoldRate;
                                        gold.Pureweight = v.Pureweight;
                                        gold.Weight = v.Weight;
                                        gold.Description = v.Description;
                                        gold.MasterType = v.MasterType;
                                        gold.Net = v.Net;
                                        gold.Vno = v.Vno;
                                        gold.Status = v.Status;
                                        gold.TransactionId = v.TransactionId;
                                        gold.FormType = v.FormType;
                                        gold.ChildCode = voucher.JvChildAccounts.ChildCode;
                                        gold.BranchId = branchId;
                                        gold.UserId = userId;
                                        goldDetails.Add(gold);

                                    }

                                    context.GoldDetails.AddRange(goldDetails);
                                    context.SaveChanges();

                                }

                            }

                            var onlineDetails = new List<OnlineDetail>();
                            if (voucher.OnlineDetails.Count > 0)
                            {
                                foreach (var v in voucher.OnlineDetails)
                                {

                                    OnlineDetail cur = new OnlineDetail();
                                    cur.PaymentId = v.PaymentId;
                                    cur.PaymentType = v.PaymentType;
                                    cur.ConvertType = v.ConvertType;
                                    // The stored time comes from the server clock rather than the
                                    // request. The line's date is kept and the current UTC time
                                    // plus three minutes is appended, so a line dated D and saved
                                    // at 10:15:30 UTC gets D 10:18:30. The combined string is then
                                    // parsed back by Convert.ToDateTime.
                                    cur.Date = Convert.ToDateTime(v.Date.ToString("yyyy-MM-dd") + " " + DateTime.UtcNow.AddMinutes(3).ToString("HH:mm:ss"));
                                    cur.Remarks = v.Remarks;
                                    cur.BankId = v.BankId;
                                    cur.BankAccountHolderId = v.BankAccountHolderId;
                                    cur.AccountNo = v.AccountNo;
                                    cur.Amount = v.Amount;
                                    cur.Vno = v.Vno;
                                    cur.Net = v.Net;
                                    cur.Description = v.Description;
                                    cur.Status = v.Status;
                                    cur.TransactionId = v.TransactionId;
                                    cur.FormType = v.FormType;
                                    cur.ChildCode = childAccount.ChildCode;
                                    cur.BranchId = branchId;
                                    cur.UserId = userId;
                                    onlineDetails.Add(cur);

                                    // Applies the same Sale or Order adjustment as the currency
                                    // loop, using the online line's Net.
                                    if (v.FormType != "Voucher")
                                    {
                                        if (v.FormType == "Sale" && v.Status == "Received")
                                        {
                                            var sDetail = context.Sales.Where(a => a.SaleNo == v.TransactionId).FirstOrDefault();
                                            sDetail.CashReceive = sDetail.CashReceive + v.Net;
                                            sDetail.RemainingCashBalance = sDetail.RemainingCashBalance - v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Order" && v.Status == "Received")
                                        {
                                            var oDetail = context.Orders.Where(a => a.OrderNo == v.TransactionId).FirstOrDefault();
                                            oDetail.CashReceive = oDetail.CashReceive + v.Net;
                                            oDetail.CashBalance = oDetail.CashBalance - v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Sale" && v.Status == "Paid")
                                        {
                                            var sDetail = context.Sales.Where(a => a.SaleNo == v.TransactionId).FirstOrDefault();
                                            sDetail.CashReceive = sDetail.CashReceive - v.Net;
                                            sDetail.RemainingCashBalance = sDetail.RemainingCashBalance + v.Net;
                                            context.SaveChanges();
                                        }
                                        else if (v.FormType == "Order" && v.Status == "Paid")
                                        {
                                            var oDetail = context.Orders.Where(a => a.OrderNo == v.TransactionId).FirstOrDefault();
                                            oDetail.CashReceive = oDetail.CashReceive - v.Net;
                                            oDetail.CashBalance = oDetail.CashBalance + v.Net;
                                            context.SaveChanges();
                                        }
                                    }
                                }
                                context.OnlineDetails.AddRange(onlineDetails);
                                context.SaveChanges();

                            }

                            // Once all detail rows exist, each line is posted through its entry
                            // helper. The arguments are the upper-cased PaymentType, Vno, the
                            // voucher, the line's Status and Net, and a number that is 1 when Vno
                            // is "OBV" and 4 otherwise.
                            if (voucher.CurrencyDetails.Count > 0)
                            {

                                foreach (var v in voucher.CurrencyDetails)
                                {
                                    VoucherEntry(v.PaymentType.ToUpper(),v.Vno, 1, voucher, v.Status, childAccount, v.Net, v.Vno == "OBV" ? 1 : 4, v,transaction,branchId,userId);
                                }

                            }
                            if (voucher.GoldDetails.Count > 0)
                            {

                                foreach (var v in voucher.GoldDetails)
                                {
                                    VoucherEntryForGoldDetails(v.PaymentType.ToUpper(), v.Vno, 1, voucher, v.Status, childAccount, v.Net, v.Vno == "OBV" ? 1 : 4, v, transaction, branchId, userId);
                                }
                                // The class member index is reset to zero once the gold entries
                                // are done.
                                index = 0;

                            }
                            // Cheque lines get no detail rows here. They reach only the cheque
                            // helper, which takes AccountNo rather than PaymentType as its first
                            // argument.
                            if (voucher.ChequeDetails.Count > 0)
                            {
                                foreach (var v in voucher.ChequeDetails)
                                {
                                    VoucherEntryForCheque(v.AccountNo,v.Vno, 1, voucher, v.Status, childAccount, v.Net, v.Vno == "OBV" ? 1 : 4, v, transaction,branchId,userId);
                                }

                            }

                            // Online lines reach their helper with no Count check, so an empty
                            // list simply skips the loop.
                            foreach (var v in voucher.OnlineDetails)
                            {
                                VoucherEntryForOnline(v.AccountNo,v.Vno, 1, voucher, v.Status, childAccount, v.Net, v.Vno == "OBV" ? 1 : 4, v, transaction,branchId,userId);
                            }

                            // VouchersEntryList is a class member, not a local, and when it holds
                            // entries it is saved through the db context rather than context.
                            if (VouchersEntryList.Count > 0)
                            {
                                db.Vouchers.AddRange(VouchersEntryList);
                                db.SaveChanges();
                            }

                            // The commit is reached only after every save above has succeeded, and
                            // the flag slots keep the values set earlier.
                            dbtran.Commit();
                            listObj[0] = "Success";
                            return Request.CreateResponse(HttpStatusCode.OK, listObj);

                        }
                        catch (Exception)
                        {
                            // Any exception in the try block, including a null dereference or a
                            // failed save, undoes the work on context's transaction. The caller
                            // gets only a generic 500 message.
                            dbtran.Rollback();
                            return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
                        }
                    }
                }


            }
            // Reached only for a null voucher. Otherwise the method returns from the try or catch,
            // or an exception raised before the try propagates to the caller.
            return Request.CreateResponse(HttpStatusCode.BadRequest, new Response<string>("invalid data"));


        }
    }
}
