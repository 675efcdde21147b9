/*
 * Looks up stock items by tag for the signed-in user's branch. It checks damaged or deleted stock
 * before returning full stock detail, works out the net weight and quantity left after sale
 * splits, and checks whether a tag is in a sale or is unordered available stock. ReturnDamDelStock
 * gets the caller's branch from db.Users, runs a presence check, then hands off to stocks, which
 * loads the Stock row and fills in its account, item, design, stone details and images. The
 * endpoints share the controller's db context, and the ones that catch exceptions turn them into a
 * 500 response.
 */
using AutoMapper;
using BusinesEntities;
using Newtonsoft.Json.Linq;
using DAL.Helpers;
using DAL;
using Microsoft.AspNet.Identity;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using WebAPI.Helpers;
using WebAPI.Models;
using Crystal = CrystalDecisions.CrystalReports.Engine;
using System.Web;
using ReportTable = CrystalDecisions.Shared.TableLogOnInfo;
using System.Drawing.Printing;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        /// <summary>
        /// When num is 1 the presence check runs against DamagedStocks rows with o1 "Available";
        /// any other num checks Stocks rows with Status "Deleted". Both paths then load the detail
        /// from Stocks through stocks.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/stocks/DDReturn")]
        public HttpResponseMessage ReturnDamDelStock(string tag, int num)
        {
            var userId = User.Identity.GetUserId();
            int branchId;
            try
            {
                // If no user row matches, SingleOrDefault yields 0 for the int branch id, so the
                // later branch filters only match rows stored with branch 0.
                branchId = (from b in db.Users where b.Id == userId select b.BranchId).SingleOrDefault();
                object data = null;
                if (num == 1)
                {
                    // ToList pulls the whole table into memory before the case-insensitive
                    // comparison runs. A missing tag still answers 200 with the string
                    // "NotAvailable", so callers must inspect the body rather than the status.
                    if (!db.DamagedStocks.ToList().Any(m => m.TagNo.ToUpper() == tag.ToUpper() && m.o1 == "Available" && m.BranchId == branchId))
                    {
                        return Request.CreateResponse(HttpStatusCode.OK, "NotAvailable");
                    }
                    data = stocks(tag.ToUpper(), branchId);
                    return Request.CreateResponse(HttpStatusCode.OK, data);
                }
                else
                {
                    if (!db.Stocks.ToList().Any(m => m.TagNo.ToUpper() == tag.ToUpper() && m.Status == "Deleted" && m.BranchId == branchId))
                    {
                        return Request.CreateResponse(HttpStatusCode.OK, "NotAvailable");
                    }
                    data = stocks(tag.ToUpper(), branchId);
                    return Request.CreateResponse(HttpStatusCode.OK, data);
                }
            }
            catch (Exception)
            {
                // The exception detail is discarded; the client only sees a generic message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error."));
            }
        }

        //Stocks API
        public Stock stocks(string tag, int branchId, string description = null)
        {
            // Each query below replaces this placeholder, so a tag with no matching row returns
            // null. The literal tag "NULL" switches the lookup to an exact Description match.
            Stock stock = new Stock();
            if (tag != "NULL")
            {
                // A positive DALHelper.isBranch switches the branch filter from BranchId to
                // IndexNo. In that mode branch 1 matches the tag in every branch: with branchId 1
                // only TagNo is compared, while with branchId 3 the row also needs IndexNo 3.
                if (Convert.ToInt32(DALHelper.isBranch) > 0)
                {
                    if (branchId == 1)
                    {
                        // SingleOrDefault throws if the same tag exists more than once. That
                        // exception is not caught here, so it reaches the calling endpoint's catch
                        // block.
                        stock = db.Stocks.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).SingleOrDefault();
                    }
                    else
                    {
                        stock = db.Stocks.Where(a => a.TagNo.ToUpper() == tag.ToUpper() && a.IndexNo == branchId).SingleOrDefault();
                    }
                }
                else
                {
                    stock = db.Stocks.Where(a => a.TagNo.ToUpper() == tag.ToUpper() && a.BranchId == branchId).SingleOrDefault();
                }
            }
            else
            {
                if (Convert.ToInt32(DALHelper.isBranch) > 0)
                {
                    stock = db.Stocks.Where(a => a.Description == description && a.IndexNo == branchId).SingleOrDefault();
                }
                else
                {
                    stock = db.Stocks.Where(a => a.Description == description && a.BranchId == branchId).SingleOrDefault();
                }
            }
            List<StonesDetail> stonesDetails = new List<StonesDetail>();
            List<Images> image = new List<Images>();
            Item item = new Item();
            Design design = new Design();
            StonesType stonesType = new StonesType();
            StonesName stonesName = new StonesName();
            StoneColor stoneColor = new StoneColor();
            StoneCut stoneCut = new StoneCut();
            StoneClearity stoneClearity = new StoneClearity();
            // Settings come from the SoftwareSettings row with the highest Id. This runs even when
            // no stock was found, and an empty settings table throws NullReferenceException here.
            JObject settingDetailsObj = JObject.Parse(db.SoftwareSettings.OrderByDescending(a => a.Id).FirstOrDefault().settingDetail);
            // A missing key gives a null token, which Convert.ToBoolean turns into false.
            bool StoneNameWithDollarRate = Convert.ToBoolean(settingDetailsObj["StoneNameWithDollarRate"]);
            if (stock != null)
            {
                // Only the returned object is relabelled from "Sale" to "Stock"; nothing is saved
                // here.
                if (stock.ItemFor == "Sale")
                {
                    stock.ItemFor = "Stock";
                }
                // Clients always receive an account object with a blank code. When ChildCode is
                // set it is replaced, and if no ChildAccounts row matches, the next assignment
                // throws NullReferenceException.
                stock.ChildAccount = new BusinesEntities.ChildAccount();
                stock.ChildAccount.AccountMasters = new BusinesEntities.AccountMaster();
                stock.ChildAccount.ChildCode = "";
                if (stock.ChildCode != "" && stock.ChildCode != null)
                {
                    stock.ChildAccount = db.ChildAccounts.Where(a => a.ChildCode == stock.ChildCode).SingleOrDefault();
                    stock.ChildAccount.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == stock.ChildCode).SingleOrDefault();
                }
                item = db.Items.Where(a => a.ItemId == stock.ItemId).SingleOrDefault();
                design = db.Designs.Where(a => a.id == stock.DesignId).SingleOrDefault();
                // With no matching Design row, a stand-alone Design carries the stock's stored
                // DesignName so the name still reaches the client.
                if (design == null)
                {
                    design = new Design();
                    design.name = stock.DesignName;
                }
                // Each stone row triggers five single-row lookups (name, type, color, cut,
                // clarity). When StoneNameWithDollarRate is on, the stone's own Rate is
                // overwritten with the rate of its StonesName.
                stonesDetails = (db.StoneDetails.Where(a => a.TagNo.ToUpper() == stock.TagNo.ToUpper()).ToList()
                                    .Select(itm => { stonesName = db.StonesNames.Where(a => a.StoneId == itm.StoneId).SingleOrDefault(); itm.StonesName = new StonesName(); itm.StonesName = stonesName; if (StoneNameWithDollarRate) { itm.Rate = itm.StonesName.Rate; } stonesType = db.StonesTypes.Where(a => a.StoneTypeId == itm.StoneTypeId).SingleOrDefault(); itm.StonesType = new StonesType(); itm.StonesType = stonesType; stoneColor = db.StoneColors.Where(a => a.ColorId == itm.ColorId).SingleOrDefault(); itm.StoneColor = new StoneColor(); itm.StoneColor = stoneColor; stoneCut = db.StoneCuts.Where(a => a.CutId == itm.CutId).SingleOrDefault(); itm.StoneCut = new StoneCut(); itm.StoneCut = stoneCut; stoneClearity = db.StoneClearities.Where(a => a.ClearityId == itm.ClearityId).SingleOrDefault(); itm.StoneClearity = new StoneClearity(); itm.StoneClearity = stoneClearity; return itm; }).ToList());
                image = db.Images.Where(a => a.TagNo.ToUpper() == stock.TagNo.ToUpper()).ToList();
                stock.Item = new Item();
                stock.Images = new List<Images>();
                stock.Item = item;
                stock.Design = design;
                stock.StoneDetails = stonesDetails;
                stock.Images = image;
            }
            return stock;
        }
        /// <summary>
        /// Remaining weight and quantity for a tag are the stock totals minus the totals already
        /// split off in SaleSplits, both within the caller's branch.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getNet")]
        public HttpResponseMessage GetStockNetWeight(string tag)
        {
            var userId = User.Identity.GetUserId();
            try
            {
                int branchId;
                branchId = (from x in db.Users
                            where x.Id == userId
                            select x.BranchId).SingleOrDefault();
                // This query is only composed here; it runs when each Sum below executes.
                var stocks = db.Stocks.Where(a => a.TagNo.ToUpper() == tag.ToUpper() && a.BranchId == branchId);

                // The cast to a nullable type makes Sum return null on an empty set instead of
                // throwing, and ?? 0 turns that into zero. For example, stock of 10.5 weight and 3
                // quantity with splits of 4.0 and 1 gives Weight 6.5 and Quantity 2.
                var stockNetWt = stocks.Sum(c => (decimal?)c.NetWeight) ?? 0;
                // Each Qty is cast to int before summing, so any fractional part is dropped.
                var stockQty = stocks.Sum(c => (int?)(int)c.Qty) ?? 0;

                var saleSplit = db.SaleSplits.Where(a => a.TagNo.ToUpper() == tag.ToUpper() && a.BranchId == branchId);
                var splittNetWt = saleSplit.Sum(c => (decimal?)c.NetWeight) ?? 0;
                var splitQty = saleSplit.Sum(c => (int?)(int)c.Qty) ?? 0;
                response data = new response();
                data.Weight = stockNetWt - splittNetWt;
                data.Quantity = stockQty - splitQty;
                data.Status = "success";
                return Request.CreateResponse(HttpStatusCode.OK, data);
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new Response<string>("internal server error."));
            }
        }
        /// <summary>
        /// A null tag returns 400. A tag found in neither a sales detail nor available, unordered
        /// stock returns 404.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getStockCheckTagNo")]
        public HttpResponseMessage GetStockCheckTagNo(string tag = null, int? val = 0)
        {
            try
            {
                if (tag == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new Response<string>("tag is required"));
                }
                // The tag is uppercased and then compared by exact equality, so stored tags only
                // match when they are saved in uppercase.
                tag = tag.ToUpper();
                var salesDetail = db.SalesDetails.Where(a => a.TagNo == tag).SingleOrDefault();
                // OrderNo null and OrderNo 0 both count as not tied to an order.
                var stocks = db.Stocks.Where(a => a.TagNo == tag && a.Status == "Available" && (a.OrderNo ?? 0) == 0).SingleOrDefault();
                if (salesDetail == null && stocks == null)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, new Response<string>("tag not found"));
                }
                switch (val)
                {
                    // val 1 returns a seven-slot array: a "sample" or "sale" label, the sales
                    // detail, the stock, the sales detail's images, and three nulls.
                    case 1:
                        return Request.CreateResponse(HttpStatusCode.OK,
                            new object[]{
                                    stocks?.Status == "Sample" ? "sample" : "sale",
                                    salesDetail,
                                    stocks,
                                    salesDetail?.Images,
                                    null,
                                    null,
                                    null
                                }
                            );
                    // Any other val returns only the stock, which is null when the tag was found
                    // only in a sale.
                    default:
                        return Request.CreateResponse(HttpStatusCode.OK, stocks);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other endpoints, this one sends the exception message itself to the
                // client.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }
    }
}
