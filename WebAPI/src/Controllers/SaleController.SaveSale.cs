/*
 * Saves a new sale or replaces an existing one, and rebuilds its detail lines, stock statuses,
 * split-tag records, stone records, payment rows and vouchers inside one database transaction.
 * SaveSale first picks the branch and user that own the sale. On update it logs and clears the
 * rows already stored for that sale, and on save it copies the incoming sale into a fresh record
 * with a new per-branch number. Both paths then meet in the same code, which writes sold and
 * returned lines, updates the matching Stock rows, splits tags where asked, and records payments.
 * Any exception rolls everything back and returns a generic 500.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using BusinesEntities;
using DAL;
using DAL.Helpers;
using WebAPI.Models;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.OleDb;
using System.Net.Http.Headers;
using System.Web;
using Microsoft.AspNet.Identity;

namespace WebAPI.Controllers
{
    public partial class SaleController : ApiController
    {
        /// <summary>
        /// The Sale body carries the header, SalesDetails (the lines to keep), SalesDetails1
        /// (checked against SalesDetails on update) and paymentVm. Update == 1 selects edit mode
        /// and any other value selects save mode. The response returns the sale number in "val".
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/sale/saveSale")]
        public HttpResponseMessage SaveSale(Sale sale)
        {
            var salesNo = 0;
            // The customer account passed in is kept here so its ChildCode can be given to every
            // voucher call near the end.
            ChildAccount childSale = new ChildAccount();
            childSale = sale.ChildAccounts;
            using (ApplicationDbContext _context = new ApplicationDbContext())
            {
                // Everything from here to Commit runs in this one transaction. Any early return or
                // exception rolls back every SaveChanges made in between.
                using (var transaction = _context.Database.BeginTransaction())
                {
                    // Collects the tags of lines dropped during an edit, so their stock can be
                    // marked Available again.
                    List<string> AvlTags = new List<string>();

                    // The raw SqlTransaction behind the EF transaction is passed to the helper
                    // calls that take one (PartyDAL logs, DeleteSale, the voucher methods). This
                    // lets their commands run inside the same transaction as the EF work.
                    SqlTransaction sqlTransaction = _context.Database.CurrentTransaction.UnderlyingTransaction as SqlTransaction;
                    try
                    {
                        // The caller's branch comes from the Users row of the logged-in identity.
                        // branchIdSale is the branch of the stored sale that matches the request's
                        // SaleNo and BranchId. SingleOrDefault gives a default value when no row
                        // matches and throws when more than one does, which then ends in the
                        // catch.
                        var userid = User.Identity.GetUserId();
                        var branchId = _context.Users.Where(a => a.Id == userid).Select(b => b.BranchId).SingleOrDefault();
                        var branchIdSale = db.Sales.Where(a => a.SaleNo == sale.SaleNo && a.BranchId == sale.BranchId).Select(b => b.BranchId).SingleOrDefault();
                        // When editing, the stored sale's branch and user override the current
                        // caller's, so the rebuilt rows stay under the original owner. When
                        // saving, the caller's branch is used for both variables.
                        if (sale.Update == 1)
                        {
                            branchId = branchIdSale;
                            userid = (db.Sales.Where(a => a.SaleNo == sale.SaleNo && a.BranchId == sale.BranchId).Select(b => b.UserId).SingleOrDefault()).ToString();
                        }
                        else
                        {
                            branchIdSale = branchId;
                        }

                        Sale saleold = new Sale();
                        saleold.BranchId = branchIdSale;
                        sale.BranchId = branchIdSale;
                        // id and SubId feed the UniqueId given to each sold line later. id is the
                        // running counter for a new sale, and SubId is the next free value for
                        // lines added during an edit.
                        var id = 0;
                        var SubId = 0;
                        if (sale.Update == 1)
                        {
                            // The edit is refused with 400 when no stored sale has this SalesNo.
                            // The transaction is rolled back before returning so nothing stays
                            // open.
                            if (_context.Sales.Where(s => s.SalesNo == sale.SalesNo).SingleOrDefault() == null)
                            {
                                transaction.Rollback();
                                return Request.CreateResponse(HttpStatusCode.BadRequest, new { msg = "sale not found." });
                            }
                            // SubId starts one past the highest UniqueId in SalesDetails. For
                            // example, a maximum of 250 gives 251 to the first new line in this
                            // edit, and GetValueOrDefault turns a null maximum into 0, so that
                            // case starts at 1.
                            var unique = _context.SalesDetails.Max(u => u.UniqueId);
                            SubId = unique.GetValueOrDefault();
                            SubId++;
                            SalesDetail saleDetail = new SalesDetail();

                            // Each line in SalesDetails1 is looked up by TagNo and branch in the
                            // incoming SalesDetails. A line not found is logged as deleted and its
                            // tag queued for release. A line still present is logged as edited.
                            foreach (var item in sale.SalesDetails1)
                            {

                                SalesDetail salesOld = new SalesDetail();
                                salesOld = sale.SalesDetails.Where(a => a.TagNo == item.TagNo && a.BranchId == branchId).FirstOrDefault();
                                if (salesOld == null)
                                {
                                    new PartyDAL().AddSDeleteLog(item, sqlTransaction);
                                    AvlTags.Add(item.TagNo);
                                }
                                else
                                {
                                    new PartyDAL().AddSEditLog(item, sqlTransaction);
                                }

                            }

                            // starting for finding tags which are not available in edit 
                            var Stock = _context.Stocks.Where(f => AvlTags.Contains(f.TagNo)).ToList();
                            Stock.ForEach(a => a.Status = "Available");
                            // ending for finding ..........................................
                            salesNo = sale.SaleNo;
                            saleold = sale;
                            sale.BranchId = branchId;
                            sale.UserId = userid;
                            sale.AccName = sale.ChildAccounts.ChildName;
                            sale.AccountNo = sale.ChildAccounts.ChildCode;
                            sale.SaleMenChildCode = sale.SalesMenAccount == null ? null : sale.SalesMenAccount.ChildCode;
                            sale.AccountMasterId = sale.ChildAccounts.AccountMasters.AccountMasterId;
                            sale.Status = "Available";
                            // CreatedOn is UTC shifted by a fixed five hours. For example, 10:00
                            // UTC is stored as 15:00.
                            sale.CreatedOn = (DateTime.UtcNow).AddHours(5);
                            // AddOrUpdate matches the sale on its key, so the existing header row
                            // is overwritten rather than duplicated.
                            _context.Sales.AddOrUpdate(sale);

                            // All child rows of the sale are deleted before the shared code
                            // re-inserts them from the request. Detail and stone rows are matched
                            // by SalesNo and branch. Voucher, gold, currency and online rows are
                            // matched by TransactionId = SaleNo with FormType "Sale". Each removal
                            // is saved in turn.
                            var allDetails = _context.SalesDetails.Where(a => a.SalesNo == sale.SalesNo&& a.BranchId == branchId).ToList();
                            _context.SalesDetails.RemoveRange(allDetails);
                            _context.SaveChanges();

                            var vouchers = _context.Vouchers.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                            _context.Vouchers.RemoveRange(vouchers);
                            _context.SaveChanges();

                            var GoldDetails = _context.GoldDetails.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                            _context.GoldDetails.RemoveRange(GoldDetails);
                            _context.SaveChanges();

                            var CurrencyDetails = _context.CurrencyDetails.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                            _context.CurrencyDetails.RemoveRange(CurrencyDetails);
                            _context.SaveChanges();

                            var OnlineDetails = _context.OnlineDetails.Where(a => a.TransactionId == sale.SaleNo && a.FormType == "Sale" && a.BranchId == branchId).ToList();
                            _context.OnlineDetails.RemoveRange(OnlineDetails);
                            _context.SaveChanges();
                            var OldStoneDetails = _context.SalesStoneDetails.Where(a => a.SalesNo == sale.SalesNo && a.BranchId == branchId).ToList();
                            _context.SalesStoneDetails.RemoveRange(OldStoneDetails);
                            _context.SaveChanges();
                        }
                        else //save
                        {
                            // Every readable property of the incoming sale, including navigation
                            // collections, is copied by reflection onto saleold when it is
                            // writable. The copy is shallow, so saleold and sale share the same
                            // child objects.
                            foreach (var property in typeof(Sale).GetProperties())
                            {
                                var value = (property.GetValue(sale));
                                PropertyInfo saleProperty = typeof(Sale).GetProperty(property.Name);
                                if (saleProperty != null && saleProperty.CanWrite)
                                {
                                    saleProperty.SetValue(saleold, value);
                                }
                            }
                            // The cast to int? lets Max return null on an empty table, which
                            // GetValueOrDefault turns into 0. The first sold line of the sale then
                            // gets UniqueId 1.
                            var unique = _context.SalesDetails.Max(u => (int?)u.UniqueId);
                            id = unique.GetValueOrDefault();
                            // SalesDate goes through Convert.ToDateTime, so the result depends on
                            // what type the property carries and how the server parses it.
                            saleold.SalesDate = Convert.ToDateTime(sale.SalesDate);
                            saleold.CreatedOn = (DateTime.UtcNow).AddHours(5);
                            // The sale number is the next one within the caller's branch. If the
                            // branch's highest SaleNo is 41 the new sale gets 42, and a branch
                            // with no sales gets 1 because the null maximum falls back to the ??
                            // value.
                            saleold.SaleNo = _context.Sales.Where(a => a.BranchId == branchId).Max(u => u.SaleNo + (int?)1) ?? 1;

                            saleold.AccountNo = sale.ChildAccounts.ChildCode;
                            saleold.AccName = sale.ChildAccounts.ChildName;
                            saleold.SaleMenChildCode = sale.SalesMenAccount == null ? "" : sale.SalesMenAccount.ChildCode;

                            saleold.AccountMasterId = sale.ChildAccounts.AccountMasters.AccountMasterId;
                            saleold.BranchId = branchId;
                            saleold.UserId = userid;
                            // Previous balances always start at zero for a new sale.
                            saleold.PreviousCash = saleold.PreviousGold = 0;
                            saleold.NetPrice = sale.NetPrice;
                            // An empty BillNo defaults to the sale number as text, while a null
                            // BillNo is left as it is.
                            if (sale.BillNo == "")
                                saleold.BillNo = saleold.SaleNo.ToString();

                            saleold.Status = "Available";
                            _context.Sales.Add(saleold);
                            salesNo = saleold.SaleNo;

                        }
                        // The header is written first so saleold carries its stored values before
                        // the detail lines below copy SalesNo from it. On save this SaveChanges is
                        // the insert, and on update it is the AddOrUpdate.
                        _context.SaveChanges();
                        List<SalesDetail> details = new List<SalesDetail>();
                        List<SaleDetailReturn> returndetails = new List<SaleDetailReturn>();
                        List<string> Soldtags = new List<string>();
                        List<string> Returntags = new List<string>();
                        Dictionary<string, decimal> SplitRemains = new Dictionary<string, decimal>();
                        foreach (var item in sale.SalesDetails)
                        {
                            // A tag is split only when saving a new sale, the line has IsSplit
                            // "True", and the brand settings in DALHelper pass both checks.
                            if (item.IsSplit == "True" && sale.Update == 0 && (DALHelper.BrandName != "psfd" && DALHelper.BrandAddress != "wjmm"))
                            {
                                var addItem = db.Items.FirstOrDefault(a => a.ItemId == item.ItemId);
                                var stockHelper = new StockHelper();
                                // The source Stock row is looked up by tag within the sale's
                                // branch, which Stock keeps in IndexNo.
                                var oldStock = DALHelper.BrandAddress == "wjmm" ? _context.Stocks.FirstOrDefault(a => (item.ItemType == "Diamond" && a.DesignName != "" ? a.DesignName == item.TagNo : (a.TagNo == item.TagNo || a.DesignName == item.TagNo)) && a.IndexNo == branchIdSale)
                                                                            : _context.Stocks.FirstOrDefault(a => a.TagNo == item.TagNo && a.IndexNo == branchIdSale);
                                if (oldStock != null)
                                {
                                    // CurrentValues.ToObject gives a detached copy of the source
                                    // stock row. The copy receives a new tag from GetNextTagNo
                                    // plus the sold line's weights, quantity and prices, and is
                                    // added as a new Stock row.
                                    var newStock = _context.Entry(oldStock).CurrentValues.ToObject() as Stock;
                                    newStock.TagNo = GetNextTagNo(_context, addItem.ItemId, addItem.Abbreviation);
                                    // Barcodes wrap the tag in asterisks. For example, tag AB12
                                    // gets the barcode *AB12*.
                                    newStock.BarCode = "*" + newStock.TagNo + "*";
                                    newStock.CreatedOn = (DateTime.UtcNow).AddHours(5);
                                    newStock.NetWeight = item.NetWeight;
                                    newStock.PureWeight = item.PureWeight;
                                    newStock.GrossWeight = item.GrossWeight;
                                    newStock.TotalWeight = item.TotalWeight;
                                    newStock.Qty = item.Qty;
                                    newStock.Pieces = item.Pieces;
                                    newStock.ItemPrice = item.ItemPrice;
                                    newStock.MakingRate = item.MakingRate;
                                    newStock.TotalMaking = item.TotalMaking;
                                    newStock.WastePerGm = item.WastePerGm;
                                    newStock.WastePercent = item.WastePercent;
                                    item.Description = newStock.Description = "Old Tag Weight Is " + oldStock.NetWeight + " & Split Weight is " + item.NetWeight + " Also Split TagNo is " + oldStock.TagNo;
                                    _context.Stocks.Add(newStock);
                                    // The sale line is switched to the new tag. Sold-tag tracking,
                                    // the SplitRemains lookup and the split record then all refer
                                    // to the new stock row, not the source.
                                    item.TagNo = newStock.TagNo;
                                    item.SplitDescription = item.SplitDescription + " Splited Of Tag " + oldStock.TagNo;
                                    // The sold portion is subtracted from the source row. For
                                    // example, a 10 g tag with 3 g sold keeps 7 g, and 7 is
                                    // recorded in SplitRemains under the new tag. Cost is reduced
                                    // by ItemRate times PureWeight.
                                    oldStock.NetWeight = oldStock.NetWeight - item.NetWeight;
                                    SplitRemains[newStock.TagNo] = oldStock.NetWeight;
                                    oldStock.PureWeight = oldStock.PureWeight - item.PureWeight;
                                    oldStock.GrossWeight = oldStock.GrossWeight - item.GrossWeight;
                                    oldStock.TotalWeight = oldStock.TotalWeight - item.TotalWeight;
                                    oldStock.ItemPrice = oldStock.ItemPrice - item.ItemPrice;
                                    oldStock.ItemCost = oldStock.ItemCost - (item.ItemRate * item.PureWeight);
                                    // When the source Qty is 1 or less, the expression Qty - (Qty
                                    // + 1) always gives -1. For example, Qty 1 becomes 1 - 2 = -1.
                                    // Larger quantities simply lose the sold Qty.
                                    oldStock.Qty = oldStock.Qty <= 1 ? oldStock.Qty - (oldStock.Qty + 1) : oldStock.Qty - item.Qty;
                                    _context.Entry(oldStock).State = EntityState.Modified;

                                    // Every image of the source tag is copied to the new tag, so
                                    // both stock rows show the same pictures.
                                    var oldImage = _context.Images.Where(i => i.TagNo == oldStock.TagNo).ToList();
                                    if (oldImage != null)
                                    {
                                        foreach (var img in oldImage)
                                        {
                                            var newStekcImages = _context.Entry(img).CurrentValues.ToObject() as Images;
                                            newStekcImages.TagNo = newStock.TagNo;
                                            _context.Images.Add(newStekcImages);
                                        }
                                    }
                                }
                            }
                            // Every line, sold or returned, is stamped with the sale's number,
                            // owner, branch, customer code, timestamp and an asterisk-wrapped
                            // barcode before being sorted by SType.
                            item.SalesNo = saleold.SalesNo;
                            item.UserId = userid;
                            item.BranchId = branchIdSale;
                            item.CreatedOn = (DateTime.UtcNow).AddHours(5);
                            item.ChildCode = sale.ChildAccounts.ChildCode;
                            item.BarCode = "*" + item.TagNo + "*";
                            //qty if condition
                            var qty = item.Qty;
                            if (item.SType == "Sale")
                            {
                                // UniqueId choice: a new sale numbers its Sale lines one past the
                                // current maximum, for example 101, 102, 103 after a maximum of
                                // 100. On update the counter is reset to 0. Lines with Id 0 take
                                // SubId, and the rest keep their existing UniqueId.
                                id++;
                                if (sale.Update != 0)
                                {
                                    id = 0;
                                }
                                if (sale.Update == 1 && item.Id == 0)
                                {
                                    id = SubId;
                                    SubId++;
                                }
                                item.Status = "Available";
                                // tagStatus marks the line as sold, while Status stays Available
                                // like the sale header.
                                item.tagStatus = "sold";
                                if (id == 0)
                                {
                                    id = item.UniqueId.GetValueOrDefault();
                                }
                                item.UniqueId = id;
                                var sdetail = new SalesDetail();
                                details.Add(item);
                                Soldtags.Add(item.TagNo);
                            }
                            else if (item.SType != "Sale")
                            {
                                // Any line whose SType is not "Sale" is recorded as a return,
                                // copying its item, weight and price fields into a
                                // SaleDetailReturn under this sale.
                                returndetails.Add(new SaleDetailReturn
                                {
                                    SalesNo = saleold.SalesNo,
                                    BranchId = branchId,
                                    UserId = userid,
                                    ItemType = item.ItemType,
                                    ItemId = item.ItemId,
                                    ItemName = item.ItemName,
                                    TagNo = item.TagNo,
                                    NetWeight = item.NetWeight,
                                    WastePerGm = item.WastePerGm,
                                    WastePercent = item.WastePercent,
                                    TWeight = item.TWeight,
                                    AlloyGrams = item.AlloyGrams,
                                    TotalWeight = item.TotalWeight,
                                    GrossWeight = item.GrossWeight,
                                    Purity = item.Purity,
                                    PureWeight = item.PureWeight,
                                    ItemPrice = item.ItemPrice,
                                    ItemSize = item.ItemSize,
                                    Qty = item.Qty,
                                    Pieces = item.Pieces,
                                    Design = item.Design,
                                    Karat = item.Karat,
                                    Description = item.Description,
                                    LakerPerGm = item.LakerPerGm,
                                    TotalLaker = item.TotalLaker,
                                    ItemRate = item.ItemRate,
                                    MakingRate = item.MakingRate,
                                    MakingType = item.MakingType,
                                    TotalMaking = item.TotalMaking,
                                    TotalPrice = item.TotalPrice,
                                    RateA = item.RateA,
                                    PriceA = item.PriceA,
                                    RateD = item.RateD,
                                    PriceD = item.PriceD,
                                    SilverSalePrice = item.SilverSalePrice,
                                    DesignId = item.DesignId,
                                    CreatedOn = (DateTime.UtcNow).AddHours(5),
                                    Status = "Available",
                                    SaleType = item.SaleType,
                                    OrderNo = item.OrderNo,
                                    OtherCharges = item.OtherCharges,
                                    Discount = item.Discount,
                                    ChildCode = sale.ChildAccounts.ChildCode
                                });
                                Returntags.Add(item.TagNo);
                                // The returned tag's SalesDetails row in this branch is deleted
                                // through DeleteSale inside the shared transaction. Single quotes
                                // in the tag are doubled so the value stays inside the SQL string
                                // literal.
                                DeleteSale("delete from SalesDetails where TagNo='" + (item.TagNo ?? "").Replace("'", "''") + "' and branchid='" + branchId + "'", sqlTransaction);
                            }

                        }
                        _context.SalesDetails.AddRange(details);
                        _context.SaveChanges();

                        // findnig sold tags and change status 
                        var SoldStock = details.Where(f => f.tagStatus == "sold").Select(a => a.TagNo).ToList();
                        var Stock1 = _context.Stocks.Where(f => Soldtags.Contains(f.TagNo)).ToList();
                        Stock1.ForEach(a => a.Status = "SoldOut");
                        Stock1.ForEach(a => a.SaleDate = saleold.SalesDate);
                        _context.SaleDetailReturns.AddRange(returndetails);
                        var Stock2 = _context.Stocks.Where(f => Returntags.Contains(f.TagNo)).ToList();
                        Stock2.ForEach(a => a.Status = "Available");
                        Stock2.ForEach(a => a.SaleDate = null);

                        // A stone row is built for each stone on each sale line, under the line's
                        // TagNo. A null line stone list is treated as empty.
                        List<SalesStoneDetail> StoneDetails = new List<SalesStoneDetail>();
                        foreach (var item1 in sale.SalesDetails)
                        {
                            if (item1.SalesStoneDetails == null)
                            {
                                item1.SalesStoneDetails = new List<SalesStoneDetail>();
                            }
                            if (item1.SalesStoneDetails.Count > 0)
                            {
                                foreach (var item in item1.SalesStoneDetails)
                                {
                                    // A missing color, cut or clarity is replaced with an empty
                                    // object, so its id is read as the type's default instead of
                                    // failing on null. StonesType and StonesName are read
                                    // directly.
                                    if (item.StoneColor == null)
                                    {
                                        item.StoneColor = new StoneColor();
                                    }
                                    if (item.StoneCut == null)
                                    {
                                        item.StoneCut = new StoneCut();
                                    }
                                    if (item.StoneClearity == null)
                                    {
                                        item.StoneClearity = new StoneClearity();
                                    }
                                    StoneDetails.Add(new SalesStoneDetail
                                    {
                                        SalesNo = saleold.SalesNo,
                                        BranchId = branchId,
                                        UserId = userid,
                                        TagNo = item1.TagNo,
                                        StoneTypeId = item.StonesType.StoneTypeId,
                                        StoneId = item.StonesName.StoneId,
                                        StoneWeight = item.StoneWeight,
                                        Qty = item.Qty,
                                        Rate = item.Rate,
                                        Price = item.Price,
                                        SalePrice = item.SalePrice,
                                        ColorId = item.StoneColor.ColorId,
                                        CutId = item.StoneCut.CutId,
                                        ClearityId = item.StoneClearity.ClearityId
                                    });
                                }
                            }
                        }
                        _context.SalesStoneDetails.AddRange(StoneDetails);
                        List<SaleSplit> Split = new List<SaleSplit>();
                        List<SaleSplitStoneDetail> StoneSplitDetails = new List<SaleSplitStoneDetail>();
                        foreach (var item1 in sale.SalesDetails)
                        {
                            // Each split line gets a SoldOut SaleSplit record holding the weight
                            // left on its source tag. When SplitRemains has no entry for the tag,
                            // the weight is the summed Stock NetWeight for that tag minus the
                            // line's weight, for example 12 - 5 = 7.
                            if (item1.IsSplit == "True")
                            {
                                var Newweight = SplitRemains.ContainsKey(item1.TagNo) ? SplitRemains[item1.TagNo] : Convert.ToDecimal(_context.Stocks.Where(a => a.TagNo == item1.TagNo).Sum(b => b.NetWeight)) - item1.NetWeight;
                                Split.Add(new SaleSplit
                                {
                                    TagNo = item1.TagNo,
                                    BranchId = branchId,
                                    UserId = userid,
                                    NetWeight = Newweight,
                                    Qty = item1.Qty,
                                    ItemId = item1.ItemId,
                                    Date = sale.SalesDate,
                                    Status = "SoldOut",
                                    Description = item1.SplitDescription,
                                    Karat = item1.Karat
                                });
                                // The split stone rows are built from the line's StonesDetails,
                                // not from SalesStoneDetails. Missing color, cut or clarity gets
                                // the same empty-object default as above.
                                foreach (var item in item1.StonesDetails)
                                {
                                    if (item.StoneColor == null)
                                    {
                                        item.StoneColor = new StoneColor();
                                    }
                                    if (item.StoneCut == null)
                                    {
                                        item.StoneCut = new StoneCut();
                                    }
                                    if (item.StoneClearity == null)
                                    {
                                        item.StoneClearity = new StoneClearity();
                                    }
                                    StoneSplitDetails.Add(new SaleSplitStoneDetail
                                    {
                                        SalesNo = saleold.SalesNo,
                                        BranchId = branchId,
                                        UserId = userid,
                                        TagNo = item1.TagNo,
                                        StoneTypeId = item.StonesType.StoneTypeId,
                                        StoneId = item.StonesName.StoneId,
                                        StoneWeight = item.StoneWeight,
                                        Qty = item.Qty,
                                        Rate = item.Rate,
                                        Price = item.Price,
                                        SalePrice = item.SalePrice,
                                        ColorId = item.StoneColor.ColorId,
                                        CutId = item.StoneCut.CutId,
                                        ClearityId = item.StoneClearity.ClearityId
                                    });
                                }
                            }
                        }
                        _context.SaleSplits.AddRange(Split);
                        _context.SaleSplitStoneDetails.AddRange(StoneSplitDetails);
                        _context.SaveChanges();

                        #region account maintenance

                        if (sale.paymentVm.OnlineDetails.Any())
                        {
                            _context.OnlineDetails.AddRange(sale.paymentVm.OnlineDetails);
                            _context.SaveChanges();
                        }
                        if (sale.paymentVm.CurrencyDetails.Any())
                        {
                            _context.CurrencyDetails.AddRange(sale.paymentVm.CurrencyDetails);
                            _context.SaveChanges();
                        }
                        if (sale.paymentVm.GoldDetails.Any())
                        {
                            _context.GoldDetails.AddRange(sale.paymentVm.GoldDetails);
                            _context.SaveChanges();
                        }

                        // Each positive bill amount (cash return, gold, cash) is posted through
                        // two VoucherEntry calls with the same voucher type and status. The first
                        // passes no account with the value 2, and the second passes the customer's
                        // ChildCode with the value 1.
                        if (saleold.ReturnBillinCash > 0)
                        {
                            var status = "Received";

                            VoucherEntry("CASH", "SRV", saleold.SaleNo, saleold, status, null, saleold.ReturnBillinCash, 2, null, sqlTransaction,branchId,userid);
                            VoucherEntry("CASH", "SRV", saleold.SaleNo, saleold, status, childSale.ChildCode, saleold.ReturnBillinCash, 1, null, sqlTransaction, branchId, userid);
                        }

                        if (saleold.SaleBillinGold > 0)
                        {
                            var status = "Paid";

                            VoucherEntry("GOLD", "SAV", saleold.SaleNo, saleold, status, null, saleold.SaleBillinGold, 2, null, sqlTransaction, branchId, userid);
                            VoucherEntry("GOLD", "SAV", saleold.SaleNo, saleold, status, childSale.ChildCode, saleold.SaleBillinGold, 1, null, sqlTransaction, branchId, userid);
                        }

                        if (saleold.SaleBillinCash > 0)
                        {
                            var status = "Paid";
                            // For the "Tradeing" brand, a positive cash bill is posted as a single
                            // "Received" SRV entry against the customer, using sale.SaleNo and
                            // sale.SaleBillinCash.
                            if (DALHelper.BrandName == "Tradeing")
                            {
                                status = "Received";
                                VoucherEntry("CASH", "SRV", sale.SaleNo, saleold, status , childSale.ChildCode, sale.SaleBillinCash, 1, null, sqlTransaction, branchId, userid);
                            }
                            else
                            {
                                VoucherEntry("CASH", "SAV", saleold.SaleNo, saleold, status, null, saleold.SaleBillinCash, 2, null, sqlTransaction, branchId, userid); 
                                VoucherEntry("CASH", "SAV", saleold.SaleNo, saleold, status, childSale.ChildCode, saleold.SaleBillinCash, 1, null, sqlTransaction, branchId, userid);
                            }
                        }

                        // Only the "Tradeing" brand posts a negative cash bill, as a Received SRV
                        // entry for the customer.
                        if (saleold.SaleBillinCash < 0 && (DALHelper.BrandName == "Tradeing"))
                        {
                                VoucherEntry("CASH", "SRV", sale.SaleNo, saleold, "Received", childSale.ChildCode, sale.SaleBillinCash, 1, null, sqlTransaction, branchId, userid);
                        }
                        //for advance sale of gold
                        if (DALHelper.BrandName == "Tradeing")
                        {
                        // For "Tradeing" sales with no order, sale.SaleNo is first set to the
                        // assigned number so the entry refers to this sale. The amount is 1.56
                        // times TotalQty, for example 15.6 when TotalQty is 10, posted to the
                        // fixed account code given.
                        if (sale.OrderNo == 0)
                        {
                            sale.SaleNo = salesNo;
                            VoucherEntry("CASH", "SAV", salesNo, sale, "Paid", "1-001-00008", 1.56M * sale.TotalQty, 1, null, sqlTransaction, branchId, userid);
                        }
                        }
                        // One entry is made per currency, gold, cheque and online payment, using
                        // its own type or account, Vno, status and Net. Cheque and online entries
                        // pass saleold.SalesNo, while currency and gold entries pass SaleNo. index
                        // is counted up in each loop and set back to 0 after it, so every loop
                        // starts from zero.
                        if (sale.paymentVm.CurrencyDetails.Count > 0)
                        {
                            foreach (var item in sale.paymentVm.CurrencyDetails)
                            {
                                VoucherEntry(item.PaymentType.ToUpper(), item.Vno, saleold.SaleNo, saleold, item.Status, childSale.ChildCode, item.Net, 4, item, sqlTransaction, branchId, userid);
                                index++;
                            }
                            index = 0;
                        }
                        if (sale.paymentVm.GoldDetails.Count > 0)
                        {
                            foreach (var item in sale.paymentVm.GoldDetails)
                            {

                                VoucherEntryForGoldDetails(item.PaymentType.ToUpper(), item.Vno, saleold.SaleNo, saleold
                                                                     , item.Status, childSale.ChildCode, item.Net, 4, item, sqlTransaction, branchId, userid);
                                index++;
                            }
                            index = 0;
                        }
                        if (sale.paymentVm.ChequeDetails.Count > 0)
                        {
                            foreach (var item in sale.paymentVm.ChequeDetails)
                            {
                                VoucherEntryForCheque(item.AccountNo, item.Vno, saleold.SalesNo, saleold, item.Status, childSale.ChildCode, item.Net, 4, item, sqlTransaction, branchId, userid);
                                index++;
                            }
                            index = 0;
                        }
                        if (sale.paymentVm.OnlineDetails.Count > 0)
                        {
                            foreach (var item in sale.paymentVm.OnlineDetails)
                            {
                                VoucherEntryForOnline(item.AccountNo, item.Vno, saleold.SalesNo, saleold, item.Status, childSale, item.Net, 4, item, sqlTransaction, branchId, userid);
                                index++;
                            }
                            index = 0;
                        }
                        // Whatever VouchersEntryList holds at this point is inserted in one save,
                        // after the voucher calls above.
                        if (VouchersEntryList.Count > 0)
                        {
                            _context.Vouchers.AddRange(VouchersEntryList);
                            _context.SaveChanges();
                        }
                        #endregion
                        // Commit makes the header, lines, stock changes, logs and vouchers durable
                        // together. Returning before this line leaves the transaction uncommitted.
                        transaction.Commit();
                        return Request.CreateResponse(HttpStatusCode.OK, new { msg = "Success", val = salesNo });
                    }
                    catch (Exception)
                    {
                        // Any failure in the steps above undoes the whole transaction. The caller
                        // only gets a generic message, and the exception is not reported in the
                        // response.
                        transaction.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { msg = "internal server error" });
                    }
                }
            }
        }
    }
}
