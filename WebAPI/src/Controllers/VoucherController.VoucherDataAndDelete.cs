/*
 * Builds double-entry voucher lines for a transaction and provides endpoints that read or
 * soft-delete vouchers in the caller's branch. VoucherEntry posts a first line to a given child
 * account, or to a "type In Hand" account that it creates if needed inside the caller's SQL
 * transaction. It can add a counter line on a second account that shares the first line's voucher
 * number. Lines go into the caller's list rather than being saved here. Each endpoint resolves the
 * user's branch from their identity and filters by it. Deletion marks the voucher and its linked
 * gold, currency and online details "Deleted" and zeroes their links instead of removing rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using BusinesEntities;
using DAL;
using WebAPI;
using WebAPI.Core;
using WebAPI.Models;

namespace WebAPI.Controllers
{

    public partial class VoucherController : ApiController
    {            
        List<Voucher> VouchersEntryList = new List<Voucher>();

        /// <summary>
        /// paiding "Received" puts the amount on the debit side of the first line, and any other
        /// value puts it on the credit side. With v of 4, the first line uses obj.Amount instead of
        /// tx, and v of 1 keeps the first line out of the list. Lines are appended to the ref list,
        /// and the only database write here is the possible account creation.
        /// </summary>
        public void VoucherEntry(string type, string vno, int adNo,Voucher vv, string paiding, ChildAccount account, decimal? tx, int v, CurrencyDetail obj, SqlTransaction tr, int branchId,string userId, ref List<Voucher> vouchers)
        {
            Voucher vouchers1, vouchers2;

            //Account Entry
            ChildAccount cA = new ChildAccount();
            AccountDAL AccountDAL = new AccountDAL();
            VouchersDAL VouchersDAL = new VouchersDAL();

            vouchers1 = new Voucher();
			vouchers1.BranchId = branchId;
            vouchers1.UserId = userId;
            // Branch name is used only in the bank opening description below.
            string value = db.Branchs.Where(a => a.id == branchId).Select(a => a.name).FirstOrDefault();

            // When the voucher's own child account has no code, the line posts to "<type> In Hand"
            // under "Current Asset", so a type of "Gold" gives "Gold In Hand".
            if (string.IsNullOrEmpty(vv.JvChildAccounts.ChildCode))//for gold not currency
            {
                cA = AccountDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection,tr);
                // The lookup, create and lookup again all run on the same transaction, so the new
                // account is visible to the second read and rolls back with the caller's work.
                if (cA == null)
                {
                    AccountDAL.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr,0,"");
                    cA = AccountDAL.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
                }
            }
            else
            {
                cA = vv.JvChildAccounts;
            } 
            vouchers1.ChildAccount = cA;
            vouchers1.AccountCode = cA.ChildCode;
            vouchers1.AccountCode = cA.ChildCode; 
            vouchers1.AccountName = cA.ChildName;
            vouchers1.HeadCode = cA.HeadCode;
            vouchers1.ParentCode = cA.ParentCode;
            vouchers1.OrderNO = vv.OrderNO;
			vouchers1.BranchId = branchId;
			vouchers1.FormType="Voucher";
          
            // "Making" is checked before "Safi", so remarks mentioning both give "Making", and
            // anything else gives "Cash". Remarks must be non-null here.
            vouchers1.PaymentType = obj.Remarks.Contains("Making") ? "Making" : (obj.Remarks.Contains("Safi") ? "Safi" : "Cash");
             vouchers1.TransactionId = vv.TransactionId;
             
            if (paiding == "Received")
            {
               
                vouchers1.Dr = (v == 4 ) ? obj.Amount : FormControl.GetDoubleValue(tx);
                vouchers1.Cr = 0;
            }
            else
            {
                vouchers1.Cr = (v == 4) ? obj.Amount : FormControl.GetDoubleValue(tx);
                vouchers1.Dr = 0;
            }
            vouchers1.CreatedOn = DateTime.UtcNow.AddHours(5);
            vouchers1.DDate = obj.Date;
            // The counter line copies this number, so both sides of the entry share one voucher
            // number.
            vouchers1.VoucheNo = VouchersDAL.CreateVNO(vno , tr.Connection, tr,index);
            vouchers1.Description = vv.Description;
            vouchers1.Type = type;
            vouchers1.BillNo = vv.BillNo;
            // RID holds the month number of DDate, for example 3 for a March date.
            vouchers1.RID = vouchers1.DDate.Month;//for reverse record when we will revert
            // With v of 1 the first line is still built, because its voucher number, description
            // and payment type feed the counter line.
            if (v != 1)
            {
                vouchers.Add(vouchers1);
            }
            if (account != null)
            {
                vouchers2 = new Voucher();
                ChildAccount cA1 = new ChildAccount();
                // The counter account is re-read by code within the transaction, so its names and
                // codes come from the stored row and not from the passed object.
                cA1 =AccountDAL.GetChildByCode(account.ChildCode, tr.Connection, tr);
               
                vouchers2.ChildAccount = cA1;
                vouchers2.AccountCode = cA1.ChildCode;
                vouchers2.AccountName = cA1.ChildName;
                vouchers2.HeadCode = cA1.HeadCode;
                vouchers2.ParentCode = cA1.ParentCode;
                if (paiding == "Received")
                {
                    // For "Making of gold" or "Safi of gold" descriptions, the received counter
                    // line carries tx on both debit and credit. Otherwise it is a plain credit
                    // that balances the first line's debit.
                    if(obj.Description.Contains("Making of gold") || obj.Description.Contains("Safi of gold"))
                    {
                        vouchers2.Cr =FormControl.GetDoubleValue(tx);
                        vouchers2.Dr =FormControl.GetDoubleValue(tx);
                    }
                    else
                    {
                        vouchers2.Cr =FormControl.GetDoubleValue(tx);
                        vouchers2.Dr = 0;
                    }
                   
                }
                else
                {
                    vouchers2.Dr = FormControl.GetDoubleValue(tx);
                    vouchers2.Cr = 0;
                }
                vouchers2.CreatedOn = DateTime.UtcNow.AddHours(5);

                vouchers2.DDate = obj.Date;
                vouchers2.AccountCode = cA1.ChildCode;
                vouchers2.VoucheNo = vouchers1.VoucheNo;
				// A branch id of 0 on the voucher's child account falls back to the caller's
				// branch.
				vouchers2.BranchId = vv.JvChildAccounts.BranchId == 0?  branchId : vv.JvChildAccounts.BranchId;
				vouchers2.OrderNO = vv.OrderNO;
                vouchers2.UserId = userId;
                // With v of 4 the line type is the upper-cased conversion type, and a bank account
                // overrides either value with "Bank".
                vouchers2.Type = (v == 4) ? obj.ConvertType.ToUpper() : type;
                if(account.TypeName== "Bank")
                {
                    vouchers2.Type = "Bank";
                    // The first line's description is rewritten before it is copied into the
                    // counter line below, so both lines carry the opening text. Even with v of 1,
                    // where only the counter line is listed, that line still gets the text.
                    if(v==1)
                    {
                        vouchers1.Description ="As Opening "+ obj.Amount + " "+ type + " In Bank for voucher  No." + vv.TransactionId+" From Branch" + value;
                    }
                }
                vouchers2.Description = vouchers1.Description;
                vouchers2.PaymentType = vouchers1.PaymentType;
                vouchers2.TransactionId = vouchers1.TransactionId;
				vouchers2.FormType = vouchers1.FormType;
                 vouchers2.BillNo = vv.BillNo;
                // Zero or negative amounts on both sides drop the counter line. For example, a tx
                // of 0 adds nothing.
                if (vouchers2.Cr > 0 || vouchers2.Dr > 0)
                {
                    vouchers.Add(vouchers2);
                }
                
            }
        }

        /// <summary>
        /// Returns the first live line of a bill, where Status null excludes soft-deleted rows. The
        /// body is null when nothing matches.
        /// </summary>
        [Authorize]
        [HttpGet]
		[Route("api/voucher/GetVoucherData")]
        public HttpResponseMessage GetVoucherData(int? voucherId)
        {
            Voucher voucherList = new Voucher();
			try
            {
                string userId = User.Identity.GetUserId();
				// SingleOrDefault yields branch 0 when the user row is missing, which then matches
				// only rows stored with branch 0.
				int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
				voucherList = db.Vouchers.Where(a => a.BillNo == voucherId && a.FormType == "Voucher" && a.Status == null && a.BranchId == branchId).FirstOrDefault();
                return Request.CreateResponse(HttpStatusCode.OK,voucherList);
            }
            catch (Exception ex)
            {
                // The exception is discarded and the client gets only a generic message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { error = "internal server error" });
            }
        }
        /// <summary>
        /// Lists received voucher gold details in the user's branch with ItemId 15 and a Kaat_Point
        /// of zero.
        /// </summary>
        [Authorize]
        [HttpGet]
		[Route("api/voucher/GetScrapGoldbar")]
        public HttpResponseMessage GetScrapGoldbar()
        {
            Voucher voucherList = new Voucher();
			try
            {
                string userId = User.Identity.GetUserId();
				int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
				var goldList = db.GoldDetails.Where(a => a.ItemId == 15 && a.BranchId == branchId && a.FormType =="Voucher" && a.Status == "Received" && a.Kaat_Point == 0).ToList();
                return Request.CreateResponse(HttpStatusCode.OK,goldList);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { error = "internal server error" });
            }
        }

        /// <summary>
        /// This is a soft delete: rows stay in the tables with their status changed and their bill
        /// and transaction links cleared.
        /// </summary>
        [Authorize]
        [HttpGet]
		[Route("api/voucher/VoucherDelete")]
        public HttpResponseMessage VoucherDelete(int? voucherId)
        {
            Voucher voucherList = new Voucher();
			try
            {
                string userId = User.Identity.GetUserId();
				int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                
                List<Voucher> vouchers = new List<Voucher>();

                // Delete all trasction of vouchers
                vouchers = db.Vouchers.Where(a => a.BillNo == voucherId && a.FormType == "Voucher" && a.BranchId == branchId).ToList();
                // The transaction id is captured before the loop zeroes it, because the detail
                // queries below rely on it. It is 0 when no voucher matched.
                int VhrTransactionId = (vouchers.Select(a => a.TransactionId)).FirstOrDefault();
                if (vouchers != null)
                {
                    foreach (var item in vouchers)
                    {
                        // Zeroing BillNo and TransactionId stops later bill or transaction lookups
                        // from finding these lines. Each item is saved individually as it is
                        // changed.
                        item.Status = "Deleted";
                        item.BillNo=0;
                        item.TransactionId = 0;
                        db.SaveChanges();
                    }

                    // Delete Golddetail
                    var goldlist = new List<GoldDetail>();
                    // Gold, currency and online details are found through the captured transaction
                    // id and unlinked the same way as the voucher lines.
                    foreach (var item in db.GoldDetails.Where(a =>a.TransactionId == VhrTransactionId && a.FormType == "Voucher" && a.BranchId == branchId).ToList())
                    {
                        item.Status = "Deleted";
                        item.TransactionId = 0;
                        db.SaveChanges();
                    }
                    //Delete Currency detail
                    var currencylist = new List<CurrencyDetail>();
                    foreach (var item in db.CurrencyDetails.Where(a => a.TransactionId == VhrTransactionId && a.FormType == "Voucher" && a.BranchId == branchId).ToList())
                    {
                        item.Status = "Deleted";
                        item.TransactionId = 0;
                        db.SaveChanges();
                    }
                    // Delete Online detail
                    var onlineList = new List<OnlineDetail>();
                    foreach (var item in db.OnlineDetails.Where(a =>a.TransactionId == VhrTransactionId && a.FormType == "Voucher" && a.BranchId == branchId).ToList())
                    {
                        item.Status = "Deleted";
                        item.TransactionId = 0;
                        db.SaveChanges();
                    }

                    // Success is reported after all four groups have been marked.
                    return Request.CreateResponse(HttpStatusCode.OK, new { message = "Delete Successfully" });
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.OK, new { message = "Not Found" });
                }

            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { error = "internal server error" });
            }
        }
    }
}
