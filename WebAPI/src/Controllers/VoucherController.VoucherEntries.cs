/*
 * Builds the ledger lines for a voucher posting, with one method each for cash or currency, gold,
 * online and cheque payments. Each method first fills an in-hand line. Its account is looked up by
 * type, and created inside the caller's SqlTransaction if it is missing, or it is taken from the
 * voucher's own child account. When a counterparty account is given, a second line is built on the
 * opposite side, sharing the first line's voucher number, description and transaction id. Lines
 * are not saved here; they only accumulate in the controller's VouchersEntryList. transid works
 * out the next transaction id per form type and branch on its own connection.
 */
using DAL;
using BusinesEntities;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Security.Cryptography;
using WebAPI.Models;
using WebAPI.Providers;
using System.Web;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using WebAPI.Core;
using System.Runtime.InteropServices;
using System.Data.Entity.Core.Mapping;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Web.Util;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using Microsoft.Owin;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.Owin.Security;
using System.Data.Entity;

namespace WebAPI.Controllers
{
   public partial class VoucherController : ApiController
    {
       /// <summary>
       /// Builds the cash or currency lines for one payment. With v == 4 the in-hand amount is
       /// obj.Amount, otherwise tx converted by FormControl.GetDoubleValue. With v == 1 the in-hand
       /// line is never queued. obj, tr and vv.JvChildAccounts are dereferenced without checks, so
       /// all three must be supplied. vv is also changed here, because its TransactionId is
       /// overwritten.
       /// </summary>
       public void VoucherEntry(string type, string vno,int adNo, Voucher vv, string paiding, ChildAccount account, decimal? tx, int v, CurrencyDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
       {

           var vm = new Voucher();
           var note = new ChildAccount();
           var accDAL = new AccountDAL();
           var vDAL = new VouchersDAL();

           vm = new Voucher();
           vm.BranchId = branchId;
           vm.UserId = userId;
           // The branch name is used only inside description text. A branchId with no row gives
           // null, which concatenates as an empty string.
           var getBranch = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
           //credit
           if (string.IsNullOrEmpty(vv.JvChildAccounts.ChildCode))
           {
               // An empty or null child code on the voucher selects the shared "<type> In Hand"
               // account under Current Asset. For example, type "CASH" looks up "CASH In Hand". If
               // that account does not exist, it is created with zero balances in the same
               // transaction and read back, so the lines below always get a loaded account.
               note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
               if (note == null)
               { accDAL.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0.0, 0.0, tr.Connection, tr, 0, ""); note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr); }
           }
           else
           {
               // A voucher that names its own child account posts the first line against that
               // account instead of the in-hand account.
               note = vv.JvChildAccounts;
           }

           vm.ChildAccount = note;
           vm.AccountCode = note.ChildCode;
           vm.AccountCode = note.ChildCode;
           vm.AccountName = note.ChildName;
           vm.HeadCode = note.HeadCode;
           vm.ParentCode = note.ParentCode;
           vm.OrderNO = vv.OrderNO;
           vm.RID = vv.RID;
           vm.BranchId = branchId;
           vm.FormType = obj.FormType != "Voucher" ? obj.FormType : "Voucher";
           vm.PaymentType = "Cash";
            // Copies BillNo into the caller's voucher as its TransactionId. The bank description
            // further down reads vv.TransactionId, so it sees this value.
            vv.TransactionId = vv.BillNo;
            // A non-zero transaction id carried by the currency detail wins; otherwise the
            // voucher's BillNo is used.
            vm.TransactionId = obj.TransactionId != 0 ? obj.TransactionId : vv.TransactionId;
           // Side rules for the in-hand line. A normal receipt debits it and a normal payment
           // credits it. For "Making of gold" descriptions the side comes from the first
           // GoldDetails status, and is only set when paiding is "Received": status "Received"
           // credits, status "Paid" debits. Any other combination leaves Dr and Cr at their
           // defaults. obj.Description must not be null, because Contains is called on it.
           if (paiding == "Received" && !obj.Description.Contains("Making of gold"))
           {

               vm.Dr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
               vm.Cr = 0;

           }
           else if (paiding != "Received" && !obj.Description.Contains("Making of gold"))
           {
              
               vm.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
               vm.Dr = 0;
           }
           else if (vv.GoldDetails != null && vv.GoldDetails[0].Status == "Received" && paiding == "Received")
           {
              
               // Only index 0 of GoldDetails is read, so the list must hold at least one element
               // whenever this test is reached.
               vm.Cr =v==4? obj.Amount: FormControl.GetDoubleValue(tx);
               vm.Dr =0;
           }
           else if (vv.GoldDetails != null && vv.GoldDetails[0].Status == "Paid" && paiding == "Received")
           {
              
               vm.Dr =v==4? obj.Amount: FormControl.GetDoubleValue(tx);
               vm.Cr = 0;

           }
           // Timestamps are UTC shifted by a fixed five hours, with no other time-zone handling.
           // The same rule is used for every line in these methods.
           vm.CreatedOn = DateTime.UtcNow.AddHours(5);
           vm.DDate = obj.Date;
           // The voucher number is the prefix plus the parent voucher's BillNo.
           vm.VoucheNo = vno + vv.BillNo.ToString();
           // The longer text is built only for v == 4, or for an opening voucher ("OBV") with no
           // child code of its own.
           if (v == 4 || (vno == "OBV" && vv.JvChildAccounts.ChildCode == "") )
           {
               if (obj.Description.Contains("Making of gold"))
               {
                   vm.Description = obj.Description;
               }
               else
               {
                   vm.Description = obj.Remarks + " " + obj.Amount.ToString() + " " + type + " " + paiding + " From Branch " + getBranch;

                    if (vno == "OBV")
                    {
                        // Example: Amount 500, type "CASH", paiding "Received", ConvertType "Cash"
                        // gives "As Opening 500 CASH Payable  for voucher  No.12". A ConvertType
                        // that differs from type after upper-casing adds the convert-in and
                        // GoldRate wording and the branch name instead.
                        vm.Description = "As Opening " + obj.Amount.ToString() + " " + type + " " + (paiding == "Received" ? "Payable " : "Receivable ") + (type == obj.ConvertType.ToUpper() ? " for voucher  No." + vm.TransactionId.ToString() : " Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Voucher No." + vm.TransactionId.ToString() + " From Branch " + getBranch + "");

                    }
                }
            }
            // This test runs after the block above in every case. The description kept is
            // therefore the Salary text as given, or the form built below. Example: account
            // "Rent", Amount 500, type "CASH", paiding "Paid", TransactionId 12 gives "Rent 500
            // CASH Paid, voucher No:12". A null account leaves a leading space.
            if (obj.Description.Contains("Salary"))
            { vm.Description = obj.Description; }
               else
               {
                   vm.Description = (account != null ? account.ChildName : "") + " " + obj.Amount.ToString() + " " + type + " " + paiding + ", voucher No:" + vm.TransactionId.ToString();

                }
            vm.Type = type;
            vm.BillNo = vv.BillNo;

            // The in-hand line is queued only when v is not 1. For "Making of gold" it also needs
            // a status other than "Paid". Otherwise it needs a CurrencyRate other than exactly
            // 1.01. Unlike the second line, it is queued even when both Dr and Cr are zero.
            if (v != 1 && obj.Description.Contains("Making of gold") && obj.Status != "Paid")
            {
                VouchersEntryList.Add(vm);
            }
            else if (v != 1 && !obj.Description.Contains("Making of gold") && obj.CurrencyRate != Convert.ToDecimal(1.01))
            {
                VouchersEntryList.Add(vm);
            }


           // The counterparty line is built only when an account is passed.
           if( account != null)
           {
               // Stays 0 unless the voucher's child account names a branch. When it is 0, the line
               // keeps the posting voucher's BillNo and TransactionId.
               int id = 0;
               //debit
               var vm1 = new Voucher();
               var noted = new ChildAccount();
               // The counterparty is reloaded by its code inside the transaction, so the line gets
               // its stored names and head and parent codes, not the values sent in.
               noted = accDAL.GetChildByCode(account.ChildCode, tr.Connection, tr);
               if (vv.JvChildAccounts.BranchId != 0)
               {

                   // Max here runs over the vouchers of the branch named on the child account, not
                   // the posting branch. With no vouchers for that branch the query returns 0.
                   id = db.Vouchers.Where(a => a.BranchId == vv.JvChildAccounts.BranchId).Max(a => (int?)a.BillNo + 1) ?? 0;
               }
               vm1.ChildAccount = noted;
               vm1.AccountCode = noted.ChildCode;
               vm1.AccountName = noted.ChildName;
               vm1.HeadCode = noted.HeadCode;
               vm1.ParentCode = noted.ParentCode;

               // For normal receipts and payments this line takes the side opposite the in-hand
               // line, always for tx and never obj.Amount. Example: with v == 4, obj.Amount 600
               // and tx 500, the in-hand line debits 600 while this line credits 500.
               if (paiding == "Received"  && !obj.Description.Contains("Making of gold"))
               {
                   vm1.Cr = FormControl.GetDoubleValue(tx);
                   vm1.Dr = 0;


               }
               else if (paiding != "Received" && !obj.Description.Contains("Making of gold"))
               {
                   vm1.Dr = FormControl.GetDoubleValue(tx);
                   vm1.Cr = 0;


               }
               else if (vv.GoldDetails != null && vv.GoldDetails[0].Status == "Received" && paiding == "Received")
               {
                   vm1.Cr = 0;
                   // This branch and the "Paid"/"Received" branch below post the side opposite to
                   // the in-hand leg.
                   vm1.Dr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx); 
               }
               else if (vv.GoldDetails != null && vv.GoldDetails[0].Status == "Received" && paiding == "Paid")
               {
                   vm1.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                  vm1.Dr = 0; 
               }
                   else if (vv.GoldDetails != null && vv.GoldDetails[0].Status == "Paid" && paiding == "Received")
                   {
                       vm1.Cr = FormControl.GetDoubleValue(tx);
                       vm1.Dr = 0;
                   }
                   else if (vv.GoldDetails != null && vv.GoldDetails[0].Status == "Paid" && paiding == "Paid")
                   {
                       vm1.Dr = FormControl.GetDoubleValue(tx);
                       vm1.Cr = 0;
                   }

               vm1.CreatedOn = DateTime.UtcNow.AddHours(5);
               vm1.DDate = obj.Date;
               vm1.AccountCode = noted.ChildCode;
               vm1.VoucheNo = vm.VoucheNo;
               // A branch on the voucher's child account moves this line to that branch; otherwise
               // the posting branch is used.
               vm1.BranchId = vv.JvChildAccounts.BranchId == 0 ? branchId : vv.JvChildAccounts.BranchId;
               vm1.OrderNO = vv.OrderNO;
               vm1.UserId = userId;
               // With v == 4 the line is typed by the target convert type, upper-cased. A Bank
               // account overrides this with "Bank" just below.
               vm1.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
               if (account.TypeName == "Bank")
               {
                   vm1.Type = "Bank";
                   if (v == 1)
                   {
                       // With v == 1 the in-hand line was not queued, so this bank wording reaches
                       // the list only because vm1 copies the description next.
                       vm.Description = "As Opening " + obj.Amount.ToString() + " " + type + " In Bank for voucher  No." + vv.TransactionId.ToString() + " From Branch " + getBranch+ "";

                   }
               }
               vm1.Description = vm.Description;
               vm1.PaymentType = vm.PaymentType;
               // With a branch on the child account, both TransactionId and BillNo take the next
               // bill number computed for that branch above, so the second line is numbered in
               // that branch's sequence.
               vm1.TransactionId = vv.JvChildAccounts.BranchId == 0 ? vm.TransactionId : id;
               vm1.FormType = vm.FormType;
               vm1.BillNo = vv.JvChildAccounts.BranchId == 0 ? vv.BillNo : id;

               // A second line with no amount on either side is dropped, for example a "Making of
               // gold" entry whose status and paiding match none of the cases above.
               if (vm1.Cr > 0 || vm1.Dr > 0)
               {
                   VouchersEntryList.Add(vm1);
               }

           }

       }
       /// <summary>
       /// Builds the gold lines for one payment. Amounts are pure weights, not currency. The
       /// in-hand line is queued whenever v is not 1, with no description or rate filter. account
       /// must not be null, and obj, tr and vv.JvChildAccounts must be supplied as in VoucherEntry.
       /// </summary>
       public void VoucherEntryForGoldDetails(string type, string vno,int adNo, Voucher vv, string paiding, ChildAccount account, decimal tx, int v, GoldDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
       {

           var vm = new Voucher();
           var note = new ChildAccount();
           var accDAL = new AccountDAL();
           var vDAL = new VouchersDAL();

           vm = new Voucher();
           vm.BranchId = branchId;
           vm.UserId = userId;
           var getBranch = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
           //credit
           if (vv.JvChildAccounts.ChildCode == "")
           {
               // Only an empty string selects the in-hand account here. A null child code falls to
               // the else branch and uses vv.JvChildAccounts as it stands.
               note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
               if (note == null)
               { accDAL.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0.0, 0.0, tr.Connection, tr, 0, ""); note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr); }
           }
           else
           {
               note = vv.JvChildAccounts;
           }

           vm.ChildAccount = note;
           vm.AccountCode = note.ChildCode;
           vm.AccountCode = note.ChildCode;
           vm.AccountName = note.ChildName;
           vm.HeadCode = note.HeadCode;
           vm.ParentCode = note.ParentCode;
           vm.PaymentType = "Gold";
          vv.TransactionId = vv.BillNo;
          vm.FormType = obj.FormType != "Voucher" ? obj.FormType : "Voucher";
          vm.TransactionId = obj.TransactionId != 0 ? obj.TransactionId : vv.TransactionId;
         
           if (paiding == "Received")
           {
               // The in-hand side follows paiding alone: "Received" debits the pure weight,
               // anything else credits it.
               vm.Dr = obj.Pureweight;
               vm.Cr = 0;

           }
           else
           {
               vm.Cr = obj.Pureweight;
               vm.Dr = 0;
           }
           vm.CreatedOn = DateTime.UtcNow.AddHours(5);
           vm.DDate = obj.Date;
           vm.VoucheNo = vno + vv.BillNo.ToString();
           if (v == 4 || (vno == "OBV" && vv.JvChildAccounts.ChildCode == ""))
           {
               // When obj is given, which the code above already requires, the description is its
               // own Description plus the voucher number. The longer forms on the other side of
               // each conditional are not reached for a non-null obj.
               vm.Description = obj != null ? obj.Description + ", voucher No:" + vm.TransactionId.ToString() : obj.MasterType + " " + obj.Net.ToString() + " Gold Of " + obj.Weight.ToString() + " gram  On Point " + obj.Kaat_Point.ToString() + type + " " + paiding + " On GoldRate: " + obj.GoldRate + " for Voucher No." + vm.TransactionId.ToString() + " From Branch " + getBranch;
               if (vno == "OBV")
               {
                   vm.Description = obj != null ? obj.Description + ", voucher No:" + vm.TransactionId.ToString() : "As Opening " + obj.Pureweight.ToString() + " gram " + type + " " + (paiding == "Received" ? "Payable " : "Receivable ") + (type == obj.ConvertType.ToUpper() ? " GoldRate: " + obj.GoldRate + " for Voucher No." + vm.TransactionId.ToString() : " Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Voucher No." + vm.TransactionId.ToString() + " From Branch " + getBranch + "");

               }
           }
           else
           {
               vm.Description = obj != null ? obj.Description + ", voucher No:" + vm.TransactionId.ToString() : obj.MasterType + " " + obj.Net.ToString() + " " + type + " " + paiding + " On GoldRate: " + obj.GoldRate + " for Voucher No." + vm.TransactionId.ToString() + " From Branch " + getBranch;

           }
            vm.Type = type;
            vm.BillNo = vv.BillNo;

            // Unlike the currency method, this line is queued for every v except 1, with no
            // CurrencyRate or status test.
            if (v!=1)
            {
                VouchersEntryList.Add(vm);
            }
            
           

           // The counterparty line needs a non-null ChildCode; account itself must not be null
           // here.
           if (account.ChildCode != null)
           {
               //debit
               var vm1 = new Voucher(); var noted = new ChildAccount();
               noted = accDAL.GetChildByCode(account.ChildCode, tr.Connection, tr);
               vm1.ChildAccount = noted;
               vm1.AccountCode = noted.ChildCode;
               vm1.AccountName = noted.ChildName;
               vm1.HeadCode = noted.HeadCode;
               vm1.ParentCode = noted.ParentCode;
               if (paiding == "Received")
               {
                   // The match on "Gold" is case-sensitive. Only that exact ConvertType posts the
                   // pure weight; any other value posts tx converted by
                   // FormControl.GetDoubleValue.
                   vm1.Cr = obj.ConvertType == "Gold" ? obj.Pureweight : FormControl.GetDoubleValue(tx);
                   vm1.Dr = 0;


               }
               else
               {
                   vm1.Dr = obj.ConvertType == "Gold" ? obj.Pureweight : FormControl.GetDoubleValue(tx);
                   vm1.Cr = 0;


               }
               vm1.CreatedOn = DateTime.UtcNow.AddHours(5);
               vm1.DDate = obj.Date;
               vm1.AccountCode = noted.ChildCode;
               vm1.VoucheNo = vm.VoucheNo;
               vm1.BranchId = branchId;
               vm1.UserId = userId;
               // The line's Type and PaymentType are the upper-cased ConvertType, so
               // obj.ConvertType must not be null. A Bank account then replaces Type with "Bank".
               vm1.Type = obj.ConvertType.ToUpper();
               if (account.TypeName == "Bank")
               {
                   vm1.Type = "Bank";
                   if (v == 1)
                   {
                       vm.Description = obj != null ? obj.Description + ", voucher No:" + vm.TransactionId.ToString() : "As Opening " + obj.Pureweight.ToString() + " " + type + " In Bank for voucher No." + vv.TransactionId.ToString() + " From Branch " + getBranch;

                   }
               }
               vm1.Description = vm.Description;
               vm1.PaymentType = obj.ConvertType.ToUpper();
               vm1.TransactionId = vm.TransactionId;
               vm1.FormType = vm.FormType;
               vm1.BillNo = vv.BillNo;

               if (vm1.Cr > 0 || vm1.Dr > 0)
               {
                   VouchersEntryList.Add(vm1);
               }
           }
       }
       /// <summary>
       /// Builds the online-transfer lines. The first line always goes to the "&lt;type&gt; In
       /// Hand" account, never to the voucher's child account. Its Type is fixed to "CASH" and its
       /// PaymentType to "Online". account must not be null.
       /// </summary>
       public void VoucherEntryForOnline(string type, string vno,int adNo, Voucher vv, string paiding, ChildAccount account, decimal tx, int v, OnlineDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
       {

           var vm = new Voucher();
           var note = new ChildAccount();
           var accDAL = new AccountDAL();
           var vDAL = new VouchersDAL();

           vm = new Voucher();
           vm.BranchId = branchId;
           vm.UserId = userId;
           var getBranch = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();
           note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
           if (note == null)
           { accDAL.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0.0, 0.0, tr.Connection, tr, 0, ""); note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr); }


           vm.ChildAccount = note;
           vm.AccountCode = note.ChildCode;
           vm.AccountName = note.ChildName;
           vm.HeadCode = note.HeadCode;
           vm.ParentCode = note.ParentCode;
           vm.OrderNO = vv.OrderNO;
           vm.PaymentType = "Online";
           vm.FormType = obj.FormType != "Voucher" ? obj.FormType : "Voucher";
           vv.TransactionId = vv.BillNo;
            vm.TransactionId = obj.TransactionId != 0 ? obj.TransactionId : vv.TransactionId;
           if (paiding == "Received")
           {
               // The in-hand amount is Net less Amount when the two differ, else Net. Examples:
               // Net 1000 and Amount 50 give 950; Net 500 and Amount 500 give 500. Receipts debit
               // it and payments credit it.
               vm.Dr = obj.Net != obj.Amount ? (obj.Net - obj.Amount) : obj.Net;
               vm.Cr = 0;

           }
           else
           {
               vm.Cr = obj.Net != obj.Amount ? (obj.Net - obj.Amount) : obj.Net;
               vm.Dr = 0;
           }
           vm.CreatedOn = DateTime.UtcNow.AddHours(5);
           vm.DDate = obj.Date;
           vm.VoucheNo = vno + vv.BillNo.ToString();
           // A description is written only for v == 4 or an opening voucher. In every other case
           // Description stays unset on both lines.
           if (v == 4 || vno == "OBV")
           {
               if (obj.Description.Contains("Salary"))
               {
                   vm.Description = obj.Description;
               }
               else
               {
                   // obj.BankDetail.Bank must be loaded, because the bank name is read for every
                   // non-Salary description in this branch.
                   vm.Description = obj.Amount.ToString() + " Cash " + (paiding) + (paiding == "Received" ? " in " : " from ") + obj.BankDetail.Bank.BankName + " for Voucher No." + vm.TransactionId.ToString();
                   if (vno == "OBV")
                   {
                       vm.Description = "As Opening " + obj.Amount.ToString() + " Cash" + (paiding == "Received" ? "Payable" : "Receivable") + " for Voucher No." + vm.TransactionId.ToString();

                   }
               }
           }
            vm.Type ="CASH";
            vm.BillNo = vv.BillNo;

            if (v != 1)
            {
                VouchersEntryList.Add(vm);
            }
           

           //debit

           if (account.ChildCode != null)
           {

               var vm1 = new Voucher(); var noted = new ChildAccount();
               noted = accDAL.GetChildByCode(account.ChildCode, tr.Connection, tr);
               vm1.ChildAccount = noted;
               vm1.AccountCode = noted.ChildCode;
               vm1.AccountName = noted.ChildName;
               vm1.HeadCode = noted.HeadCode;
               vm1.ParentCode = noted.ParentCode;
               if (paiding == "Received")
               {
                   // The counterparty line uses tx, not the Net/Amount figure above. The two lines
                   // balance only when the caller passes a matching tx.
                   vm1.Cr = FormControl.GetDoubleValue(tx);
                   vm1.Dr = 0;


               }
               else
               {
                   vm1.Dr = FormControl.GetDoubleValue(tx);
                   vm1.Cr = 0;


               }
               vm1.CreatedOn = DateTime.UtcNow.AddHours(5);
               vm1.DDate = obj.Date;
               vm1.AccountCode = noted.ChildCode;
               vm1.VoucheNo = vm.VoucheNo;
               vm1.BranchId = branchId;
               // The counterparty line takes its OrderNO from adNo, while the in-hand line uses
               // the voucher's OrderNO.
               vm1.OrderNO = adNo;
               vm1.UserId = userId;
               vm1.Type =vm.Type;
               vm1.Description = vm.Description;
               vm1.PaymentType = vm.PaymentType;
               vm1.TransactionId = vm.TransactionId;
               vm1.FormType = vm.FormType;
               vm1.BillNo = vv.BillNo;

               if (vm1.Cr > 0 || vm1.Dr > 0)
               {
                   VouchersEntryList.Add(vm1);
               }
           }
       }

       /// <summary>
       /// Builds the cheque lines. The first line always uses the "&lt;type&gt; In Hand" account,
       /// with FormType fixed to "Voucher" and Type fixed to "CASH". account must not be null.
       /// </summary>
       public void VoucherEntryForCheque(string type, string vno, int adNo, Voucher vv, string paiding, ChildAccount account, decimal tx, int v, ChequeDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
       {

           var vm = new Voucher();
           var note = new ChildAccount();
           var accDAL = new AccountDAL();
           var vDAL = new VouchersDAL();

           vm = new Voucher();
           vm.BranchId = branchId;
           vm.UserId = userId;
           note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
           if (note == null)
           { accDAL.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0.0, 0.0, tr.Connection, tr, 0, ""); note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr); }

           //credit
           note = accDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
           vm.ChildAccount = note;
           vm.AccountCode = note.ChildCode;
           vm.AccountCode = note.ChildCode;
           vm.AccountName = note.ChildName;
           vm.HeadCode = note.HeadCode;
           vm.ParentCode = note.ParentCode;
           vm.FormType = "Voucher";
           vm.PaymentType = "Cheque";
           // The cheque line keeps the voucher's own TransactionId. Unlike the other methods, it
           // does not replace it with BillNo or take a detail-level id.
           vm.TransactionId = vv.TransactionId;
           if (paiding == "Received")
           {
               vm.Dr =v==4? obj.Amount:FormControl.GetDoubleValue(tx);
               vm.Cr = 0;

           }
           else
           {
               vm.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
               vm.Dr = 0;
           }
           vm.CreatedOn = DateTime.UtcNow.AddHours(5);
           vm.DDate = obj.Date;
           // The voucher number comes from VouchersDAL.CreateVNO with the prefix and the
           // controller's index field, not from prefix plus BillNo. The counterparty line reuses
           // it.
           vm.VoucheNo = vDAL.CreateVNO(vno, tr.Connection, tr, index);
           if (v == 4 || vno == "OBV")
           {
               // With v == 4 or "OBV", a ConvertType of "CASH" in any letter case gives the plain
               // wording. Any other ConvertType adds the convert-in text and GoldRate.
               vm.Description = obj.Amount.ToString() + " " + type + " " + paiding + (obj.ConvertType.ToUpper() == "CASH" ? " for Voucher No." + vv.TransactionId.ToString() : " Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Voucher No." + vv.TransactionId.ToString());
               if (vno == "OBV")
               {
                   vm.Description = "As Opening " + obj.Amount.ToString() + " " + type + " " + (paiding == "Received" ? "Payable " : "Receivable ") + (obj.ConvertType.ToUpper() == "CASH" ? " for Voucher No." + vv.TransactionId.ToString() : " Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Voucher No." + vv.TransactionId.ToString() + "");

               }
           }
            vm.Type ="CASH";
            vm.BillNo = vv.BillNo;

            if (v != 1)
            {
                VouchersEntryList.Add(vm);
            }
           

           // debit
           if (account.ChildCode != null)
           {

               var vm1 = new Voucher(); var noted = new ChildAccount();
               noted = accDAL.GetChildByCode(account.ChildCode, tr.Connection, tr);
               vm1.ChildAccount = noted;
               vm1.AccountCode = noted.ChildCode;
               vm1.AccountName = noted.ChildName;
               vm1.HeadCode = noted.HeadCode;
               vm1.ParentCode = noted.ParentCode;
               if (paiding == "Received")
               {
                   vm1.Cr = FormControl.GetDoubleValue(tx);
                   vm1.Dr = 0;


               }
               else
               {
                   vm1.Dr = FormControl.GetDoubleValue(tx);
                   vm1.Cr = 0;


               }
               vm1.CreatedOn = DateTime.UtcNow.AddHours(5);
               vm1.DDate = obj.Date;
               vm1.AccountCode = noted.ChildCode;
               vm1.VoucheNo = vm.VoucheNo;
               vm1.BranchId = branchId;
               vm1.UserId = userId;
               // With v == 4 the counterparty line is typed by the upper-cased ConvertType,
               // otherwise by type. A Bank account replaces either with "Bank".
               vm1.Type =v==4? obj.ConvertType.ToUpper():type;
               if (account.TypeName == "Bank")
               {
                   vm1.Type = "Bank";
                   if (v == 1)
                   {
                       // As in VoucherEntry, with v == 1 the in-hand line is not queued, so this
                       // text survives only through the copy into vm1 below.
                       vm.Description = "As Opening " + obj.Amount.ToString() + " " + type + " In Bank for voucher No." + vv.TransactionId.ToString() + "";

                   }
               }
               vm1.Description = vm.Description;
                   vm1.TransactionId = vm.TransactionId;
                   vm1.FormType = vm.FormType;
               vm1.PaymentType = vm.PaymentType;
               vm1.BillNo = vv.BillNo;

               if (vm1.Cr > 0 || vm1.Dr > 0)
               {
                   VouchersEntryList.Add(vm1);
               }
           }
       }
        /// <summary>
        /// Returns one more than the highest TransactionId stored for the form type and branch, or
        /// 1 when none exists. It opens its own connection and runs outside any caller's
        /// SqlTransaction.
        /// </summary>
        public int transid(string FormType, int branchId)
        {

            SqlConnection cn = new SqlConnection(DALHelper.ConnectionString);
            cn.Open();
            SqlCommand cmd = new SqlCommand("select MAX(TransactionId) as TransactionId from Vouchers where FormType = @FormType and BranchId= @BranchId  ", cn);
            // A null FormType is sent as an empty string, so it matches only rows whose FormType
            // is empty.
            cmd.Parameters.AddWithValue("@FormType", FormType ?? "");
            cmd.Parameters.AddWithValue("@BranchId", branchId);
            SqlDataReader dr = null;
            int transId = 0;

            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // MAX returns a single row even when nothing matches, with NULL in that case.
                    // Example: no rows gives 1; a stored maximum of 41 gives 42.
                    if (dr["TransactionId"] == DBNull.Value)
                        transId = 1;
                    else
                        transId = Convert.ToInt32(dr["TransactionId"]) + 1;
                }
            }
            catch (Exception ex) { throw ex; }
            finally { if (dr != null) dr.Close(); cn.Close(); }

            // Exceptions are rethrown after the reader and connection are closed in finally, so
            // the method returns only when the query succeeded.
            return transId;
        }
    }
}
