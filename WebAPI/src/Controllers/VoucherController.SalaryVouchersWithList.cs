/*
 * Builds a cash salary voucher for one employee account from a dynamic request body, inside a
 * caller-supplied SQL transaction. It reads the fixed salary, resolves the account, branch and a
 * new "SLR" voucher number, then fills one CurrencyDetail and one Voucher that share a voucher
 * number and transaction id. Both are handed on only when the salary is positive: the cash detail
 * goes into the caller's currencyDetails list, and the voucher goes to VoucherEntry together with
 * the caller's vouchers list.
 */
using AutoMapper;
using BusinesEntities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using Microsoft.AspNet.Identity;
using System.Web.Http;
using WebAPI.Models;
using Microsoft.AspNet.Identity.EntityFramework;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
        public void GenerateSalariesVouchers(dynamic body,ApplicationDbContext context, System.Data.SqlClient.SqlTransaction transaction, ref List<CurrencyDetail> currencyDetails, ref List<Voucher> vouchers)
        {
            int objid = getVoucherMax();
            // The transaction id used below is two past the current maximum; for example, a
            // maximum of 40 gives oli 41 and TransactionId 42.
            int oli = objid + 1;

            // This fixed account is attached to the voucher as its JV account.
            var jv = db.ChildAccounts.Where(a => a.ChildCode == "3-004-00001").FirstOrDefault();
            string accname = "";
            string accountCode = "";
            string VNO = "SLR", userId = "";
            decimal amount = 0;
            decimal net = 0;
            DateTime voucherDate = body.SalaryDate;
            List<CurrencyDetail> cashdetail = new List<CurrencyDetail>();
              // Resets the controller's shared VouchersEntryList before the voucher number is
              // made.
              VouchersEntryList = new List<Voucher>();
            // The voucher number is created on the caller's transaction connection, so it is part
            // of the same transaction as the entries.
            VNO = new VouchersDAL().CreateVNO("SLR", transaction.Connection, transaction, index);
            userId = User.Identity.GetUserId();
            var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

            // Overwrites the request's branch with the signed-in user's branch.
            body.BranchId.Value = branchId;
            amount = (decimal)Convert.ToDecimal(body.FixedSalary);
            decimal extraHours = Convert.ToDecimal(body.ExtraHours);
            decimal hoursSalary = Convert.ToDecimal(body.HoursSalary);
            decimal extraDays = Convert.ToDecimal(body.ExtraDays);
            decimal daysSalary = Convert.ToDecimal(body.DaysSalary);
            // Net equals the fixed salary only; the extra hours and days values parsed above do
            // not enter the amount.
            net = amount;
            decimal salaryGiven = Convert.ToDecimal(body.SalaryGiven);
            ChildAccount c = new ChildAccount();
            c = body.ChildAccount;
            // Re-reads the posted account by its code and then attaches its first matching account
            // master; both are used without a null check.
            ChildAccount childAccount = db.ChildAccounts.Where(a => a.ChildCode == c.ChildCode).FirstOrDefault();
            childAccount.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == childAccount.ChildCode).FirstOrDefault();
            accname = childAccount.ChildName;
            accountCode = childAccount.ChildCode;
            CurrencyDetail cashDetails = new CurrencyDetail();
            cashDetails.PaymentId = 0;
            cashDetails.PaymentType = "Cash";
            cashDetails.ConvertType = "Cash";
            cashDetails.CurrencyRate = 0;
            cashDetails.GoldRate = "";
            cashDetails.Net = net;
            cashDetails.Amount = net;
            // A null or empty Remarks falls back to a text built from the account name and
            // SalaryMonth.
            cashDetails.Remarks = !string.IsNullOrEmpty((string)body.Remarks) ? body.Remarks : "Salary of " + childAccount.ChildName + " for month of " + body.SalaryMonth;

            cashDetails.Date = voucherDate;
            cashDetails.MasterType = "Currency";
            cashDetails.Description = cashDetails.Remarks;
            cashDetails.Status = "Paid";
            cashDetails.Vno = VNO;
            cashDetails.TransactionId = oli + 1;
            cashDetails.FormType = "Voucher";
            cashDetails.ChildCode = childAccount.ChildCode;
            cashDetails.BranchId = branchId;
            cashDetails.UserId = userId;
            // With a zero or negative salary nothing is added here or posted below, and the method
            // only reserves a voucher number.
            if (amount > 0) currencyDetails.Add(cashDetails);



            Voucher voucherEntry = new Voucher();
              voucherEntry.AccName = childAccount.ChildName; ;
            voucherEntry.AccountCode = accountCode;
            voucherEntry.AccountMasters = childAccount.AccountMasters; ;
            voucherEntry.AccountName = childAccount.ChildName; ;
            voucherEntry.BillNo = cashDetails.TransactionId;
            voucherEntry.BranchId = branchId;
            voucherEntry.ChequeDetails = null;
            voucherEntry.ChildAccount = childAccount;
            voucherEntry.ChildAccounts = childAccount;
            // The salary is posted on the credit side of the employee account.
            voucherEntry.Cr = amount;
            voucherEntry.CreatedOn = DateTime.UtcNow;
            // This list is new and stays empty; the cash detail goes only to the caller's
            // currencyDetails.
            voucherEntry.CurrencyDetails = cashdetail;
            voucherEntry.DDate = voucherDate;
            voucherEntry.Description = cashDetails.Remarks;
            voucherEntry.FormType = "Voucher";
            voucherEntry.GoldDetails = null;
            voucherEntry.HeadCode = 3;
            voucherEntry.JvChildAccounts = jv;
            voucherEntry.OnlineDetails = null;
            voucherEntry.OrderNO = 0;
            voucherEntry.ParentCode = "3-004";
            voucherEntry.PaymentType = "Cash";
            voucherEntry.RID = 0;
            voucherEntry.BranchId = branchId;
            voucherEntry.Status = "Available";
            voucherEntry.TransactionId = cashDetails.TransactionId;
            voucherEntry.Type = "CASH";
            voucherEntry.UserId = "";
            voucherEntry.VoucheNo = VNO;


            // Passes 1 when the voucher number equals "OBV" and 4 otherwise, plus the shared
            // transaction and the caller's vouchers list by reference.
            if (amount > 0) VoucherEntry(voucherEntry.PaymentType.ToUpper(), voucherEntry.VoucheNo, 1, voucherEntry, "Received", childAccount, amount, (voucherEntry.VoucheNo == "OBV" ? 1 : 4), cashDetails, transaction, branchId, userId, ref vouchers);
        }

    }
}
