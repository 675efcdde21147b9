/*
 * Adds, edits, marks damaged, deletes or restores jewellery stock tags from one posted Stock
 * request, choosing the action by the numeric update code. The old tag is checked first, then the
 * code-specific status changes run. Then every entry in StockList is rebuilt as a new Stock row,
 * together with its stone details and images, and any linked order line is marked Ready. When
 * casting mode is on, worker dealing records and gold vouchers are built for each child account.
 * Every database step shares one Entity Framework transaction and the SqlTransaction under it, so
 * a failure anywhere rolls all of it back and returns 500.
 */
using AutoMapper;
using BusinesEntities;
using DAL;
using DAL.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Drawing.Imaging;
using System.Web.Http.ModelBinding;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.AspNet.Identity;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Web.UI;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using Owin;
using System.Security.Claims;
using WebAPI.Providers;
using WebAPI.Models;
using System.ComponentModel;
using System.Web;
using System.Data.Entity.Validation;

using System.Data.Entity;
using System.Web.Http.Description;
using System.Linq;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        /// <summary>
        /// Handles POST api/stocks/add for signed-in users, using stock.update to pick the action.
        /// The old tag is checked for codes other than 0 and 6. Codes 2–6 then change existing
        /// rows, and StockList entries are inserted whatever the code. Returns 200 on commit, 400
        /// when the old tag is missing, and 500 with a generic reason on any exception.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/stocks/add")]
        public HttpResponseMessage PostStock(Stock stock)
        {
            // The context and its transaction are disposed at the end of the request, so each call
            // works in its own unit of work.
            using (ApplicationDbContext context = new ApplicationDbContext())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    // The SqlTransaction under the EF transaction is handed to the PartyDAL and
                    // Delete* helpers so that their work joins this same transaction.
                    SqlTransaction sqlTransaction = context.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;

                    try
                    {
                        
                        var userId = User.Identity.GetUserId();
                        // BranchId is nullable, and later (int)branchid casts throw when the user
                        // has no branch. The catch block turns that into a 500 and a rollback.
                        int? branchid = context.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();

                        // Codes 1 to 5, and any other code except 0 and 6, need an existing stock
                        // row whose tag matches oldTag ignoring case. Without one, the request
                        // stops with 400 before anything is written.
                        if (stock.update != 0 && stock.update != 6){
                            var OldStockTag = context.Stocks.Where(a => a.TagNo.ToUpper() == stock.oldTag.ToUpper()).FirstOrDefault();
                            if (OldStockTag == null)
                            {
                                transaction.Rollback();
                                return Request.CreateResponse(HttpStatusCode.BadRequest, new { reason = "tag not found." });

                            }
                        }

                        // strMax becomes the StockNo for every row inserted below. i is the
                        // UniqueId of the row being built, and k is the next free UniqueId for new
                        // rows under code 6.
                        var StockDetail = new Stock(); int strMax = 0; int i = 0;
                        int k = 0;
                        if (stock.update == 0)
                        {
                            // For a new entry, every inserted row shares the StockNo that transid
                            // returns for the MAX(StockNo) query. i starts at the current highest
                            // UniqueId, or 0 on an empty table, and rises by one per item in the
                            // loop below.
                            strMax = transid("select MAX(StockNo) as StockNo from Stocks");
                            i =  context.Stocks.Max(u => (int?)u.UniqueId) ?? 0;

                        }
                        else if (stock.update == 2)
                        {
                            // Code 2 logs the old tag as damaged, dated UTC plus five hours and
                            // stamped with the caller's branch and id.
                            var damagedStock = new DamagedStock();
                            damagedStock.TagNo = stock.oldTag;
                            damagedStock.DamageDate = DateTime.UtcNow.AddHours(5);
                            damagedStock.BranchId = (int)branchid;
                            damagedStock.UserId = userId;
                            damagedStock.o1 = "Available";
                            context.DamagedStocks.Add(damagedStock);

                            var st1 = new Stock();
                            // SingleOrDefault throws if more than one stock row carries the tag in
                            // any letter case. The check above makes sure at least one exists.
                            st1 = context.Stocks.Where(a => a.TagNo.ToUpper() == stock.oldTag.ToUpper()).SingleOrDefault();
                            st1.Status = "Damaged";
                            context.Stocks.Attach(st1);
                            context.Entry(st1).Property(x => x.Status).IsModified = true;

                            // Vouchers for the stock's StockNo with FormType "Stock" get status
                            // "Deleted", so they are left out of queries that select empty or null
                            // status.
                            var voucherListFilterStockWise = context.Vouchers.Where(a => a.TransactionId == st1.StockNo && a.FormType == "Stock").ToList();

                            foreach (var vouchericar in voucherListFilterStockWise)
                            {
                                vouchericar.Status = "Deleted";
                                context.Vouchers.Attach(vouchericar);
                                context.Entry(vouchericar).Property(c => c.Status).IsModified = true;
                            }

                        }
                        else if (stock.update == 3)
                        {

                            // Code 3 writes a delete log inside the shared transaction before
                            // marking the stock and its vouchers "Deleted". The row itself is
                            // kept.
                            new PartyDAL().AddStockDeleteLog(stock, stock.oldTag, sqlTransaction);

                            var st1 = new Stock();
                            st1 = context.Stocks.Where(a => a.TagNo.ToUpper() == stock.oldTag.ToUpper()).SingleOrDefault();
                            st1.Status = "Deleted";
                            context.Stocks.Attach(st1);
                            context.Entry(st1).Property(x => x.Status).IsModified = true;

                            var voucherListFilterStockWise = context.Vouchers.Where(a => a.TransactionId == st1.StockNo && a.FormType == "Stock").ToList();

                            foreach (var vouchericar in voucherListFilterStockWise)
                            {
                                vouchericar.Status = "Deleted";
                                context.Vouchers.Attach(vouchericar);
                                context.Entry(vouchericar).Property(c => c.Status).IsModified = true;
                            }
                        }
                        else if (stock.update == 4 || stock.update == 5)
                        {
                            if (stock.update == 4)
                            {
                                // Code 4 also clears the DamagedStocks row for the old tag, with
                                // single quotes doubled inside the SQL literal. Code 5 only does
                                // the restore below.
                                DeleteStockById("delete from DamagedStocks where TagNo='" + stock.oldTag?.Replace("'", "''") + "'", sqlTransaction);
                            }
                            var st1 = new Stock();
                            st1 = context.Stocks.Where(a => a.TagNo.ToUpper() == stock.oldTag.ToUpper()).SingleOrDefault();
                            st1.Status = "Available";
                            context.Stocks.Attach(st1);
                            context.Entry(st1).Property(x => x.Status).IsModified = true;

                            var voucherListFilterStockWise = context.Vouchers.Where(a => a.TransactionId == st1.StockNo && a.FormType == "Stock").ToList();

                            foreach (var vouchericar in voucherListFilterStockWise)
                            {
                                // Restoring sets the stock back to "Available" and clears voucher
                                // status to null, which makes the vouchers count again under the
                                // empty-or-null status filters.
                                vouchericar.Status = null;
                                context.Vouchers.Attach(vouchericar);
                                context.Entry(vouchericar).Property(c => c.Status).IsModified = true;
                            }
                        }
                        // edit / update
                        else if (stock.update == 6)
                        {
                            // Code 6 gives new rows UniqueIds after the current maximum. For
                            // example, a maximum of 100 makes k 101, so the first new row gets 101
                            // and the next 102.
                            var strMaxquery = context.Stocks.Max(u => (int?)u.UniqueId) ?? 0;

                            k = strMaxquery;
                            k += 1;
                            // StockList1 holds the rows as they were before editing. Each one is
                            // logged as deleted if StockList no longer has its StockId, or as
                            // edited otherwise, and its stored data is removed in both cases.
                            foreach (Stock item in stock.StockList1)
                            {
                                if (stock.StockList.Where(a => a.StockId == item.StockId).SingleOrDefault() == null)
                                {
                                    new PartyDAL().AddStockDeleteLog(item, null, sqlTransaction);
                                    DeleteStockData(item.TagNo, item.StockNo, sqlTransaction);
                                }
                                else
                                {
                                    new PartyDAL().AddStockEditLog(item, null, sqlTransaction);
                                    DeleteStockData(item.TagNo, item.StockNo, sqlTransaction);
                                }
                                // StockNo carries over from the last previous row, so every
                                // re-inserted row keeps that StockNo.
                                strMax = item.StockNo;
                            }
                               
                        }
                        // A null StockList becomes empty, so the insert block is skipped and only
                        // the status changes above are saved.
                        if (stock.StockList == null)
                        {
                            stock.StockList = new List<Stock>();
                        }
                        var stock1 = new List<Stock>();
                        // This block runs for any update code whose StockList is non-empty. Each
                        // posted item is rebuilt as a new Stock row.
                        if (stock.StockList.Count > 0)
                        {

                            foreach (Stock item in stock.StockList)
                            {

                                var StockHelper = new StockHelper();
                                StockDetail = new Stock();

                                if (stock.update == 0)
                                {                                  
                                }
                                else if (stock.update == 1)
                                {
                                    // Code 1 logs the edit and removes the stored data for oldTag
                                    // and the request's StockNo, once per posted item, then reuses
                                    // the item's StockNo.
                                    new PartyDAL().AddStockEditLog(item, stock.oldTag, sqlTransaction);
                                    strMax = item.StockNo;
                                    DeleteStockData(stock.oldTag, stock.StockNo, sqlTransaction);

                                }

                                if (item.Split == true)
                                {
                                    // A split item puts its source sale split back to status
                                    // "Stock". A missing split tag fails with a null reference and
                                    // rolls everything back.
                                    var salesplit = context.SaleSplits.Where(a => a.TagNo.ToUpper() == item.splitTag.ToUpper()).SingleOrDefault();
                                    salesplit.Status = "Stock";

                                    context.SaleSplits.Attach(salesplit);
                                    context.Entry(salesplit).Property(a => a.Status).IsModified = true;

                                    StockDetail.Split = item.Split;
                                    StockDetail.splitTag = item.splitTag;
                                }


                                // Only code 0 counts i up from the table maximum. Other codes
                                // reset it so that the i == 0 check below falls back to the item's
                                // own UniqueId.
                                if (stock.update != 0)
                                {
                                    i = 0;
                                }
                                else
                                {
                                    i += 1;
                                }
                                // Under code 6, only items without a StockId take the next fresh
                                // number from k. Existing items keep their UniqueId.
                                if (stock.update == 6)
                                {
                                    if (item.StockId == 0)
                                    {
                                        i = k;
                                        k += 1;
                                    }
                                }

                                // The item id is looked up by item name. If no item matches,
                                // itemid is null and reading ItemId fails into the 500 path.
                                var itemid = db.Items.Where(a => a.ItemName == item.Item.ItemName).FirstOrDefault();

                                StockDetail.StockNo = strMax;
                                // Example: under code 1 an item with UniqueId 57 keeps 57. Under
                                // code 0 with a table maximum of 41, three items get 42, 43 and
                                // 44.
                                if (i == 0)
                                {
                                    i = item.UniqueId;
                                }

                                // An empty Design is supplied only when both Design and DesignName
                                // are missing, so DesignId and DesignName read defaults instead of
                                // failing.
                                if (item.Design == null && item.DesignName == null)
                                {
                                    item.Design = new Design();


                                }
                                // An empty ChildAccount keeps ChildCode readable. It also keeps
                                // the child-code grouping in the casting section from failing on a
                                // null account.
                                if (item.ChildAccount == null)
                                {
                                    item.ChildAccount = new ChildAccount();
                                }

                                StockDetail.UniqueId = i;
                                StockDetail.StockDate = Convert.ToDateTime(item.StockDate);
                                StockDetail.CreatedOn = DateTime.UtcNow.AddHours(5);
                                StockDetail.ChildAccount = item.ChildAccount;
                                StockDetail.BranchId = (int)branchid;
                                StockDetail.UserId = userId;
                                StockDetail.ChildCode = item.ChildAccount.ChildCode;
                                StockDetail.TagNo = item.TagNo;
                                // The barcode is the tag wrapped in asterisks, for example tag
                                // "A12" gives "*A12*".
                                StockDetail.BarCode = "*" + item.TagNo + "*";
                                StockDetail.Item = item.Item;
                                StockDetail.ItemId = itemid.ItemId;
                                StockDetail.ItemName = item.Item.ItemName;
                                StockDetail.DesignId = item.Design.id;
                                StockDetail.DesignName = item.Design.name;
                                StockDetail.NetWeight = item.NetWeight;
                                StockDetail.WastePerGm = item.WastePerGm;
                                StockDetail.WastePercent = item.WastePercent;
                                StockDetail.TotalWeight = item.TotalWeight;
                                StockDetail.GrossWeight = item.GrossWeight;
                                StockDetail.TotalLaker = item.TotalLaker;
                                StockDetail.ItemSize = item.ItemSize;
                                StockDetail.Qty = item.Qty;
                                StockDetail.StockType = item.StockType;
                                StockDetail.Pieces = item.Pieces;
                                StockDetail.Karat = item.Karat;
                                StockDetail.Description = item.Description;
                                StockDetail.WorkerId = item.WorkerId;
                                StockDetail.RattiIn = item.RattiIn;
                                StockDetail.PureWeight = item.PureWeight;
                                StockDetail.LakerPerGm = item.LakerPerGm;
                                StockDetail.ItemRate = item.ItemRate;
                                StockDetail.TotalMaking = item.TotalMaking;
                                StockDetail.MakingRate = item.MakingRate;
                                StockDetail.MakingType = item.MakingType;
                                StockDetail.ItemCost = item.ItemCost;
                                StockDetail.ItemPrice = item.ItemPrice;
                                StockDetail.ItemPriceD = item.ItemPriceD;
                                StockDetail.SilverWeight = item.SilverWeight;
                                StockDetail.RateA = item.RateA;
                                StockDetail.PriceA = item.PriceA;
                                StockDetail.RateD = item.RateD;
                                StockDetail.PriceD = item.PriceD;
                                StockDetail.StoneWeight1 = item.StoneWeight1;
                                StockDetail.StoneWeight2 = item.StoneWeight2;
                                StockDetail.SilverSalePrice = item.SilverSalePrice;
                                StockDetail.ItemType = item.ItemType;
                                StockDetail.Status = item.Status;

                                // An item posted with ItemFor "Stock" is stored as "Sale", and
                                // other values are stored as given.
                                if (item.ItemFor == "Stock")
                                {
                                    item.ItemFor = "Sale";
                                }
                                StockDetail.ItemFor = item.ItemFor;
                                StockDetail.OrderNo = item.OrderNo;
                                StockDetail.OItemId = item.OItemId;
                                StockDetail.OtherCharges = item.OtherCharges;
                                StockDetail.IndexNo = item.IndexNo;
                                StockDetail.PStatus = item.PStatus;

                                // Diamond weights go into the first of StoneWeight1–4 that is
                                // still zero. Slots 1 and 2 may already hold the posted values.
                                // Example: StoneWeight1 0.5 with diamonds 0.3 and 0.2 gives slot 2
                                // = 0.3 and slot 3 = 0.2. A diamond that finds no free slot is not
                                // recorded.
                                foreach (StonesDetail stn in item.StoneDetails)
                                {
                                    if (stn.StonesType.StoneTypeName == "Diamond")
                                    {
                                        if (StockDetail.StoneWeight1 == 0)
                                        {
                                            StockDetail.StoneWeight1 = stn.StoneWeight;
                                        }
                                        else if (StockDetail.StoneWeight2 == 0)
                                        {
                                            StockDetail.StoneWeight2 = stn.StoneWeight;
                                        }
                                        else if (StockDetail.StoneWeight3 == 0)
                                        {
                                            StockDetail.StoneWeight3 = stn.StoneWeight;
                                        }
                                        else if (StockDetail.StoneWeight4 == 0)
                                        {
                                            StockDetail.StoneWeight4 = stn.StoneWeight;
                                        }
                                    }
                                }

                                // The rows in stock1 follow the order of StockList, one per item.
                                // The image step later relies on this to find each item's saved
                                // StockId by position.
                                stock1.Add(StockDetail);
                                if (StockDetail.OItemId != null)
                                {
                                    var orderdetaillist = new OrderDetail();
                                    // The linked order line is marked "Ready" and saved at once,
                                    // inside the transaction, so that the pending count below
                                    // already sees the change. A line id with no match fails into
                                    // the 500 path.
                                    orderdetaillist = context.OrderDetails.Where(a => a.LineItemId == StockDetail.OItemId).FirstOrDefault();
                                    orderdetaillist.Status = "Ready";

                                    context.Entry(orderdetaillist).State = EntityState.Modified;
                                    context.SaveChanges();

                                    // OrdersNo falls back to 0 when no order has this OrderNo, and
                                    // the pending search then looks under 0.
                                    int? ordersNo = (from a in context.Orders
                                                     where a.OrderNo == StockDetail.OrderNo
                                                     select (int?)a.OrdersNo).SingleOrDefault() ?? 0;

                                    var orderdetails = context.OrderDetails.Where(a => a.Status == "Pending" && a.OrdersNo == ordersNo).ToList();
                                    // Once no line of the order is still "Pending", the whole
                                    // order is set to "Ready" through a parameterised SQL update.
                                    if (orderdetails.Count < 1)
                                    {
                                        context.Database.ExecuteSqlCommand("update Orders set Status = 'Ready' where OrderNo=@OrderNo",
                                            new SqlParameter("@OrderNo", Convert.ToString(StockDetail.OrderNo) ?? string.Empty));
                                    }

                                }

                            }


                            context.Stocks.AddRange(stock1);
                            // Saving here gives each new stock row its database-generated StockId,
                            // which the image records below use.
                            context.SaveChanges();


                            var StockList = new List<StonesDetail>();

                            foreach (Stock item in stock.StockList)
                            {
                                if (item.StoneDetails.Count > 0)
                                {
                                    // wrID numbers the stones within each tag from 1 and is stored
                                    // in WorkerId. For example, three stones on one tag get 1, 2
                                    // and 3.
                                    int wrID = 1;
                                    foreach (StonesDetail sd in item.StoneDetails)
                                    {
                                        // Missing colour, cut or clarity objects are replaced with
                                        // empty ones, so their ids store default values. A missing
                                        // stone name stores StoneId 0.
                                        if (sd.StoneColor == null)
                                        {
                                            sd.StoneColor = new StoneColor();
                                        }
                                        if (sd.StoneCut == null)
                                        {
                                            sd.StoneCut = new StoneCut();
                                        }
                                        if (sd.StoneClearity == null)
                                        {
                                            sd.StoneClearity = new StoneClearity();
                                        }
                                        StockList.Add(new StonesDetail()
                                        {
                                            TagNo = item.TagNo,
                                            BranchId = (int)branchid,
                                            UserId = userId,
                                            StoneTypeName = sd.StonesType.StoneTypeName,
                                            StoneTypeId = sd.StonesType.StoneTypeId,
                                            StoneId = sd.StonesName == null ? 0 : sd.StonesName.StoneId,
                                            StoneWeight = sd.StoneWeight,
                                            Qty = sd.Qty,
                                            Rate = sd.Rate,
                                            Shape = sd.Shape,
                                            Spots = sd.Spots,
                                            CertificateNo = sd.CertificateNo,
                                            Table = sd.Table,
                                            Polish = sd.Polish,
                                            Symmetry = sd.Symmetry,
                                            Fluorescence = sd.Fluorescence,
                                            DollarRate = sd.DollarRate,
                                            Price = sd.Price,
                                            SalePrice = sd.SalePrice,
                                            ColorId = sd.StoneColor.ColorId,
                                            CutId = sd.StoneCut.CutId,
                                            ClearityId = sd.StoneClearity.ClearityId,
                                            WorkerId = wrID
                                        });
                                        wrID++;

                                    }

                                }

                            }
                            context.StoneDetails.AddRange(StockList);
                            context.SaveChanges();


                            foreach (Stock item in stock.StockList)
                            {
                                var imageList = new List<Images>();
                                int indx = 0;
                                // indx counts the non-main images named so far for this tag. It
                                // decides both the suffix and when IsMain is forced off.
                                foreach (Images ig in item.Images)
                                {

                                    // An image that has no temp path and comes after at least one
                                    // non-main image is treated as non-main.
                                    if (indx > 0 && ig.ImageTempPath == null)
                                    {
                                        ig.IsMain = false;
                                    }
                                    string imgFileExtnsn = Path.GetExtension(ig.ImageName);
                                    // For an image with no temp path, a stored file under ~/Image/
                                    // is re-encoded into ~/Temp/ under the same name. The move
                                    // step below then brings it back under the tag-based name.
                                    if (ig.ImageTempPath == null)
                                    {
                                        string fileName = HttpContext.Current.Server.MapPath("~/Image/" + ig.ImageName);
                                        string Destination = HttpContext.Current.Server.MapPath("~/Temp/" + ig.ImageName);

                                        if (File.Exists(fileName))
                                        {

                                            CompressImage(fileName, Destination);
                                        }
                                    }
                                    // The main image is named after the tag, and the others get a
                                    // running suffix. Example: tag "A12" with main a.jpg then
                                    // b.png gives "A12.jpg" and "A12_1.png".
                                    var Image = ig.IsMain == false ? item.TagNo + "_" + (indx += 1) + imgFileExtnsn : item.TagNo + imgFileExtnsn;

                                    // ImageTempPath keeps the posted file name so that the file
                                    // can be found in ~/Temp/. StockId comes from the stock1 row
                                    // at this item's position in StockList.
                                    imageList.Add(new Images()
                                    {
                                        BranchId = (int)branchid,
                                        UserId = userId,
                                        ImageName = Image,
                                        ImageTempPath = ig.ImageName,
                                        IsMain = ig.IsMain,
                                        TagNo = item.TagNo,
                                        StockId = (int)stock1[stock.StockList.ToList().IndexOf(item)].StockId
                                    });

                                }

                                context.Images.AddRange(imageList);
                                context.SaveChanges();

                                // After the image rows are saved, each temp file is moved to
                                // ~/Image/ under its new name and replaces any file already there.
                                // If ~/Temp/ is missing, the moves are skipped and the rows stay.
                                string sourcePath = HttpContext.Current.Server.MapPath("~/Temp/");
                                if (Directory.Exists(sourcePath))
                                {
                                   
                                    foreach (Images ig in imageList)
                                    {
                                        if (ig.ImageTempPath != null)
                                        {
                                            var imgPath = Path.Combine(sourcePath, Path.GetFileName(ig.ImageTempPath));
                                            string Destination = HttpContext.Current.Server.MapPath("~/Image/" + Path.GetFileName(ig.ImageName));

                                            if (File.Exists(imgPath))
                                            {
                                                if (File.Exists(Destination))
                                                {
                                                    File.Delete(Destination);
                                                }

                                                File.Move(imgPath, Destination);
                                            }
                                        }
                                    }                      
                                }
                                else
                                {
                                    Console.WriteLine("Temp folder does not exist!");
                                }

                            }



                        }
                        // Worker dealings are built only when DALHelper.IsCasting converts to 1.
                        // Each code in ChildCodeList groups the inserted rows by their child
                        // account code.
                        if (Convert.ToInt32(DALHelper.IsCasting) == 1)
                        {
                            var ListcarWorkerDealing = new List<WorkerDealing>();
                            var ListcarWorkerDealingDetail = new List<WorkerDealingDetail>();
                            // dealingId starts one above the highest existing DealingId, or at 1
                            // on an empty table, and is shifted per child code below.
                            int dealingId = db.WorkerDealings.Max(a => (int?)a.DealingId) ?? 0;
                            dealingId = dealingId + 1;

                            for (int i1 = 0; i1 < stock.ChildCodeList.Count; i1++)
                            {
                                string item = stock.ChildCodeList[i1];
                                var stockList = stock1.Where(a => a.ChildAccount.ChildCode == item).ToList();

                                var stListUpdate = stock1.Where(a => a.ChildAccount.ChildCode == item).FirstOrDefault();
                                // Under code 1, the dealing id comes from the OtherCharges value
                                // of the first posted item, converted to an integer.
                                int stockIndx = Convert.ToInt32(stock.StockList.Select(b => b.OtherCharges).FirstOrDefault());
                                if (stock.update == 1)
                                {

                                    // Under code 1, the dealing tied to this code's first tag is
                                    // found through its detail row. That dealing, the detail and
                                    // its "Worker" vouchers are removed and saved before the new
                                    // dealing is built.
                                    var wokerDealingList = context.WorkerDealingDetails.Where(a => a.TagNo == stListUpdate.TagNo).FirstOrDefault();

                                    var wokerDealing = context.WorkerDealings.Where(a => a.DealingId == wokerDealingList.WorkerDealingId).FirstOrDefault();

                                    var voucherListFilterChildWise = context.Vouchers.Where(a => a.TransactionId == wokerDealing.WorkerDealingId && a.FormType == "Worker").ToList();



                                    context.WorkerDealings.Remove(wokerDealing);

                                    context.WorkerDealingDetails.Remove(wokerDealingList);


                                    context.Vouchers.RemoveRange(voucherListFilterChildWise);

                                    context.SaveChanges();

                                }
                                if (stockList.Count > 0)
                                {
                                    var workerDealing = new WorkerDealing();
                                    var childaccount = new ChildAccount();
                                    childaccount = db.ChildAccounts.Where(a => a.ChildCode == item).SingleOrDefault();
                                    workerDealing.Name = childaccount.ChildName;
                                    workerDealing.ChildCode = childaccount.ChildCode;
                                    workerDealing.BranchId = (int)branchid;
                                    if (stock.update == 1)
                                        workerDealing.DealingId = stockIndx;
                                    else
                                        workerDealing.DealingId = dealingId;

                                    workerDealing.UserId = userId;
                                    // Received pure weight is the sum of the group's PureWeight,
                                    // or 0 when all are null. TotalPure is the same amount
                                    // negated, for example 9.16 received gives -9.16.
                                    workerDealing.ReceiveTotalPure = stockList.Sum(a => (decimal?)a.PureWeight) ?? 0;
                                    workerDealing.TotalPure = -workerDealing.ReceiveTotalPure;
                                    workerDealing.Date = DateTime.Now;
                                    workerDealing.CreatedOn = DateTime.Now;
                                    workerDealing.Status = "Direct Stock";
                                    // Opening balances are debit minus credit over the account's
                                    // CASH and GOLD vouchers whose status is empty or null. For
                                    // example, Dr 500 and Cr 200 give 300.
                                    workerDealing.PreviousCash = (context.Vouchers.Where(a => a.AccountCode == item && a.Type == "CASH" && (a.Status == "" || a.Status == null)).Sum(b => b.Dr) ?? 0) - (context.Vouchers.Where(a => a.AccountCode == item && a.Type == "CASH" && (a.Status == "" || a.Status == null)).Sum(b => b.Cr) ?? 0);
                                    workerDealing.PreviousGold = (context.Vouchers.Where(a => a.AccountCode == item && a.Type == "GOLD" && (a.Status == "" || a.Status == null)).Sum(b => b.Dr) ?? 0) - (context.Vouchers.Where(a => a.AccountCode == item && a.Type == "GOLD" && (a.Status == "" || a.Status == null)).Sum(b => b.Cr) ?? 0);

                                    // DealingId keeps the value from before this shift. Codes
                                    // match by value, and a code whose group is empty skips the
                                    // shift. Example with a maximum of 10 and codes A, B, C, D:
                                    // WorkerDealingId values are 12, 11, 13 and 14, and a single
                                    // code gives 11.
                                    if (stock.ChildCodeList[i1] == stock.ChildCodeList[0])
                                    {
                                        if (stock.ChildCodeList.Count != 1)
                                            dealingId += 1;
                                    }
                                    else if (stock.ChildCodeList[i1] == stock.ChildCodeList[1])
                                    {
                                        dealingId -= 1;
                                    }
                                    else if (stock.ChildCodeList[i1] == stock.ChildCodeList[2])
                                    {
                                        dealingId += 2;
                                    }
                                    else
                                    {
                                        dealingId += 1;
                                    }

                                    workerDealing.WorkerDealingId = dealingId;


                                    ListcarWorkerDealing.Add(workerDealing);

                                    for (int m = 0; m < stockList.Count; m++)
                                    {
                                        var wp = new WorkerDealingDetail();
                                        wp.ItemType = stockList[m].ItemType;
                                        wp.ItemId = stockList[m].Item.ItemId;
                                        wp.ItemName = stockList[m].Item.ItemName;
                                        // Each detail line gets an id made of the dealing id and a
                                        // 1-based position, such as "12-1" and "12-2".
                                        wp.LineItemId = dealingId + "-" + (m + 1);
                                        wp.WeightCash = stockList[m].NetWeight;
                                        wp.PMPure = stockList[m].PureWeight;
                                        wp.GiveReceiveType = "Gold Receive";
                                        wp.TagNo = stockList[m].TagNo;
                                        // Purity weight is net minus pure, for example net 10.00
                                        // and pure 9.16 give 0.84.
                                        wp.PMPurityWeight = stockList[m].NetWeight - stockList[m].PureWeight;
                                        wp.PMKarat = stockList[m].Karat;
                                        wp.PMKaatIn = stockList[m].RattiIn;
                                        wp.BranchId = (int)branchid;
                                        wp.UserId = userId;
                                        wp.CreatedOn = DateTime.Now;
                                        wp.PureMethod = "Kaat";
                                        wp.LabourMethod = "Weight";
                                        wp.Status = "Available";
                                        ListcarWorkerDealingDetail.Add(wp);
                                    }

                                    // A gold receipt voucher entry is made only when the received
                                    // pure weight is positive.
                                    if (workerDealing.ReceiveTotalPure > 0)
                                    {
                                        var newGD = new GoldDetail();
                                        newGD.ConvertType = "GOLD";
                                        newGD.Pureweight = (decimal)workerDealing.ReceiveTotalPure;

                                        VoucherEntryForGoldDetails("GOLD", "GORV", dealingId, workerDealing, "Received", childaccount.ChildCode, workerDealing.ReceiveTotalPure,
                                        4, newGD);


                                    }


                                }
                            }
                            if (stock.ChildCodeList.Count > 0)

                            {
                                // The built dealings are added only for codes 0, 1 and 6. For
                                // other codes they are discarded.
                                if (stock.update == 0 || stock.update == 1 || stock.update == 6)
                                {
                                    context.WorkerDealings.AddRange(ListcarWorkerDealing);
                                    context.WorkerDealingDetails.AddRange(ListcarWorkerDealingDetail);
                                }

                            }
                        }

                        // VouchersEntryList is also added only for codes 0, 1 and 6, and only when
                        // it holds entries.
                        if (VouchersEntryList.Count > 0)
                        {
                            if (stock.update == 0 || stock.update == 1 || stock.update == 6)
                            {
                                context.Vouchers.AddRange(VouchersEntryList);

                                context.SaveChanges();
                            }

                        }
                        // The final save catches the remaining tracked changes, such as statuses,
                        // dealings and removals. Committing then makes the EF writes and the
                        // helpers' writes on the shared transaction permanent together.
                        context.SaveChanges();
                        transaction.Commit();


                    }
                    catch (Exception)
                    {
                        // Any exception undoes every write made through the transaction, including
                        // those already saved, and returns a generic 500 message.
                        transaction.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { reason = "internal server error" });
                    }

                }

            }

            // Re-encodes the source image at quality 50 with the codec whose format is JPEG. If no
            // such codec is found, nothing is written. As a local function it can be called from
            // the image loop above its declaration.
            void CompressImage(string sourcePath, string destinationPath)
            {
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(sourcePath))
                {
                    System.Drawing.Imaging.EncoderParameters myEncoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                    myEncoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 50L);

                    System.Drawing.Imaging.ImageCodecInfo jpegEncoder = ImageCodecInfo.GetImageDecoders().FirstOrDefault(codec => codec.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);

                    if (jpegEncoder != null)
                    {
                        img.Save(destinationPath, jpegEncoder, myEncoderParameters);
                    }
                }
            }

            // Reached only after the commit, since the failure paths return earlier.
            return Request.CreateResponse(HttpStatusCode.OK, new { reason = "stock updated successfully" });
        }
    }


}
