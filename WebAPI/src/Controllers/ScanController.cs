/*
 * Exposes authorized HTTP endpoints for stock-check scanning, all reading and writing the Scans
 * headers and ScanDetails rows through Entity Framework. A scan header's StockCheckNo is the
 * number that detail rows carry in their ScanId, and several actions number new checks as the
 * highest StockCheckNo plus one. PostStock writes a header and its details in one transaction,
 * while addRFID creates a completed header and then hands detail creation to the
 * ProcessScanDetails stored procedure on a background task. The read actions report the latest
 * numbers, per-item counts and the list of scanned checks, scoped by the caller's branch where
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using AutoMapper;
using BusinesEntities;
using DAL;
using DAL.Helpers;
using WebAPI.Models;
using Microsoft.AspNet.Identity;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;
using System.Runtime.ConstrainedExecution;

namespace WebAPI.Controllers
{
    public class ScanController : ApiController
    {

        /// <summary>
        /// Context created per controller instance and shared by every action except PostStock,
        /// which opens its own context so its transaction covers only its own work.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();

        [Authorize]
        [HttpGet]
        [Route("api/stockcheck/scanMax")]
        public HttpResponseMessage  ScanMax()
        {
            // Casting to int? lets Max return null on an empty table instead of throwing, so an
            // empty Scans table yields 0.
            int maxScanNo = db.Scans.Max(u => (int?)u.StockCheckNo) ?? 0;
            return Request.CreateResponse(HttpStatusCode.OK, maxScanNo);


        }



        [Authorize]
        [HttpGet]
        [Route("api/ScanCheckQty")]
        public HttpResponseMessage ScanCheckQty(int? itemId, int? scanId)
        {
            try
            {
 
                // Counts units of the item that are "Available" and not tied to an order, with
                // OrderNo 0 and null both meaning unassigned; null from an empty set becomes 0.
                int itmQty = db.Stocks.Where(a =>
                                            a.ItemId == itemId &&
                                            a.Status == "Available" &&
                                            (a.OrderNo == 0 || a.OrderNo == null))
                                       .Sum(c => (int?)(int)c.Qty) ?? 0;

          
                // Units of the same item already recorded under this scan; a null itemId or scanId
                // matches no rows and gives 0.
                int scanQty = db.ScanDetails.Where(a => a.ItemId == itemId && a.ScanId == scanId)
                                            .Sum(c => (int?)(int)c.Qty) ?? 0;


              
                // Weight carries the stock count, Quantity the scanned count and Status their
                // difference as text, e.g. 5 in stock and 3 scanned gives "2", and over-scanning
                // gives a negative string.
                response rp = new response
                {
                    Weight = itmQty,        
                    Quantity = scanQty,     
                    Status = Convert.ToString(itmQty - scanQty)  
                };

                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    Message = "weight fetched successfully",
                    Data = rp
                });
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    Message = "internal server error"
                });

            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/stockcheck/scanList")]
        public HttpResponseMessage ScanList()
        {
            try
            {

                var userId = User.Identity.GetUserId();
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();
                var scanList = new object();


                // In RFID mode every scan number is listed regardless of branch and only ScanId is
                // returned; otherwise only the caller's branch is used and each distinct
                // ScanId/ItemId pair is returned.
                if (DALHelper.BrandAddress == "RFID")
                {
                    var scansNo = new List<int>();
                    // Scan numbers are collected first and then used as an IN filter, so only
                    // checks with at least one detail row appear in the result.
                    scansNo = db.Scans.Select(a => (int)a.StockCheckNo).Distinct().ToList();
                    var trs = from OB in db.ScanDetails where scansNo.Contains((int)OB.ScanId) select OB;

                    scanList = trs.Select(a => new { ScanId = a.ScanId }).Distinct().OrderByDescending(a => a.ScanId).ToList();
                }
                else
                {

                    var scanIds = db.Scans.Where(a => a.BranchId == branchId).Select(a => a.StockCheckNo).ToList();
                    var trs = from OB in db.ScanDetails where scanIds.Contains(OB.ScanId) select OB;

                    // Distinct applies to the pair, so a scan with three different items yields
                    // three entries, newest scan first.
                    scanList = trs.Select(a => new { ScanId = a.ScanId, ItemID = a.ItemId }).Distinct().OrderByDescending(a => a.ScanId).ToList();
                }

                return Request.CreateResponse(HttpStatusCode.OK, scanList);

            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    Message = "internal server error"
                });

            }
        }


        [Authorize]
        [HttpPost]
        [Route("api/stockcheck/add")]
        public HttpResponseMessage PostStock(Scan scan)
        {

            using (var context = new ApplicationDbContext())
            using (var transaction = context.Database.BeginTransaction())
            {
                // Gives the raw ADO.NET transaction of the context that the following work runs
                // under.
                var underlyingTransaction = context.Database.CurrentTransaction.UnderlyingTransaction;

                try
                {
                    var userId = User.Identity.GetUserId();
                    var branchId = context.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                    // The header is added only when no scan with this StockCheckNo exists, so
                    // repeated posts for the same check append details to the existing header.
                    if (!context.Scans.Any(a => a.StockCheckNo == scan.StockCheckNo))
                    {
                        Scan scan1 = new Scan();
                        scan1.ScanId = scan.ScanId;
                        scan1.StockCheckNo = scan.StockCheckNo;
                        // Times are stored as UTC shifted forward by five hours, for both the
                        // header and each detail row.
                        scan1.ScanDate = DateTime.UtcNow.AddHours(5);
                        scan1.Status = "Not Completed";
                        scan1.BranchId = branchId;
                        scan1.UserId = userId;
                        context.Scans.Add(scan1);
                    }
                    var ScanList = new List<ScanDetail>();
                    // A request without details still saves the header, and the loop below simply
                    // does nothing.
                    if (scan.ScanDetails == null)
                        scan.ScanDetails = new List<ScanDetail>();
                    var isDuplicate = false;
                    // Client values are copied field by field onto new entities, while branch,
                    // user, date and the "Scan" status come from the server.
                    foreach (var item in scan.ScanDetails)
                    {
                        ScanDetail scan1 = new ScanDetail();
                        scan1.ScanId = item.ScanId;
                        scan1.ScanDate = DateTime.UtcNow.AddHours(5);
                        scan1.BranchId = branchId;
                        scan1.UserId = userId;
                        scan1.TagNo = item.TagNo;
                        scan1.ItemId = item.ItemId;
                        scan1.NetWeight = item.NetWeight;
                        scan1.WastePerGm = item.WastePerGm;
                        scan1.WastePercent = item.WastePercent;
                        scan1.Qty = item.Qty;
                        scan1.Pieces = item.Pieces;
                        scan1.Karat = item.Karat;
                        scan1.Description = item.Description;
                        scan1.Status = "Scan";
                        // Compares each tag against rows already saved for the request's ScanId;
                        // once any tag matches, the flag stays true and the whole batch is
                        // refused.
                        isDuplicate = isDuplicate || context.ScanDetails.Any(a => a.ScanId == scan.ScanId && a.TagNo.Equals(item.TagNo));
                        ScanList.Add(scan1);
                    }
                    if (isDuplicate)
                    {

                        // Nothing has been saved yet, so the rollback discards the pending header
                        // as well and the check can be retried.
                        transaction.Rollback();
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new
                        {
                            Message = "TagNo already scanned"
                        });
                    }

                    context.ScanDetails.AddRange(ScanList);
                    // A single SaveChanges writes the new header and all details together inside
                    // the transaction, so either all of them commit or none do.
                    context.SaveChanges();
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Any failure, including a database error on save, rolls back both header and
                    // details.
                    transaction.Rollback();
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                    {
                        Message = "internal server error"
                    });
                }
            }




            return Request.CreateResponse(HttpStatusCode.OK, new
            {
                Message = "saved successfully"
            });
        }






        [Authorize]
        [HttpPost]
        [Route("api/custom_model")]
        public HttpResponseMessage addRFID([FromBody] RFIDs rfid)
        {

            int scanId;
            bool finalResult = false;
            try
            {
                // A null body or a blank RFID skips all work and falls through to the BadRequest
                // at the end.
                if (rfid != null && !string.IsNullOrWhiteSpace(rfid.RFID))
                {

                    // Next check number is one past the highest existing StockCheckNo, e.g.
                    // existing 1..41 gives 42, or 1 on an empty table.
                    scanId = (db.Scans.Max(u => (int?)u.StockCheckNo) ?? 0) + 1;

                    Scan oScan = new Scan();
                    oScan.ScanId = scanId;
                    // ScanId and StockCheckNo get the same value, and UserId holds the RFID string
                    // rather than a user id; the branch is fixed at 1.
                    oScan.StockCheckNo = scanId;
                    oScan.ScanDate = DateTime.UtcNow.AddHours(5);
                    oScan.Status = "Completed";
                    oScan.BranchId = 1;
                            oScan.UserId = rfid.RFID;
                    db.Scans.Add(oScan);
                    db.SaveChanges();


                    finalResult = true;

                    // Send a response back to the client indicating successful processing.
                    HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK,
                        new { result = finalResult, message = "RFIDs processed successfully." });

                    // Start the scan detail processing in the background without awaiting it.
                    Task.Run(() =>
                    {
                        // The response is built before this starts, so the caller gets OK even if
                        // the stored procedure later fails.
                        AddScanDetails(scanId);
                    });


                    return response;
                }
            }


                    catch (Exception ex)
                    {
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new
                        {
                            result = finalResult,
                            message = "Internal server error. Please try again later."
                        });
                    }
            

            // Return a response indicating that the RFIDs were not processed due to invalid input.
            return Request.CreateResponse(HttpStatusCode.BadRequest, new { result = finalResult, message = "Invalid RFID input." });
        }


        [Authorize]
        [HttpGet]
        [Route("api/stocks/getNewScankNo")]
        public HttpResponseMessage getNewCheckNo(int RackNo)
        {

            var userId = User.Identity.GetUserId();
            var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

            ScanDetail scanDetails = new ScanDetail();
            // Targets the most recent check number; with no scans it passes 0 to the procedure.
            int CheckMaxNo = db.Scans.Max(o => (int?)o.StockCheckNo) ?? 0;

            // The stored procedure receives that number and the rack; the values returned
            // afterwards come from whatever rows it produces.
            db.Database.ExecuteSqlCommand("EXEC dbo.ProcessScanDetails @ScanId, @RackNo",

new SqlParameter("@ScanId", CheckMaxNo), new SqlParameter("@RackNo", RackNo));

            var sdata = db.ScanDetails.Where(a => a.ScanId == CheckMaxNo && a.BranchId == branchId).OrderByDescending(u => u.Id).FirstOrDefault();

            // Returns the highest ScanId across all details of any branch, e.g. 42 after rows for
            // check 42 exist, or 0 when ScanDetails is empty.
            int maxScanNo = db.ScanDetails.Max(o => (int?)o.ScanId) ?? 0;
            return Request.CreateResponse(HttpStatusCode.OK, maxScanNo);


        }


        [Authorize]
        [HttpGet]
        [Route("api/stocks/getlastScankNo")]
        public HttpResponseMessage getlastCheckNo(int RackNo)
        {

            var userId = User.Identity.GetUserId();
            var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

            ScanDetail scanDetails = new ScanDetail();
            int CheckMaxNo = db.Scans.Max(o => (int?)o.StockCheckNo) ?? 0;

            // Same flow as getNewCheckNo, but it calls OldProcessScanDetails instead.
            db.Database.ExecuteSqlCommand("EXEC dbo.OldProcessScanDetails @ScanId, @RackNo",

new SqlParameter("@ScanId", CheckMaxNo), new SqlParameter("@RackNo", RackNo));

            var sdata = db.ScanDetails.Where(a => a.ScanId == CheckMaxNo && a.BranchId == branchId).OrderByDescending(u => u.Id).FirstOrDefault();

            int maxScanNo = db.ScanDetails.Max(o => (int?)o.ScanId) ?? 0;
            return Request.CreateResponse(HttpStatusCode.OK, maxScanNo);


        }







        /// <summary>
        /// Called by addRFID on a thread-pool task; it passes only the scan number, without a rack,
        /// to ProcessScanDetails through the controller's shared context.
        /// </summary>
        public void AddScanDetails(int scanId)
        {
            db.Database.ExecuteSqlCommand("EXEC dbo.ProcessScanDetails @ScanId", new SqlParameter("@ScanId", scanId));
        }


    }
}
