/*
 * Exposes authorized Web API endpoints that read, save and soft-delete worker dealings with their
 * detail lines and stone rows, and that post paired vouchers for cash, gold, making and cheejad
 * totals. A save runs on one context and one database transaction: the header is inserted or
 * rewritten, the detail lines are replaced, and tagged stock is marked. VoucherEntry and
 * VoucherEntryForGoldDetails then append Voucher objects to the shared VouchersEntryList, which
 * the caller adds and saves just before committing. Raw SQL helpers and DAL calls get the
 * transaction's underlying SqlTransaction, so their statements commit or roll back with the entity
 * changes. WorkerMax must run before a JV copy is saved, because it sets MaxNo, the DealingId that
 * copy receives. Lookups go through the class-level db context, while the dealing saves and the
 * delete run on a fresh context with its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Filters;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using WebAPI.Core;
using WebAPI.Models;
using WebAPI.Helpers;

namespace WebAPI.Controllers
{
    
    /// <summary>
    /// Holds per-instance state (index, MaxNo, VouchersEntryList, db) that the save actions and
    /// voucher builders share within a single call.
    /// </summary>
    public class WorkerDealingController : ApiController
    {
        /// <summary>
        /// Passed to CreateVNO for every voucher; nothing in this class changes it from 0.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Set by WorkerMax to the highest DealingId plus one; SaveWorkerDealing gives this number
        /// to the JV copy, so it stays 0 if WorkerMax has not run on this instance.
        /// </summary>
        private int MaxNo = 0;

        /// <summary>
        /// Receives every Voucher built by VoucherEntry and VoucherEntryForGoldDetails; nothing
        /// reaches the database until a save action passes the whole list to AddRange and calls
        /// SaveChanges.
        /// </summary>
        List<Voucher> VouchersEntryList = new List<Voucher>();
        /// <summary>
        /// Shared context used by the read endpoints, by SaveFixWorkerValues and by lookups made
        /// outside the save transactions.
        /// </summary>
        private ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpGet]
        [Route("api/Workerdealing/WorkerMax")]
        public HttpResponseMessage WorkerMax()
        {
          // The cast to int? lets Max return null on an empty table, which GetValueOrDefault turns
          // into 0; rows with DealingId 5 and 41 give da = 41.
          int da=  db.WorkerDealings.Max(u => (int?)u.DealingId).GetValueOrDefault() ;
            // Keeps the next free number (42 in that example) for the JV copy; the response
            // carries the current maximum, not this value.
            MaxNo = da + 1;
           return Request.CreateResponse(HttpStatusCode.OK, da);
        }
        
        /// <summary>
        /// Runs one non-query SQL statement on the transaction's own connection, so the statement
        /// is part of that transaction.
        /// </summary>
        public void DeleteWorker(string query, SqlTransaction tran)
        {
            using (var cmd = new SqlCommand(query, tran.Connection, tran))
            {
                cmd.CommandType = CommandType.Text;
                try
                {
                    // The connection is opened only when it is closed, so the method does not
                    // depend on the context having opened it already.
                    if (tran.Connection.State == ConnectionState.Closed)
                        tran.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // Any failure propagates to the caller; in SaveWorkerDealing it reaches the
                    // catch, and the transaction is never committed.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Soft-deletes a dealing by setting its Status to "Deleted" and calling the DeleteAPI
        /// stored procedure, both inside one transaction on a fresh context.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/Workerdealing/deleteWorker")]
        public HttpResponseMessage DeleteWorker(int Id)
        {
            var obj = new WorkerDealing();
            var files = new List<Voucher>();
            using (ApplicationDbContext r = new ApplicationDbContext())
            {
                using (var contextTransaction = r.Database.BeginTransaction())
                {
                    SqlTransaction tr = r.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    try
                    {
                        // The row is read through db and only matches while Status is "Available",
                        // so an unknown or already deleted DealingId leaves obj null, skips every
                        // write and still answers 200 with a null body.
                        obj = db.WorkerDealings.Where(a => (a.DealingId == Id) && (a.Status == "Available")).SingleOrDefault();
                        if (obj != null)
                        {
                            obj.Status = "Deleted";
                            // Attaching to r and flagging only Status as modified makes
                            // SaveChanges update that single column.
                            r.WorkerDealings.Attach(obj);
                            r.Entry(obj).Property(x => x.Status).IsModified = true;
                            // The procedure gets DealingId, the form name "Worker" and BranchId,
                            // and runs on the same transaction as the status update, so a failure
                            // in either undoes both.
                            r.Database.ExecuteSqlCommand("EXEC DeleteAPI @p0, @p1, @p2", obj.DealingId, "Worker", obj.BranchId);
                            r.SaveChanges();
                            // Commit happens only when a row matched; otherwise the transaction is
                            // disposed with nothing written.
                            contextTransaction.Commit();
                        }
                        return Request.CreateResponse(HttpStatusCode.OK, obj);
                    }
                    catch (Exception ex)
                    {
                        // The inner message is read but not returned; the client sees only the
                        // status code and the dealing as read so far.
                        var x = ex.InnerException?.Message;
                        contextTransaction.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, obj);
                    }
                }
            }

        }


        /// <summary>
        /// Loads one available dealing with its detail lines, each line's item and each line's
        /// stone rows, running one item query and one stone query per line.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/Workerdealing/getWorker")]
        public HttpResponseMessage GetWorker(int Id)
        {

            var obj = new WorkerDealing();


            try
            {
                obj = db.WorkerDealings.Where(a => (a.DealingId == Id) && (a.Status == "Available")).SingleOrDefault();

                // When no available dealing matches, the body is null and no detail queries run.
                if(obj != null)
                { 

                // Details are joined on WorkerDealingId, the row key, not on the DealingId used to
                // find the header; a dealing with 3 lines issues 6 further queries in the loop.
                obj.WorkerDealingDetails = db.WorkerDealingDetails.Where(a => a.WorkerDealingId == obj.WorkerDealingId).ToList();
            foreach (var x in obj.WorkerDealingDetails)
            {
                x.Items = db.Items.Where(a => a.ItemId == x.ItemId).SingleOrDefault();
                    x.WorkerStoneDetails = db.WorkerStoneDetails.Where(a => a.LineItemId== x.LineItemId).ToList();
            

                } 
}            
        return Request.CreateResponse(HttpStatusCode.OK, obj);
        
            }
            catch (Exception ex)
            {
                // Errors still answer 200, returning whatever obj held when the failure happened.
                var x = ex.InnerException.Message;
                return Request.CreateResponse(HttpStatusCode.OK,obj);
            }

        }


        
        /// <summary>
        /// Returns every FixWorkerValues row whose ChildCode equals code; an unmatched or null code
        /// gives an empty list.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/Get-Workers/FixWorkerValues")]
        public HttpResponseMessage GetFixWorkerValues(string code)
        {
            var plist = new List<FixWorkerValues>();
            try
            {
                plist = db.FixWorkerValues.Where(a => a.ChildCode == code).ToList();
                return Request.CreateResponse(HttpStatusCode.OK, plist);
            }
            catch (Exception ex)
            {
                // On error the response is still 200 with the list as it was when the failure
                // happened.
                var x = ex.InnerException.Message;
                return Request.CreateResponse(HttpStatusCode.OK,plist);
            }
        }


        /// <summary>
        /// Inserts one FixWorkerValues row inside its own transaction on the shared db context.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/Workers/FixWorkerValues")]
        public HttpResponseMessage SaveFixWorkerValues(FixWorkerValues FixWorkerValues)
        {
            using (var contextTransaction = db.Database.BeginTransaction())
            {
                try
                {
                    
                    db.FixWorkerValues.Add(FixWorkerValues);
                    db.SaveChanges();
                    contextTransaction.Commit();
                    return Request.CreateResponse(HttpStatusCode.OK, new Response<string>("Save Successfully"));
                }
                catch (Exception ex)
                {

                    // Rolls back and answers 500 with a generic message; the exception text is not
                    // returned.
                    contextTransaction.Rollback();
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
                }
            }
        }


        /// <summary>
        /// Saves a new or edited dealing: header, detail lines, an optional mirrored JV dealing,
        /// sale splits for partly used tagged stock, damaged-stock and stock status changes, stone
        /// rows and paired vouchers, then commits once. Any exception ends in a 500 with the
        /// transaction uncommitted.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/Workerdealing/addWorkerDealing")]
        public HttpResponseMessage SaveWorkerDealing(WorkerDealing workerDealing)
        {
            // The caller's branch is read from Users and copied onto the header, every line, every
            // split, every stone row and every voucher.
            var userId = User.Identity.GetUserId();
            var olt = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
            workerDealing.BranchId = olt;
            workerDealing.UserId = userId;
            var Oldacgg = new ChildAccount();
            // The party account from the payment model; its ChildCode is the counter account for
            // every voucher call below, so paymentVm and its ChildAccount must be present.
            Oldacgg = workerDealing.paymentVm.ChildAccount;
            using (var context = new ApplicationDbContext())
            {
                using (var contextTransaction = context.Database.BeginTransaction())
                {
                    // DAL calls and DeleteWorker receive this SqlTransaction, so their SQL runs
                    // inside the same transaction as the context's changes.
                    SqlTransaction tr = context.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    try
                    {
                        // Called only to set MaxNo. It reads through db before anything is
                        // inserted here, so for a new dealing MaxNo equals the DealingId assigned
                        // below unless another save lands in between.
                        WorkerMax();
                        workerDealing.Date = workerDealing.Date;
                        workerDealing.CreatedOn = DateTime.Now;
                        // paymentVm.JvChlidAccount must be non-null; a non-empty ChildCode on it
                        // switches the whole save into JV mode, and that test is repeated for
                        // every line and voucher.
                        workerDealing.Description = workerDealing.paymentVm.JvChlidAccount.ChildCode != "" ? "JV" : "";
                        workerDealing.Name = workerDealing.paymentVm.ChildAccount.ChildName;
                        workerDealing.ChildCode = workerDealing.paymentVm.ChildAccount.ChildCode;
                        // An empty bill book number is stored as null; TagNo and Conversion get
                        // the same treatment below.
                        if (workerDealing.BillBookNo == "")
                        {
                            workerDealing.BillBookNo = null;
                        }
                        workerDealing.Status = "Available";      
                        // DealingId 0 means a new dealing; any other value is treated as an edit
                        // of an existing one.
                        if (workerDealing.DealingId == 0)
                        {
                            // The number is computed through the transaction's context: a current
                            // maximum of 41 gives 42, and an empty table gives null, which ??
                            // turns into 1.
                            workerDealing.DealingId = context.WorkerDealings.Max(u => (int?)u.DealingId + 1) ?? 1;
                            context.WorkerDealings.Add(workerDealing);
                            context.SaveChanges();
                        }
                        else
                        {
                            // Before the old lines are removed, each posted line that already has
                            // a WorkerDealingDetailId is written to the edit log on the same
                            // transaction.
                            foreach (var detail in workerDealing.WorkerDealingDetails)
                            {
                                if (detail.WorkerDealingDetailId != 0)
                                {
                                    var obj = new DAL.PartyDAL();
                                    obj.AddWorkerEditLog(detail, tr);
                                }
                            }

                            // Lines the client marked as deleted go to the delete log the same
                            // way.
                            foreach (var detail in workerDealing.WorkerDealingDeleteDetails)
                            {
                                var obj = new DAL.PartyDAL();
                                obj.AddWorkerDeleteLog(detail, tr);

                            }

                            // AddOrUpdate matches the header by its key and queues an update. The
                            // raw deletes then clear the old lines, stones and "Worker" vouchers,
                            // so the posted data can be inserted fresh.
                            context.WorkerDealings.AddOrUpdate(workerDealing);
                            DeleteWorker("delete from WorkerDealingDetails where WorkerDealingId=" + workerDealing.WorkerDealingId, tr);
                            DeleteWorker("delete from WorkerStoneDetails where WorkerDealingId=" + workerDealing.WorkerDealingId, tr);
                            // Vouchers are matched through TransactionId, which holds DealingId,
                            // while the detail and stone deletes use WorkerDealingId.
                            DeleteWorker("delete from Vouchers where FormType='Worker' and TransactionId=" + (workerDealing.DealingId), tr);
                        }

                        // Writes the header insert or update first, so WorkerDealingId is known
                        // before the lines point at it.
                        context.SaveChanges();
                        var dealList = new List<WorkerDealingDetail>();
                        List<SaleSplit> StkSplitList = new List<SaleSplit>();
                        List<String> dmgTagsList = new List<String>();
                        // Each line gets its branch, header key and timestamp and then goes
                        // through tag handling; dealList collects the lines for the stock update
                        // and the JV pass.
                        foreach (var item in workerDealing.WorkerDealingDetails)
                        {

                            item.BranchId = olt;
                            item.UserId = userId;
                            item.WorkerDealingId = workerDealing.WorkerDealingId;
                            // Line timestamps are UTC shifted by a fixed five hours, whereas the
                            // header's CreatedOn uses the server's local time.
                            item.CreatedOn = DateTime.UtcNow.AddHours(5);
                            item.Conversion = workerDealing.paymentVm.JvChlidAccount.ChildCode != "" ? "JV" : item.Conversion;
                            // Replaces the user id set a few lines above, so UserId on a line ends
                            // up holding the party's ChildCode.
                            item.UserId = workerDealing.paymentVm.ChildAccount.ChildCode;
                            // When the client sent an Items object, its name and id replace the
                            // line's own ItemName and ItemId.
                            if (item.Items != null)
                            {
                                item.ItemName = item.Items.ItemName;
                                item.ItemId = item.Items.ItemId;
                            }
                            if (item.TagNo == "")
                            {
                                item.TagNo = null;
                            }
                            if (item.Conversion == "")
                            {
                                item.Conversion = null;
                            }
                            // A tagged line is marked "Damage Tag", and its tag is collected so
                            // the matching damaged stock can be flagged after the loop; untagged
                            // lines stay "Available".
                            if (item.TagNo != null )
                            {
                                item.Status = "Damage Tag";
                                // A tag with no stock row gives a net weight of 0, so no split is
                                // recorded; a null WeightCash also makes the comparison below
                                // false.
                                decimal dmgStkNetWt = context.Stocks.Where(a => a.TagNo == item.TagNo).Select(b => b.NetWeight).SingleOrDefault();
                                // When the line uses less than the tag's net weight, the remainder
                                // is recorded as a "Damage Split": a net weight of 10.500 with
                                // WeightCash 4.250 gives a split of 6.250 with Qty 0.
                                if (item.WeightCash < dmgStkNetWt)
                                {
                                    dmgStkNetWt = dmgStkNetWt - item.WeightCash.Value;
                                    StkSplitList.Add(new SaleSplit() { BranchId = olt, UserId = userId, TagNo = item.TagNo, NetWeight = dmgStkNetWt, Qty = 0, ItemId = item.ItemId, Date = workerDealing.Date, Status = "Damage Split",Description="",Karat=item.PMKarat});
                                }
                                dmgTagsList.Add(item.TagNo);
                            }
                            else
                            {
                                item.Status = "Available";
                            }
                            dealList.Add(item);
                            // AddRange receives the growing list on every pass; an entity that is
                            // already Added stays Added, so each line is inserted once by the next
                            // SaveChanges.
                            context.WorkerDealingDetails.AddRange(dealList);
                        }
                        
                    context.SaveChanges();
                    // Captured before the JV branch can change the header key; the stone rows
                    // below use this value.
                    var workerDealingId = workerDealing.WorkerDealingId;
                    // JV mode writes a second dealing under the JV account from the same object,
                    // with its pure total negated and every line's give/receive direction flipped.
                    if (workerDealing.paymentVm.JvChlidAccount.ChildCode != "")
                    {
                        // A TotalPure of 15.2, for example, is stored as -15.2 on the JV copy.
                        workerDealing.TotalPure = -workerDealing.TotalPure;
                            workerDealing.Date = workerDealing.Date;
                            workerDealing.CreatedOn = DateTime.Now;
                            // MaxNo comes from the WorkerMax call above.
                            workerDealing.DealingId = MaxNo;
                            workerDealing.Description = "JV";
                            workerDealing.Name = workerDealing.paymentVm.JvChlidAccount.ChildName;
                            workerDealing.ChildCode = workerDealing.paymentVm.JvChlidAccount.ChildCode;
                            if (workerDealing.BillBookNo == "")
                            {
                                workerDealing.BillBookNo = null;
                            }
                            workerDealing.Status = "Available";

                            // The header is already tracked after the last save, and Add puts it
                            // back into the Added state, so the next SaveChanges inserts it as a
                            // further row; the lines then take the header key as it stands after
                            // that save.
                            context.WorkerDealings.Add(workerDealing);
                        context.SaveChanges();
                        foreach (var item in workerDealing.WorkerDealingDetails)
                        {
                            // "Gold Given" becomes "Gold Receive"; every other value, including
                            // "Gold Receive", becomes "Gold Given".
                            if (item.GiveReceiveType == "Gold Given")
                            {
                                item.GiveReceiveType = "Gold Receive";
                            }
                            else
                            {
                                item.GiveReceiveType = "Gold Given";
                            }
                                // The date string is replaced a few lines later by "JV", so every
                                // line in the JV pass ends with Conversion "JV".
                                item.Conversion = workerDealing.Date.ToString();
                            item.UserId = workerDealing.paymentVm.JvChlidAccount.ChildCode;
                            item.WorkerDealingId = workerDealing.WorkerDealingId;
                            item.Conversion = "JV";
                            item.CreatedOn = DateTime.UtcNow.AddHours(5);
                            item.BranchId = olt;
                            if (item.Items != null)
                            {
                                item.ItemName = item.Items.ItemName;
                                item.ItemId = item.Items.ItemId;
                            }
                            if (item.TagNo == "")
                            {
                                item.TagNo = null;
                            }
                            if (item.Conversion == "")
                            {
                                item.Conversion = null;
                            }
                            // Tagged lines in the JV pass follow the same status, split and
                            // tag-collection rules as the first pass.
                            if (item.TagNo != null )
                            {
                                item.Status = "Damage Tag";
                                decimal dmgStkNetWt = context.Stocks.Where(a => a.TagNo == item.TagNo).Select(b => b.NetWeight).SingleOrDefault();
                                if (item.WeightCash < dmgStkNetWt)
                                {
                                    dmgStkNetWt = dmgStkNetWt - item.WeightCash.Value;
                                    StkSplitList.Add(new SaleSplit() { BranchId = olt, UserId = userId, TagNo = item.TagNo, NetWeight = dmgStkNetWt, Qty = 0, ItemId = item.ItemId,Date = workerDealing.Date, Status = "Damage Split" ,Description="",Karat=item.PMKarat});
                                }
                                dmgTagsList.Add(item.TagNo);
                            }
                            else
                            {
                                item.Status = "Available";
                            }
                            dealList.Add(item);
                            context.WorkerDealingDetails.AddRange(dealList);
                        }
                        context.SaveChanges();

                    }
                        // Splits from both passes are inserted together. Every collected tag then
                        // sets o1 to "Worker Given" on its DamagedStocks rows; DamageTags lists
                        // only rows whose o1 is "Available".
                        context.SaleSplits.AddRange(StkSplitList);
                        context.DamagedStocks.Where(a => dmgTagsList.Contains(a.TagNo)).ToList().ForEach(a => { a.o1 = "Worker Given"; });
                        context.SaveChanges();

                        var wrkDetStonesList = new List<WorkerStoneDetail>();
                        // Every stone on every line becomes a new WorkerStoneDetail, tied to its
                        // line by LineItemId and to the dealing by workerDealingId.
                        foreach (var wrkDetailItem in workerDealing.WorkerDealingDetails)
                        {
                            foreach (var stone in wrkDetailItem.WorkerStoneDetails)
                            {
                                // A missing colour, cut or clarity is replaced by a new empty
                                // object, so the ids read below are that object's default values;
                                // StonesType and StonesName have no such fallback.
                                if (stone.StoneColor == null)
                                {
                                    stone.StoneColor = new StoneColor();
                                }
                                if (stone.StoneCut == null)
                                {
                                    stone.StoneCut = new StoneCut();
                                }
                                if (stone.StoneClearity == null)
                                {
                                    stone.StoneClearity = new StoneClearity();
                                }
                                wrkDetStonesList.Add(new WorkerStoneDetail()
                                {
                                    BranchId = olt, UserId = userId,LineItemId=wrkDetailItem.LineItemId,
                                    WorkerDealingId = workerDealingId,
                                    StoneTypeId = stone.StonesType.StoneTypeId,
                                    StoneId = stone.StonesName.StoneId,
                                    StoneWeight = stone.StoneWeight,
                                    Qty = stone.Qty,
                                    Rate = stone.Rate,
                                    Price = stone.Price ,
                                    ColorId=stone.StoneColor.ColorId,
                                    CutId=stone.StoneCut.CutId,
                                    ClearityId=stone.StoneClearity.ClearityId
                                });
                            }
                        }
                        context.WorkerStoneDetails.AddRange(wrkDetStonesList);

                        // The tags of all saved lines, including nulls from untagged lines, are
                        // matched against stock, and only stock still "Available" changes to
                        // "Worker Given".
                        List<string> details = dealList.Select(a => a.TagNo).ToList();
                        List<Stock> uList = context.Stocks.Where(a => (details.Contains(a.TagNo) && a.Status == "Available")).ToList();
                        foreach (Stock purchase in uList)
                        {
                            purchase.Status = "Worker Given";
                            // Attach together with IsModified limits the update to the Status
                            // column.
                            context.Stocks.Attach(purchase);
                            context.Entry(purchase).Property(c => c.Status).IsModified = true;
                        }
                        // Each positive total below adds a voucher pair; a zero or negative total
                        // posts nothing. Cash, making and cheejad go through VoucherEntry, and
                        // pure gold goes through VoucherEntryForGoldDetails.
                        if (workerDealing.GivenTotalCash > 0)
                        {
                            var cdGiven = new CurrencyDetail();
                            cdGiven.Amount = workerDealing.GivenTotalCash;
                            cdGiven.ConvertType = "CASH";
                            VoucherEntry("CASH", "CAPV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalCash, 4, cdGiven, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalCash > 0)
                        {
                            var cd = new CurrencyDetail();
                            cd.Amount = workerDealing.ReceiveTotalCash;
                            cd.ConvertType = "CASH";
                            VoucherEntry("CASH", "CARV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalCash, 4, cd, tr, olt, userId);
                        }
                        // Gold totals also pass their total weight, which the gold voucher
                        // description and the JV-mode party amount use.
                        if (workerDealing.GivenTotalPure > 0)
                        {
                            var obj = new GoldDetail();
                            obj.ConvertType = "GOLD";
                            obj.Pureweight = workerDealing.GivenTotalPure;
                            obj.Weight = workerDealing.GivenTotalWeight;
                            VoucherEntryForGoldDetails("GOLD", "GOPV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalPure, 4, obj, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalPure > 0)
                        {
                            var obj = new GoldDetail();
                            obj.ConvertType = "GOLD";
                            obj.Pureweight = workerDealing.ReceiveTotalPure;
                            obj.Weight = workerDealing.ReceiveTotalWeight;
                            VoucherEntryForGoldDetails("GOLD", "GORV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalPure, 4, obj, tr, olt, userId);
                        }
                        if (workerDealing.GivenTotalMaking > 0)
                        {
                            VoucherEntry("MAKING", "WOV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalMaking, 2, null, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalMaking > 0)
                        {
                            VoucherEntry("MAKING", "WOV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalMaking, 2, null, tr, olt, userId);
                        }
                        if (workerDealing.GivenTotalCheejad > 0)
                        {
                            VoucherEntry("CHEEJAD", "WOV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalCheejad, 2, null, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalCheejad > 0)
                        {
                            VoucherEntry("CHEEJAD", "WOV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalCheejad, 2, null, tr, olt, userId);
                        }

                        // For cash converted to gold, the in-hand side carries the summed
                        // GoldCashConvert of the matching lines, while the party side carries
                        // GivenTotalConvertedPure, with Type "GOLD".
                        if (workerDealing.GivenTotalConvertedPure > 0)
                        {
                            var cdGiven = new CurrencyDetail();
                            cdGiven.ConvertType = "GOLD";
                            cdGiven.Amount = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Given" && a.Conversion == "CashToGold").Sum(b => b.GoldCashConvert);
                            VoucherEntry("CASH", "CAPV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalConvertedPure, 4, cdGiven, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalConvertedPure > 0)
                        {
                            var cd = new CurrencyDetail();
                            cd.ConvertType = "GOLD";
                            cd.Amount = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Receive" && a.Conversion == "CashToGold").Sum(b => b.GoldCashConvert);
                            VoucherEntry("CASH", "CARV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalConvertedPure, 4, cd, tr, olt, userId);
                        }
                        // For gold converted to cash, Pureweight is the summed GoldCashConvert of
                        // the matching lines and the party side gets the converted cash total;
                        // both directions pass the GORV code here.
                        if (workerDealing.GivenTotalConvertedCash > 0)
                        {
                            var obj = new GoldDetail();
                            obj.ConvertType = "CASH";
                            obj.Pureweight = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Given" && a.Conversion == "GoldToCash").Sum(b => b.GoldCashConvert);
                            VoucherEntryForGoldDetails("GOLD", "GORV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalConvertedCash, 4, obj, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalConvertedCash > 0)
                        {
                            var obj = new GoldDetail();
                            obj.ConvertType = "CASH";
                            obj.Pureweight = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Receive" && a.Conversion == "GoldToCash").Sum(b => b.GoldCashConvert);
                            VoucherEntryForGoldDetails("GOLD", "GORV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalConvertedCash, 4, obj, tr, olt, userId);
                        }
                        // Writes every voucher queued above in one save; this SaveChanges also
                        // writes the stone rows and stock status changes queued since the last
                        // save.
                        if (VouchersEntryList.Count > 0)
                        {
                            context.Vouchers.AddRange(VouchersEntryList);
                            context.SaveChanges();
                        }

                        // Nothing from this request is visible to other connections before this
                        // commit.
                        contextTransaction.Commit();
                        return Request.CreateResponse(HttpStatusCode.OK, new Response<string>("Successfully Saved"));
                    }
                    catch (Exception ex)
                    {
                        // There is no explicit rollback here; leaving the using block disposes the
                        // uncommitted transaction, which rolls it back.
                        var res = ex.InnerException?.Message;
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
                    }
                }
            }
        }


        /// <summary>
        /// Lists damaged stock whose o1 is "Available"; SaveWorkerDealing sets o1 to "Worker Given"
        /// on the tags it uses, so those tags drop out of this list.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/Workerdealing/getDamageTags")]
        public HttpResponseMessage DamageTags()
        {
            List<DamagedStock> outList = new List<DamagedStock>();

            outList = db.DamagedStocks.Where(a => a.o1 == "Available").ToList();

            return Request.CreateResponse(HttpStatusCode.OK, outList);


        }

        /// <summary>
        /// Returns the first stock row with the given tag, or a null body when there is none.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/Workerdealing/getStock")]
        public HttpResponseMessage GetStock(string tagNo)
        {
            var obj = new Stock();

            obj = db.Stocks.Where(a => a.TagNo == tagNo).FirstOrDefault();


            return Request.CreateResponse(HttpStatusCode.OK, obj);
        }


        /// <summary>
        /// Posts only the vouchers for the posted totals, using the same rules and calls as the
        /// voucher part of SaveWorkerDealing. It inserts or changes no dealing, line, stone or
        /// stock row, and the voucher ids come from the posted body.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/Workerdealing/addWorkerDealingStock")]
        public HttpResponseMessage SaveWorkerDealingStock(WorkerDealing workerDealing)
        {
            var userId = User.Identity.GetUserId();
            // The branch is looked up the same way as in SaveWorkerDealing.
            var olt = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();


            workerDealing.BranchId = olt;
            workerDealing.UserId = userId;


            var Oldacgg = new ChildAccount();
            Oldacgg = workerDealing.paymentVm.ChildAccount;
            using (var context = new ApplicationDbContext())
            {
                using (var contextTransaction = context.Database.BeginTransaction())
                {
                    SqlTransaction tr = context.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    try
                    {
                        string str = workerDealing.Date.ToString("yyyy-MM-dd") + " " + DateTime.UtcNow.AddHours(5).ToString("HH:mm:ss");

                        var obj = new GoldDetail();
                        var cd = new CurrencyDetail();



                        if (workerDealing.GivenTotalCash > 0)
                        {
                            var cdGiven = new CurrencyDetail();
                            cdGiven.Amount = workerDealing.GivenTotalCash;
                            cdGiven.ConvertType = "CASH";
                            VoucherEntry("CASH", "CAPV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalCash, 4, cdGiven, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalCash > 0)
                        {
                            var cd1 = new CurrencyDetail();
                            cd1.Amount = workerDealing.ReceiveTotalCash;
                            cd1.ConvertType = "CASH";
                            VoucherEntry("CASH", "CARV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalCash, 4, cd1, tr, olt, userId);
                        }
                        // These GoldDetail objects are given no Weight, so the voucher description
                        // and the JV-mode party amount use Weight's default value.
                        if (workerDealing.GivenTotalPure > 0)
                        {
                            var obj1 = new GoldDetail();
                            obj1.ConvertType = "GOLD";
                            obj1.Pureweight = workerDealing.GivenTotalPure;
                            VoucherEntryForGoldDetails("GOLD", "GOPV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalPure, 4, obj1, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalPure > 0)
                        {
                            var obj1 = new GoldDetail();
                            obj1.ConvertType = "GOLD";
                            obj1.Pureweight = workerDealing.ReceiveTotalPure;
                            VoucherEntryForGoldDetails("GOLD", "GORV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalPure, 4, obj1, tr, olt, userId);
                        }
                        if (workerDealing.GivenTotalMaking > 0)
                        {
                            VoucherEntry("MAKING", "WOV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalMaking, 2, null, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalMaking > 0)
                        {
                            VoucherEntry("MAKING", "WOV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalMaking, 2, null, tr, olt, userId);
                        }
                        if (workerDealing.GivenTotalCheejad > 0)
                        {
                            VoucherEntry("CHEEJAD", "WOV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalCheejad, 2, null, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalCheejad > 0)
                        {
                            VoucherEntry("CHEEJAD", "WOV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalCheejad, 2, null, tr, olt, userId);
                        }

                        if (workerDealing.GivenTotalConvertedPure > 0)
                        {
                            var obj1 = new CurrencyDetail();
                            obj1.ConvertType = "GOLD";
                            obj1.Amount = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Given" && a.Conversion == "CashToGold").Sum(b => b.GoldCashConvert);
                            VoucherEntry("CASH", "CAPV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalConvertedPure, 4, obj1, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalConvertedPure > 0)
                        {
                            var cd1 = new CurrencyDetail();
                            cd1.ConvertType = "GOLD";
                            cd1.Amount = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Receive" && a.Conversion == "CashToGold").Sum(b => b.GoldCashConvert);
                            VoucherEntry("CASH", "CARV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalConvertedPure, 4, cd1, tr, olt, userId);
                        }
                        if (workerDealing.GivenTotalConvertedCash > 0)
                        {
                            var obj1 = new GoldDetail();
                            obj1.ConvertType = "CASH";
                            obj1.Pureweight = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Given" && a.Conversion == "GoldToCash").Sum(b => b.GoldCashConvert);
                            VoucherEntryForGoldDetails("GOLD", "GORV", workerDealing.WorkerDealingId, workerDealing, "Given", Oldacgg.ChildCode, workerDealing.GivenTotalConvertedCash, 4, obj1, tr, olt, userId);
                        }
                        if (workerDealing.ReceiveTotalConvertedCash > 0)
                        {
                            var obj1 = new GoldDetail();
                            obj1.ConvertType = "CASH";
                            obj1.Pureweight = workerDealing.WorkerDealingDetails.Where(a => a.GiveReceiveType == "Gold Receive" && a.Conversion == "GoldToCash").Sum(b => b.GoldCashConvert);
                            VoucherEntryForGoldDetails("GOLD", "GORV", workerDealing.WorkerDealingId, workerDealing, "Received", Oldacgg.ChildCode, workerDealing.ReceiveTotalConvertedCash, 4, obj1, tr, olt, userId);
                        }
                        // The vouchers collected above are the only rows this action writes before
                        // committing.
                        if (VouchersEntryList.Count > 0)
                        {
                            context.Vouchers.AddRange(VouchersEntryList);
                            context.SaveChanges();
                        }

                        contextTransaction.Commit();
                        return Request.CreateResponse(HttpStatusCode.OK, new Response<string>("Successfully Saved"));
                    }
                    catch (Exception ex)
                    {
                        var res = ex.InnerException?.Message;
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error"));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a voucher pair for a gold movement and queues it on VouchersEntryList. One side
        /// goes to the in-hand account (or, in JV mode, to the party account) and the opposite side
        /// to the party or JV account, and both share one voucher number.
        /// </summary>
        public void VoucherEntryForGoldDetails(string type, string vno, int adNo, WorkerDealing wd, string paiding, string accountcode, decimal tx, int v, GoldDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            #region Payment/Reciept/Journel Entry
            Voucher voucher;
            ChildAccount cachAccount = new ChildAccount();
            AccountDAL dalac = new AccountDAL();
            VouchersDAL dvc = new VouchersDAL();
            voucher = new Voucher();
            voucher.BranchId = branchId;
            voucher.UserId = userId;
            // Without a JV account the first side uses the "<type> In Hand" account under "Current
            // Asset", for example "GOLD In Hand", created through AccountDAL when GetAccount finds
            // none; in JV mode it uses the party's ChildAccount instead.
            if (wd.paymentVm.JvChlidAccount.ChildCode == "")
            {
                cachAccount = dalac.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
                if (cachAccount == null)
                {
                    dalac.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                    cachAccount = dalac.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
                }
            }
            else
            {
                cachAccount = wd.paymentVm.ChildAccount;
            }


            voucher.ChildAccount = cachAccount;
            voucher.AccountCode = cachAccount.ChildCode;
            voucher.AccountCode = cachAccount.ChildCode;
            voucher.AccountName = cachAccount.ChildName;
            voucher.HeadCode = cachAccount.HeadCode;
            voucher.ParentCode = cachAccount.ParentCode;
            voucher.FormType = "Worker";
            voucher.PaymentType = "Gold";
            voucher.TransactionId = wd.DealingId;

            // "Received" puts Pureweight in Dr and any other value puts it in Cr; the opposite
            // entry below takes the other side.
            if (paiding == "Received")
            {
                voucher.Dr = obj.Pureweight;
                voucher.Cr = 0;
            }
            else
            {
                voucher.Cr = obj.Pureweight;
                voucher.Dr = 0;
            }
            // Uses the dealing's date, whereas VoucherEntry dates its vouchers at the moment of
            // posting.
            voucher.DDate = wd.Date;
            voucher.CreatedOn = DateTime.UtcNow.AddHours(5);
            // CreateVNO gets the vno code, the transaction and index (0); the opposite entry
            // reuses this number.
            voucher.VoucheNo = dvc.CreateVNO(vno, tr.Connection, tr, index);
            // With Weight 20, type "GOLD", "Given", ConvertType "GOLD" and DealingId 42 the text
            // is "20 grams GOLD Given for Bill No.42"; ConvertType "CASH" inserts " Convert To
            // Cash GoldRate: " and the rate before " for".
            if (v == 4)
            { voucher.Description = obj.Weight.ToString() + " grams " + type + " " + paiding + (obj.ConvertType == type ? "" : " Convert To Cash GoldRate: " + wd.GoldRate.ToString()) + " for Bill No." + wd.DealingId.ToString(); }
            voucher.Type = type;
            // Only a v of 1 skips this side; every caller in this class passes 4.
            if (v != 1)
            { VouchersEntryList.Add(voucher); }

            #endregion
            #region Opposite Entry


            // The opposite entry is skipped when accountcode is null or empty.
            if (accountcode != null && accountcode != "")
            {
                var voucher2 = new Voucher();

                ChildAccount chdc2 = new ChildAccount();
                // In JV mode the JV account's code is looked up instead of accountcode.
                chdc2 = dalac.GetChildByCode(wd.paymentVm.JvChlidAccount.ChildCode == "" ? accountcode : wd.paymentVm.JvChlidAccount.ChildCode, tr.Connection, tr);


                voucher2.ChildAccount = chdc2;
                voucher2.AccountCode = chdc2.ChildCode;
                voucher2.AccountName = chdc2.ChildName;
                voucher2.HeadCode = chdc2.HeadCode;
                voucher2.ParentCode = chdc2.ParentCode;

                if (paiding == "Received")
                {
                    // Without a JV account the amount is tx passed through
                    // FormControl.GetDoubleValue; in JV mode it is obj.Weight, so Received with
                    // Weight 20 gives Cr 20 on the JV account.
                    voucher2.Cr = wd.paymentVm.JvChlidAccount.ChildCode == "" ? FormControl.GetDoubleValue(tx) : obj.Weight;
                    voucher2.Dr = 0;
                }
                else
                {
                    voucher2.Dr = wd.paymentVm.JvChlidAccount.ChildCode == "" ? FormControl.GetDoubleValue(tx) : obj.Weight;
                    voucher2.Cr = 0;
                }

                voucher2.DDate = wd.Date;
                voucher2.CreatedOn = DateTime.UtcNow.AddHours(5);
                voucher2.AccountCode = chdc2.ChildCode;
                voucher2.VoucheNo = voucher.VoucheNo;


                voucher2.BranchId = branchId;
                voucher2.UserId = userId;

                // When v is 4 the Type is the upper-cased ConvertType, so a gold-to-cash
                // conversion posts "CASH" on this side while the first side stays "GOLD".
                voucher2.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                voucher2.Description = voucher.Description;
                voucher2.FormType = voucher.FormType;
                voucher2.PaymentType = voucher.PaymentType;
                voucher2.TransactionId = voucher.TransactionId;


                // A side whose Dr and Cr are both 0 is not queued.
                if (voucher2.Cr > 0 || voucher2.Dr > 0)
                {
                    VouchersEntryList.Add(voucher2);
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds and queues a voucher pair for cash, making or cheejad amounts: one side on the
        /// "&lt;type&gt; In Hand" account and the opposite side on the party account, sharing one
        /// voucher number.
        /// </summary>
        public void VoucherEntry(string type, string vno, int adNo, WorkerDealing wd, string paiding, string accountcode, decimal? tx, int v, CurrencyDetail obj = null, SqlTransaction tr = null, int branchId = 0, string userId = "")
        {
            #region Payment/Reciept/Journel Entry
            Voucher voucher;
            ChildAccount cachAccount = new ChildAccount();
            AccountDAL dalac = new AccountDAL();
            VouchersDAL dvc = new VouchersDAL();
            voucher = new Voucher();
            voucher.BranchId = branchId;
            voucher.UserId = userId;

                // The account is fetched, created when missing, and then fetched once more, so
                // after a creation the final call returns the new account.
                cachAccount = dalac.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
                if (cachAccount == null)
                {
                    dalac.CreateAccount(1, "Current Asset", type + " In Hand", 0, 0, 0, 0, tr.Connection, tr, 0, "");
                    cachAccount = dalac.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
                }
                cachAccount = dalac.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);


            voucher.ChildAccount = cachAccount;
            voucher.AccountCode = cachAccount.ChildCode;
            voucher.AccountName = cachAccount.ChildName;
            voucher.HeadCode = cachAccount.HeadCode;
            voucher.ParentCode = cachAccount.ParentCode;
            voucher.FormType = "Worker";
            voucher.PaymentType = "Cash";
            voucher.TransactionId = wd.DealingId;



            if (paiding == "Received")
            {
                // When v is 4 the first side carries obj.Amount, and otherwise tx passed through
                // GetDoubleValue; in a converted-pure call this can be an Amount of 5000 against a
                // tx of 2.3.
                voucher.Dr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                voucher.Cr = 0;
            }
            else
            {
                voucher.Cr = v == 4 ? obj.Amount : FormControl.GetDoubleValue(tx);
                voucher.Dr = 0;
            }


            // DDate and CreatedOn both get the posting time (UTC plus five hours), not the dealing
            // date.
            voucher.DDate = (voucher.CreatedOn = DateTime.UtcNow.AddHours(5));
            voucher.VoucheNo = dvc.CreateVNO(vno, tr.Connection, tr, index);
            // This default text is replaced below when v is 4 or 2.
            voucher.Description = "Bill of Bill No." + wd.WorkerDealingId.ToString() + " from " + wd.Name;
            if (v == 4)
            {
                // With Amount 5000, type "CASH", "Given", ConvertType "GOLD" and DealingId 42 the
                // text is "5000 CASH Given Convert To GOLD GolRate: <rate> for Bill No.42"; when
                // ConvertType equals type the convert part is left out.
                voucher.Description = obj.Amount.ToString() + " " + type + " " + paiding + (obj.ConvertType == type ? "" : " Convert To " + obj.ConvertType + " GolRate: " + wd.GoldRate.ToString()) + " for Bill No." + wd.DealingId.ToString();
            }
            if (v == 2)
            {
                // With tx 3.5, type "CHEEJAD", "Given" and adNo 17 the text is "3.5 gram CHEEJAD
                // Given To Bill No.17GoldRate: <rate>"; for "MAKING" the word "gram" and the rate
                // are left out.
                voucher.Description = tx.ToString() + (type == "CHEEJAD" ? " gram " : " ") + type + " " + paiding + (paiding == "Given" ? " To Bill No." : " From Bill No.") + adNo + (type == "CHEEJAD" ? "GoldRate: " + wd.GoldRate.ToString() : "");
            }
            voucher.Type = type;
            if (v != 1)
            { VouchersEntryList.Add(voucher); }

            #endregion
            #region Opposite Entry


            // Only a null accountcode skips the opposite entry; an empty string still reaches
            // GetChildByCode.
            if (accountcode != null)
            {
                var voucher2 = new Voucher();

                ChildAccount chdc2 = new ChildAccount();
                chdc2 = dalac.GetChildByCode(accountcode, tr.Connection, tr);


                voucher2.ChildAccount = chdc2;
                voucher2.AccountCode = chdc2.ChildCode;
                voucher2.AccountName = chdc2.ChildName;
                voucher2.HeadCode = chdc2.HeadCode;
                voucher2.ParentCode = chdc2.ParentCode;

                if (paiding == "Received")
                {
                    // The party side always takes tx, even when v is 4 and the first side took
                    // obj.Amount, so in conversions the two sides can hold different figures.
                    voucher2.Cr = FormControl.GetDoubleValue(tx);
                    voucher2.Dr = 0;
                }
                else
                {
                    voucher2.Dr = FormControl.GetDoubleValue(tx);
                    voucher2.Cr = 0;
                }

                voucher2.DDate = (voucher2.CreatedOn = DateTime.UtcNow.AddHours(5));
                voucher2.AccountCode = chdc2.ChildCode;
                voucher2.VoucheNo = voucher.VoucheNo;


                voucher2.BranchId = branchId;
                voucher2.UserId = userId;

                // Type follows ConvertType when v is 4 and type otherwise; after that, MAKING maps
                // to "CASH" and CHEEJAD to "GOLD" on this side.
                voucher2.Type = v == 4 ? obj.ConvertType : type;
                if (type == "MAKING")
                {
                    voucher2.Type = "CASH";
                }
                if (type == "CHEEJAD")
                {
                    voucher2.Type = "GOLD";
                }
                voucher2.Description = voucher.Description;
                voucher2.FormType = voucher.FormType;
                voucher2.PaymentType = voucher.PaymentType;
                voucher2.TransactionId = voucher.TransactionId;
                // Opposite entries whose Dr and Cr are both 0 are dropped, as in the gold method.
                if (voucher2.Cr > 0 || voucher2.Dr > 0)
                {
                    VouchersEntryList.Add(voucher2);
                }
            }
            #endregion
        }
    }
}
