/*
 * Serves authenticated GET endpoints that look up stock tags and a worker's gold balance, reading
 * the signed-in user's BranchId from the Users table to filter by branch. Stock-by-number, plain
 * tag lists and the worker balance use LINQ over the shared db context. The two filtered tag lists
 * call the getTagList stored procedure through a SqlDataReader and map each row to a Stock that
 * holds a TagNo and at most one image. Query-string filters arrive as text, so the literal "null"
 * and zero values are turned into real nulls before they become procedure parameters. Exceptions
 * become a JSON message, with status 500 from three endpoints and 200 from the other two.
 */
using BusinesEntities;
using DAL;
using DAL.Helpers;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Web.Http;
using WebAPI.Models;
using WebAPI.Providers;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        /// <summary>
        /// Returns the "Available" stock rows with this StockNo in the caller's branch, each filled
        /// in with its account, item, stone details and images. The body is a two-slot array: with
        /// matches, both slots hold the same list; with none, slot 0 is set to null and slot 1
        /// keeps its default null.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getStockByNo")]
        public HttpResponseMessage GetStockByStockNo(int stockNo)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                // SingleOrDefault yields the default when no user row matches and throws when
                // several do, which the catch turns into the 500 response.
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                List<Stock> details = new List<Stock>();
                object[] detailsObj = new object[2];
                details = (from a in db.Stocks where a.StockNo == stockNo && a.Status == "Available" && a.BranchId == branchId select a).ToList();

                if (details.Count > 0)
                {
                    foreach (var item in details)
                    {
                        // A placeholder account with an empty ChildCode gives stock without a
                        // child code the same nested shape in the response.
                        item.ChildAccount = new ChildAccount();
                        item.ChildAccount.AccountMasters = new AccountMaster();
                        item.ChildAccount.ChildCode = "";
                        if (item.ChildCode != null && item.ChildCode != "")
                        {
                            // Replaces the placeholder with database rows; if no ChildAccount row
                            // matches, this yields null and the next line's assignment throws,
                            // ending in the 500 response.
                            item.ChildAccount = db.ChildAccounts.Where(a => a.ChildCode == item.ChildCode).SingleOrDefault();
                            item.ChildAccount.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == item.ChildCode).SingleOrDefault();
                        }
                        item.Item = db.Items.Where(a => a.ItemId == item.ItemId).SingleOrDefault();
                        // Both sides are upper-cased, so a detail tagged "ab12" links to stock
                        // tagged "AB12".
                        item.StoneDetails = db.StoneDetails.Where(a => a.TagNo.ToUpper() == item.TagNo.ToUpper()).ToList();

                        // One query per lookup, so a stock with 3 stones costs 15 extra queries
                        // here.
                        foreach (var item1 in item.StoneDetails)
                        {
                            item1.StonesName = db.StonesNames.Where(a => a.StoneId == item1.StoneId).SingleOrDefault();
                            item1.StonesType = db.StonesTypes.Where(a => a.StoneTypeId == item1.StoneTypeId).SingleOrDefault();
                            item1.StoneColor = db.StoneColors.Where(a => a.ColorId == item1.ColorId).SingleOrDefault();
                            item1.StoneCut = db.StoneCuts.Where(a => a.CutId == item1.CutId).SingleOrDefault();
                            item1.StoneClearity = db.StoneClearities.Where(a => a.ClearityId == item1.ClearityId).SingleOrDefault();
                        }
                        item.Images = db.Images.Where(a => a.TagNo.ToUpper() == item.TagNo.ToUpper()).ToList();
                    }
                    detailsObj[0] = details;
                    detailsObj[1] = details;
                }
                else
                {
                    detailsObj[0] = null;
                }
                return Request.CreateResponse(HttpStatusCode.OK, detailsObj);
            }
            catch (Exception)
            {

                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Has two modes chosen by type. Any value but the text "null" returns sorted TagNo strings
        /// for that item, status and type with ItemFor "Sale", ignoring the date and weight
        /// arguments. The text "null" runs getTagList with date, weight and branch filters and
        /// returns Stock objects instead.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getTagNoList")]
        public HttpResponseMessage GetTagNoList(int? itemId, string type, string status, DateTime? fDate = null, DateTime? tDate = null, int? fWeight = 0, int? tWeight = 0)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                if (type != "null")
                {
                    string itemFor = "Sale";

                    // In branch mode the filter is on IndexNo, the branch the stock is in now (a
                    // transfer changes it), compared with the user's branch id. Otherwise tags from
                    // every branch are returned.
                    if (Convert.ToInt32(DALHelper.isBranch) > 0)
                    {

                        // TagNo sorts as text, so "T10" comes before "T9".
                        var tagNumberList = (from a in db.Stocks where a.ItemId == itemId && a.Status == status && a.ItemType == type && a.ItemFor == itemFor && a.IndexNo == branchId orderby a.TagNo select a.TagNo).ToList();
                        return Request.CreateResponse(HttpStatusCode.OK, tagNumberList);
                    }
                    else
                    {
                        var tagNumberList = (from a in db.Stocks where a.ItemId == itemId && a.Status == status && a.ItemType == type && a.ItemFor == itemFor orderby a.TagNo select a.TagNo).ToList();
                        return Request.CreateResponse(HttpStatusCode.OK, tagNumberList);
                    }
                }
                else
                {
                    // A zero lower bound, the default, clears both bounds, so fWeight=0 with
                    // tWeight=5 sends null for both.
                    if (fWeight == 0)
                    {
                        fWeight = null;
                        tWeight = null;
                    }
                    // An itemId of 0 is sent as null, the same as an omitted id.
                    if (itemId == 0)
                    {
                        itemId = null;
                    }
                    if (status == "null")
                    {
                        status = null;
                    }

                    var connection = new SqlConnection(DALHelper.ConnectionString);

                    SqlCommand cmd = new SqlCommand("getTagList", connection);
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.Add(new SqlParameter("@ItemId", itemId));
                    cmd.Parameters.Add(new SqlParameter("@status", status));
                    cmd.Parameters.Add(new SqlParameter("@fDate", fDate));
                    cmd.Parameters.Add(new SqlParameter("@tDate", tDate));
                    cmd.Parameters.Add(new SqlParameter("@fWeight", fWeight));
                    cmd.Parameters.Add(new SqlParameter("@tWeight", tWeight));
                    cmd.Parameters.Add(new SqlParameter("@branchId", branchId));

                    var result = new List<Stock>();

                    // The connection opens only after every parameter is added and is closed after
                    // the reader.
                    connection.Open();
                    SqlDataReader rd = cmd.ExecuteReader();
                    // The first Read guards the do-while, so no rows yields an empty list, and
                    // each later Read moves to the next row until none remain.
                    if (rd.Read())
                    {
                        do
                        {
                            // Only TagNo and Images are set on each Stock; all other fields keep
                            // their defaults.
                            Stock obj = new Stock();
                            obj.Images = new List<Images>();
                            Images objImages = new Images();
                            obj.TagNo = rd["TagNo"].ToString();
                            // Reading a column the result set lacks throws, so the name falls back
                            // to "". A database null also gives "" through ToString.
                            try
                            {
                                objImages.ImageName = rd["ImageName"].ToString();
                            }
                            catch
                            {
                                objImages.ImageName ="";
                            }

                            // Rows without an image name get an empty Images list, not null.
                            if (objImages.ImageName != null && objImages.ImageName != "")
                            {
                                obj.Images.Add(objImages);
                            }
                            result.Add(obj);

                        } while (rd.Read());
                    }
                    rd.Close();
                    connection.Close();

                    return Request.CreateResponse(HttpStatusCode.OK, result);
                }
            }
            catch (Exception)
            {

                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Returns sorted TagNo strings for the item, filtered on BranchId rather than IndexNo and
        /// with no status filter, wrapped as message plus data. Errors come back with status 200
        /// and only a message, so callers must check for the data field.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getTagList")]
        public HttpResponseMessage GetTagList(int itemId)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                var tagNumberList = (from a in db.Stocks where a.ItemId == itemId && a.BranchId == branchId orderby a.TagNo select a.TagNo).ToList();
                return Request.CreateResponse(HttpStatusCode.OK, new { message = "tag list fetched successfully", data = tagNumberList });
            }
            catch (Exception)
            {

                return Request.CreateResponse(HttpStatusCode.OK, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Works like the "null"-type path of GetTagNoList, adding item type, ItemFor and child
        /// code filters. The branch sent to the procedure is always the caller's, read from the
        /// Users table.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getTagListByMultiSelection")]
        public HttpResponseMessage GetTagListByMultoSelection(int? itemId, string itemType, string itemFor, string ChildCode, string status, DateTime? fDate, DateTime? tDate, decimal? fWeight = 0, decimal? tWeight = 0, int? branchId = 0)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                var userBranchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                // Same bound rule as GetTagNoList, but with decimal weights, so fractional bounds
                // pass through.
                if (fWeight == 0)
                {
                    fWeight = null;
                    tWeight = null;
                }
                if (itemId == 0)
                {
                    itemId = null;
                }
                if (itemType == "null")
                {
                    itemType = null;
                }
                if (itemFor == "null")
                {
                    itemFor = null;
                }
                if (status == "null")
                {
                    status = null;
                }
                // Dates go to the procedure as "yyyy-MM-dd" text, so any time of day on fDate or
                // tDate is dropped.
                string fromDate = null;
                if (fDate != null)
                {
                    fromDate = Convert.ToDateTime(fDate).ToString("yyyy-MM-dd");
                }
                string toDate = null;
                if (tDate != null)
                {
                    toDate = Convert.ToDateTime(tDate).ToString("yyyy-MM-dd");
                }

                var connection = new SqlConnection(DALHelper.ConnectionString);

                SqlCommand cmd = new SqlCommand("getTagList", connection);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(new SqlParameter("@ItemId", itemId));
                cmd.Parameters.Add(new SqlParameter("@ItemType", itemType));
                cmd.Parameters.Add(new SqlParameter("@ItemFor", itemFor));
                // As with the other filters, the text "null" for status is passed as null.
                cmd.Parameters.Add(new SqlParameter("@status", status));
                cmd.Parameters.Add(new SqlParameter("@fDate", fromDate));
                cmd.Parameters.Add(new SqlParameter("@tDate", toDate));
                cmd.Parameters.Add(new SqlParameter("@fWeight", fWeight));
                cmd.Parameters.Add(new SqlParameter("@tWeight", tWeight));
                // ChildCode is sent as received; unlike the other filters, the text "null" is not
                // converted.
                cmd.Parameters.Add(new SqlParameter("@ChildCode", ChildCode));

                cmd.Parameters.Add(new SqlParameter("@branchId", userBranchId));

                var result = new List<Stock>();

                connection.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                // Rows map to Stock exactly as in GetTagNoList: a TagNo plus one image when
                // ImageName is present and non-empty.
                if (rd.Read())
                {
                    do
                    {
                        Stock obj = new Stock();
                        obj.Images = new List<Images>();
                        Images objImages = new Images();
                        obj.TagNo = rd["TagNo"].ToString();
                        try
                        {
                            objImages.ImageName = rd["ImageName"].ToString();
                        }
                        catch
                        {
                            objImages.ImageName = "";
                        }

                        if (objImages.ImageName != null && objImages.ImageName != "")
                        {
                            obj.Images.Add(objImages);
                        }
                        result.Add(obj);

                    } while (rd.Read());

                }
                rd.Close();
                connection.Close();

                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception)
            {

                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// Computes the net gold weight held by the worker whose ChildCode equals code, for one
        /// item, karat and type in the caller's branch. For each of that worker's WorkerDealing
        /// rows, it sums four groups of detail rows and returns given minus received in a response
        /// marked "success".
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getItemKaratAvlWeightWorker")]
        public HttpResponseMessage getItemKaratAvlWeightWorker(int? itemId, string Karat, string ItemType, string code)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                // Accumulators start at 0, and every Sum below ends in ?? 0, so they never become
                // null, even when no detail rows match.
                decimal? gWeight = 0, gConvert = 0, gReceive = 0, gConvertReceive = 0, aggWeight = 0;
                List<WorkerDealing> workerDealingList = db.WorkerDealings.Where(a => a.ChildCode == code).ToList();
                // With no dealings for this code, the loop is skipped and the returned weight is
                // 0.
                if (workerDealingList.Count > 0)
                {
                    foreach (var item in workerDealingList)
                    {
                        // Plain gold given counts WeightCash on "Gold Given" rows with no
                        // Conversion. Each dealing costs four queries, one per group.
                        gWeight = gWeight + ((db.WorkerDealingDetails.Where(a => a.WorkerDealingId == item.WorkerDealingId && a.ItemId == itemId && a.PMKarat == Karat && a.ItemType == ItemType && a.GiveReceiveType == "Gold Given" && a.Conversion == null && a.BranchId == branchId).Select(c => c.WeightCash)).Sum() ?? 0);
                        // GoldCashConvert is cast to decimal? so that a Sum over zero rows returns
                        // null instead of throwing, and ?? 0 then adds nothing.
                        gConvert = gConvert + ((db.WorkerDealingDetails.Where(a => a.WorkerDealingId == item.WorkerDealingId && a.ItemId == itemId && a.PMKarat == Karat && a.ItemType == ItemType && a.GiveReceiveType == "Gold Given" && a.Conversion == "GoldToCash" && a.BranchId == branchId).Select(c => (decimal?)c.GoldCashConvert)).Sum() ?? 0);
                        // Received gold mirrors the given side, using "Gold Receive" rows with and
                        // without the GoldToCash conversion.
                        gReceive = gReceive + ((db.WorkerDealingDetails.Where(a => a.WorkerDealingId == item.WorkerDealingId && a.ItemId == itemId && a.PMKarat == Karat && a.ItemType == ItemType && a.GiveReceiveType == "Gold Receive" && a.Conversion == null && a.BranchId == branchId).Select(c => c.WeightCash)).Sum() ?? 0);
                        gConvertReceive = gConvertReceive + ((db.WorkerDealingDetails.Where(a => a.WorkerDealingId == item.WorkerDealingId && a.ItemId == itemId && a.PMKarat == Karat && a.ItemType == ItemType && a.GiveReceiveType == "Gold Receive" && a.Conversion == "GoldToCash" && a.BranchId == branchId).Select(c => (decimal?)c.GoldCashConvert)).Sum() ?? 0);
                    }
                }
                // Worked example: given 10, converted given 2, received 7, converted received 1
                // gives (10 + 2) - (7 + 1) = 4.
                aggWeight = (gWeight + gConvert) - (gReceive + gConvertReceive);
                response obj = new response { Weight = aggWeight, Status = "success" };
                return Request.CreateResponse(HttpStatusCode.OK, obj);
            }
            catch (Exception)
            {
                // Errors here return status 200 with only a message and no Weight or Status field.
                return Request.CreateResponse(HttpStatusCode.OK, new { message = "internal server error" });
            }
        }


    }
}
