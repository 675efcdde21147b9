/*
 * Serves authorised HTTP endpoints for orders: sign-out, the highest order number, the count of
 * pending orders in the caller's branch, loading one pending order with its lines, stones and
 * payment rows, and cancelling a pending order. Reads use the controller's own
 * ApplicationDbContext field. Cancelling opens a second context with an explicit transaction and
 * passes its SqlTransaction to PartyDAL, so the logs, a stored procedure and the status change
 * commit or roll back together. The VoucherEntry methods each build a pair of opposite-sided
 * Voucher rows for one payment on a caller's SqlTransaction and append them to the shared
 * VouchersEntryList, so entries from successive calls pile up in call order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using WebAPI.Models;
using WebAPI.Providers;
using BusinesEntities;
using DAL;
using WebAPI.Core;
using System.Data.Entity;
using Microsoft.AspNet.Identity;
using System.Transactions;

namespace WebAPI.Controllers
{
    /// <summary>
    /// Endpoints are reached through attribute routes, so each action carries its own Route
    /// attribute.
    /// </summary>
    public class OrderController : ApiController
    {
        /// <summary>
        /// Accumulates vouchers from every VoucherEntry call on this controller instance; the
        /// methods here only append to it and never clear it.
        /// </summary>
        List<Voucher> VouchersEntryList = new List<Voucher>();
        /// <summary>
        /// Context shared by the read endpoints; OrderDelete uses its own context for its
        /// transactional writes.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();
        /// <summary>
        /// Passed unchanged to every CreateVNO call below; nothing in this class changes it from 0.
        /// </summary>
        int index = 0;

        /// <summary>
        /// Always answers 200 once the sign-out calls return, whether or not any of the schemes had
        /// an active sign-in.
        /// </summary>
        [Authorize]
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/logOut")]
        public HttpResponseMessage LogOut()
        {
            var ctx = HttpContext.Current.GetOwinContext();
            var authManager = ctx.Authentication;
            // The two two-factor schemes are named by string, while the others come from
            // DefaultAuthenticationTypes constants.
            authManager.SignOut("TwoFactorRememberBrowser");
            authManager.SignOut("TwoFactorCookie");
            authManager.SignOut(DefaultAuthenticationTypes.ApplicationCookie);
            authManager.SignOut(DefaultAuthenticationTypes.ExternalCookie);
            authManager.SignOut(DefaultAuthenticationTypes.ExternalBearer);
            authManager.SignOut();
            return Request.CreateResponse(HttpStatusCode.OK,
                       new
                       {
                           Message = "user loggedOut successfully."
                       });
        }


        [Authorize]
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/order/OrderMax")]
        public HttpResponseMessage OrderMax()
        {
            // Casting to int? makes Max return null on an empty Orders table instead of throwing,
            // and ?? turns that into 0; with orders 5 and 9 the result is 9, with no orders it is
            // 0.
            var maxOrderNo = db.Orders.Max(u => (int?)u.OrderNo) ?? 0;
            return Request.CreateResponse(HttpStatusCode.OK,
                       new
                       {
                           message = "order max no fetched successfully.",
                           maxOrderNo = maxOrderNo
                       });
        }


        [Authorize]
        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/order/pendingCount")]
        public HttpResponseMessage PendingOrderCount()
        {
            // The branch is looked up from the Users table for the signed-in user's id, so the
            // count is limited to that user's branch.
            var userId = User.Identity.GetUserId();
            // SingleOrDefault yields 0 when no user row matches, which then counts only orders
            // with BranchId 0; it throws if two users share the id.
            int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

            // Only the exact status text "Pending" is counted; clients read the result under the
            // maxOrderNo key.
            var count = db.Orders.Where(a => a.Status == "Pending" && a.BranchId == branchId).Count();
            return Request.CreateResponse(HttpStatusCode.OK,
                       new
                       {
                           message = "order count fetched successfully.",
                           maxOrderNo = count
                       });
        }
        /// <summary>
        /// The route constraint accepts only integer order numbers; anything else fails to match
        /// this route.
        /// </summary>
        [System.Web.Http.HttpGet]
        [Authorize]
        [System.Web.Http.Route("api/order/getOrder/{OrderNo:int}")]
        public HttpResponseMessage getOrder(int OrderNo)
        {
            Order order = new Order();
            List<OrderDetail> details = new List<OrderDetail>();
            List<OrderStoneDetail> orderStoneDetails = new List<OrderStoneDetail>();
            PaymentVm paymenVm = new PaymentVm();
            ChildAccount account = new ChildAccount();
            AccountMaster accm = new AccountMaster();
            ChildAccount accc = new ChildAccount();
            List<CurrencyDetail> currencyd = new List<CurrencyDetail>();
            List<GoldDetail> goldDetails = new List<GoldDetail>();
            List<ChequeDetail> chequeDetails = new List<ChequeDetail>();
            List<OrderStoneDetail> stonedetails = new List<OrderStoneDetail>();
            List<OrderImages> OrderImagesList = new List<OrderImages>();
            Design _wip = new Design();
            // Only a Pending order is returned; if several pending orders share the OrderNo, the
            // first one the database returns is used.
            order = db.Orders
                      .Where(a => a.OrderNo == OrderNo && a.Status == "Pending").FirstOrDefault();
            if (order != null)
            {
                // Lines are joined on OrdersNo, while the payment rows further down are joined on
                // OrderNo, so the order carries two separate keys.
                details = db.OrderDetails.Where(a => a.OrdersNo == order.OrdersNo).ToList();
                foreach (var item in details)
                {
                    // Item and design are looked up one query per line, and either stays null when
                    // its id has no match.
                    item.Item = db.Items.Where(a => a.ItemId == item.ItemId).FirstOrDefault();
                    item.Design = db.Designs.Where(a => a.id == item.DesignId).FirstOrDefault();
                    // Starting from an empty list lets the stone loop below run zero times for
                    // lines with neither TagNo nor LineItemId.
                    item.OrderStoneDetails = new List<OrderStoneDetail>();
                    if (!string.IsNullOrEmpty(item.TagNo) || !string.IsNullOrEmpty(item.LineItemId))
                    {
                        // Stones are fetched by the order's OrdersNo, not per line, so every
                        // qualifying line gets the whole order's stone rows.
                        item.OrderStoneDetails = db.OrderStoneDetails.Where(a => a.OrderNo == item.OrdersNo).ToList();
                        // An image matches when its upper-cased TagNo equals the line's TagNo, or
                        // when its TagNo equals the line's LineItemId.
                        item.OrderImages = db.OrderImages.Where(a => a.TagNo.ToUpper() == item.TagNo || a.TagNo == item.LineItemId).ToList();
                    }
                    foreach (var st in item.OrderStoneDetails)
                    {
                        // Each stone reference is resolved with its own query; a missing id leaves
                        // that property null.
                        st.StonesName = db.StonesNames.Where(a => a.StoneId == st.StoneId).FirstOrDefault();
                        st.StonesType = db.StonesTypes.Where(a => a.StoneTypeId == st.StoneTypeId).FirstOrDefault();
                        st.StoneColor = db.StoneColors.Where(a => a.ColorId == st.ColorId).FirstOrDefault();
                        st.StoneCut = db.StoneCuts.Where(a => a.CutId == st.CutId).FirstOrDefault();
                        st.StoneClearity = db.StoneClearities.Where(a => a.ClearityId == st.ClearityId).FirstOrDefault();
                        // Several lines can load the same stone rows. Because the context hands
                        // back the same tracked instance for a row it has already loaded, this
                        // check keeps each stone only once in the flat list.
                        if (!stonedetails.Contains(st))
                            stonedetails.Add(st);
                    }
                }
                order.OrderDetails = details;
                {
                    // The customer account and its master record are both found through AccountNo,
                    // and the salesman account through SaleMenChildCode.
                    account = db.ChildAccounts.Where(a => a.ChildCode == order.AccountNo).FirstOrDefault();
                    accc = db.ChildAccounts.Where(a => a.ChildCode == order.SaleMenChildCode).FirstOrDefault();
                    accm = db.AccountMasters.Where(a => a.ChildCode == order.AccountNo).FirstOrDefault();
                    order.SalesMenAccount = accc;
                    account.AccountMasters = accm;
                    paymenVm.ChildAccount = account;
                    order.paymentVm = paymenVm;
                    // Cash, gold and online rows are linked to the order by OrderNo and FormType
                    // "Order", the same key and form type the voucher methods below write.
                    currencyd = db.CurrencyDetails.Where(a => a.TransactionId == order.OrderNo && a.FormType == "Order").ToList();
                    order.paymentVm.CurrencyDetails = currencyd;
                    goldDetails = db.GoldDetails.Where(a => a.TransactionId == order.OrderNo && a.FormType == "Order").ToList();
                    order.paymentVm.GoldDetails = goldDetails;
                    order.paymentVm.OnlineDetails = db.OnlineDetails.Where(a => a.TransactionId == order.OrderNo && a.FormType == "Order").ToList();
                }
                // The lines and the flattened, de-duplicated stone list are also returned beside
                // the order itself.
                return Request.CreateResponse(HttpStatusCode.OK,
                      new
                      {
                          message = "order fetched successfully.",
                          order = order,
                          details = details,
                          stonedetails = stonedetails,
                          OrderImagesList = OrderImagesList

                      });
            }
            else
            {
                // A missing order and a non-pending order both get the same 400 response.
                return Request.CreateResponse(HttpStatusCode.BadRequest,
                      new
                      {
                          Message = "order not in pending state or does not exist"
                      });
            }
        }

        /// <summary>
        /// The parameter is nullable, but the int route constraint means the action is reached only
        /// with a value.
        /// </summary>
        [Authorize]
        [System.Web.Http.HttpDelete]
        [System.Web.Http.Route("api/order/deleteOrder/{OrderNo:int}")]
        public HttpResponseMessage OrderDelete(int? OrderNo)
        {
            Order order = new Order();

            List<Voucher> vouchers = new List<Voucher>();
            List<OrderDetail> details = new List<OrderDetail>();

            // A separate context keeps this transaction apart from the shared db field used by the
            // read endpoints.
            using (var dbctxTran = new WebAPI.Models.ApplicationDbContext())
            {
                // If anything throws before Commit, disposing the transaction rolls back the logs,
                // the procedure's work and the status change together.
                using (var transaction = dbctxTran.Database.BeginTransaction())
                {
                    // The underlying SqlTransaction is pulled out so that the ADO.NET calls in
                    // PartyDAL enlist in the same transaction as this context.
                    SqlTransaction tran = dbctxTran.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;

                    // SingleOrDefault throws if more than one pending order has this number, and
                    // returns null when none does.
                    order = dbctxTran.Orders.Where(a => a.OrderNo == OrderNo && a.Status == "Pending").SingleOrDefault() as Order;
                    if (order != null)
                    {
                        // The entity is already tracked from the query, and marking only Status as
                        // modified makes SaveChanges update just that column.
                        order.Status = "Deleted";
                        dbctxTran.Orders.Attach(order);
                        dbctxTran.Entry(order).Property(x => x.Status).IsModified = true;
                        details = dbctxTran.OrderDetails.Where(a => a.OrdersNo == order.OrdersNo).ToList();

                        foreach (var det in details)
                        {
                            // One delete log is written per order line, inside the open
                            // transaction.
                            new PartyDAL().AddOrderDeleteLog(det, tran);
                        }
                        vouchers = db.Vouchers.Where(a => a.TransactionId == order.OrdersNo && a.FormType == "Order" && (a.Status == null || a.Status == "")).ToList();

                        // Parameters bind by position to @p0, @p1 and @p2: the order's OrdersNo,
                        // the form type "Order" and its branch id.
                        dbctxTran.Database.ExecuteSqlCommand("EXEC DeleteAPI @p0, @p1, @p2", order.OrdersNo, "Order", order.BranchId);
                        // The Status change is written only here, after the stored procedure has
                        // run, and both become durable at Commit.
                        dbctxTran.SaveChanges();
                        transaction.Commit();

                        return Request.CreateResponse(HttpStatusCode.OK,
                            new
                            {
                                Message = "order canceled successfully."
                            });
                    }
                    else
                    {
                        // Nothing has been written yet, so the rollback only ends the transaction
                        // before the 400 response.
                        transaction.Rollback();
                        return Request.CreateResponse(HttpStatusCode.BadRequest,
                            new
                            {
                                Message = "order not in pending state or does not exist"
                            });
                    }

                }
                  
            }
        }
        /// <summary>
        /// Runs the given SQL text as a non-query on the transaction's own connection, opening that
        /// connection first if it is closed, so the statement joins the caller's transaction.
        /// </summary>
        public void Delete(string query, SqlTransaction tran)
        {
            using (var cmd = new SqlCommand(query, tran.Connection, tran))
            {
                cmd.CommandType = System.Data.CommandType.Text;
                try
                {
                    if (tran.Connection.State == System.Data.ConnectionState.Closed)
                        tran.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown, so the caller's transaction handling decides
                    // whether to roll back.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Builds a cash voucher on the "&lt;type&gt; In Hand" current-asset account and, when
        /// accountcode is given, a counter voucher on that account with the opposite side. For
        /// example, paiding "Received" with tx 500 gives In Hand Dr 500 and party Cr 500; any other
        /// paiding value swaps the sides.
        /// </summary>
        public void VoucherEntry(string type, string vno, int adNo, Order order, string paiding, string accountcode, decimal? tx, int v, CurrencyDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher s = new Voucher();
            Voucher v1;
            ChildAccount account = new ChildAccount();
            AccountDAL dal = new AccountDAL();
            var voucherDal = new DAL.VouchersDAL();
            s = new Voucher();
            s.BranchId = branchId;
            s.UserId = userId;
            // With no counter account, the type becomes "ORDER", so the asset side goes to "ORDER
            // In Hand".
            type = accountcode == null ? "ORDER" : type;
            {
                // Get-or-create: the asset account is made on first use and then read back inside
                // the same transaction, so the new row is visible.
                account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
                if (account == null)
                {
                    dal.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0d, 0d, tr.Connection, tr, 0, "");
                    account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
                }
                s.ChildAccount = account;
                s.AccountCode = account.ChildCode;
                s.AccountName = account.ChildName;
                s.HeadCode = account.HeadCode;
                s.ParentCode = account.ParentCode;
                s.FormType = "Order";
                s.TransactionId = order.OrderNo;
                s.PaymentType = "Cash";
                // When v is 4 the asset amount comes from the CurrencyDetail's Amount, so obj must
                // be supplied in that case; otherwise tx is converted.
                if (paiding == "Received")
                {
                    s.Dr = (v == 4 ? obj.Amount : tx.GetDoubleValue());
                    s.Cr = 0;
                }
                else
                {
                    s.Cr = (v == 4 ? obj.Amount : tx.GetDoubleValue());
                    s.Dr = 0;
                }
                // A positive BillNo on the new voucher picks the CurrencyDetail's date; otherwise
                // the order date is used.
                s.DDate = s.BillNo > 0 ? obj.Date : order.OrderDate;
                // Creation time is stored as UTC shifted forward by five hours.
                s.CreatedOn = System.DateTime.UtcNow.AddHours(5);
                // The number is built from the vno prefix; the counter voucher reuses it so both
                // sides share one voucher number.
                s.VoucheNo = voucherDal.CreateVNO(vno, tr.Connection, tr, index);
                if (vno == "OAV")
                {
                    s.Description = "Bill of Order No." + order.OrderNo.ToString() + " to " + order.AccName;

                }
                // This runs after the OAV check, so when v is 4 its text replaces the OAV
                // description. With type "CASH" and ConvertType "Cash", the upper-cased values
                // match and the text ends with just " for Order No." and the number; any other
                // ConvertType adds the conversion and gold rate.
                if (v == 4)
                {
                    s.Description = obj.Amount.ToString() + " Advance " + type + " " + paiding + (type == obj.ConvertType.ToUpper() ? (" for Order No." + order.OrderNo.ToString())
                        : " Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Order No." + order.OrderNo.ToString());
                }
                s.Type = type;


                // When v is 1 the asset side is left out, but the counter voucher below can still
                // be added.
                if (v != 1)
                    VouchersEntryList.Add(s);
            }
            if (accountcode != null)
            {
                v1 = new Voucher();
               
                var key = dal.GetChildByCode(accountcode, tr.Connection, tr);
                v1.ChildAccount = key;
                v1.AccountCode = key.ChildCode;
                v1.AccountName = key.ChildName;
                v1.HeadCode = key.HeadCode;
                v1.ParentCode = key.ParentCode;
                if (paiding == "Received")
                {
                    // The counter side always takes tx, even when v is 4 and the asset side used
                    // obj.Amount, so the two sides can differ in that case.
                    v1.Cr = tx.GetDoubleValue();
                    v1.Dr = 0;
                }
                else
                {
                    v1.Dr = tx.GetDoubleValue();
                    v1.Cr = 0;
                }

                v1.DDate = s.BillNo > 0 ? obj.Date : order.OrderDate;
                v1.CreatedOn = s.CreatedOn;
                v1.AccountCode = key.ChildCode;
                v1.VoucheNo = s.VoucheNo;
                v1.BranchId = s.BranchId;
                v1.UserId = s.UserId;
                // When v is 4 the counter voucher is typed by the upper-cased ConvertType instead
                // of the payment type.
                v1.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                v1.Description = s.Description;
                v1.FormType = s.FormType;
                v1.TransactionId = s.TransactionId;
                v1.PaymentType = s.PaymentType;
                // A counter voucher with zero on both sides is dropped.
                if (v1.Cr > 0 || v1.Dr > 0)
                    VouchersEntryList.Add(v1);
            }
        }
        /// <summary>
        /// Gold version of the same voucher pair with PaymentType "Gold" and the order date on both
        /// sides. When v is 4 the asset side takes the GoldDetail's Pureweight, while the counter
        /// side takes its Net, so one side is a weight and the other a price.
        /// </summary>
        public void VoucherEntryForGoldDetails(string type, string vno, int adNo, Order order, string paiding, string accountcode, decimal tx, int v, GoldDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher s = new Voucher();
            Voucher v1;
            ChildAccount account = new ChildAccount();
            AccountDAL dal = new AccountDAL();
            var voucherDal = new DAL.VouchersDAL();
            s = new Voucher();
            s.BranchId = branchId;
            s.UserId = userId;
            account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (account == null)
            {
                dal.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0d, 0d, tr.Connection, tr, 0, "");
                account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            s.ChildAccount = account;
            s.AccountCode = account.ChildCode; 
            s.AccountName = account.ChildName;
            s.HeadCode = account.HeadCode;
            s.ParentCode = account.ParentCode;
            s.FormType = "Order";
            s.PaymentType = "Gold";
            s.TransactionId = order.OrderNo;
            if (paiding == "Received")
            {
                s.Dr = v == 4 ? obj.Pureweight : tx.GetDoubleValue();
                s.Cr = 0;
            }
            else
            {
                s.Cr = v == 4 ? obj.Pureweight : tx.GetDoubleValue();
                s.Dr = 0;
            }
            s.DDate = order.OrderDate;
            s.CreatedOn = System.DateTime.UtcNow.AddHours(5);
            s.VoucheNo = voucherDal.CreateVNO(vno, tr.Connection, tr, index);
            if (v == 4)
            {
                // Parts are joined as written, so Kaat_Point is followed directly by the type with
                // no space between them.
                s.Description = obj.Net.ToString() + " Price Of " + obj.Weight.ToString() +
                    " gram On Point" + obj.Kaat_Point.ToString() + type + " " + paiding +
                    " for Order No." + order.OrderNo.ToString();
            }
            s.Type = type;


            // As in the cash version, v equal to 1 leaves out the asset side only.
            if (v != 1)
                VouchersEntryList.Add(s);

            if (accountcode != null)
            {
                v1 = new Voucher();
                ChildAccount key = new ChildAccount();
                key = dal.GetChildByCode(accountcode, tr.Connection, tr);
                v1.ChildAccount = key;
                v1.AccountCode = key.ChildCode;
                v1.AccountName = key.ChildName;
                v1.HeadCode = key.HeadCode;
                v1.ParentCode = key.ParentCode;
                if (paiding == "Received")
                {
                    // When v is 4 the counter amount is the GoldDetail's Net; otherwise both sides
                    // use tx.
                    v1.Cr = v == 4 ? obj.Net : tx.GetDoubleValue();
                    v1.Dr = 0;
                }
                else
                {
                    v1.Dr = v == 4 ? obj.Net : tx.GetDoubleValue();
                    v1.Cr = 0;
                }

                v1.DDate = s.DDate;
                // The counter voucher takes its own timestamp, so its CreatedOn can differ
                // slightly from the asset side's.
                v1.CreatedOn = System.DateTime.UtcNow.AddHours(5);
                v1.AccountCode = key.ChildCode;
                v1.VoucheNo = s.VoucheNo;
                v1.BranchId = branchId;
                v1.UserId = userId;
                v1.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                v1.Description = s.Description;
                v1.FormType = s.FormType;
                v1.PaymentType = s.PaymentType;
                v1.TransactionId = s.TransactionId;
                if (v1.Cr > 0 || v1.Dr > 0)
                    VouchersEntryList.Add(v1);
            }
        }
        /// <summary>
        /// Online version: the counter account arrives as a ChildAccount and is re-read by its
        /// ChildCode, and both sides are typed "CASH" with PaymentType "Online".
        /// </summary>
        public void VoucherEntryForOnline(string type, string vno, int adNo, Order order, string paiding, ChildAccount account, decimal tx, int v, OnlineDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher s = new Voucher();
            Voucher v1;
            ChildAccount account1 = new ChildAccount();
            AccountDAL dal = new AccountDAL();
            var voucherDal = new DAL.VouchersDAL();
            s = new Voucher();
            s.BranchId = branchId;
            s.UserId = userId;
            account1 = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (account1 == null)
            {
                dal.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0d, 0d, tr.Connection, tr, 0, "");
                account1 = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            account1 = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            s.ChildAccount = account1;
            s.AccountCode = account1.ChildCode;
            s.AccountName = account1.ChildName;
            s.HeadCode = account1.HeadCode;
            s.ParentCode = account1.ParentCode;
            s.FormType = "Order";
            s.PaymentType = "Online";
            s.TransactionId = order.OrderNo;
            if (paiding == "Received")
            {
                // When v is 4 the asset side takes the OnlineDetail's Net, while the counter side
                // always takes tx.
                s.Dr = v == 4 ? obj.Net : tx.GetDoubleValue();
                s.Cr = 0;
            }
            else
            {
                s.Cr = v == 4 ? obj.Net : tx.GetDoubleValue();
                s.Dr = 0;
            }
            s.DDate = (s.BillNo > 0 ? obj.Date : order.OrderDate);
            s.CreatedOn = System.DateTime.UtcNow.AddHours(5);
            s.VoucheNo = voucherDal.CreateVNO(vno, tr.Connection, tr, index);
            // The bank text needs obj with a loaded BankDetail.Bank. For vno "OBV" it is replaced
            // by an opening text that reads Payable when paiding is "Received" and Receivable
            // otherwise.
            if (v == 4 || (vno == "OBV"))
            {
                s.Description = obj.Amount.ToString() + " Cash " + paiding + " in " + obj.BankDetail.Bank.BankName +
                    " for Order No." + order.OrderNo.ToString();
                if (vno == "OBV")
                    s.Description = "As Opening " + obj.Amount.ToString() + " Cash" + (paiding == "Received" ? "Payable" : "Receivable") +
                    " for Order No." + order.OrderNo.ToString();

            }
            s.Type = "CASH";

            if (v != 1) VouchersEntryList.Add(s);

            // The counter voucher is built only when the passed account has a ChildCode, so the
            // account object itself must not be null.
            if (account.ChildCode != null)
            {
                v1 = new Voucher();
                ChildAccount key = new ChildAccount();
                key = dal.GetChildByCode(account.ChildCode, tr.Connection, tr);
                v1.ChildAccount = key;
                v1.AccountCode = key.ChildCode;
                v1.AccountName = key.ChildName;
                v1.HeadCode = key.HeadCode;
                v1.ParentCode = key.ParentCode;
                if (paiding == "Received")
                {
                    v1.Cr = tx.GetDoubleValue();
                    v1.Dr = 0;
                }
                else
                {
                    v1.Dr = tx.GetDoubleValue();
                    v1.Cr = 0;
                }

                v1.DDate = s.BillNo > 0 ? obj.Date : order.OrderDate;
                v1.CreatedOn = System.DateTime.UtcNow.AddHours(5);
                v1.AccountCode = key.ChildCode;
                v1.VoucheNo = s.VoucheNo;
                v1.BranchId = branchId;
                v1.UserId = userId;
                v1.Type = s.Type;
                v1.Description = s.Description;
                v1.TransactionId = s.TransactionId;
                v1.FormType = s.FormType;
                v1.PaymentType = s.PaymentType;
                if (v1.Cr > 0 || v1.Dr > 0)
                    VouchersEntryList.Add(v1);
            }
        }
        /// <summary>
        /// Cheque version: the vouchers carry the order's OrdersNo rather than OrderNo, are typed
        /// "BANK" on the asset side, and are dated at creation time.
        /// </summary>
        public void VoucherEntryForCheque(string type, string vno, int adNo, Order order, string paiding, string accountcode, decimal tx, int v, ChequeDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            Voucher s = new Voucher();
            Voucher v1;
            ChildAccount account = new ChildAccount();
            AccountDAL dal = new AccountDAL();
            var voucherDal = new DAL.VouchersDAL();
            s = new Voucher();
            s.BranchId = branchId;
            s.UserId = userId;
            account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            if (account == null)
            {
                dal.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0d, 0d, tr.Connection, tr, 0, "");
                account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            account = dal.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            s.ChildAccount = account;
            s.AccountCode = account.ChildCode;
            s.AccountName = account.ChildName;
            s.HeadCode = account.HeadCode;
            s.ParentCode = account.ParentCode;
            s.FormType = "Order";
            s.TransactionId = order.OrdersNo;
            if (paiding == "Received")
            {
                // When v is 4 the asset amount is the ChequeDetail's Amount; the counter side
                // below always uses tx.
                s.Dr = v == 4 ? obj.Amount : tx.GetDoubleValue();
                s.Cr = 0;
            }
            else
            {
                s.Cr = v == 4 ? obj.Amount : tx.GetDoubleValue();
                s.Dr = 0;
            }
            // Both the voucher date and the creation time are the current UTC time plus five
            // hours, not the order date.
            s.DDate = s.CreatedOn = System.DateTime.UtcNow.AddHours(5);
            s.VoucheNo = voucherDal.CreateVNO(vno, tr.Connection, tr, index);
            if (v == 4)
            {
                // The text omits the conversion part only when the upper-cased ConvertType is
                // exactly "CASH".
                s.Description = obj.Amount.ToString() + " " + type + " " + paiding + (obj.ConvertType.ToUpper() ==
                    "CASH" ? (" for Order No." + order.OrdersNo.ToString()) : " Convert in " + obj.ConvertType + " GoldRate: " + obj.GoldRate + " for Order No." + order.OrdersNo.ToString());
            }
            s.Type = "BANK";
            if (v != 1)
                VouchersEntryList.Add(s);

            if (accountcode != null)
            {
                v1 = new Voucher();
                ChildAccount key = new ChildAccount();
                key = dal.GetChildByCode(accountcode, tr.Connection, tr);
                v1.ChildAccount = key;
                v1.AccountCode = key.ChildCode;
                v1.AccountName = key.ChildName;
                v1.HeadCode = key.HeadCode;
                v1.ParentCode = key.ParentCode;
                // This copies whatever PaymentType the asset voucher holds, and this method
                // assigns none to it.
                v1.PaymentType = s.PaymentType;
                if (paiding == "Received")
                {
                    v1.Cr = tx.GetDoubleValue();
                    v1.Dr = 0;
                }
                else
                {
                    v1.Dr = tx.GetDoubleValue();
                    v1.Cr = 0;
                }

                v1.DDate = v1.CreatedOn = System.DateTime.UtcNow.AddHours(5);
                v1.AccountCode = key.ChildCode;
                v1.VoucheNo = s.VoucheNo;
                v1.BranchId = s.BranchId;
                v1.UserId = s.UserId;
                // When v is 4 the counter voucher takes the upper-cased ConvertType as its type;
                // otherwise it takes the passed type, not "BANK".
                v1.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                v1.Description = s.Description;
                v1.FormType = s.FormType;
                v1.TransactionId = s.TransactionId;
                // As in the other methods, a counter voucher with zero on both sides is not added.
                if (v1.Cr > 0 || v1.Dr > 0)
                    VouchersEntryList.Add(v1);
            }
        }

    }
}
