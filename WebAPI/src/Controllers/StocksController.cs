/*
 * Serves stock-related HTTP endpoints: the newest metal rates, availability and weight figures for
 * the caller's branch, tag lists for barcode output, and transfers of stock between branches. Most
 * endpoints find the caller's branch by looking up the signed-in user's BranchId and then filter
 * stock by it. Reads use the controller's shared db context. The two transfer endpoints open their
 * own context and a database transaction, so a failure rolls back every change they made. Image
 * syncing first moves files from a temp folder into the image folder in parallel, and only then
 * reconciles the Images rows and saves them once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Transactions;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Http.Description;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using WebAPI.Models;
using WebAPI.Rpt;
using Stock = BusinesEntities.Stock;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        int index;

    
        [HttpGet]
        [Route("api/stocks/GetGoldRates")]
        public HttpResponseMessage GetGoldRates()
        {
            
                // Ordering by descending GoldRateId makes FirstOrDefault pick the most recently
                // inserted rate row. If the table is empty, the response is 200 with a null body.
                try {
        var stocks = db.GoldRates.OrderByDescending(a => a.GoldRateId).Select(item => new
        {
            KPladium = item.KPladium,
            KPlatinum = item.KPlatinum,
            PladiumTola = item.PladiumTola,
            PlatinumTola = item.PlatinumTola,
            SilverGram = item.SilverGram
        }).FirstOrDefault();

        return Request.CreateResponse(HttpStatusCode.OK, stocks);
    }
            catch (Exception )
            {
                // Any query failure turns into a 500 with a generic message, so no exception
                // detail reaches the client.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { m = "internal server error" });
            }

        }

        [Authorize]
        [HttpPost]
        [Route("api/stocks/tagListforBarCode")]
        public HttpResponseMessage TagList(Stock stock)
        {

            try
            {
                List<string> tag = new List<string>();
                // Only each tag's name is kept. A null tagList throws here and goes to the catch
                // below.
                foreach (var item in stock.tagList)
                {
                    tag.Add(item.name);

                }
                // The IsRDLC setting decides which report receives the list: any value above zero
                // sends it to ReportViewer.tags, and zero or below sends it to BarCode.tags. The
                // list replaces whatever either one held before.
                if (Convert.ToInt32(DALHelper.IsRDLC) > 0)
                {
                    ReportViewer.tags = tag;
                }
                else
                {
                    BarCode.tags = tag;
                }


                return Request.CreateResponse(HttpStatusCode.OK, new { m = "tag list send successfully for barcode report" });
            }
            catch (Exception )
            {
                return Request.CreateResponse(HttpStatusCode.OK, new { m = "inernal server error" });
            }


        }
        public void DeleteStockData(string tag, int stockNo, SqlTransaction tr)
        {
            // Single quotes are doubled so the tag stays inside the quoted SQL literal. A null tag
            // becomes an empty string, so those statements match rows whose TagNo is empty.
            string safeTag = (tag ?? "").Replace("'", "''");
            // All four deletes run on the caller's SqlTransaction, so the caller decides whether
            // the stock, stone, image and voucher rows are removed together. The voucher delete
            // matches by stock number rather than by tag.
            DeleteStockById("delete from Stocks where TagNo='" + safeTag + "'", tr);
            DeleteStockById("delete from StonesDetails where TagNo='" + safeTag + "'", tr);
            DeleteStockById("delete from Images where TagNo='" + safeTag + "'", tr);
            DeleteStockById("delete from vouchers where FormType = 'Stock' and TransactionId=" + stockNo.ToString(), tr);


        }

        //------------------------ ↓↓↓ GET API of highest Stock No ↓↓↓ ------------------------//        
        [Authorize]
        [HttpGet]
        [Route("api/stocks/stockMax")]
        public HttpResponseMessage StockMax()
        {
            // Rows with StockNo 0 are excluded. The response is a sequence of at most one number,
            // not a bare value, and it is empty when no stock exists.
            var stock = db.Stocks.Where(s => s.StockNo != 0).OrderByDescending(a => a.StockNo)
            .Take(1).Select(u => u.StockNo);

            return Request.CreateResponse(HttpStatusCode.OK, stock);
        }

        //------------------------ ↓↓↓ GET (TagcAvlCheck) of same design ↓↓↓ ------------------------//
        [Authorize]
        [HttpGet]
        [Route("api/stocks/TagcAvlCheck")]
        public HttpResponseMessage TagcAvlCheck(string tagNo)
        {

            var userId = User.Identity.GetUserId();
            // If the user has no row, branchId falls back to 0, and only stock stored with branch
            // 0 is then checked.
            int branchId = (from a in db.Users
                            where a.Id == userId
                            select a.BranchId).FirstOrDefault();

            #region 
            // The incoming tagNo is compared against DesignName, not TagNo, and only within the
            // caller's branch.
            var desg = (from u in db.Stocks
                        where u.DesignName == tagNo && u.BranchId == branchId
                        select u.DesignName).FirstOrDefault();
            #endregion

            var m = "";
            // An empty design name counts as available, the same as finding no row at all.
            if (desg != null && desg != "")
            {
                m = "Already Tagged";
            }
            else
            {
                m = "Available For Tag";
            }

            return Request.CreateResponse(HttpStatusCode.OK, m);
        }

        // ------------------------ ↓↓↓ GET Stock Total Weight ↓↓↓ ------------------------//
        [Authorize]
        [HttpGet]
        [Route("api/stocks/stockTotalWeight")]
        public HttpResponseMessage stockTotalWeight()
        {

            var userId = User.Identity.GetUserId();
            int branchId = (from a in db.Users
                            where a.Id == userId
                            select a.BranchId).FirstOrDefault();

            #region 
            // Casting to decimal? makes Sum return null instead of throwing when no stock is
            // available, and GetValueOrDefault then turns that into 0.
            var totalWeight = (from u in db.Stocks
                               where u.Status == "Available" && u.BranchId == branchId
                               select (decimal?)u.NetWeight).Sum().GetValueOrDefault();
            #endregion


            return Request.CreateResponse(HttpStatusCode.OK, totalWeight);
        }

        // ------------------------ ↓↓↓ GET pending Stock transfer requests ↓↓↓ ------------------------//
        [Authorize]
        [HttpGet]
        [Route("api/stocks/PendingStockTransfer")]
        public HttpResponseMessage PendingStockTransfer()
        {
            List<StockTransfers> tr = new List<StockTransfers>();

            var userId = User.Identity.GetUserId();
            int branchId = (from a in db.Users
                            where a.Id == userId
                            select a.BranchId).FirstOrDefault();

            // A transfer is pending while its TagNo field holds "Pending" and ItemIdTo is still 0.
            // Only transfers addressed to the caller's branch are listed.
            tr = db.StockTransfers.Where(u => u.TagNo == "Pending" && u.ItemIdTo == 0 && u.To == branchId).ToList();

            foreach (var item in tr)
            {
                // UserId is overwritten with the sending branch's name for display only. Nothing
                // is saved here, so the stored rows keep their UserId. This runs one query per
                // transfer.
                var userName = (from a in db.Branchs where a.id == item.From select a.name).FirstOrDefault();
                item.UserId = userName;
            }

            return Request.CreateResponse(HttpStatusCode.OK, tr);


        }

        //------------------------ ↓↓↓ POST ACCEPT of Stock Transfer ↓↓↓ ------------------------//
        [Authorize]
        [HttpPost]
        [Route("api/stocks/AcceptedStockTransfer")]
        public HttpResponseMessage AcceptedStockTransfer(int? id)
        {
            // This local context hides the controller's db field, so this endpoint's reads and
            // writes stay inside its own transaction.
            using (var db = new ApplicationDbContext())
            {
                using (DbContextTransaction dbTran = db.Database.BeginTransaction())
                {
                    try
                    {
                        var userId = User.Identity.GetUserId();
                        int branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).FirstOrDefault();
                        // Filtering by f.To means a user can only accept transfers addressed to
                        // their own branch.
                        var stock = db.StockTransfers.Where(f => f.Id == id && f.To == branchId).FirstOrDefault();
                        // Acceptance is recorded by setting TagNo to "Accepted". If no match is
                        // found, the transaction still commits and the same success message is
                        // returned.
                        if (stock != null)
                        {
                            stock.TagNo = "Accepted";
                            db.SaveChanges();
                        }
                        dbTran.Commit();

                        return Request.CreateResponse(HttpStatusCode.OK, new { m = "Stock Added Successfully" });
                    }
                    catch (Exception )
                    {
                        dbTran.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { m = "internal server error" });
                    }
                }
            }


        }

        //------------------------ ↓↓↓ POST of Stock Transfers ↓↓↓ ------------------------//
        [Authorize]
        [HttpPost]
        [Route("api/stocks/addStockTransfer")]
        public HttpResponseMessage PostStockTransfer(List<StockTransfers> stockTransfer)
        {
            // A new context and transaction wrap both saves below, so the transfer rows and the
            // IndexNo updates commit or roll back together.
            using (var db = new ApplicationDbContext())
            {
                using (DbContextTransaction dbTran = db.Database.BeginTransaction())
                {
                    try
                    {
                        Item items = new Item();
                        foreach (var item in stockTransfer)
                        {
                            var items1 = this.db.Items.Where(a => a.ItemId == item.ItemId).FirstOrDefault();
                            var UserId = User.Identity.GetUserId();
                            int bId = db.Users.Where(a => a.Id == UserId).Select(b => b.BranchId).SingleOrDefault();
                            if (item.TagNo != null &&  item.TagNo != "Pending")
                            {
                                // For a tagged item, the sending location is the IndexNo of the
                                // matching available stock, matched without regard to case. If
                                // there is no match, FirstOrDefault yields the default and From
                                // becomes 0.
                                var indexNo = (from a in db.Stocks.Where(a => a.TagNo.ToUpper() == item.TagNo.ToUpper() && a.Status == "Available") select a.IndexNo).FirstOrDefault();
                                 item.From = Convert.ToInt32(indexNo);
                            }
                            else
                            {
                                // An untagged transfer, or one still marked "Pending", is recorded
                                // as coming from the caller's own branch.
                                item.From = bId;
                            }
                           
                            
                            item.UserId = UserId;
                        }



                        // The transfer rows are saved before the stock updates. If anything later
                        // throws, the rollback removes them again.
                        db.StockTransfers.AddRange(stockTransfer);
                        db.SaveChanges();



                        foreach (var item in stockTransfer)
                        {
                            if (item.TagNo != null)
                            {
                                var stock = db.Stocks.Where(f => f.TagNo == item.TagNo && f.Status == "Available").FirstOrDefault();
                                if (stock != null)
                                {
                                    // The moved stock's IndexNo is set to the destination, so a
                                    // later transfer of the same tag reads its new location at
                                    // that line above. Lookup here is case-sensitive and only
                                    // covers stock that is still Available.
                                    stock.IndexNo = item.To;
                                    db.SaveChanges();
                                }
                            }
                        }

                        dbTran.Commit();

                        return Request.CreateResponse(HttpStatusCode.OK, new { m = "Stock Transfered Successfully" });
                    }
                    catch (Exception )
                    {
                        dbTran.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { m = "internal server error" });
                    }
                }
            }
        }

        /// <summary>
        /// Must be awaited to completion before the context is reused, because all Images changes
        /// are saved in a single SaveChangesAsync at the end.
        /// </summary>
        private async Task ProcessImagesInBackgroundAsync(List<Stock> stockList, List<Images> frontendImages)
        {
            var processedImages = new ConcurrentBag<Images>();
            var movedFileNames  = new ConcurrentBag<string>();
            // This runs after the request: Mono's MapPath maps only inside a request (null here).
            string imagePath    = HostingEnvironment.MapPath("~/Image/") ?? Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "Image/");
            string tempPath     = HostingEnvironment.MapPath("~/Temp/") ?? Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "Temp/");

            // ✅ Limit parallelism
            var options = new ParallelOptions { MaxDegreeOfParallelism = 4 };

            // ✅ Collect all file move tasks to await before DB save
            var fileTasks = new ConcurrentBag<Task>();

            // Parallel.ForEach blocks, so it runs on a worker thread. By the time this await
            // returns, every file-move task has already been queued in fileTasks.
            await Task.Run(() =>
            {
                Parallel.ForEach(stockList, options, stock =>
                {
                    // Each stock's images are matched to it by TagNo, and their list order decides
                    // which image becomes the main one.
                    var stockImages = frontendImages.Where(x => x.TagNo == stock.TagNo).ToList();

                    for (int i = 0; i < stockImages.Count; i++)
                    {
                        var img = stockImages[i];
                        string ext       = Path.GetExtension(img.ImageName ?? "") ?? ".jpg";
                        // Files are renamed after the tag. For tag A12 with images a.png and
                        // b.png, the results are A12.png and A12_1.png.
                        string finalName = i == 0
                            ? stock.TagNo + ext
                            : $"{stock.TagNo}_{i}{ext}";

                        img.IsMain = (i == 0);

                        string tempSrc = Path.Combine(tempPath, img.ImageTempPath ?? img.ImageName ?? "");
                        string destFull = Path.Combine(imagePath, finalName);

                        // A file is moved only if the temp source and the destination both resolve
                        // inside their folders and the source exists. This blocks names containing
                        // ".." from reaching outside them.
                        if (IsUnderFolder(tempPath, tempSrc) && IsUnderFolder(imagePath, destFull) && File.Exists(tempSrc))
                        {
                            // Queue async file move
                            fileTasks.Add(Task.Run(async () =>
                            {
                                try
                                {
                                    // The move is an async copy followed by deleting the temp
                                    // file. FileMode.Create overwrites any existing file with the
                                    // same final name.
                                    using (var sourceStream = new FileStream(tempSrc, FileMode.Open, FileAccess.Read, FileShare.None, 4096, true))
                                    using (var destStream   = new FileStream(destFull,  FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
                                    {
                                        await sourceStream.CopyToAsync(destStream);
                                    }
                                    File.Delete(tempSrc);

                                    processedImages.Add(new Images
                                    {
                                        BranchId      = stock.BranchId,
                                        UserId        = stock.UserId,
                                        ImageName     = finalName,
                                        ImageTempPath = img.ImageTempPath,
                                        IsMain        = img.IsMain,
                                        TagNo         = stock.TagNo,
                                        StockId       = (int?)stock.StockId
                                    });
                                    // Only names recorded here count as newly moved, and only
                                    // these names can be inserted as new rows further down.
                                    movedFileNames.Add(finalName);
                                }
                                catch (Exception ex)
                                {
                                    // The record is kept without adding the name to
                                    // movedFileNames. An existing row with that name therefore
                                    // survives the reconcile step, but no new row is inserted.
                                    Console.WriteLine($"❌ Move failed {finalName}: {ex.Message}");
                                    // Keep any existing record for this name so it is not removed
                                    processedImages.Add(new Images
                                    {
                                        BranchId      = stock.BranchId,
                                        UserId        = stock.UserId,
                                        ImageName     = finalName,
                                        ImageTempPath = img.ImageTempPath,
                                        IsMain        = img.IsMain,
                                        TagNo         = stock.TagNo,
                                        StockId       = (int?)stock.StockId
                                    });
                                }
                            }));
                        }
                        else if (!string.IsNullOrEmpty(img.ImageName))
                        {
                            // Images with no temp file to move keep their current name. This
                            // protects an existing row from deletion without inserting a new one.
                            processedImages.Add(new Images
                            {
                                BranchId      = stock.BranchId,
                                UserId        = stock.UserId,
                                ImageName     = img.ImageName,
                                ImageTempPath = img.ImageTempPath,
                                IsMain        = img.IsMain,
                                TagNo         = stock.TagNo,
                                StockId       = (int?)stock.StockId
                            });
                        }
                    }
                });
            });

            // ✅ Wait for all file moves to complete BEFORE touching the DB
            await Task.WhenAll(fileTasks);

            // Reconciling runs one stock at a time on the shared context. The context is not used
            // from several threads at once, so this cannot be parallel.
            foreach (var stock in stockList)
            {
                var dbImages    = db.Images.Where(i => i.TagNo == stock.TagNo).ToList();
                var frontImgs   = processedImages.Where(i => i.TagNo == stock.TagNo).ToList();

                // Delete removed images
                var toDelete = dbImages.Where(db =>
                    !frontImgs.Any(f => f.ImageName == db.ImageName)).ToList();

                // If deleting the file throws, Remove is skipped and the row stays. A missing file
                // still lets the row be removed.
                foreach (var del in toDelete)
                {
                    try
                    {
                        string delPath = Path.Combine(imagePath, del.ImageName);
                        if (IsUnderFolder(imagePath, delPath) && File.Exists(delPath))
                        {
                            await Task.Run(() => File.Delete(delPath));
                        }
                        db.Images.Remove(del);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"❌ Delete failed {del.ImageName}: {ex.Message}");
                    }
                }

                // Insert new images
                var toInsert = frontImgs
                    .Where(f => movedFileNames.Contains(f.ImageName) &&
                                !dbImages.Any(db => db.ImageName == f.ImageName))
                    .GroupBy(f => f.ImageName)
                    .Select(g => g.First())
                    .ToList();

                // New rows are only names that were just moved and are not already stored. GroupBy
                // keeps one row per name, which guards against duplicates in the bag.
                if (toInsert.Any())
                    db.Images.AddRange(toInsert);

                // Fix IsMain flags
                string mainImageName = stock.TagNo + 
                    (Path.GetExtension(frontImgs.FirstOrDefault()?.ImageName) ?? ".jpg");

                // The main image is the one named the tag plus the first processed image's
                // extension. For A12 with .png, that is A12.png, and every other row for the tag
                // is cleared.
                foreach (var img in dbImages.Concat(toInsert))
                    img.IsMain = (img.ImageName == mainImageName);
            }

            // ✅ DB save LAST, after all file I/O is 100% done
            await db.SaveChangesAsync();
        }

        /// <summary>
        /// Reports whether path resolves inside folder, comparing without regard to case.
        /// </summary>
        private static bool IsUnderFolder(string folder, string path)
        {
            try
            {
                string root = Path.GetFullPath(folder);
                // The trailing separator stops a sibling folder with the same prefix from
                // matching. Without it, a root of /app/Image would also match /app/Images2/x.
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                // GetFullPath resolves ".." first. For example, /app/Image/../Temp/x becomes
                // /app/Temp/x and returns false.
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any path that GetFullPath rejects counts as outside the folder, so the file is
                // skipped instead of touched.
                return false;
            }
        }
    }
}
