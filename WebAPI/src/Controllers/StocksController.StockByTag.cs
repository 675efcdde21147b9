/*
 * Serves two authorized stock lookups by tag for the signed-in user, whose branch is read from the
 * Users table. GetStockTagNo finds one stock row whose tag or design name matches, filtered by a
 * status code and, depending on brand and branch settings, by item type or branch. It then adds
 * the tag's sale totals, the account, karat, item, design, images and resolved stone details.
 * GetStockForEditDelDam checks that an available stock with the tag exists in the user's branch
 * before passing the tag to stocks. Both turn any exception into a 500 response with a generic
 * message.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using static DAL.DALHelper;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        // GET api/Stock/5
        [Authorize]
        [HttpGet, Route("api/stocks/getStockTagNo")]
        public HttpResponseMessage GetStockTagNo(string tag = null, int? val = null, string saleStatus = null, string description = null)
        {
            // A missing user record leaves account null, so reading BranchId throws and the caller
            // gets the 500 response.
            try
            {
                string userId = User.Identity.GetUserId();

                var account = db.Users.Where(a => a.Id == userId).FirstOrDefault();
                int branchId = account.BranchId;
                // A role containing "diamond" in any letter case selects Diamond items; every
                // other role selects Gold.
                string ItemType = account.Role.ToLower().Contains("diamond") ? "Diamond" : "Gold" ;
                object d = null;
                Stock stock = new Stock();
                // In all three queries val chooses the status filter: 0 or 1 allows Available or
                // Sample stock meant for Sale or Order, 2 only Available stock for Sale, 3 only
                // SoldOut, and 4 any status. A null or other value matches no row and ends in 404.
                if (DAL.DALHelper.BrandAddress == "wjmm")
                {
                    // For Diamond items a row with a non-empty design name matches only on that
                    // name. Rows with an empty design name, and all Gold items, may match on tag
                    // number or design name.
                    stock = (from a in db.Stocks.AsNoTracking()
                             where (ItemType == "Diamond" ? a.DesignName != "" ? a.DesignName == tag : a.TagNo == tag || a.DesignName == tag : a.TagNo == tag || a.DesignName == tag) &&
                                  a.ItemType == ItemType &&
                                   ((val == 0 || val == 1) && (a.Status == "Available" || a.Status == "Sample") && (a.ItemFor == "Sale" || a.ItemFor == "Order")
                                   || val == 2 && a.Status == "Available" && a.ItemFor == "Sale" || val == 3 && a.Status == "SoldOut" || val == 4)
                             select a).FirstOrDefault();
                }
                else if (Convert.ToInt32(isBranch) > 0 && branchId != 1)
                {
                    // When isBranch converts to a positive number and the user is not in branch 1,
                    // only stock whose IndexNo equals the user's branch is searched.
                    stock = (from a in db.Stocks.AsNoTracking()
                             where (a.TagNo == tag || a.DesignName == tag) && a.IndexNo == branchId &&
                                   ((val == 0 || val == 1) && (a.Status == "Available" || a.Status == "Sample") && (a.ItemFor == "Sale" || a.ItemFor == "Order")
                                   || val == 2 && a.Status == "Available" && a.ItemFor == "Sale" || val == 3 && a.Status == "SoldOut" || val == 4)
                             select a).FirstOrDefault();
                }
                else
                {
                    stock = (from a in db.Stocks.AsNoTracking()
                             where (a.TagNo == tag || a.DesignName == tag) &&
                                   ((val == 0 || val == 1) && (a.Status == "Available" || a.Status == "Sample") && (a.ItemFor == "Sale" || a.ItemFor == "Order")
                                   || val == 2 && a.Status == "Available" && a.ItemFor == "Sale" || val == 3 && a.Status == "SoldOut" || val == 4)
                             select a).FirstOrDefault();
                }

                // Grouping on a constant puts every sale detail row of the tag into one group, so
                // the sum and first values below come from one query. With no rows, sale is null.
                var saleTagGroup = db.SalesDetails.Where(a => a.TagNo == tag).GroupBy(a=>1);
                var sale = (from f in saleTagGroup select 
                            new { 
                                // The cast to decimal? makes Sum return null on an empty filtered
                                // set, which ?? turns into 0.
                                SaleQty = f.Where(a => a.Status == "Available" || a.Status == "Sample").Sum(a => (decimal?)a.Qty) ?? 0,
                                ChildCode = f.Select(a => a.ChildCode).FirstOrDefault(),
                                SaleNo = f.Join(db.Sales, sd => sd.SalesNo, sm => sm.SalesNo, (sd, sm) => sm.SaleNo).FirstOrDefault()
                            }).FirstOrDefault();

                if (stock != null)
                {
                    // Sold-out stock takes its account from the sale record; other stock uses its
                    // own child code.
                    var childCode = stock.Status == "SoldOut" ? sale?.ChildCode : stock?.ChildCode;
                    if (childCode == null)
                        childCode = "";
                    var childAcc = db.ChildAccounts.Where(a => a.ChildCode == childCode).FirstOrDefault();
                    if (stock.Status == "SoldOut")
                    {
                        // UserId is overwritten with the child name found through the stock's own
                        // ChildCode, not the sale's.
                        stock.UserId = db.ChildAccounts.Where(a => a.ChildCode == stock.ChildCode).Select(a => a.ChildName).FirstOrDefault();
                    }
                    if (childAcc != null)
                        stock.ChildAccount = childAcc;

                    // The subtraction binds before ??, so Qty 10 with SaleQty 3 becomes 7.
                    if (sale != null)
                        stock.Qty = stock.Qty - sale?.SaleQty ?? 0;

                    // Sold-out stock reports the sale number in StockNo, or 0 when no sale detail
                    // exists.
                    stock.StockNo = stock.Status == "SoldOut" ? sale?.SaleNo ?? 0 : stock.StockNo;
                    stock.KaratMaster = db.KaratMasters.Where(a => a.KaratCode == stock.Karat).FirstOrDefault();
                    stock.Item = db.Items.Where(a => a.ItemId == stock.ItemId).FirstOrDefault();
                    stock.Design = db.Designs.Where(a => a.id == stock.DesignId).FirstOrDefault();
                    // With no matching design row, a new Design carries only the stored design
                    // name.
                    if (stock.Design == null)
                    {
                        stock.Design = new Design();
                        stock.Design.name = stock.DesignName;
                    }

                    var images = db.Images.Where(a => a.TagNo == stock.TagNo).ToList();
                    stock.Images = images;
                    var stoneDetails = db.StoneDetails.Where(a => a.TagNo == stock.TagNo).ToList();

                    // Each lookup table is loaded whole once so every stone is resolved in memory.
                    // A duplicate key makes ToDictionary throw, which ends in 500.
                    var StoneNamesDictionary = db.StonesNames.ToDictionary(a => a.StoneId, a => a);
                    var StoneTypesDictionary = db.StonesTypes.ToDictionary(a => a.StoneTypeId, a => a);
                    var ClearitiesDictionary = db.StoneClearities.ToDictionary(a => a.ClearityId, a => a);
                    var CutsDictionary = db.StoneCuts.ToDictionary(a => a.CutId, a => a);
                    var ColorsDictionary = db.StoneColors.ToDictionary(a => a.ColorId, a => a);

                    foreach (var stoned in stoneDetails)
                    {
                        // A null stone id column or a missing key leaves the
                        // navigation property null.
                        var stonesName = stoned.StoneId.HasValue && StoneNamesDictionary.TryGetValue(stoned.StoneId.Value, out var foundName) ? foundName : null;
                        var stonesType = stoned.StoneTypeId.HasValue && StoneTypesDictionary.TryGetValue(stoned.StoneTypeId.Value, out var foundType) ? foundType : null;
                        var stonesClearity = stoned.ClearityId.HasValue && ClearitiesDictionary.TryGetValue(stoned.ClearityId.Value, out var foundClearity) ? foundClearity : null;
                        var stonesCut = stoned.CutId.HasValue && CutsDictionary.TryGetValue(stoned.CutId.Value, out var foundCut) ? foundCut : null;
                        var stonesColor = stoned.ColorId.HasValue && ColorsDictionary.TryGetValue(stoned.ColorId.Value, out var foundColor) ? foundColor : null;


                        stoned.StonesName = stonesName;
                        stoned.StonesType = stonesType;
                        stoned.StoneClearity = stonesClearity;
                        stoned.StoneCut = stonesCut;
                        stoned.StoneColor = stonesColor;
                    }

                    stock.StoneDetails = stoneDetails;
                    // The stone list is sent both inside stock and as its own field.
                    d = new { stock, stoneDetails };
                    return Request.CreateResponse(HttpStatusCode.OK, d);
                }
                else
                {
                    // No stock passed the filters for this tag, status code and scope.
                    return Request.CreateResponse(HttpStatusCode.NotFound, new { message = "Tag Not Found" });
                }
            }
            catch (Exception e)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error." });
            }
        }

        [Authorize]
        [HttpGet, Route("api/stocks/getStockForEditDelDam")]
        public HttpResponseMessage GetStockForEditDelDam(string tag)
        {
            try
            {
                string userId = User.Identity.GetUserId();
                // SingleOrDefault gives a branch of 0 when no user row matches.
                int branchId = (from x in db.Users where x.Id == userId select x.BranchId).SingleOrDefault();

                object[] result = new object[2];
                // Every stock row is loaded before the case-insensitive tag comparison runs in
                // memory. A null tag throws here and ends in 500.
                if (!(db.Stocks.ToList().Any(m => m.TagNo.ToUpper() == tag.ToUpper() && (m.Status == "Available" && m.BranchId == branchId))))
                {
                    // A missing tag is answered with status 200 and the string "NotFound", not
                    // 404.
                    return Request.CreateResponse(HttpStatusCode.OK, "NotFound");
                }
                result[0] = stocks(tag.ToUpper(), branchId: branchId);
                // Both slots hold the same object.
                result[1] = result[0];
                return Request.CreateResponse(HttpStatusCode.OK, result);

            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error." });
            }
        }
    }
}
