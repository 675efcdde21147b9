using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Linq;
using BusinesEntities;
using DAL;
using DAL.Helpers;
using WebAPI.Models;
using Microsoft.AspNet.Identity;

namespace WebAPI.Controllers
{
    public class TotalWeightController : ApiController
    {
        public ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpGet]
        [Route("api/stocks/OldGoldWithOutKarat")]
        public HttpResponseMessage GetItemKaratAvlWeight(string itemType = null)
        {
            try
            {
                var userId = User.Identity.GetUserId();

                // SingleOrDefault throws if more than one user row has this id, which the catch
                // turns into a 500. When nothing matches, branchId takes the default and neither
                // branch-specific condition applies.
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                var item = new Item();
                // Takes the first item named either "Scrap Gold" or "Old Gold"; no order is given,
                // so which of the two is used depends on how the database returns rows. Every
                // later total is tied to this single ItemId.
                item = db.Items.Where(i => i.ItemName == "Scrap Gold" || i.ItemName == "Old Gold").FirstOrDefault();
                decimal stockWeight = 0;
                decimal purchaseWeight = 0;
                decimal repairWeight = 0;
                decimal SaleWeight = 0;
                decimal workerGive = 0;
                decimal returnWeight = 0;
                decimal quantity = 0;
                decimal workerReceive = 0;
                decimal transferWeight = 0;
                decimal toTransferWeight = 0;
                decimal galaiWeight = 0;
                decimal galaiAvlWeight = 0;
                decimal ty = 0;
                decimal yt = 0;
                decimal avlWeight = 0;

                // Branch 1 with the DALHelper.isFentedor flag above zero sums every branch, so none
                // of these queries filter by branch and workerGive stays zero. Any other branch,
                // or branch 1 with the flag off, takes the per-branch path below. If no item
                // matches, every total stays zero and the response carries a weight of 0.
                if (branchId == 1 && item != null && Convert.ToInt32(DALHelper.isFentedor) > 0)
                {
                    // itemType is compared with ==, so leaving it out of the query string only
                    // matches rows whose ItemType is null.
                    purchaseWeight = db.PurchaseDetails.Where(a => a.ItemId == item.ItemId && a.ItemType == itemType && a.Status == "Available").Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                    SaleWeight = db.SalesDetails.Where(a => a.ItemId == item.ItemId && a.ItemType == itemType && a.Status == "Available" && a.SaleType == "Bulk").Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                    if (item.ItemName.Equals("Scrap Gold") || item.ItemName.Equals("Old Gold"))
                    {
                        // Stock rows tie the item through WorkerId rather than an item column, so
                        // that match is kept as written.
                        workerReceive = db.Stocks.Where(a => a.WorkerId == item.ItemId && a.Status == "Available").Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                        stockWeight = db.Stocks.Where(a => a.WorkerId == item.ItemId && a.Status != "Available").Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                        returnWeight = db.GoldDetails.Where(a => a.ItemId == item.ItemId && a.FormType == "Voucher" && a.Status == "Paid").Select(c => c.Weight).Sum() ?? 0;
                        quantity = db.GoldDetails.Where(a => a.ItemId == item.ItemId && a.FormType != "Purchase" && a.Status == "Received").Select(c => c.Weight).Sum() ?? 0;
                        if (item.ItemName.Equals("Old Gold") || item.ItemName.Equals("Scrap Gold"))
                        {
                            galaiWeight = db.Galais.Select(c => c.GoldForMelting).Sum() ?? 0;
                        }
                    }
                }
                else if (item != null)
                {
                    // Worker give and receive amounts each add two parts: plain entries in
                    // WeightCash, plus entries with Conversion "GoldToCash" taken from
                    // GoldCashConvert. Entries with any other Conversion value are left out of
                    // both.
                    var givenWeight = db.WorkerDealingDetails.Where(a => a.BranchId == branchId && a.ItemId == item.ItemId && a.ItemType == itemType && a.GiveReceiveType == "Gold Given" && a.Conversion == null).Select(c => c.WeightCash).Sum() ?? 0;
                    var givenConverted = db.WorkerDealingDetails.Where(a => a.BranchId == branchId && a.ItemId == item.ItemId && a.ItemType == itemType && a.GiveReceiveType == "Gold Given" && a.Conversion == "GoldToCash").Select(c => (decimal?)c.GoldCashConvert).Sum() ?? 0;
                    givenWeight += givenConverted;
                    var receivedWeight = db.WorkerDealingDetails.Where(a => a.BranchId == branchId && a.ItemId == item.ItemId && a.ItemType == itemType && a.GiveReceiveType == "Gold Receive" && a.Conversion == null).Select(c => c.WeightCash).Sum() ?? 0;
                    var receivedConverted = db.WorkerDealingDetails.Where(a => a.BranchId == branchId && a.ItemId == item.ItemId && a.ItemType == itemType && a.GiveReceiveType == "Gold Receive" && a.Conversion == "GoldToCash").Select(c => (decimal?)c.GoldCashConvert).Sum() ?? 0;
                    receivedWeight += receivedConverted;
                    // Positive when more gold went out to workers than came back, and it lowers
                    // the available weight.
                    workerGive = givenWeight - receivedWeight;
                    purchaseWeight = db.PurchaseDetails.Where(a => a.ItemId == item.ItemId && a.ItemType == itemType && a.Status == "Available" && a.BranchId == branchId).Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                    SaleWeight = db.SalesDetails.Where(a => a.ItemId == item.ItemId && a.ItemType == itemType && a.SaleType == "Bulk" && a.Status == "Available" && a.BranchId == branchId).Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                    if (item.ItemName.Equals("Scrap Gold") || item.ItemName.Equals("Old Gold"))
                    {
                        stockWeight = db.Stocks.Where(a => a.WorkerId == item.ItemId && a.IndexNo == branchId && a.Status != "Available").Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                        workerReceive = db.Stocks.Where(a => a.WorkerId == item.ItemId && a.IndexNo == branchId && a.Status == "Available").Select(c => (decimal?)c.NetWeight).Sum() ?? 0;
                        returnWeight = db.GoldDetails.Where(a => a.ItemId == item.ItemId && a.BranchId == branchId && a.FormType == "Voucher" && a.Status == "Paid").Select(c => c.Weight).Sum() ?? 0;
                        quantity = db.GoldDetails.Where(a => a.ItemId == item.ItemId && a.BranchId == branchId && a.FormType != "Purchase" && a.Status == "Received").Select(c => c.Weight).Sum() ?? 0;
                        // ScracpWeight sent from this branch is subtracted and weight sent to it
                        // is added; a transfer whose From and To are both this branch shows up in
                        // both sums, so the two cancel out.
                        transferWeight = db.StockTransfers.Where(a => a.ItemId == item.ItemId && a.From == branchId).Select(c => (decimal?)c.ScracpWeight).Sum() ?? 0;
                        toTransferWeight = db.StockTransfers.Where(a => a.ItemId == item.ItemId && a.To == branchId).Select(c => (decimal?)c.ScracpWeight).Sum() ?? 0;
                        // yt and ty cover transfers inside the same branch: yt is weight moved
                        // away from this item and is subtracted, ty is weight moved into it
                        // through ItemIdTo and is added back.
                        yt = db.StockTransfers.Where(a => a.ItemId == item.ItemId && a.From == branchId && a.To == branchId).Select(c => (decimal?)c.ScracpWeight).Sum() ?? 0;
                        ty = db.StockTransfers.Where(a => a.ItemIdTo == item.ItemId && a.From == branchId && a.To == branchId).Select(c => (decimal?)c.ScracpWeight).Sum() ?? 0;

                        if (item.ItemName.Equals("Old Gold") || item.ItemName.Equals("Scrap Gold"))
                        {
                            // Galai rows are tied to a branch through their Extra column.
                            galaiWeight = db.Galais.Where(c => c.Extra == branchId).Select(c => c.GoldForMelting).Sum() ?? 0;
                        }
                    }
                }

                // Gold received on "Received" GoldDetails rows (any form but Purchase), less what
                // was paid back on vouchers and what is still sitting in "Available" stock rows;
                // this can go negative and is added as is.
                var availableWeight = ((quantity) - (returnWeight + workerReceive));
                // Same-branch transfers whose source item is this item (yt) and non-"Available"
                // stock rows are taken out of the purchased weight before ty is added back; yt and
                // ty stay zero on the branch 1 path, so there only stockWeight is removed.
                purchaseWeight = purchaseWeight - (yt + stockWeight);
                purchaseWeight = purchaseWeight + ty;
                // Purchases plus inbound transfers, less outbound transfers, bulk sales, net
                // worker give-out and melted gold, plus the received balance. With purchase 100,
                // stock 5, transfers in 10 and out 4, sale 20, worker give 3, available 2 and
                // melting 6, the result is 100 - 5 + 10 - 4 - 20 - 3 + 2 - 6 = 74. repairWeight
                // and galaiAvlWeight are never assigned, so they always add zero.
                avlWeight = (purchaseWeight + toTransferWeight - transferWeight - repairWeight - SaleWeight - workerGive + availableWeight - galaiWeight + galaiAvlWeight);
                var response = Request.CreateResponse(HttpStatusCode.OK, new
                {
                    message = "weight fetched successfully",
                    data = new response
                {
                    Weight = avlWeight,
                    Quantity = 0,
                    Status = "success"
                }
                });
                return response;
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    message = "internal server error"
                });
            }
        }


        [Authorize]
        [HttpGet]
        [Route("api/Trading/OverAllBalance")]
        public HttpResponseMessage GetSimpleSummary()
        {
            try
            {
                var resultDict = new Dictionary<string, decimal>();

                using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString))
                using (SqlCommand cmd = new SqlCommand("sp_GetRunningTradesAndVoucherSummary", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // Every column of the first row becomes a dictionary entry with
                                // its name as the key. A later column with the same name
                                // overwrites an earlier one, and DBNull becomes 0.
                                // Convert.ToDecimal throws on a value that is not numeric, which
                                // sends the call to the 500 path. If the procedure returns no
                                // rows, the dictionary is empty.
                                resultDict[reader.GetName(i)] = reader[i] == DBNull.Value ? 0m : Convert.ToDecimal(reader[i]);
                            }
                        }
                    }
                }

                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    message = "weight fetched successfully",
                    data = resultDict
                });
            }
            catch (Exception ex)
            {
                // The exception message goes straight back to the caller.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    message = ex.Message
                });
            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/stocks/GetAvlWeight")]
        public HttpResponseMessage GetAvlWeight(DateTime date)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                decimal totalCWeight = 0;
                decimal totalCash = 0;
                DateTime dFrom = date;
                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    if (branchId == 1 && Convert.ToInt32(DALHelper.isFentedor) > 0)
                    {
                        // In all-branch mode the report runs once for each branch on the same open
                        // connection. Each reader is disposed before the next command runs, which
                        // a single connection requires unless MARS is turned on.
                        foreach (var branch in db.Branchs.Select(b => b.id).ToList())
                        {
                            using (SqlCommand command = new SqlCommand("[PurchaseBulkRpt]", conn))
                            {
                                command.CommandType = System.Data.CommandType.StoredProcedure;
                                // Passing null to AddWithValue leaves the parameter without a
                                // value, so SQL Server reports it as not supplied. If the
                                // procedure gives @DFrom a default, that default is used; if it
                                // has none, the call fails.
                                command.Parameters.AddWithValue("@DFrom", null);
                                command.Parameters.AddWithValue("@DTo", dFrom);
                                command.Parameters.AddWithValue("@BranchId", branch);
                                using (var reader = command.ExecuteReader())
                                {
                                    if (reader.HasRows)
                                    {
                                        while (reader.Read())
                                        {
                                            decimal avlWeight = reader["PurchaseAvlWeight"] != DBNull.Value ?
                                                                Convert.ToDecimal(reader["PurchaseAvlWeight"]) : 0;
                                            totalCWeight += avlWeight;

                                            string itemName = reader["ItemName"]?.ToString();
                                            // In all-branch mode only "Scrap Gold" goes into the
                                            // scrap total, while the single-branch path below also
                                            // counts "Silver Scrap".
                                            if (!string.IsNullOrEmpty(itemName) && itemName.Equals("Scrap Gold", StringComparison.OrdinalIgnoreCase))
                                            {
                                                totalCash += avlWeight;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        using (SqlCommand command = new SqlCommand("[PurchaseBulkRpt]", conn))
                        {
                            command.CommandType = System.Data.CommandType.StoredProcedure;
                            command.Parameters.AddWithValue("@DFrom", null);
                            command.Parameters.AddWithValue("@DTo", dFrom);
                            command.Parameters.AddWithValue("@BranchId", branchId);
                            using (var reader = command.ExecuteReader())
                            {
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        decimal avlWeight = reader["PurchaseAvlWeight"] != DBNull.Value ?
                                                            Convert.ToDecimal(reader["PurchaseAvlWeight"]) : 0;
                                        totalCWeight += avlWeight;

                                        string itemName = reader["ItemName"]?.ToString();
                                        if (!string.IsNullOrEmpty(itemName) &&
                                            (itemName.Equals("Silver Scrap", StringComparison.OrdinalIgnoreCase) ||
                                             itemName.Equals("Scrap Gold", StringComparison.OrdinalIgnoreCase)))
                                        {
                                            totalCash += avlWeight;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                var response = Request.CreateResponse(HttpStatusCode.OK, new
                {
                    message = "weight fetched successfully",
                    data = new response
                    {
                        Weight = (totalCWeight - totalCash),
                        GWeight = totalCash,
                        Status = "success"
                    }
                });
                return response;
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/Trading/dashboard")]
        public HttpResponseMessage GetTradingDashboard()
        {
            try
            {
                // Get user's branch ID
                var userId = User.Identity.GetUserId();
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();

                // Get connection string
                string connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

                // Initialize response object
                var dashboardResponse = new TradingDashboardResponse();

                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();

                    // Execute the stored procedure for summary data
                    using (SqlCommand command = new SqlCommand("sp_GetGoldTradingSummary", conn))
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;

                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                string reportDateStr = GetStringSafe(reader, "ReportDate");
                                string todayDateStr = GetStringSafe(reader, "TodayDate");

                                DateTime reportDate = DateTime.MinValue;
                                DateTime todayDate = DateTime.MinValue;

                                // Extract dates from message style strings
                                if (reportDateStr.Contains("Data as of: "))
                                {
                                    DateTime.TryParse(reportDateStr.Replace("Data as of: ", ""), out reportDate);
                                }
                                if (todayDateStr.Contains("Today Date: "))
                                {
                                    DateTime.TryParse(todayDateStr.Replace("Today Date: ", ""), out todayDate);
                                }

                                dashboardResponse.Summary = new TradingSummaryModel
                                {
                                    ReportDate = reportDate,
                                    TodayDate = todayDate,
                                    OverallProfitOMR = GetDecimalSafe(reader, "OverallProfitOMR"),
                                    OverallProfitUSD = GetDecimalSafe(reader, "OverallProfitUSD"),
                                    TodayProfitOMR = GetDecimalSafe(reader, "TodayProfitOMR"),
                                    TodayProfitUSD = GetDecimalSafe(reader, "TodayProfitUSD"),
                                    AvgProfitPerTradeOMR = GetDecimalSafe(reader, "AvgProfitPerTradeOMR"),
                                    TotalClosedTrades = GetInt32Safe(reader, "TotalClosedTrades"),
                                    TodayClosedTrades = GetInt32Safe(reader, "TodayClosedTrades"),
                                    RunningBuyingTrades = GetInt32Safe(reader, "RunningBuyingTrades"),
                                    RunningSellingTrades = GetInt32Safe(reader, "RunningSellingTrades"),
                                    RunningBuyingQty = GetDecimalSafe(reader, "RunningBuyingQty"),
                                    RunningSellingQty = GetDecimalSafe(reader, "RunningSellingQty"),
                                    TodayRunningBuyingTrades = GetInt32Safe(reader, "TodayRunningBuyingTrades"),
                                    TodayRunningSellingTrades = GetInt32Safe(reader, "TodayRunningSellingTrades"),
                                    TotalClosedBuyingQty = GetDecimalSafe(reader, "TotalClosedBuyingQty"),
                                    TotalClosedSellingQty = GetDecimalSafe(reader, "TotalClosedSellingQty"),
                                    TodayClosedBuyingQty = GetDecimalSafe(reader, "TodayClosedBuyingQty"),
                                    TodayClosedSellingQty = GetDecimalSafe(reader, "TodayClosedSellingQty"),
                                    TotalCustomers = GetInt32Safe(reader, "TotalCustomers"),
                                    TodayCustomers = GetInt32Safe(reader, "TodayCustomers"),
                                    MinProfitTradeOMR = GetDecimalSafe(reader, "MinProfitTradeOMR"),
                                    MaxProfitTradeOMR = GetDecimalSafe(reader, "MaxProfitTradeOMR")
                                };
                            }
                        }
                    }
                    // If the summary procedure returns no row, Summary is never assigned and these
                    // reads throw, unless TradingDashboardResponse creates a Summary itself; a
                    // throw here returns a 500.
                    dashboardResponse.TotalTrades = (decimal)(dashboardResponse.Summary.TotalClosedTrades
                                                            + dashboardResponse.Summary.RunningBuyingTrades
                                                            + dashboardResponse.Summary.RunningSellingTrades);

                    dashboardResponse.RunningTrades = (decimal)(dashboardResponse.Summary.RunningBuyingTrades
                                                                + dashboardResponse.Summary.RunningSellingTrades);

                    // TodayTrades and TodayRunningTrades add up TotalQty across every sale and
                    // purchase that is not deleted, with no date or branch filter, and branchId is
                    // never used in this method.
                    dashboardResponse.TodayTrades = db.Sales
                                                      .Where(a => a.Status != "Deleted")
                                                      .Sum(p => (decimal?)p.TotalQty) ?? 0;


                    dashboardResponse.TodayRunningTrades = db.Purchases
                                                             .Where(a => a.Status != "Deleted")
                                                             .Sum(p => (decimal?)p.TotalQty) ?? 0;



                    // Yesterday Profit
                    using (SqlCommand cmd = new SqlCommand(@"
                        SELECT 
                            ISNULL(SUM(
                                SD.TWeight * ((SD.AlloyGrams * 1.56) / 116.64)
                                -
                                (
                                    PD.TotalWeight * ((PD.ExtraInt * 1.56) / 116.64)
                                    + ISNULL((CD.Amount / 1.56) - PD.ExtraInt, 0)
                                )
                            ), 0)
                        FROM Sales S
                        INNER JOIN SalesDetails SD ON S.SalesNo = SD.SalesNo
                        INNER JOIN Purchases P ON S.AccountNo = P.AccountNo AND S.OrderNo = P.PurchaseNo
                        INNER JOIN PurchaseDetails PD ON P.PurchaseId = PD.PurchaseId
                        LEFT JOIN CurrencyDetails CD ON CAST(CD.Remarks AS INT) = P.PurchaseNo
                        WHERE S.OrderNo > 0 And S.Status = 'Available'
                        AND CAST(S.SalesDate AS DATE) = CAST(GETDATE() - 1 AS DATE)
                    ", conn))
                    {
                        var result = cmd.ExecuteScalar();
                        dashboardResponse.YesterdayProfitOMR = (result == null || result == DBNull.Value)
                                                                 ? 0m
                                                                 : Convert.ToDecimal(result);
                        dashboardResponse.YesterdayProfitUSD = dashboardResponse.YesterdayProfitOMR / 1.56m;
                    }
                    // Get cash in hand from vouchers table
                    using (SqlCommand voucherCmd = new SqlCommand(@"
                        SELECT ISNULL(SUM(Dr), 0) - ISNULL(SUM(Cr), 0)
                        FROM Vouchers
                        WHERE AccountCode = '1-001-00001' And [Status] is null
                    ", conn))
                    {
                        // ISNULL already makes the SUM return 0, and the ?? only applies when no
                        // result comes back at all.
                        dashboardResponse.CashInHand = Convert.ToDecimal(voucherCmd.ExecuteScalar() ?? 0);
                    }
                }

                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    message = "Trading dashboard data fetched successfully",
                    data = dashboardResponse
                });
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, "Error fetching trading dashboard data: " + ex.Message);
            }
        }

        // Helper methods for safe data conversion
        private decimal GetDecimalSafe(SqlDataReader reader, string columnName)
        {
            // These helpers turn a DBNull column into 0 or an empty string. A column name that is
            // not in the result set still throws IndexOutOfRangeException.
            return reader[columnName] != DBNull.Value ? Convert.ToDecimal(reader[columnName]) : 0;
        }

        private int GetInt32Safe(SqlDataReader reader, string columnName)
        {
            return reader[columnName] != DBNull.Value ? Convert.ToInt32(reader[columnName]) : 0;
        }

        private string GetStringSafe(SqlDataReader reader, string columnName)
        {
            return reader[columnName] != DBNull.Value ? reader[columnName].ToString() : string.Empty;
        }


        private List<Voucher> voucherLst = new List<Voucher>();
        private List<CurrencyDetail> currencyDetails = new List<CurrencyDetail>();

        [Authorize]
        [HttpPost]
        [Route("api/shop/saveMarketRate")]
        public IHttpActionResult SaveMarketRate(Shop shop)
        {
            // The posted Shop is stored as it is received, and every call adds a new row. The
            // market rate is carried in ShopName.
            db.Shops.Add(shop);
            db.SaveChanges();
            return Ok(new
            {
                status = true,
                hashtag = shop.ShopName
            });
        }
        [Authorize]
        [HttpGet]
        [Route("api/shop/getMarketRate")]
        public IHttpActionResult getMarketRate()
        {
            // The latest rate is the row with the highest ShopId. If there are no rows yet,
            // hashtag is null and reading ShopName throws.
            var hashtag = db.Shops.OrderByDescending(a => a.ShopId).FirstOrDefault();
            return Ok(new
            {
                status = true,
                hashtag = hashtag.ShopName
            });
        }

    }


}
