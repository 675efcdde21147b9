/*
 * Builds the paired ledger entries for a sale payment and serves an order lookup endpoint. Each of
 * the four voucher builders finds or creates a "Current Asset" In Hand account inside the caller's
 * SqlTransaction. It then builds a leg for that account, debiting or crediting it by the paiding
 * flag, and can add a counter leg for a second account that shares its voucher number, date,
 * description and transaction id. Legs are appended to the controller's VouchersEntryList for the
 * caller to use, and tr must be non-null because every lookup uses its Connection. The GET
 * endpoint reads one order for the caller's branch with its details, tag or line-item list,
 * customer account and payment details, and returns them in a single response.
 */
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Http;
using WebAPI.Core;
using WebAPI.Models;
using ChildAccount = BusinesEntities.ChildAccount;
using Voucher = BusinesEntities.Voucher;
using System.Net.Http;
using System.Net;


namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {
        /// <summary>
        /// Builds the cash In Hand leg and, when accountcode is given, its counter leg. A v of 1
        /// skips the In Hand leg, and a v of 4 takes the In Hand amount and text from obj, so obj
        /// must be non-null then. Received debits In Hand and credits the counter account, and any
        /// other paiding value reverses both sides.
        /// </summary>
        public void VoucherEntry(string type, string vno, int adNo, Sale sale, string paiding, string accountcode, decimal? tx, int v, CurrencyDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher vouchertrue, vouchers;
            ChildAccount masterAccount = new ChildAccount();
            AccountDAL daallist = new AccountDAL();
            VouchersDAL voucher = new VouchersDAL();
            vouchertrue = new Voucher();
            vouchertrue.BranchId = branchId;
            vouchertrue.UserId = userId;
            // The branch name only feeds descriptions; with no matching branch it is null, which
            // string concatenation renders as empty.
            var branchName = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
            // Appended to the non-trade descriptions: "VT001" when the sale has non-zero vat or
            // Extra is "Vat", otherwise a single space. A sale with vat 0 and Extra "Vat" still
            // gets it.
            var vatNo= sale.vat != 0 || sale.Extra == "Vat" ? "VT001" : " ";
            // The account name depends on accountcode and brand. With an account code it is type +
            // " In Hand"; without one it is "CASH In Hand" under the "Tradeing" brand and "SALES
            // In Hand" otherwise. For example, type "USD", a null accountcode and another brand
            // give "SALES In Hand".
            masterAccount = DALHelper.BrandName == "Tradeing" ? daallist.GetAccount(1, "Current Asset", (accountcode != null ? type : "CASH") + " In Hand", tr.Connection, tr) : daallist.GetAccount(1, "Current Asset", (accountcode != null ? type : "SALES") + " In Hand", tr.Connection, tr);
            if (masterAccount == null)
            {
                // Creation and the re-read below use the same brand-dependent name as the lookup;
                // the created name keeps its trailing space, which the name comparison ignores.
                var inHandName = (accountcode != null ? type : (DALHelper.BrandName == "Tradeing" ? "CASH" : "SALES")) + " In Hand";
                daallist.CreateAccount(1, "Current Asset", inHandName + " ", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                masterAccount = daallist.GetAccount(1, "Current Asset", inHandName, tr.Connection, tr);
            }
          
            // From here masterAccount must be non-null; if the read after creation still finds
            // nothing, these property reads throw.
            vouchertrue.ChildAccount = masterAccount;
            vouchertrue.AccountCode = masterAccount.ChildCode;
            vouchertrue.AccountName = masterAccount.ChildName;
            vouchertrue.HeadCode = masterAccount.HeadCode;
            vouchertrue.ParentCode = masterAccount.ParentCode;
            vouchertrue.FormType = "Sale";
            vouchertrue.PaymentType = "Cash";
            vouchertrue.TransactionId = sale.SaleNo;
            // Example: paiding "Received", v 3 and tx 500 give Dr 500 and Cr 0 here, and the
            // counter leg below gets Cr 500, so the pair balances. With v 4 this leg uses
            // obj.Amount instead, while the counter leg still uses tx.
            if (paiding == "Received")
            {
                vouchertrue.Dr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vouchertrue.Cr = 0;
            }
            else
            {
                vouchertrue.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vouchertrue.Dr = 0;
            }
            vouchertrue.DDate = sale.SalesDate;
            // CreatedOn is UTC shifted by a fixed five hours, not the server's local time; every
            // leg in these builders uses the same offset.
            vouchertrue.CreatedOn = DateTime.UtcNow.AddHours(5);
            // The number comes from CreateVNO for the vno prefix and the shared index. The counter
            // leg copies it, so both legs of a pair carry one voucher number.
            vouchertrue.VoucheNo = voucher.CreateVNO(vno, tr.Connection, tr, index);
            // Descriptions are assigned in order and later ones win: the v-based text first, then
            // the "SAV" prefix replaces it, then v 4 replaces both. Under the "Tradeing" brand the
            // first three all give the same trade bill text.
            if (v == 2)
                vouchertrue.Description = DALHelper.BrandName == "Tradeing" ? "Selling Trade Bill No" + sale.SaleNo.ToString() + " from " + sale.AccName + " of TT Bar" + " " + sale.TotalQty.ToString() : "Sale Return of Sale No." + sale.SaleNo.ToString() + " from " + sale.AccName + " From Branch " + branchName + vatNo;
            else
                vouchertrue.Description = DALHelper.BrandName == "Tradeing" ? "Selling Trade Bill No" + sale.SaleNo.ToString() + " from " + sale.AccName + " of TT Bar" + " " + sale.TotalQty.ToString() : "Bill of Sale Return of Sale No." + sale.SaleNo.ToString() + " to " + sale.AccName + " From Branch " + branchName + vatNo;
            if (vno == "SAV")
                vouchertrue.Description = DALHelper.BrandName == "Tradeing" ? "Selling Trade Bill No" + sale.SaleNo.ToString() + " from " + sale.AccName + " of TT Bar" + " " + sale.TotalQty.ToString() : "Bill of Sale No." + sale.SaleNo.ToString() + " to " + sale.AccName + " of Weight" + " " + sale.TotalWeight.ToString() + " From Branch " + branchName + vatNo;
            // This text reads obj.Amount, so it also needs obj.
            if (v == 4)
                vouchertrue.Description = obj.Amount + " " + type + " " + paiding + " for Sale No." + sale.SaleNo.ToString() + " From Branch " + branchName + vatNo;
            vouchertrue.Type = type;
            // With v 1 only the counter leg can be recorded.
            if (v != 1)
                VouchersEntryList.Add(vouchertrue);
            // The counter leg posts to the account found by code and mirrors the In Hand side.
            // GetChildByCode must find it, since its fields are read without a null check.
            if (accountcode != null)
            {
                vouchers = new Voucher();
                ChildAccount childAccount = new ChildAccount();
                childAccount = daallist.GetChildByCode(accountcode, tr.Connection, tr);
                vouchers.ChildAccount = childAccount;
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.AccountName = childAccount.ChildName;
                vouchers.HeadCode = childAccount.HeadCode;
                vouchers.ParentCode = childAccount.ParentCode;
                if (paiding == "Received")
                {
                    vouchers.Cr = FormControl.GetDoubleValue(tx);
                    vouchers.Dr = 0;
                }
                else
                {
                    vouchers.Dr = FormControl.GetDoubleValue(tx);
                    vouchers.Cr = 0;
                }
                vouchers.DDate = vouchertrue.DDate;
                vouchers.CreatedOn = DateTime.UtcNow.AddHours(5);
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.VoucheNo = vouchertrue.VoucheNo;
                vouchers.BranchId = branchId;
                vouchers.UserId = userId;
                // For v 4 the counter type is obj's conversion type in upper case, e.g. "usd"
                // becomes "USD"; otherwise it is type.
                vouchers.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                vouchers.Description = vouchertrue.Description;
                vouchers.FormType = vouchertrue.FormType;
                vouchers.PaymentType = vouchertrue.PaymentType;
                vouchers.TransactionId = vouchertrue.TransactionId;
                // Either path adds the counter leg exactly once. Outside the "Tradeing" brand a
                // non-zero leg is added and the method returns before the final add, and a zero
                // leg falls through to that final add. So here, unlike the gold, online and cheque
                // builders, a zero-amount counter leg is still recorded.
                if (DALHelper.BrandName!="Tradeing")
                {
                    if (vouchers.Cr > 0 || vouchers.Dr > 0)
                    {
                        VouchersEntryList.Add(vouchers);
                        return;
                    }
                }
                VouchersEntryList.Add(vouchers);
            }
        }
        /// <summary>
        /// Gold counterpart of VoucherEntry. The In Hand account is always type + " In Hand", both
        /// legs carry Type "Gold", and with v 4 the amounts come from obj's pure weight or net
        /// price. The counter leg reads obj.ConvertType unconditionally, so obj must be non-null
        /// whenever accountcode is given, not only when v is 4.
        /// </summary>
        public void VoucherEntryForGoldDetails(string type, string vno, int adNo, Sale sale, string paiding, string accountcode, decimal tx, int v, GoldDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher vouchertrue, vouchers;
            ChildAccount masterAccount = new ChildAccount();
            AccountDAL daallist = new AccountDAL();
            VouchersDAL voucher = new VouchersDAL();
            vouchertrue = new Voucher();
            vouchertrue.BranchId = branchId;
            vouchertrue.UserId = userId;
            var branchName = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
            var vatNo = sale.vat != 0 || sale.Extra == "Vat" ? "VT001" : " ";

            // Looked up, created if absent, then read again, with the same name in all three
            // calls.
            masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (masterAccount == null)
            {
                daallist.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            vouchertrue.ChildAccount = masterAccount;
            vouchertrue.AccountCode = masterAccount.ChildCode;
            vouchertrue.AccountName = masterAccount.ChildName;
            vouchertrue.HeadCode = masterAccount.HeadCode;
            vouchertrue.ParentCode = masterAccount.ParentCode;
            vouchertrue.FormType = "Sale";
            vouchertrue.PaymentType = "Gold";
            vouchertrue.TransactionId = sale.SaleNo;
            vouchertrue.Type = "Gold";
            // With v 4 the In Hand leg carries obj.Pureweight, a weight, while the counter leg may
            // carry a money value.
            if (paiding == "Received")
            {
                vouchertrue.Dr = v == 4 ? obj.Pureweight : FormControl.GetDoubleValue(tx);
                vouchertrue.Cr = 0;
            }
            else
            {
                vouchertrue.Cr = v == 4 ? obj.Pureweight : FormControl.GetDoubleValue(tx);
                vouchertrue.Dr = 0;
            }
            vouchertrue.DDate = sale.SalesDate;
            vouchertrue.CreatedOn = DateTime.UtcNow.AddHours(5);
            vouchertrue.VoucheNo = voucher.CreateVNO(vno, tr.Connection, tr, index);
            // Only v 4 sets a description; for other v values both legs keep the Voucher default.
            // When obj is present the text is obj.Description followed directly by paiding and the
            // sale number.
            if (v == 4)
                vouchertrue.Description = obj!=null?
                    obj.Description+ paiding+" for Sale No."+sale.SaleNo.ToString():
                    obj.Net + " " +  "Price Of " + obj.Weight + " " +  "gram On Point" + obj.Kaat_Point + type + " " + paiding + " for Sale No." + sale.SaleNo.ToString() + " From Branch " + branchName + vatNo;
            if (v != 1)
                VouchersEntryList.Add(vouchertrue);
            if (accountcode != null)
            {
                vouchers = new Voucher();
                ChildAccount childAccount = new ChildAccount();
                childAccount = daallist.GetChildByCode(accountcode, tr.Connection, tr);
                vouchers.ChildAccount = childAccount;
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.AccountName = childAccount.ChildName;
                vouchers.HeadCode = childAccount.HeadCode;
                vouchers.ParentCode = childAccount.ParentCode;
                if (paiding == "Received")
                {
                    // For v 4 the counter amount depends on the conversion type, which is
                    // upper-cased before comparing: "cash" takes obj.Net and anything else takes
                    // obj.Pureweight. Example: ConvertType "Cash", Net 6000, Pureweight 10 and
                    // Received give In Hand Dr 10 and counter Cr 6000.
                    vouchers.Cr = v == 4 ? obj.ConvertType.ToUpper() == "CASH" ? obj.Net : obj.Pureweight : FormControl.GetDoubleValue(tx);
                    vouchers.Dr = 0;
                }
                else
                {
                    vouchers.Dr = v == 4 ? obj.ConvertType.ToUpper() == "CASH" ? obj.Net : obj.Pureweight : FormControl.GetDoubleValue(tx);
                    vouchers.Cr = 0;
                }
                vouchers.DDate = vouchertrue.DDate;
                vouchers.CreatedOn = DateTime.UtcNow.AddHours(5);
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.VoucheNo = vouchertrue.VoucheNo;
                vouchers.BranchId = branchId;
                vouchers.UserId = userId;
                vouchers.Type = "Gold";
                vouchers.Description = vouchertrue.Description;
                vouchers.FormType = vouchertrue.FormType;
                // PaymentType is obj's conversion type in upper case, so the counter leg's payment
                // type can differ from the In Hand leg's "Gold".
                vouchers.PaymentType = obj.ConvertType.ToUpper();
                vouchers.TransactionId = vouchertrue.TransactionId;
                // Zero-amount counter legs are dropped, while the In Hand leg above was added
                // whatever its amount.
                if (vouchers.Cr > 0 || vouchers.Dr > 0)
                    VouchersEntryList.Add(vouchers);
            }
        }
        /// <summary>
        /// Online counterpart. The counter account arrives as a ChildAccount and is re-read by its
        /// ChildCode, and the In Hand amount comes from obj rather than tx. So obj and account must
        /// both be non-null on every call.
        /// </summary>
        public void VoucherEntryForOnline(string type, string vno, int adNo, Sale sale, string paiding, ChildAccount account, decimal tx, int v, OnlineDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher vouchertrue, vouchers;
            ChildAccount masterAccount = new ChildAccount();
            AccountDAL daallist = new AccountDAL();
            VouchersDAL voucher = new VouchersDAL();
            vouchertrue = new Voucher();
            vouchertrue.BranchId = branchId;
            vouchertrue.UserId = userId;
            var branchName = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
            var vatNo = sale.vat != 0 || sale.Extra == "Vat" ? "VT001" : " ";

            masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (masterAccount == null)
            {
                daallist.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            vouchertrue.ChildAccount = masterAccount;
            vouchertrue.AccountCode = masterAccount.ChildCode;
            vouchertrue.AccountName = masterAccount.ChildName;
            vouchertrue.HeadCode = masterAccount.HeadCode;
            vouchertrue.ParentCode = masterAccount.ParentCode;
            vouchertrue.FormType = "Sale";
            vouchertrue.PaymentType = "Online";
            vouchertrue.TransactionId = sale.SaleNo;
            // The In Hand amount is obj.Net minus obj.Amount when they differ, otherwise obj.Net.
            // Example: Net 1000 and Amount 200 give 800, while Net 500 and Amount 500 give 500,
            // not 0.
            if (paiding == "Received")
            {
                vouchertrue.Dr = obj.Net != obj.Amount ? obj.Net - obj.Amount : obj.Net;
                vouchertrue.Cr = 0;
            }
            else
            {
                vouchertrue.Cr = obj.Net != obj.Amount ? obj.Net - obj.Amount : obj.Net;
                vouchertrue.Dr = 0;
            }
            vouchertrue.DDate = sale.SalesDate;
            vouchertrue.CreatedOn = DateTime.UtcNow.AddHours(5);
            vouchertrue.VoucheNo = voucher.CreateVNO(vno, tr.Connection, tr, index);
            // A description is set only for v 4 or the "OBV" prefix, and the bank text reads
            // obj.BankDetail.Bank, so both must be loaded. "OBV" then replaces it with opening
            // text that says Payable for Received and Receivable otherwise.
            if (v == 4 || vno == "OBV")
            {
                vouchertrue.Description = obj.Amount + " Cash " + paiding + " in " + obj.BankDetail.Bank.BankName + " for Sale No." + sale.SaleNo.ToString() + " From Branch " + branchName + vatNo;
                if (vno == "OBV")
                    vouchertrue.Description = "As Opening " + obj.Amount + " Cash" + (paiding == "Received" ? "Payable" : "Receivable") + " for Sale No." + sale.SaleNo.ToString() + " From Branch " + branchName + vatNo;
            }
            // The In Hand leg's Type is fixed to "CASH" whatever type is, and the counter leg
            // copies it.
            vouchertrue.Type = "CASH";
            if (v != 1)
                VouchersEntryList.Add(vouchertrue);
            // Only a null code on the given account skips the counter leg. Its amount is tx, so it
            // can differ from the In Hand amount computed from obj.
            if (account.ChildCode != null)
            {
                vouchers = new Voucher();
                ChildAccount childAccount = new ChildAccount();
                childAccount = daallist.GetChildByCode(account.ChildCode, tr.Connection, tr);
                vouchers.ChildAccount = childAccount;
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.AccountName = childAccount.ChildName;
                vouchers.HeadCode = childAccount.HeadCode;
                vouchers.ParentCode = childAccount.ParentCode;
                if (paiding == "Received")
                {
                    vouchers.Cr = FormControl.GetDoubleValue(tx);
                    vouchers.Dr = 0;
                }
                else
                {
                    vouchers.Dr = FormControl.GetDoubleValue(tx);
                    vouchers.Cr = 0;
                }
                vouchers.DDate = vouchertrue.DDate;
                vouchers.CreatedOn = DateTime.UtcNow.AddHours(5);
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.VoucheNo = vouchertrue.VoucheNo;
                vouchers.BranchId = branchId;
                vouchers.UserId = userId;
                vouchers.Type = vouchertrue.Type;
                vouchers.Description = vouchertrue.Description;
                vouchers.TransactionId = vouchertrue.TransactionId;
                vouchers.FormType = vouchertrue.FormType;
                vouchers.PaymentType = vouchertrue.PaymentType;
                if (vouchers.Cr > 0 || vouchers.Dr > 0)
                    VouchersEntryList.Add(vouchers);
            }
        }
        /// <summary>
        /// Cheque counterpart of VoucherEntry, with no branch name or VAT text in the description.
        /// With v 4 the In Hand amount comes from obj.Amount, and the description and counter type
        /// from obj.ConvertType, so obj must be non-null then.
        /// </summary>
        public void VoucherEntryForCheque(string type, string vno, int adNo, Sale sale, string paiding, string accountcode, decimal tx, int v, ChequeDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher vouchertrue, vouchers;
            ChildAccount masterAccount = new ChildAccount();
            AccountDAL daallist = new AccountDAL();
            VouchersDAL voucher = new VouchersDAL();
            vouchertrue = new Voucher();
            vouchertrue.BranchId = branchId;
            vouchertrue.UserId = userId;
            masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (masterAccount == null)
            {
                daallist.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            masterAccount = daallist.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            vouchertrue.ChildAccount = masterAccount;
            vouchertrue.AccountCode = masterAccount.ChildCode;
            vouchertrue.AccountName = masterAccount.ChildName;
            vouchertrue.HeadCode = masterAccount.HeadCode;
            vouchertrue.ParentCode = masterAccount.ParentCode;
            vouchertrue.FormType = "Sale";
            vouchertrue.PaymentType = "Cheque";
            vouchertrue.TransactionId = sale.SaleNo;
            if (paiding == "Received")
            {
                vouchertrue.Dr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vouchertrue.Cr = 0;
            }
            else
            {
                vouchertrue.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                vouchertrue.Dr = 0;
            }
            vouchertrue.DDate = sale.SalesDate;
            vouchertrue.CreatedOn = DateTime.UtcNow.AddHours(5);
            vouchertrue.VoucheNo = voucher.CreateVNO(vno, tr.Connection, tr, index);
            // Example: Amount 2000, type "BANK", paiding "Received", ConvertType "GOLD" and
            // GoldRate 150 give "2000 BANK Received Convert in GOLD GoldRate: 150 for Sale No."
            // plus the sale number. A ConvertType of "cash" gives "2000 BANK Received for Sale
            // No." plus the number.
            if (v == 4)
                vouchertrue.Description = obj.Amount + " " + type + " " + paiding + (obj.ConvertType.ToUpper() == "CASH" ? " for Sale No." + sale.SaleNo.ToString() : " Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Sale No." + sale.SaleNo.ToString());
            // The In Hand Type is "Cash" in mixed case, while the counter leg uses type or the
            // upper-cased conversion type.
            vouchertrue.Type = "Cash";
            if (v != 1)
                VouchersEntryList.Add(vouchertrue);
            if (accountcode != null)
            {
                vouchers = new Voucher();
                ChildAccount childAccount = new ChildAccount();
                childAccount = daallist.GetChildByCode(accountcode, tr.Connection, tr);
                vouchers.ChildAccount = childAccount;
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.AccountName = childAccount.ChildName;
                vouchers.HeadCode = childAccount.HeadCode;
                vouchers.ParentCode = childAccount.ParentCode;
                if (paiding == "Received")
                {
                    vouchers.Cr = FormControl.GetDoubleValue(tx);
                    vouchers.Dr = 0;
                }
                else
                {
                    vouchers.Dr = FormControl.GetDoubleValue(tx);
                    vouchers.Cr = 0;
                }
                // The counter voucher takes the In Hand leg's date.
                vouchers.DDate = vouchertrue.DDate;
                vouchers.CreatedOn = DateTime.UtcNow.AddHours(5);
                vouchers.AccountCode = childAccount.ChildCode;
                vouchers.VoucheNo = vouchertrue.VoucheNo;
                vouchers.BranchId = branchId;
                vouchers.UserId = userId;
                vouchers.Type = v==4?obj.ConvertType.ToUpper(): type;
                vouchers.Description = vouchertrue.Description;
                vouchers.FormType = vouchertrue.FormType;
                vouchers.PaymentType = vouchertrue.PaymentType;
                vouchers.TransactionId = vouchertrue.TransactionId;
                // As in the gold and online builders, a counter leg with no amount is not added.
                if (vouchers.Cr > 0 || vouchers.Dr > 0)
                    VouchersEntryList.Add(vouchers);
            }
        }



        /// <summary>
        /// GET endpoint for an authenticated user. It returns the order with the given number in
        /// the user's branch, a list of its tag numbers or line item ids, and its payment details.
        /// Any exception, including a missing customer account, becomes a 500 with a generic
        /// message.
        /// </summary>
        [Authorize]
        [Route("api/stocks/getTOrderTagList")]
        [HttpGet]
        public HttpResponseMessage getTOrderTagNoList(int? orderNo,string type,string status,string itemFor)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                // The branch comes from the caller's user row. With no row SingleOrDefault yields
                // 0, and more than one row throws into the 500 path.
                int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
              
                    // The connection string is parsed only to read its database name for the list
                    // choice below.
                    var xs = new System.Data.SqlClient.SqlConnectionStringBuilder(DALHelper.ConnectionString);

                    Order order = new Order();
                    PaymentVm paymentVm = new PaymentVm();
                    ChildAccount account = new ChildAccount();
                    var currencies = new List<CurrencyDetail>();
                    var onlineDetails = new List<OnlineDetail>();
                    List<string> data = new List<string>();
                    // With no order for this number and branch, the response is still 200, with
                    // order null, an empty data list and an empty payment model.
                    order = db.Orders.Where(c => c.OrderNo == orderNo && c.BranchId == branchId).FirstOrDefault();
                    if (order != null)
                    {
                        // Order details match on OrdersNo, while the payment detail queries below
                        // match TransactionId against OrderNo.
                        order.OrderDetails = db.OrderDetails.Where(a => (a.OrdersNo == order.OrdersNo)).ToList();
                        // If the database name contains "clientdb" (ordinal, case-sensitive
                        // match), data holds the order details' LineItemId values. Otherwise it
                        // holds stock TagNo values for this order number with the given status and
                        // itemFor, sorted by TagNo.
                        data = xs.InitialCatalog.Contains("clientdb")?db.OrderDetails.Where(a => (a.OrdersNo == order.OrdersNo)).Select(a=>a.LineItemId).ToList(): db.Stocks.Where(c => c.OrderNo == orderNo && c.Status == status && c.ItemFor == itemFor).OrderBy(x => x.TagNo).Select(a => a.TagNo).ToList() ;
                        currencies = db.CurrencyDetails.Where(c => c.TransactionId == order.OrderNo && c.FormType == "Order").ToList();
                        onlineDetails = db.OnlineDetails.Where(c => c.TransactionId == order.OrderNo && c.FormType == "Order").ToList();
                        account = db.ChildAccounts.Where(a => a.ChildCode == order.AccountNo).FirstOrDefault();
                        // The account must exist here; a null account makes this assignment throw,
                        // and the request returns 500.
                        account.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == order.AccountNo).FirstOrDefault();
                        paymentVm.ChildAccount = account;
                        // A missing salesman account leaves SalesMenAccount null without error.
                        order.SalesMenAccount= db.ChildAccounts.Where(a => a.ChildCode == order.SaleMenChildCode).FirstOrDefault();
                        paymentVm.CurrencyDetails = currencies;
                        paymentVm.GoldDetails = db.GoldDetails.Where(a => (a.TransactionId == order.OrderNo && a.FormType == "Order")).ToList();
                        paymentVm.OnlineDetails = onlineDetails;
                    }
                    // The same payment model is sent twice, under the names paymentVm and payment.
                    return Request.CreateResponse(HttpStatusCode.OK, new {order,data,paymentVm,payment = paymentVm });
                
               
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Message = "internal server error" });
            }
        }
    }
}
