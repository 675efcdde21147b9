/*
 * Records a salary payment for one account as voucher data inside a single database transaction.
 * The PUT handler reads amounts, a date and a payment type from a JSON body, loads the account,
 * and builds either a cash or an online payment detail. It then builds a Voucher template, and the
 * detail row, the template's BillNo and its TransactionId all share one transaction number. It
 * saves the detail rows, hands the open SqlTransaction to the voucher entry helpers, then saves
 * whatever the shared VouchersEntryList holds and commits. An exception from the posting step
 * rolls everything back and returns a 500 with the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using AutoMapper;
using WebAPI.Models;
using EntityState = System.Data.Entity.EntityState;
using System.Data.SqlClient;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
        /// <summary>
        /// Only an authenticated caller reaches this, and that caller's user id decides the branch
        /// stamped on every row created.
        /// </summary>
        [Authorize, HttpPut, Route("api/voucher/saveExtraSalaryHoursDays")]
        public HttpResponseMessage SaveExtraSalaryHoursDays(dynamic body)
        {
            // The new transaction number is this value plus one. If it returns 120, the detail
            // row, BillNo and TransactionId all become 121. It is read before the transaction
            // opens.
            int maxVouchTranID = getVoucherMax();
            string childcode = "";
            string userId = "";
            string Vno = "CAP";
            List<CurrencyDetail> LstCurrencyDetail = new List<CurrencyDetail>();
            List<OnlineDetail> LstOnlineDetail = new List<OnlineDetail>();
            // This is reset on each request. After the posting calls, whatever this list holds is
            // saved in one AddRange.
            VouchersEntryList = new List<Voucher>();

            using (ApplicationDbContext context = new ApplicationDbContext())
            {
                using (var dbTran = context.Database.BeginTransaction())
                {
                    userId = User.Identity.GetUserId();
                    // SingleOrDefault yields 0 when no user row matches and throws if more than
                    // one row matches.
                    int branID = (from a in db.Users where a.Id == userId select a.BranchId).SingleOrDefault();
                    // PaymentType doubles as the path selector. The literal "Cash" picks the cash
                    // path, and any other value is looked up as a bank account holder number.
                    string HolderNo = body.PaymentType.Value;
                    DateTime SalaryDate = DateTime.Parse(body.SalaryDate.Value);
                    decimal FixedSalary = Convert.ToDecimal(body.FixedSalary.Value);
                    
                    decimal ExtraHours = Convert.ToDecimal(body.ExtraHours.Value);
                    decimal HoursSalary = Convert.ToDecimal(body.HoursSalary.Value);
                    decimal ExtraDays = Convert.ToDecimal(body.ExtraDays.Value);
                    decimal DaysSalary = Convert.ToDecimal(body.DaysSalary.Value);
                    decimal TotalSalary = Convert.ToDecimal(body.SalaryAmount.Value);
                    // SalaryGiven is the amount written to the payment detail and passed to the
                    // posting calls. FixedSalary goes to the voucher's Cr field instead.
                    decimal SalaryAmount = Convert.ToDecimal(body.SalaryGiven.Value);

                    ChildAccount childaccount = new ChildAccount();
                    JObject jsonChildAccount = body.ChildAccount;
                    childaccount = jsonChildAccount.ToObject<ChildAccount>();
                    // The posted object only supplies ChildCode and is replaced by the stored row.
                    // A code with no match gives null, and the next line throws before anything is
                    // saved.
                    childaccount = db.ChildAccounts.Where(a => a.ChildCode == childaccount.ChildCode).FirstOrDefault();
                    childaccount.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == childaccount.ChildCode).FirstOrDefault();
                    

                    string childName = childaccount.ChildName;

                    childcode = childaccount.ChildCode;
                    CurrencyDetail objcurrency = new CurrencyDetail();
                    OnlineDetail objonline = new OnlineDetail();
                    // Only one of the two detail lists gets an entry, so one of the AddRange calls
                    // below adds nothing.
                    if (body.PaymentType.Value == "Cash")
                    {
                        objcurrency.PaymentId = 1;
                        objcurrency.PaymentType = "Cash";
                        objcurrency.ConvertType = "Cash";
                        objcurrency.CurrencyRate = 0;
                        objcurrency.GoldRate = "";
                        objcurrency.Net = SalaryAmount;
                        objcurrency.Amount = SalaryAmount;
                        objcurrency.Remarks = "Salary of " + childaccount.ChildName + " for month of " + body.SalaryMonth.Value;
                        objcurrency.Date = SalaryDate;
                        objcurrency.MasterType = "Currency";
                        objcurrency.Description = objcurrency.Remarks;
                        objcurrency.Status = "Paid";
                        objcurrency.Vno = Vno;
                        objcurrency.TransactionId = maxVouchTranID + 1;
                        objcurrency.FormType = "Voucher";
                        objcurrency.ChildCode = childaccount.ChildCode;
                        objcurrency.BranchId = branID;
                        objcurrency.UserId = userId;
                        LstCurrencyDetail.Add(objcurrency);
                    }
                    else
                    {
                        BankAccountHolder bankacholder = new BankAccountHolder();
                        // A holder number with no match gives null, and the Remarks line below
                        // then throws before anything is saved.
                        bankacholder = db.BankAccountHolders.Where(a => a.AccountHolderNo == HolderNo).FirstOrDefault();
                        objonline.PaymentId = 3;
                        objonline.PaymentType = "Online";
                        objonline.ConvertType = "Cash";
                        objonline.Net = SalaryAmount;
                        objonline.Amount = SalaryAmount;
                        objonline.Remarks = "Salary of " + childaccount.ChildName + " for month of " + body.SalaryMonth.Value + " " + "from bank" + " " + bankacholder.AccountHolderName;
                        objonline.Date = SalaryDate;
                        objonline.Description = objonline.Remarks;
                        objonline.Status = "Paid";
                        objonline.BankId = bankacholder.BankId;
                        objonline.BankAccountHolderId = bankacholder.AccountHolderId;
                        objonline.AccountNo = bankacholder.AccountHolderNo;
                        objonline.TransactionId = maxVouchTranID + 1;
                        objonline.FormType = "Voucher";
                        objonline.ChildCode = childaccount.ChildCode;
                        objonline.BranchId = branID;
                        // This is always ONPV here, so the OBV test in the online posting call
                        // below is false and 4 is passed.
                        objonline.Vno = "ONPV";
                        objonline.UserId = userId;
                        LstOnlineDetail.Add(objonline);
                    }

                    // The template voucher is handed to the entry helpers. This method does not
                    // add it to the context directly.
                    Voucher nvouchtran = new Voucher();
                    nvouchtran.AccName = childaccount.ChildName;
                    nvouchtran.AccountCode = childcode;
                    nvouchtran.AccountMasters = childaccount.AccountMasters;
                    nvouchtran.AccountName = childaccount.ChildName;
                    nvouchtran.BillNo = maxVouchTranID + 1;
                    nvouchtran.BranchId = branID;
                    nvouchtran.ChequeDetails = null;
                    nvouchtran.ChildAccount = childaccount;
                    nvouchtran.ChildAccounts = childaccount;
                    nvouchtran.Cr = FixedSalary;
                    nvouchtran.CreatedOn = DateTime.UtcNow;
                    nvouchtran.CurrencyDetails = LstCurrencyDetail;
                    nvouchtran.OnlineDetails = LstOnlineDetail;
                    nvouchtran.DDate = SalaryDate;
                    // Only the object filled on the chosen path has Remarks set, so the same
                    // HolderNo test picks which one to use.
                    nvouchtran.Description = HolderNo == "Cash" ? objcurrency.Remarks : objonline.Remarks;
                    nvouchtran.FormType = "Voucher";
                    nvouchtran.GoldDetails = null;
                    nvouchtran.HeadCode = 3;
                    nvouchtran.JvChildAccounts = new ChildAccount();
                    // This replaces the list assigned a few lines above, so the template carries
                    // no online details. Online rows are stored through the AddRange below.
                    nvouchtran.OnlineDetails = null;
                    nvouchtran.OrderNO = 0;
                    nvouchtran.ParentCode = "3-001";
                    nvouchtran.PaymentType = HolderNo == "Cash" ? "Cash" : "Online";
                    nvouchtran.RID = 0;
                    nvouchtran.Status = "Available";
                    nvouchtran.TransactionId = maxVouchTranID + 1;
                    nvouchtran.Type = "CASH";
                    nvouchtran.UserId = userId;
                    nvouchtran.BranchId = branID;
                    // VoucheNo stays CAP on both paths, while the online detail row carries ONPV.
                    nvouchtran.VoucheNo = Vno;
                    context.CurrencyDetails.AddRange(LstCurrencyDetail);
                    context.OnlineDetails.AddRange(LstOnlineDetail);
                    // The detail rows are saved inside the open transaction, so a later rollback
                    // removes them too.
                    context.SaveChanges();
                    // The raw SqlTransaction behind the open EF transaction is passed to the
                    // helpers so their work can run under the same transaction.
                    SqlTransaction tran = context.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    try
                    {
                        if (HolderNo == "Cash")
                        {
                            // The cash path makes two calls with the same amount. The first passes
                            // a null account and 2, and the second passes the account and 1.
                            VoucherEntry("CASH", "CAP", 1, nvouchtran, "Paid", null, SalaryAmount, 2, objcurrency, tran, branID, userId);
                            VoucherEntry("CASH", "CAP", 1, nvouchtran, "Paid", childaccount, SalaryAmount, 1, objcurrency, tran, branID, userId);
                        }
                        else
                        {
                            VoucherEntryForOnline(HolderNo, objonline.Vno, 1, nvouchtran, "Paid", childaccount, SalaryAmount,
                                objonline.Vno == "OBV" ? 1 : 4, objonline, tran, branID, userId);
                        }
                        
                        // An empty list skips the second SaveChanges, but the commit still runs.
                        if (VouchersEntryList.Count > 0)
                        {
                            context.Vouchers.AddRange(VouchersEntryList);
                            context.SaveChanges();
                        }
                        dbTran.Commit();
                        return Request.CreateResponse(HttpStatusCode.OK, new { message = "Successfull" });
                    }
                    catch (Exception ex)
                    {
                        // Rollback also undoes the detail rows saved earlier. The response carries
                        // only the exception message.
                        dbTran.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = ex.Message });
                    }
                }
            }
        }
    }
}
