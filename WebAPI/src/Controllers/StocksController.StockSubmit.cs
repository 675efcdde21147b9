/*
 * Saves a batch of posted stock items in one database transaction, first removing the stored stone
 * details and logging an edit when the first item is flagged as an update. When the casting
 * setting is on, it then records a worker dealing, a detail line and gold vouchers for each item
 * whose child account exists. PostStockTestData opens its own context for this work. After saving,
 * it starts image processing and OrderProcessAsync in background tasks. OrderProcessAsync marks
 * each linked order line ready, and marks the whole order ready once none of its lines is still
 * pending. AddStockEditLogWithContext writes one edit-log row through a stored procedure on
 * whichever context it is given.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using WebAPI.Models;
using WebGrease.Css.Extensions;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        /// <summary>
        /// There is no await here, so this runs synchronously inside the Task.Run that starts it.
        /// It uses the class-level db rather than the request's context, and it saves after every
        /// change, so each line and order status is stored on its own.
        /// </summary>
        private async Task OrderProcessAsync(List<Stock> stockList, int branchId)
        {
            foreach (var item in stockList)
            {

                if (item.OItemId != null)
                {

                    var orderDetailState = new OrderDetail();
                    orderDetailState = db.OrderDetails.Where(a=>a.LineItemId==item.OItemId).FirstOrDefault();
                    orderDetailState.Status = "Ready";
                    db.Entry(orderDetailState).State = EntityState.Modified;
                    db.SaveChanges();

                    // OrdersNo is the order key that OrderDetails point to. If no order matches
                    // the number and branch, the cast to int? together with ?? yields 0.
                    int? ordersNo = db.Orders.Where(a => a.OrderNo == item.OrderNo && a.BranchId == branchId).Select(a => (int?)a.OrdersNo).FirstOrDefault() ?? 0;

                    // This runs after the line has been saved as Ready, so the query sees its new
                    // status. For example, an order whose lines are Ready, Ready and Pending stays
                    // unchanged until its last pending line is handled.
                    if (db.OrderDetails.Where(a => a.Status == "Pending" && a.OrdersNo == ordersNo).ToList().Count < 1)
                    {
                        var ordersState = db.Orders.Where(a => a.OrderNo == item.OrderNo && a.BranchId == branchId).FirstOrDefault();
                        ordersState.Status = "Ready";
                        db.Entry(ordersState).State = EntityState.Modified;
                        db.SaveChanges();

                    }

                    
                }



            }


        }


        public void AddStockEditLogWithContext(Stock stock, string tag, DbContext context)
        {
            // For example, PostStockTestData passes the stored TagNo as tag, so @StockId is sent
            // as NULL and @NewTag and @oldTag carry the same tag. Only a null tag sends the
            // StockId.
            int? stockId = tag == null ? (int?)stock.StockId : null;

            string sql = "EXEC AddStockEditLog @StockId, @date, @NewTag, @oldTag";

            // A SqlParameter whose Value is null is treated as not supplied and the procedure call
            // fails, so each null is sent as DBNull.Value. The command runs on the passed
            // context's connection, so from PostStockTestData it takes part in the transaction
            // opened there.
            var parameters = new object[]
            {
        new SqlParameter("@StockId", stockId ?? (object)DBNull.Value),
        new SqlParameter("@date", DateTime.Now),
        new SqlParameter("@NewTag", stock.TagNo ?? (object)DBNull.Value),
        new SqlParameter("@oldTag", tag ?? (object)DBNull.Value)
            };

            // Execute the stored procedure using the provided DbContext
            context.Database.ExecuteSqlCommand(sql, parameters);


        }



        /// <summary>
        /// Authenticated POST. It answers 400 for a missing or empty StockList, 200 with the item
        /// count after the saves, and 500 with the exception message if anything inside the try
        /// throws.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/stocks/stock-submit")]
        public HttpResponseMessage PostStockTestData(Stock stockData)
        {
            try
            {
                using(ApplicationDbContext db = new ApplicationDbContext())
                {
                    
                
                var userId = User.Identity.GetUserId();
                // The branch id is used only by the background order update; the stocks keep their
                // own posted BranchId.
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                if (stockData.StockList == null || !stockData.StockList.Any())
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Status = false, Message = "No stock items provided." });

                // The transaction covers the stone-detail removal, edit log and stock and stone
                // upserts. The casting work runs after Commit, so a failure there returns 500
                // while the stocks stay saved.
                var transaction = db.Database.BeginTransaction();


                // Only the first item's update flag decides whether old stone details are removed,
                // and only those under that item's stored TagNo.
                if (stockData.StockList.FirstOrDefault().update == 1)
                {
                        Stock firstStock = stockData.StockList.FirstOrDefault();
                        var stock = db.Stocks.FirstOrDefault(s => s.StockId == firstStock.StockId);


                        // This uses the stored row's TagNo, so the old stones are found even if
                        // the posted tag differs. The posted StoneDetails are upserted after this
                        // removal.
                        var itemStonesDetail = db.StoneDetails.Where(a => a.TagNo == stock.TagNo).ToList();
                        db.StoneDetails.RemoveRange(itemStonesDetail);
                        db.SaveChanges();


                        AddStockEditLogWithContext(stock, stock.TagNo, db);
                }


                    // For example, TagNo A12 gets BarCode *A12*. Every item, new or updated, is
                    // reset to Available with a fresh UTC CreatedOn.
                    stockData.StockList.ForEach((s) => {
                    s.CreatedOn = DateTime.UtcNow;
                    s.BarCode = "*" + s.TagNo + "*";
                    s.Status = "Available";
                });
                // Batch insert/update for StockList using AddOrUpdate

                db.Stocks.AddOrUpdate(stock => stock.StockId, stockData.StockList.ToArray());


                // AddOrUpdate matches stocks by StockId and stones by Id: rows whose key exists
                // are overwritten and the rest are inserted.
                if (stockData.StoneDetails != null && stockData.StoneDetails.Any())
                {
                    // Batch insert/update for StonesDetail using AddOrUpdate

                    db.StoneDetails.AddOrUpdate(stone => stone.Id, stockData.StoneDetails.ToArray());

                }

                db.SaveChanges();
                transaction.Commit();

                    if (Convert.ToInt32(DAL.DALHelper.IsCasting) == 1)
                    {
                        var workerDealingDbList = new List<WorkerDealing>();
                        var dealingDetails = new List<WorkerDealingDetail>();
                        // New ids continue from the current maximum. For example, a maximum of 41
                        // gives 42, 43 and so on, one per item with a matching child account; an
                        // empty table starts at 1.
                        var dealingId = db.WorkerDealings.Max(a => (int?)a.DealingId) ?? 0;
                        dealingId++;

                        foreach (var stock in stockData.StockList)
                        {

                            // For an updated item, the old detail line found by TagNo is deleted
                            // along with its dealing and that dealing's Worker vouchers. Only the
                            // first detail with that tag is removed.
                            if (stock.update == 1)
                            {
                                var wokerDealingList = db.WorkerDealingDetails.Where(a => a.TagNo == stock.TagNo).FirstOrDefault();
                                if (wokerDealingList != null)
                                {
                                var wokerDealing = db.WorkerDealings.Where(a => a.DealingId == wokerDealingList.WorkerDealingId).FirstOrDefault();
                                if (wokerDealing != null)
                                {
                                var itemWorkerVoucher = db.Vouchers.Where(a => a.TransactionId == wokerDealing.WorkerDealingId && a.FormType == "Worker").ToList();
                                db.WorkerDealings.Remove(wokerDealing);
                                db.Vouchers.RemoveRange(itemWorkerVoucher);
                                }
                                db.WorkerDealingDetails.Remove(wokerDealingList);
                                db.SaveChanges();
                                }
                            }


                            // Items whose ChildCode matches no child account get no dealing and no
                            // voucher, and use up no id.
                            var childAccount = db.ChildAccounts.FirstOrDefault(a => a.ChildCode == stock.ChildCode);

                            if (childAccount != null)
                            {
                                // PreviousCash and PreviousGold are the account's saved CASH and
                                // GOLD balances: the debit sum minus the credit sum over vouchers
                                // with no status, so Dr 500 and Cr 200 give 300. These queries
                                // read the database, so vouchers queued earlier in this loop are
                                // not counted.
                                var workerDealing = new WorkerDealing()
                                {
                                    WorkerDealingId = dealingId,
                                    DealingId = dealingId,
                                    Name = childAccount.ChildName,
                                    ChildCode = childAccount.ChildCode,
                                    BranchId = stock.BranchId,
                                    UserId = stock.UserId,
                                    ReceiveTotalPure = stock.PureWeight,
                                    TotalPure = stock.PureWeight,
                                    Date = System.DateTime.Now,
                                    CreatedOn = System.DateTime.Now,
                                    Status = "Direct Stock",
                                    PreviousCash = (db.Vouchers.Where(a => a.AccountCode == stock.ChildCode && a.Type == "CASH" && (a.Status == "" || a.Status == null)).Select(b => b.Dr).Sum() ?? 0) - (db.Vouchers.Where(a => a.AccountCode == stock.ChildCode && a.Type == "CASH" && (a.Status == "" || a.Status == null)).Select(b => b.Cr).Sum() ?? 0),
                                    PreviousGold = (db.Vouchers.Where(a => a.AccountCode == stock.ChildCode && a.Type == "GOLD" && (a.Status == "" || a.Status == null)).Select(b => b.Dr).Sum() ?? 0) - (db.Vouchers.Where(a => a.AccountCode == stock.ChildCode && a.Type == "GOLD" && (a.Status == "" || a.Status == null)).Select(b => b.Cr).Sum() ?? 0)
                                };

                                workerDealingDbList.Add(workerDealing);

                                // LineItemId joins the new id and the tag, for example 42-A12.
                                // PMPurityWeight is net minus pure weight, so 10 and 9.2 give 0.8.
                                dealingDetails.Add(new WorkerDealingDetail()
                                {
                                    WorkerDealingId = workerDealing.WorkerDealingId,
                                    ItemType = stock.ItemType,
                                    ItemId = stock.ItemId,
                                    ItemName = stock.ItemName,
                                    LineItemId = dealingId + "-" + stock.TagNo,
                                    WeightCash = stock.NetWeight,
                                    PMPure = stock.PureWeight,
                                    GiveReceiveType = "Gold Receive",
                                    TagNo = stock.TagNo,
                                    PMPurityWeight = stock.NetWeight - stock.PureWeight,
                                    PMKarat = stock.Karat,
                                    PMKaatIn = stock.RattiIn,
                                    BranchId = stock.BranchId,
                                    UserId = stock.UserId,
                                    CreatedOn = DateTime.Now,
                                    PureMethod = "Kaat",
                                    LabourMethod = "Weight",
                                    Status = "Available"
                                });

                                // The id moves on only after both the dealing and its detail have
                                // taken it.
                                dealingId++;

                                // Gold receipt vouchers are requested only for a positive pure
                                // weight; zero or negative skips them.
                                var totalPure = Convert.ToDecimal(workerDealing.ReceiveTotalPure);
                                if (totalPure > 0)
                                {
                                    string convertType = "GOLD";
                                    string formatType = "GORV";
                                    int transactionId = workerDealing.WorkerDealingId;

                                    GoldDetail gold = new GoldDetail()
                                    {
                                        ConvertType = "GOLD",
                                        Pureweight = Convert.ToDecimal(workerDealing.ReceiveTotalPure)
                                    };

                                    VoucherEntryForGoldDetails(convertType, formatType, transactionId, workerDealing, "Received", stock.ChildCode, totalPure, 4, gold);
                                }
                            }
                        }

                        // The dealings and details are inserted together once the loop ends, with
                        // their ids already set from dealingId.
                        if (workerDealingDbList.Count > 0)
                        {
                            db.WorkerDealings.AddRange(workerDealingDbList);
                            db.WorkerDealingDetails.AddRange(dealingDetails);
                            db.SaveChanges();
                        }

                        // Whatever VouchersEntryList holds at this point is inserted as well.
                        if (VouchersEntryList.Count > 0)
                        {
                            db.Vouchers.AddRange(VouchersEntryList);
                            db.SaveChanges();
                        }
                    }
                    db.SaveChanges();

                // Parallel process for image saving
                Task.Run(() => ProcessImagesInBackgroundAsync(stockData.StockList.ToList(), stockData.Images));
                

                    // Parallel process for OrderDetail and Order updates
                    if (stockData.StockList.Any(s => s.OItemId != null))
                        Task.Run(() => OrderProcessAsync(stockData.StockList.Where(s => s.OItemId != null).ToList(), branchId));

                    // The image and order tasks are not awaited, so the response does not wait for
                    // them and their exceptions never reach the catch below.
                    return Request.CreateResponse(HttpStatusCode.OK, new { Status = true, Message = $"{stockData.StockList.Count} stock entries saved successfully." });
                }
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Message = "Stock Submition Failed.", Error = ex.Message });
            }
        }

    }
}
