/*
 * Records a salary payment as a cash voucher. It reads the pay date, fixed salary and employee
 * account from a dynamic request body, saves one currency detail row through the passed context,
 * then builds a voucher and hands it to VoucherEntry. VoucherEntry fills the shared
 * VouchersEntryList, which is saved afterwards. The voucher number is taken on the caller's
 * transaction, and nothing here commits that transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Web.Http;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json.Linq;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public partial class VoucherController : ApiController
    {
        /// <summary>
        /// The body must carry SalaryDate, FixedSalary, ExtraHours, HoursSalary, ExtraDays,
        /// DaysSalary, SalaryGiven, Remarks, SalaryMonth and a ChildAccount object whose ChildCode
        /// exists in ChildAccounts, because the loaded account is used without a check.
        /// </summary>
        public void GenerateSalariesVouchers(dynamic body, ApplicationDbContext context, SqlTransaction transaction)
        {
            // The current voucher maximum plus one becomes the TransactionId and BillNo. For
            // example, a maximum of 41 gives 42.
            int omf = getVoucherMax();
            var date = Convert.ToDateTime((object)body.SalaryDate.Value);
            var ChildA = db.ChildAccounts.Where(a => a.ChildCode == "3-004-00001").FirstOrDefault();
            var userId = "";
            string SVOUCHNO = "SLR";
            decimal fixedsalary = 0;
            decimal totalsalary = 0;
            List<CurrencyDetail> currList = new List<CurrencyDetail>();
            // The shared list is reset so that the save below only writes entries added by this
            // call's VoucherEntry.
            VouchersEntryList = new List<Voucher>();
            // The number is created on the caller's connection and transaction, so it belongs to
            // the same unit of work as the rows saved here.
            SVOUCHNO = new VouchersDAL().CreateVNO("SLR", transaction.Connection, transaction,index);
            userId = User.Identity.GetUserId();

            var BranchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
            // The client's BranchId is overwritten with the signed-in user's branch.
            body.BranchId.Value = BranchId;

            fixedsalary = Convert.ToDecimal(body.FixedSalary.Value);
            decimal extraHours = Convert.ToDecimal(body.ExtraHours.Value);
            decimal hoursSalary = Convert.ToDecimal(body.HoursSalary.Value);
            decimal extraDays = Convert.ToDecimal(body.ExtraDays.Value);
            decimal daysSalary = Convert.ToDecimal(body.DaysSalary.Value);

            // The voucher amount is the fixed salary alone. A FixedSalary of 1000 gives a Cr of
            // 1000 and a currency Net and Amount of 1000.
            totalsalary = fixedsalary;
            decimal salaryGiven = Convert.ToDecimal(body.SalaryGiven.Value);

            var childAccount = new ChildAccount();
            JObject obj = body.ChildAccount;
            childAccount = obj.ToObject<ChildAccount>();

            childAccount = db.ChildAccounts.Where(a => a.ChildCode == childAccount.ChildCode).FirstOrDefault();
            childAccount.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == childAccount.ChildCode).FirstOrDefault();
            var AccountName = childAccount.ChildName;
            var AccountCode = childAccount.ChildCode;

          

          
                // When Remarks is null or empty, the text becomes "Salary of", the account name,
                // "for month of" and SalaryMonth.
                var cdt = new CurrencyDetail
                {
                    PaymentId = 0,
                    PaymentType = "Cash",
                    ConvertType = "Cash",
                    CurrencyRate = 0,
                    GoldRate = "",
                    Net = totalsalary,
                    Amount = totalsalary,
                    Remarks = string.IsNullOrEmpty((string) body.Remarks.Value)
                        ? "Salary of " + childAccount.ChildName + " for month of " + body.SalaryMonth.Value
                        : body.Remarks.Value,
                    Date = date,
                    MasterType = "Currency",
                    Status = "Paid",
                    Vno = SVOUCHNO,
                    TransactionId = omf + 1,
                    FormType = "Voucher",
                    ChildCode = childAccount.ChildCode,
                    BranchId = BranchId,
                    UserId = userId
                };
            cdt.Description = cdt.Remarks;
            
            currList.Add(cdt);


            var cO = new Voucher();
            cO.AccName = childAccount.ChildName;
            cO.AccountCode = AccountCode;
            cO.AccountMasters = childAccount.AccountMasters;
            cO.AccountName = childAccount.ChildName;
            cO.BillNo = cdt.TransactionId;
            cO.BranchId = BranchId;
            cO.ChequeDetails = null;
            cO.ChildAccount = childAccount;
            cO.ChildAccounts = childAccount;
            cO.Cr = totalsalary;
            cO.CreatedOn = DateTime.UtcNow;
            cO.CurrencyDetails = currList;
            cO.DDate = date;
            cO.Description = cdt.Remarks;
            cO.FormType = "Voucher";
            cO.GoldDetails = null;
            cO.HeadCode = 3;
            cO.JvChildAccounts = ChildA;
            cO.OnlineDetails = null;
            cO.OrderNO = 0;
            cO.ParentCode = "3-004";
            cO.PaymentType = "Cash";
            cO.RID = 0;
            cO.Status = "Available";
            cO.BranchId = BranchId;
            cO.TransactionId = cdt.TransactionId;
            cO.Type = "CASH";
            cO.UserId = userId;
            cO.VoucheNo = SVOUCHNO;
            // The currency detail is saved before VoucherEntry runs and before any voucher rows
            // exist.
            context.CurrencyDetails.AddRange(currList);

            context.SaveChanges();

            // The account name, amount and currency detail all come from this salary.
            VoucherEntry(cO.PaymentType.ToUpper(), cO.VoucheNo, 1, cO, "Received", childAccount, totalsalary,
                cO.VoucheNo == "OBV" ? 1 : 4, cdt, transaction, BranchId, userId);

            // Vouchers are only added and saved when VoucherEntry put at least one entry into the
            // shared list.
            if (VouchersEntryList.Count > 0)
            {
                context.Vouchers.AddRange(VouchersEntryList);
                context.SaveChanges();
            }
        }
    }
}
