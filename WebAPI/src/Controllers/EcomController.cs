/*
 * Serves a jewellery storefront's public endpoints over ASP.NET Web API: a sitemap, stock lookups,
 * a category menu, gold rates, and two mail endpoints. The stock endpoints read Stocks through the
 * controller's `db` context and attach images, stone details and sub-items matched by tag number.
 * Most of them price items from the newest GoldRates row, using the karat rate per gram plus stone
 * sale prices. When the isAlloy app setting is "1", stock queries keep only rows with PStatus 1.
 * The mail endpoints HTML-encode the submitted fields into a body and send it through SMTP
 * settings read from app settings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Security.Claims;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using System.Xml.Linq;
using AutoMapper;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using System.Web;
using System.Security.Policy;

namespace WebAPI.Controllers
{
    /// <summary>
    /// Each instance holds its own `db` context, and every endpoint below queries through it.
    /// </summary>
    public class EcomController : ApiController
    {
        /// <summary>
        /// Reads go through this context. The detail and price endpoints use AsNoTracking, so the
        /// lists they assign to navigation properties stay detached.
        /// </summary>
        public WebAPI.Models.ApplicationDbContext db = new WebAPI.Models.ApplicationDbContext();
        List<Voucher> voucherLst = new List<Voucher>();
        List<CurrencyDetail> currencyDetails = new List<CurrencyDetail>();

        private class MyExp : Exception
        {
            public override string ToString()
            {
                return " Value is Blank or Invalid";
            }
        }

        #region Sitemap
        //***

        // Sitemap

        // ***
        [AllowAnonymous]
        [HttpGet]
        [Route("sitemap.xml")]
        public HttpResponseMessage GetSitemap()
        {
            // BrandSite is the prefix of every loc, and each path appends "/". A value that
            // already ends in a slash would therefore put a double slash into every URL.
            string siteUrl = ConfigurationManager.AppSettings["BrandSite"];

            // With isAlloy "1" only PStatus 1 stocks are listed. Any other value, or a missing
            // key, lists every stock whatever its Status.
            var items = ConfigurationManager.AppSettings["isAlloy"] == "1"
                ? db.Stocks
                    .Where(a => a.PStatus == 1)
                    .Select(p => new
                    {
                        p.ItemName,
                        p.TagNo,
                        p.ItemType,
                        p.ItemId
                    })
                    .ToList()
                : db.Stocks
                    .Select(p => new
                    {
                        p.ItemName,
                        p.TagNo,
                        p.ItemType,
                        p.ItemId
                    })
                    .ToList();

            // Sitemap readers expect each element in this namespace, so every element below is
            // created as ns + name.
            XNamespace ns = "http://www.sitemaps.org/schemas/sitemap/0.9";
            XElement sitemap = new XElement(ns + "urlset");
            // The set compares URLs case-insensitively, so locs that differ only in letter case
            // count as one.
            HashSet<string> addedUrls = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // A loc is appended only the first time it is seen. Its first changefreq and priority
            // win, and later duplicates are dropped silently.
            Action<string, string, string> addUrl = (loc, changefreq, priority) =>
            {
                if (addedUrls.Add(loc))
                {
                    sitemap.Add(new XElement(ns + "url",
                        new XElement(ns + "loc", loc),
                        new XElement(ns + "changefreq", changefreq),
                       new XElement(ns + "priority", priority)
                    ));
                }
            };

            // Static URLs
            addUrl($"{siteUrl}/", "daily", "1.0");
            // The three static pages are added before any item URLs, so they come right after the
            // home page in the output.
            addUrl($"{siteUrl}/about-us", "monthly", "0.5");
            addUrl($"{siteUrl}/contact-us", "monthly", "0.5");
            addUrl($"{siteUrl}/CartProduct", "weekly", "0.6");

            // Distinct ItemType and ItemName pairs for the category URLs
            var groupedItems = items.Select(p => new { p.ItemType, p.ItemName, p.ItemId }).Distinct();

            // Distinct on the anonymous type compares all three fields by value, so each
            // (ItemType, ItemName, ItemId) combination yields one category URL.
            foreach (var item in groupedItems)
            {
                // Each segment is percent-encoded. For example, ItemType "Gold", ItemName "Ring
                // Set" and ItemId 7 give {site}/shop-online/Gold/Ring%20Set/7.
                addUrl($"{siteUrl}/shop-online/{Uri.EscapeDataString(item.ItemType)}/{Uri.EscapeDataString(item.ItemName)}/{item.ItemId}", "weekly", "0.7");
            }

            // Product URLs with TagNo
            foreach (var item in items.Select(p => new { p.ItemName, p.TagNo }).Distinct())
            {
                // There is one product URL per distinct name/tag pair, with priority 0.9, the
                // highest after the home page.
                addUrl($"{siteUrl}/product/{Uri.EscapeDataString(item.ItemName)}/{Uri.EscapeDataString(item.TagNo)}", "weekly", "0.9");
            }

            // XElement.ToString omits the XML declaration, so it is prepended by hand before the
            // urlset markup.
            string xmlString;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            stringBuilder.Append(sitemap.ToString());
            xmlString = stringBuilder.ToString();

            // The body is sent as UTF-8 application/xml, matching the declared encoding.
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK);
            response.Content = new StringContent(xmlString, Encoding.UTF8, "application/xml");
            return response;
        }
        #endregion

        #region Get Stock Item
        //***

        // Get Stock Item

        // ***
        [AllowAnonymous]
        [Route("api/e-Com/GetStockItem")]
        [HttpGet]
        public HttpResponseMessage GetStockItemByTag(string tagNo = null)
        {
            // Any exception, including one from a missing gold rate row, ends in a 500 with a
            // fixed message.
            try
            {
                // There is no ordering, so when several rows share a tag, the database decides
                // which one is returned.
                Stock stock = ConfigurationManager.AppSettings["isAlloy"] == "1"
                              ? db.Stocks.Where(a => a.TagNo == tagNo && a.PStatus == 1).FirstOrDefault()
                              : db.Stocks.Where(a => a.TagNo == tagNo).FirstOrDefault();

                // An unknown tag, or one filtered out by PStatus, gives 404.
                if (stock == null)
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound, "Stock not found.");
                }

                string tag = stock.TagNo;
                // Images and stone details are matched only on TagNo.
                var images = db.Images.AsNoTracking().Where(a => a.TagNo == tag).ToList();
                var stoneDetail = db.StoneDetails.AsNoTracking().Where(a => a.TagNo == tag).ToList();

                // Precompute stone names in one go
                var stoneIds = stoneDetail.Select(s => s.StoneId).Distinct().ToList();
                // ToDictionary throws if StonesNames holds two rows with the same StoneId, and
                // that surfaces as the 500 below.
                var stoneNames = db.StonesNames.AsNoTracking()
                                    .Where(s => stoneIds.Contains(s.StoneId))
                                    .ToDictionary(s => s.StoneId);

                // Sub-items are linked by SubItemName equal to the stock's tag number, not by an
                // id column.
                var subItems = db.SubItems.AsNoTracking().Where(a => a.SubItemName == tag).ToList();

                // Fetch latest gold rate
                var goldRate = db.GoldRates.AsNoTracking().OrderByDescending(a => a.RateDate).FirstOrDefault();
                // Keys are the strings "18", "21", "22" and "24", so a stock's Karat must match
                // one of them exactly to get its own rate.
                var karatRates = new Dictionary<string, decimal>
        {
            { "18", Convert.ToDecimal(goldRate.K18) },
            { "21", Convert.ToDecimal(goldRate.K21) },
            { "22", Convert.ToDecimal(goldRate.K22) },
            { "24", Convert.ToDecimal(goldRate.K24) }
        };

                // The fetched lists replace the stock's navigation properties so the serialized
                // response carries them.
                stock.Images = images;
                stock.StoneDetails = stoneDetail;
                stock.SubItem = subItems;

                // Each stone detail triggers its own query to fill StonesName, one round trip per
                // stone.
                foreach (var itemSt in stock.StoneDetails)
                {
                    itemSt.StonesName = db.StonesNames.Where(a => a.StoneId == itemSt.StoneId).FirstOrDefault();
                }

                // Summing an empty list gives 0, so a stock without stones is priced on metal
                // alone.
                decimal stoneCost = stock.StoneDetails.Sum(s => s.SalePrice);
                decimal goldRatePerGram;
                
                // A nonzero DALHelper.isAlmas always prices at the 24K rate. Otherwise an unknown
                // or missing Karat falls back to 24K. A null Karat also falls back to 24K.
                goldRatePerGram = Convert.ToInt32(DALHelper.isAlmas) > 0
                                    ? karatRates["24"]
                                    : stock.Karat != null && karatRates.TryGetValue(stock.Karat, out var kRate) ? kRate : karatRates["24"];
                // The price is weight times rate, plus stones, plus the making charge unless
                // ItemType is "Gold" or "Diamond". For example, 10 g at a rate of 20.5, stones of
                // 30 and making of 15 for "Silver" give 205 + 30 + 15 = 250. Truncate then drops
                // any fraction, so 250.75 becomes 250.
                stock.ItemPrice = decimal.Truncate(stock.TotalWeight * goldRatePerGram + stoneCost + (stock.ItemType == "Gold" || stock.ItemType == "Diamond" ? (decimal)0 : stock.TotalMaking));

                return Request.CreateResponse(HttpStatusCode.OK, stock);
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }
        #endregion

        #region Get Menu
        //***

        // Get Menu

        // ***
        [AllowAnonymous]
        [Route("api/e-Com/GetEcommerceMenu")]
        [HttpGet]
        public HttpResponseMessage GetEcommerceMenu()
        {
            // Unlike the other endpoints, the error response here carries the exception message.
            try
            {
                // This maps item ids to names for labelling. ToDictionary throws on a repeated
                // ItemId.
                Dictionary<int, string> items = db.Items.ToDictionary(i => i.ItemId, i => i.ItemName);
                // The whole SubItems table is loaded once and filtered in memory for each item
                // type.
                List<SubItem> subItemsTbl = db.SubItems.ToList();

                // Only stocks with Status "Available" feed the menu. Each row is reduced to its
                // ItemId and ItemType.
                var data = (ConfigurationManager.AppSettings["isAlloy"] == "1"
                            ? db.Stocks.Where(s => s.Status == "Available" && s.PStatus == 1)
                            : db.Stocks.Where(s => s.Status == "Available"))
                           .Select(s => new { s.ItemId, s.ItemType })
                           .ToList();

                // Each item type becomes a key. Its value is a list of sub-item groups followed by
                // plain items.
                var grouped = data.GroupBy(s => s.ItemType) // Outer Grouping by ItemType
                                  .ToDictionary(g => g.Key, g =>
                                  {
                                      // This collects the item ids that appear in available stock
                                      // of the current type.
                                      var itemIds = new HashSet<int>(g.Select(x => x.ItemId).Distinct());

                                      // Sub-items of those ids are grouped by SubItemName, and
                                      // each group becomes a Status true entry. Its SubItem list
                                      // holds distinct Id/Item pairs, with "" used when an id has
                                      // no name.
                                      var list = subItemsTbl
                                          .Where(si => itemIds.Contains(si.ItemId))
                                          .GroupBy(si => si.SubItemName) // Group by SubItemName
                                          .Select(group => new
                                          {
                                              Status = true,
                                              Name = group.Key,
                                              SubItem = group.Select(x => new
                                              {
                                                  Id = x.ItemId,
                                                  Item = items.ContainsKey(x.ItemId) ? items[x.ItemId] : ""
                                              }).Distinct().ToList<object>()
                                          }).ToList<object>();

                                      // Ensure no overlap
                                      var subItemIds = new HashSet<int>(
                                          subItemsTbl.Where(si => itemIds.Contains(si.ItemId)).Select(si => si.ItemId)
                                      );

                                      // Ids with no sub-item rows become Status false entries with
                                      // an empty SubItem list. For example, with ids {3, 5} and
                                      // sub-items only for 3, id 3 appears only under its groups
                                      // and id 5 only as a plain entry.
                                      var uniqueItems = itemIds.Where(id => !subItemIds.Contains(id))
                                          .Select(id => new
                                          {
                                              Status = false,
                                              Id = id,
                                              Item = items.ContainsKey(id) ? items[id] : "",
                                              SubItem = new List<object>()
                                          }).ToList<object>();

                                      // Groups come first in the list and plain items after them.
                                      list.AddRange(uniqueItems);

                                      return list;
                                  });

                // The response is a fixed-order array of six lists, and missing types give empty
                // lists. The keys must match stored ItemType values exactly, spelling included,
                // and types outside these six are left out.
                var dataToReturn = new object[]
                {
            grouped.ContainsKey("Pladium") ? grouped["Pladium"] : new List<object>(),
            grouped.ContainsKey("Plantium") ? grouped["Plantium"] : new List<object>(),
            grouped.ContainsKey("Gold") ? grouped["Gold"] : new List<object>(),
            grouped.ContainsKey("Diamond") ? grouped["Diamond"] : new List<object>(),
            grouped.ContainsKey("Silver") ? grouped["Silver"] : new List<object>(),
            grouped.ContainsKey("Artificial") ? grouped["Artificial"] : new List<object>()
                };

                return Request.CreateResponse(HttpStatusCode.OK, dataToReturn);
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        #endregion

        #region Related Products Items
        //***

        // Related Products Items

        // ***
        [AllowAnonymous]
        [Route("api/e-Com/RelatedProductItems")]
        [HttpGet]
        public HttpResponseMessage GetRelatedProductItems(string ItemName = null)
        {
            // Any exception returns a generic 500.
            try
            {
                // get target product
                List<Stock> targetStock = ConfigurationManager.AppSettings["isAlloy"] == "1"
                                          ? db.Stocks
                                          	  .Where(a => a.ItemName == ItemName && a.Status != "Damaged" && a.PStatus == 1)
                                          	  .OrderByDescending(a => a.StockId)
                                          	  .Take(10).ToList()
                                          : db.Stocks
                                          	  .Where(a => a.ItemName == ItemName && a.Status != "Damaged")
                                          	  .OrderByDescending(a => a.StockId)
                                          	  .Take(10).ToList();

                // If no stock is found
                if (!targetStock.Any())
                {
                    // 404 when no matching, non-damaged stock exists.
                    return Request.CreateResponse(HttpStatusCode.NotFound, "No stock found for the provided ItemName.");
                }

                // Get all TagNos for batch processing
                var tagNos = targetStock.Select(s => s.TagNo).ToList();

                // Fetch Images, Stone Details, and Subitems in bulk
                var images = db.Images.AsNoTracking().Where(i => tagNos.Contains(i.TagNo)).ToList();
                // Related data for up to ten tags is fetched in three bulk queries instead of one
                // query per stock.
                var stoneDetails = db.StoneDetails.AsNoTracking().Where(s => tagNos.Contains(s.TagNo)).ToList();
                var stoneIds = stoneDetails.Select(s => s.StoneId).Distinct().ToList();
                // This dictionary is used below to fill StonesName without further queries.
                // Duplicate StoneId rows throw and lead to the 500.
                var stoneNames = db.StonesNames.AsNoTracking()
                                                   .Where(s => stoneIds.Contains(s.StoneId))
                                                   .ToDictionary(s => s.StoneId);
                // As elsewhere, sub-items match on SubItemName equal to the tag.
                var subItems = db.SubItems.AsNoTracking().Where(s => tagNos.Contains(s.SubItemName)).ToList();

                // Fetch latest gold rate
                var goldRate = db.GoldRates.AsNoTracking().OrderByDescending(r => r.RateDate).FirstOrDefault();
                // A zero karat rate falls back to goldRate.P. For example, with K21 = 0 and P =
                // 19, the "21" key maps to 19.
                var goldRates = new Dictionary<string, decimal>
                {
                    { "18", Convert.ToDecimal(goldRate.K18 == 0 ? goldRate.P : goldRate.K18) },
                    { "21", Convert.ToDecimal(goldRate.K21 == 0 ? goldRate.P : goldRate.K21) },
                    { "22", Convert.ToDecimal(goldRate.K22 == 0 ? goldRate.P : goldRate.K22) },
                    { "24", Convert.ToDecimal(goldRate.K24 == 0 ? goldRate.P : goldRate.K24) }
                };

                // Assign data efficiently using a dictionary lookup
                foreach (var stock in targetStock)
                {
                    // Each stock picks its own rows out of the bulk lists by tag.
                    string tag = stock.TagNo;
                    stock.Images = images.Where(i => i.TagNo == tag).ToList();
                    stock.StoneDetails = stoneDetails.Where(s => s.TagNo == tag).ToList();
                    stock.SubItem = subItems.Where(s => s.SubItemName == tag).ToList();

                    // Assign StoneName quickly using dictionary lookup
                    foreach (var itemSt in stock.StoneDetails)
                    {
                        // A null StoneId, or one missing from the dictionary, leaves StonesName
                        // untouched.
                        if (itemSt.StoneId != null && stoneNames.TryGetValue(itemSt.StoneId.Value, out var stoneName))
                        {
                            itemSt.StonesName = stoneName;
                        }
                    }

                    // Efficiently calculate ItemPrice
                    decimal stoneCost = stock.StoneDetails.Sum(s => (decimal?)s.SalePrice) ?? 0;
                    decimal goldRatePerGram;

                    // A nonzero DALHelper.isAlmas forces the 24K rate. Otherwise a Karat not in
                    // the dictionary also falls back to 24K.
                    goldRatePerGram = Convert.ToInt32(DALHelper.isAlmas) > 0
                                        ? goldRates["24"]
                                        : goldRates.TryGetValue(stock.Karat, out var rate) ? rate : goldRates["24"];
                    // No making charge is added here, unlike GetStockItemByTag and
                    // GetTop12Products.
                    stock.ItemPrice = decimal.Truncate(stock.TotalWeight * goldRatePerGram + stoneCost);
                }

                return Request.CreateResponse(HttpStatusCode.OK, targetStock);
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }
        #endregion

        #region Filter Products
        //***

        // Filter Products

        // ***
        [AllowAnonymous]
        [Route("api/e-Com/GetStockByItem")]
        [HttpGet]
        public HttpResponseMessage GetStockByItem(string ItemName, int pageSize, int pageNumber, string ItemType)
        {
            try
            {
                // Pages are 1-based. For example, pageNumber 3 with pageSize 12 skips 24 rows and
                // returns rows 25 to 36 in descending TagNo order.
                int skip = (pageNumber - 1) * pageSize; // Pagination logic

                // Get latest gold rates from the database
                var goldRate = db.GoldRates.OrderByDescending(a => a.RateDate).FirstOrDefault();
                var karatRates = new Dictionary<string, decimal>
                {
                     { "18", Convert.ToDecimal(goldRate.K18) },
                     { "21", Convert.ToDecimal(goldRate.K21) },
                     { "22", Convert.ToDecimal(goldRate.K22) },
                     { "24", Convert.ToDecimal(goldRate.K24) }
                };

                // Fetch distinct TagNos that have images
                var tagNosWithImages = db.Images.AsNoTracking()
                                                .Select(i => i.TagNo)
                                                .Distinct()
                                                .ToList();

                // Fetch only stocks that have images
                var staticItems = ConfigurationManager.AppSettings["isAlloy"] == "1"
                                                ? db.Stocks.AsNoTracking()
                                                    .Where(s => s.ItemName == ItemName && s.Status != "Damaged" && s.ItemType == ItemType && s.PStatus == 1 && tagNosWithImages.Contains(s.TagNo))
                                                    .OrderByDescending(s => s.TagNo)
                                                    .Skip(skip)
                                                    .Take(pageSize)
                                                    .ToList()
                                                : db.Stocks.AsNoTracking()
                                                    .Where(s => s.ItemName == ItemName && s.Status != "Damaged" && s.ItemType == ItemType && tagNosWithImages.Contains(s.TagNo))
                                                    .OrderByDescending(s => s.TagNo)
                                                    .Skip(skip)
                                                    .Take(pageSize)
                                                    .ToList();

                // Get only the TagNos we need for further queries
                var tagNos = staticItems.Select(m => m.TagNo).ToList();

                // Fetch Related Data Efficiently
                var stonesDetails = db.StoneDetails.AsNoTracking()
                                           .Where(sd => tagNos.Contains(sd.TagNo))
                                           .ToList();

                // Images are refetched only for the tags on this page.
                var images = db.Images.AsNoTracking()
                               .Where(img => tagNos.Contains(img.TagNo))
                               .ToList();

                // Sub-items are matched by SubItemName against the page's tags.
                var subItems = db.SubItems.AsNoTracking()
                                  .Where(sub => tagNos.Contains(sub.SubItemName))
                                  .ToList();

                // Convert lists to lookups and dictionaries for O(1) lookups
                var stonesDetailsLookup = stonesDetails.ToLookup(sd => sd.TagNo);
                // Per-tag stone totals are precomputed. A tag without stones is absent from the
                // dictionary and priced with 0 stone cost.
                var stonesDetailsSumDict = stonesDetails.GroupBy(sd => sd.TagNo)
                                                        .ToDictionary(g => g.Key, g => g.Sum(sd => sd.SalePrice));

                // An ILookup returns an empty sequence for a missing key, so stocks without rows
                // get empty lists rather than an exception.
                var imagesLookup = images.ToLookup(img => img.TagNo);
                var subItemsLookup = subItems.ToLookup(sub => sub.SubItemName);

                // Assign Related Data to Items
                foreach (var itm in staticItems)
                {
                    // These lists replace the navigation properties so they serialize with each
                    // stock.
                    itm.StoneDetails = stonesDetailsLookup[itm.TagNo].ToList();
                    itm.Images = imagesLookup[itm.TagNo].ToList();
                    itm.SubItem = subItemsLookup[itm.TagNo].ToList();

                    // Calculate Item Price Efficiently
                    decimal stoneCost = stonesDetailsSumDict.TryGetValue(itm.TagNo, out var cost) ? cost : 0;
                    decimal goldRatePerGram;

                    // Here a Karat not among the four keys falls back to the P rate, not 24K. For
                    // example, Karat "20" is priced at goldRate.P.
                    goldRatePerGram = Convert.ToInt32(DALHelper.isAlmas) > 0
                                        ? karatRates["24"]
                                        : karatRates.TryGetValue(itm.Karat, out var rate) ? rate : Convert.ToDecimal(goldRate.P);

                    // Only metal and stones count, with no making charge.
                    itm.ItemPrice = decimal.Truncate(itm.TotalWeight * goldRatePerGram + stoneCost);
                }

                return Request.CreateResponse(HttpStatusCode.OK, staticItems);
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }
        #endregion

        #region Get Today Rates
        //***

        // Get Today Rates

        // ***
        [AllowAnonymous]
        [Route("api/e-Com/TodayGoldRate")]
        [HttpGet]
        public HttpResponseMessage GetTodayGoldRate()
        {
            try
            {
                // This returns the newest rate row. An empty table gives a null body with status
                // 200.
                GoldRate response =
                db.GoldRates.OrderByDescending(a => a.RateDate)
                     .FirstOrDefault();
                return Request.CreateResponse(HttpStatusCode.OK, response);
            }
            catch (Exception ex)
            {
                // Failures give a generic 500.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }
        #endregion

        #region Get Top 12 Products
        //***

        // Get Top 12 Products

        // ***
        [AllowAnonymous]
        [Route("api/e-Com/TopProducts")]
        [HttpGet]
        public HttpResponseMessage GetTop12Products()
        {
            try
            {
                // Fetch latest gold rate
                var goldRate = db.GoldRates.OrderByDescending(r => r.RateDate).FirstOrDefault();
                // The karat rates are taken as stored, with no fallback for zero values.
                var goldRates = new Dictionary<string, decimal>
                {
                    { "18", Convert.ToDecimal(goldRate.K18) },
                    { "21", Convert.ToDecimal(goldRate.K21) },
                    { "22", Convert.ToDecimal(goldRate.K22) },
                    { "24", Convert.ToDecimal(goldRate.K24) }
                };

                // Get latest 12 stock items
                var stockItems = ConfigurationManager.AppSettings["isAlloy"] == "1"
                                 ? db.Stocks.AsNoTracking().Where(a => a.Status != "Damaged" && a.PStatus == 1).OrderByDescending(a => a.StockId).Take(12).ToList()
                                 : db.Stocks.AsNoTracking().Where(a => a.Status != "Damaged").OrderByDescending(a => a.StockId).Take(12).ToList();

                // Get related data in bulk
                var tagNos = stockItems.Select(s => s.TagNo).ToList();
                // One bulk query per related table covers all twelve tags.
                var stoneDetails = db.StoneDetails.AsNoTracking().Where(sd => tagNos.Contains(sd.TagNo)).ToList();
                var images = db.Images.AsNoTracking().Where(i => tagNos.Contains(i.TagNo)).ToList();
                var subItems = db.SubItems.AsNoTracking().Where(sub => tagNos.Contains(sub.SubItemName)).ToList();

                // Convert lists to lookups for O(1) retrieval
                var stoneDetailsLookup = stoneDetails.ToLookup(s => s.TagNo);
                // The lookups give empty sequences for tags with no rows.
                var imagesLookup = images.ToLookup(i => i.TagNo);
                var subItemsLookup = subItems.ToLookup(s => s.SubItemName);

                // Assign related data
                foreach (var item in stockItems)
                {
                    // The lists are assigned so the serialized items include their images, stones
                    // and sub-items.
                    item.StoneDetails = stoneDetailsLookup[item.TagNo].ToList();
                    item.Images = imagesLookup[item.TagNo].ToList();
                    item.SubItem = subItemsLookup[item.TagNo].ToList();

                    // Efficiently calculate ItemPrice
                    decimal stoneCost = item.StoneDetails.Sum(s => s.SalePrice);
                    decimal goldRatePerGram;

                    // A nonzero DALHelper.isAlmas forces 24K. An unmatched Karat falls back to the
                    // P rate.
                    goldRatePerGram = Convert.ToInt32(DALHelper.isAlmas) > 0
                                        ? goldRates["24"]
                                        : goldRates.TryGetValue(item.Karat, out var rate) ? rate : Convert.ToDecimal(goldRate.P);
                    
                    // Gold and Diamond items exclude TotalMaking. Other types add it before
                    // truncation.
                    item.ItemPrice = decimal.Truncate(item.TotalWeight * goldRatePerGram + stoneCost + (item.ItemType == "Gold" || item.ItemType == "Diamond" ? 0 : item.TotalMaking));
                }

                return Request.CreateResponse(HttpStatusCode.OK, stockItems);
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }
        #endregion

        #region Get Live Gold Rate (21K OMN RTL)
        //***

        // Get live gold rate

        // ***
        [AllowAnonymous]
        [HttpGet]
        [Route("api/goldRate/getOnlineOmanGoldRate")]
        public HttpResponseMessage GetOnlineOmanGoldRate()
        {
            // This receives the scraped rate.
            double gRate;
            try
            {
                // GetGoldRate catches its own errors and returns 0, so this normally yields a
                // number, possibly 0.
                gRate = this.GetGoldRate();
            }
            catch (Exception ex)
            {
                gRate = 0;
                // If an exception still escapes, the reply is still 200, with the string "null" as
                // its body.
                return Request.CreateResponse(HttpStatusCode.OK, "null");
            }
            return Request.CreateResponse(HttpStatusCode.OK, gRate);
        }

        /// <summary>
        /// It downloads the configured page, finds the first "Ask", takes the 10 characters
        /// starting 52 past it, strips disallowed characters and parses the rest. For example, a
        /// slice " 2,345.60 " loses its comma and parses as 2345.6 in a culture that uses "." for
        /// decimals. Any failure returns 0.
        /// </summary>
        public double GetGoldRate()
        {
            string result = "";
            try
            {
                // Fetch gold rate from Kitco
                var response = ReadTextFromUrl(ConfigurationManager.AppSettings["GoldPriceUrl"] ?? "https://www.kitco.com/charts/gold");
                // IndexOf returns -1 when "Ask" is missing, so the slice starts at 51. A short
                // page makes Substring throw, which leads to the 0 result.
                var strStart = Convert.ToInt32(response.IndexOf("Ask"));
                result = response.Substring(strStart + 52, 10);
                // Letters, digits, '.', '*', space and '-' are kept. Everything else, such as
                // commas, is removed.
                Regex reg = new Regex("[^a-zA-Z0-9.* -]");       // For Gold Rate
                result = reg.Replace(result, "");
                return Convert.ToDouble(result);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        private string ReadTextFromUrl(string url)
        {
            // ServicePointManager settings are process-wide, so this forces TLS 1.2 for later
            // outgoing connections too.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The client, stream and reader are disposed in reverse order once the text is read.
            using (System.Net.WebClient client = new System.Net.WebClient())
            using (Stream s = client.OpenRead(url))
            using (StreamReader sr = new StreamReader(s, Encoding.UTF8))
            {
                // The page is decoded as UTF-8 whatever charset it declares.
                return sr.ReadToEnd();
            }
        }
        #endregion

        #region Form Submitting Mail Function
        //***

        // Mail Sending apis
        // Separate From Submitting & Inquiry Email Submitting

        // ***
        [AllowAnonymous]
        [HttpPost]
        [Route("api/mail/inquiryMail")]
        public HttpResponseMessage GenerateSalaries(dynamic body)
        {
            // The posted JSON must have a UserData object, and its reason field also becomes the
            // mail subject.
            var data = body.UserData;
            string strHtml = this.GetHtmlTable(data);
            // This stays "OK" unless sending throws an SmtpException, in which case it carries
            // that error message. Either way the reply is 200.
            string bodyString = "OK";
            // Inquiries always go to this one fixed recipient.
            string mailSendTo = "inquiry-desk@jewelry-shop.example";

            // If GetHtmlTable returned null, the mail is sent with an empty body.
            this.SendEmails("", mailSendTo, data.reason.Value, strHtml, ref bodyString);
            return Request.CreateResponse(HttpStatusCode.OK, new { message = bodyString });

        }
        #endregion

        #region Send, Validate & Generater Html email
        //***

        // Send, Validate & Generater Html email

        // ***
        public void SendEmails(string sFile, string mailTo, string subject, string body, ref string mesg)
        {
            // Host, port and SSL come from app settings, with defaults when a key is absent. SSL
            // stays on unless SmtpSsl is exactly "false".
            SmtpClient smtpClient = new SmtpClient(ConfigurationManager.AppSettings["SmtpHost"] ?? "smtp.gmail.com");   //Gmail smtp    
            // int.Parse throws for a non-numeric SmtpPort, and that exception reaches the caller.
            smtpClient.Port = int.Parse(ConfigurationManager.AppSettings["SmtpPort"] ?? "587");
            smtpClient.Credentials = new System.Net.NetworkCredential("inquiries@jewelry-shop.example", "SMTP_PASSWORD");
            smtpClient.EnableSsl = ConfigurationManager.AppSettings["SmtpSsl"] != "false";

            MailMessage mail = new MailMessage();
            //Setting From and To
            mail.From = new MailAddress("inquiries@jewelry-shop.example");
            // An invalid address makes Add throw FormatException. The catch below handles only
            // SmtpException, so that one reaches the caller.
            mail.To.Add(mailTo);
            mail.Subject = subject;
            mail.Body = body;

            //Setting the body format to html
            mail.IsBodyHtml = true;

            try
            {
                // Only SmtpException is caught. On success mesg keeps the value the caller passed
                // in.
                smtpClient.Send(mail);
            }
            catch (SmtpException e)
            {
                mesg = e.Message;
            }
        }

        public bool ValidateEmail(string sEmail)
        {
            Regex regex = new Regex(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            Match match = regex.Match(sEmail);
            if (match.Success && match.Value.Equals(sEmail))
                return true;
            return false;
        }

        public string GetHtmlTable(dynamic jsonObject)
        {
            
            // Each field is read before the try, so a missing or non-value field throws to the
            // caller instead of returning null.
            string title = jsonObject.title.Value;
            string fullName = jsonObject.fullName.Value;
            string email = jsonObject.email.Value;
            string phone = jsonObject.phone.Value;
            string reason = jsonObject.reason.Value;
            string message = jsonObject.message.Value;
            string date = jsonObject.date;

            try
            {
                // The title goes into a 25px bold block and the other fields into an 18px block
                // appended after it.
                string strBody = "<br>";
                strBody += @"<row  style=""border-color:#5c87b2; border-style:none; border-width:thin; font-size : 25px; font-weight : bold ;  "" >";

                string strBody2 = " <br>";
                strBody2 += @"<row  style=""border-color:#5c87b2; border-style:none; border-width:thin; font-size : 18px; line-height : 2;  "">";

                // Each present field adds a labelled line. HtmlEncode turns characters such as '<'
                // into entities, so user text shows as text.
                if (jsonObject.title != null)
                {
                    strBody = strBody + @" Title :" + WebUtility.HtmlEncode(title);
                }
                if (jsonObject.fullName != null)
                {
                    strBody2 = strBody2 + "<br><b> Name :</b> " + WebUtility.HtmlEncode(fullName);
                }
                if (jsonObject.email != null)
                {
                    strBody2 = strBody2 + "<br><b> Email : </b> " + WebUtility.HtmlEncode(email);
                }
                if (jsonObject.phone != null)
                {
                    strBody2 = strBody2 + "<br><b> Mobile No :</b>" + WebUtility.HtmlEncode(phone);
                }
                if (jsonObject.reason != null)
                {
                    strBody2 = strBody2 + "<br><b> Reason : </b>" + WebUtility.HtmlEncode(reason);
                }
                if (jsonObject.message != null)
                {
                    strBody2 = strBody2 + "<br><b> Message : </b>" + WebUtility.HtmlEncode(message);
                }
                if (jsonObject.date != null)
                {
                    strBody2 = strBody2 + "<br><b> Date : </b>" + WebUtility.HtmlEncode(date);
                }
                // The title block comes first, then the detail lines.
                strBody = strBody + strBody2;

                return strBody;
            }
            catch (Exception e)
            {
                // Any exception while building the body returns null.
                return null;
            }
        }

        #endregion
        #region Send Email function for FORM inquiry
        //***

        // Form Submitting & Inquiry Email Submitting

        // ***
        [AllowAnonymous]
        [HttpPost]
        [Route("api/mail/submitform")]
        public async Task<IHttpActionResult> SubmitForm()
        {
            // Only multipart requests are accepted, and anything else gets 400.
            if (!Request.Content.IsMimeMultipartContent())
            {
                return BadRequest("Unsupported media type");
            }

            try
            {
                // All parts, uploaded images included, are buffered in memory before they are
                // processed.
                var provider = new MultipartMemoryStreamProvider();
                await Request.Content.ReadAsMultipartAsync(provider);

                string title =null;
                string fullName = null;
                string email = null;
                string phone = null;
                string HandMeasurement = null;
                string WristMeasurement = null;
                string ExitingBangleSizeMeasurement = null;
                string FingerMeasurement = null;
                string RingMeasurement = null;
                byte[] handImageBytes = null;
                byte[] wristImageBytes = null;
                byte[] exitingBangleImageBytes = null;
                byte[] fingerImageBytes = null;
                byte[] ringImageBytes = null;

                foreach (var content in provider.Contents)
                {
                    // The part name arrives quoted, so the quotes are trimmed before matching
                    // field names.
                    string fieldName = content.Headers.ContentDisposition.Name.Trim('"');

                    // A part without a file name is read as a text field, and one with a file name
                    // is read as bytes. Unknown names are ignored, and a repeated name keeps its
                    // last value.
                    if (content.Headers.ContentDisposition.FileName == null)
                    {
                        string value = await content.ReadAsStringAsync();
                        switch (fieldName)
                        {
                            case "title":
                                title = value;
                                break;
                            case "fullName":
                                fullName = value;
                                break;
                            case "email":
                                email = value;
                                break;
                            case "phone":
                                phone = value;
                                break;
                            case "HandMeasurement":
                                HandMeasurement = value;
                                break;
                            case "WristMeasurement":
                                WristMeasurement = value;
                                break;
                            case "ExitingBangleSizeMeasurement":
                                ExitingBangleSizeMeasurement = value;
                                break;
                            case "FingerMeasurement":
                                FingerMeasurement = value;
                                break;
                            case "RingMeasurement":
                                RingMeasurement = value;
                                break;
                        }
                    }
                    else
                    {
                        // The file bytes are kept only if the field name matches one of the five
                        // image slots.
                        byte[] fileBytes = await content.ReadAsByteArrayAsync();

                        switch (fieldName)
                        {
                            case "handImage":
                                handImageBytes = fileBytes;
                                break;
                            case "wristImage":
                                wristImageBytes = fileBytes;
                                break;
                            case "ExitingBangleSizeImage":
                                exitingBangleImageBytes = fileBytes;
                                break;
                            case "fingerImage":
                                fingerImageBytes = fileBytes;
                                break;
                            case "ringImage":
                                ringImageBytes = fileBytes;
                                break;
                        }
                    }
                }

                #region Generate HTML Body for the email
                // The body is laid out like GetHtmlTable: a title block followed by HTML-encoded
                // detail lines for the fields that were sent.
                string strBody = "<br>";
                strBody += @"<row  style=""border-color:#5c87b2; border-style:none; border-width:thin; font-size : 25px; font-weight : bold ;  "" >";

                string strBody2 = " <br>";   
                strBody2 += @"<row  style=""border-color:#5c87b2; border-style:none; border-width:thin; font-size : 18px; line-height : 2;  "">";

                if (title != null)
                {
                    strBody = strBody + @" Title :" + WebUtility.HtmlEncode(title);
                }
                if (fullName != null)
                {
                    strBody2 = strBody2 + "<br><b> Name :</b> " + WebUtility.HtmlEncode(fullName);
                }
                if (email != null)
                {
                    strBody2 = strBody2 + "<br><b> Email : </b> " + WebUtility.HtmlEncode(email);
                }
                if (phone != null)
                {
                    strBody2 = strBody2 + "<br><b> Mobile No :</b>" + WebUtility.HtmlEncode(phone);
                }
                if (HandMeasurement != null)
                {
                    strBody2 = strBody2 + "<br><b> HandMeasurement : </b>" + WebUtility.HtmlEncode(HandMeasurement);
                }
                if (WristMeasurement != null)
                {
                    strBody2 = strBody2 + "<br><b> WristMeasurement : </b>" + WebUtility.HtmlEncode(WristMeasurement);
                }
                if (ExitingBangleSizeMeasurement != null)
                {
                    strBody2 = strBody2 + "<br><b> ExitingBangleSizeMeasurement : </b>" + WebUtility.HtmlEncode(ExitingBangleSizeMeasurement);
                }
                if (FingerMeasurement != null)
                {
                    strBody2 = strBody2 + "<br><b> FingerMeasurement : </b>" + WebUtility.HtmlEncode(FingerMeasurement);
                }
                if (RingMeasurement != null)
                {
                    strBody2 = strBody2 + "<br><b> RingMeasurement : </b>" + WebUtility.HtmlEncode(RingMeasurement);
                }
                strBody = strBody + strBody2;
                string bodyString = strBody;
                #endregion

                #region Sending Emails
                // SMTP setup mirrors SendEmails and reads the same app settings.
                SmtpClient smtpClient = new SmtpClient(ConfigurationManager.AppSettings["SmtpHost"] ?? "smtp.gmail.com");
                smtpClient.Port = int.Parse(ConfigurationManager.AppSettings["SmtpPort"] ?? "587");
                smtpClient.Credentials = new System.Net.NetworkCredential("inquiries@jewelry-shop.example", "SMTP_PASSWORD");
                smtpClient.EnableSsl = ConfigurationManager.AppSettings["SmtpSsl"] != "false";

                MailMessage mail = new MailMessage();
                mail.From = new MailAddress("inquiries@jewelry-shop.example");
                // Submissions always go to one fixed inbox, and the subject is a constant.
                mail.To.Add("contact@jewelry-shop.example");
                mail.Subject = "Subject";
                mail.Body = bodyString;
                mail.IsBodyHtml = true;

                // Add attachments
                if (handImageBytes != null)
                {
                    // Each attachment is named .jpg whatever the uploaded file's type or name.
                    Attachment attachment = new Attachment(new MemoryStream(handImageBytes), "handImage.jpg");
                    mail.Attachments.Add(attachment);
                }
                if (wristImageBytes != null)
                {
                    Attachment attachment = new Attachment(new MemoryStream(wristImageBytes), "wristImage.jpg");
                    mail.Attachments.Add(attachment);
                }
                if (exitingBangleImageBytes != null)
                {
                    Attachment attachment = new Attachment(new MemoryStream(exitingBangleImageBytes), "exitingBangleImage.jpg");
                    mail.Attachments.Add(attachment);
                }
                if (fingerImageBytes != null)
                {
                    Attachment attachment = new Attachment(new MemoryStream(fingerImageBytes), "fingerImage.jpg"); 
                    mail.Attachments.Add(attachment);
                }
                if (ringImageBytes != null)
                {
                    Attachment attachment = new Attachment(new MemoryStream(ringImageBytes), "ringImage.jpg");
                    mail.Attachments.Add(attachment);
                }
                // Any send failure, like any earlier failure, is caught below and returned as a
                // 500.
                await smtpClient.SendMailAsync(mail);
                #endregion

                // The submitter's name and email are echoed back with the status.
                return Ok(new { status = true, response = "Form Submitted Successfully, & Email Sent.", username = fullName, email = email });
            }
            catch (Exception err)
            {
                // InternalServerError(err) passes the exception to Web API, and how much of it
                // reaches the client depends on the error detail setting.
                return InternalServerError(err);
            }
        }
        #endregion
    }
}
