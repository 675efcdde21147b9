/*
 * Exposes authorized HTTP endpoints for sample records, where a sample is a header row tied to an
 * account plus detail rows, one per stock tag. Each action first resolves the caller's branch from
 * their user record and limits its queries to that branch, except the maximum-number query.
 * SaveSample creates or updates a sample inside one transaction on its own context, and keeps the
 * status of each tagged stock row in step with its detail lines. The read actions use the shared
 * db field and return either the sample turned into sale-shaped objects or its tag lists with the
 * linked account and payment details.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public class SampleController : ApiController
    {
        private int index;

        [Authorize]
        [HttpGet]
        [Route("api/sample/SampleMax")]
        public HttpResponseMessage SampleMax()
        {
            // The cast to int? makes Max return null on an empty table instead of throwing, so the
            // ?? turns an empty table into 0. This value is taken across all branches, like the
            // number SaveSample assigns.
            int max = db.Samples.Max(u => (int?)u.SampleNo) ?? 0;
            
            return Request.CreateResponse(HttpStatusCode.OK, max);
        }

        [Authorize]
        [HttpGet]
        [Route("api/sample/getSample")]
        public HttpResponseMessage getSample(int? SampleNo)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                // SingleOrDefault returns 0 when no user row matches, so the queries below would
                // then filter on branch 0.
                int branchId = (from a in db.Users where a.Id == userId select a.BranchId).SingleOrDefault();
                Sale sale = new Sale();
                Sample ord = new Sample();
                List<SalesDetail> list = new List<SalesDetail>();
                List<SampleDetail> list1 = new List<SampleDetail>();
                ChildAccount childcode = new ChildAccount();
                AccountMaster master = new AccountMaster();
                // Only samples still marked Available in the caller's branch are found. When
                // nothing matches, the empty Sale and empty list below are returned with status
                // 200 rather than a not-found response.
                ord = db.Samples.Where(a => a.SampleNo == SampleNo && a.Status == "Available" && a.BranchId == branchId).SingleOrDefault();
                if (ord != null)
                {
                    
                    // The sample header is copied field by field into a Sale so the client can
                    // read it in the same shape as a sale, with SalesNo holding the sample number.
                    sale.SalesDate = ord.SampleDate;
                    sale.SalesNo = ord.SampleNo;
                    sale.AccountNo = ord.AccountNo;
                    sale.SaleMenChildCode = ord.SaleMenChildCode;
                    sale.BranchId = ord.BranchId;
                    sale.UserId = ord.UserId;
                    sale.Status = ord.Status;
                    sale.Description = ord.Description;
                    sale.ChildAccounts = db.ChildAccounts.Where(a => a.ChildCode == sale.AccountNo).SingleOrDefault();
                    sale.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == sale.AccountNo).SingleOrDefault();
                    sale.SalesMenAccount = db.ChildAccounts.Where(a => a.ChildCode == sale.SaleMenChildCode).SingleOrDefault();
                    // Detail rows are ordered by Id so the lines come back in insertion order.
                    // Each tag is expected to have a stock row: the initializer reads items.Stock
                    // directly, so a missing one raises an exception that ends in the 500
                    // response.
                    foreach (var items in db.SampleDetails.Where(a => a.SampleNo == ord.SampleNo).OrderBy(b => b.Id).ToList())
                    {
                        items.Stock = db.Stocks.Where(a => a.TagNo == items.TagNo).FirstOrDefault();
                        list.Add(new SalesDetail()
                        {
                            Id = items.Id,
                            SalesNo= items.SampleNo,
                            SItemId = items.SItemId,
                            TagNo = items.TagNo,
                            ItemType = items.Stock.ItemType,
                            ItemId = items.Stock.ItemId,
                            ItemName = items.Stock.ItemName,
                            NetWeight = items.Stock.NetWeight,
                            WastePerGm = items.Stock.WastePerGm,
                            WastePercent = items.Stock.WastePercent,
                            TotalWeight = items.Stock.TotalWeight,
                            Purity = items.Stock.RattiIn,
                            PureWeight = items.Stock.PureWeight,
                            ItemSize= items.Stock.ItemSize,
                            Qty = items.Stock.Qty,
                            Pieces = items.Stock.Pieces,
                            Karat = items.Stock.Karat,
                            Description = items.Stock.Description,
                            Status= "Sample",
                            BranchId=branchId,
                            UserId=userId,
                        });

                    }
                    sale.SalesDetails = list;
                    childcode = db.ChildAccounts.Where(a => a.ChildCode == sale.AccountNo).SingleOrDefault();
                    master = db.AccountMasters.Where(a => a.ChildCode == sale.AccountNo).SingleOrDefault();
                    childcode.AccountMasters = master;
                    // The salesman lookup is repeated only when a salesman code is present. An
                    // empty or null code keeps the result of the earlier query.
                    if (sale.SaleMenChildCode != "" && sale.SaleMenChildCode != null) {
                        sale.SalesMenAccount = db.ChildAccounts.Where(a => a.ChildCode == sale.SaleMenChildCode).SingleOrDefault();
                    }
                    
                }
                // The array has three slots but only two are filled, so the client receives the
                // sale, the detail list and a null third element.
                object[] objs = new object[3];
                objs[0] = sale;
                objs[1] = list;
                return Request.CreateResponse(HttpStatusCode.OK, objs);
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        [Authorize]
        [HttpPost]
        [Route("api/sample/saveSample")]
        public HttpResponseMessage SaveSample(Sale sale)
        {
            // A separate context is created here so the transaction below covers only this
            // request's changes and not the shared db field.
            using (var context = new ApplicationDbContext())
            {
                using (var dbContextTransaction = context.Database.BeginTransaction())
                {
                    var transaction = context.Database.CurrentTransaction.UnderlyingTransaction;
                    try
                    {
                        // Keeps the calendar date the client sent but stamps it with the current
                        // UTC time shifted by five hours, producing a "yyyy-MM-dd HH:mm:ss" string
                        // that is parsed back with Convert.ToDateTime.
                        string datetime = sale.SalesDate.ToString("yyyy-MM-dd") + ' ' + DateTime.UtcNow.AddHours(5).ToString("HH:mm:ss");
                        var userId = User.Identity.GetUserId();
                        int branchId = (from a in context.Users where a.Id == userId select a.BranchId).SingleOrDefault();
                        DateTime SaleDate = new DateTime();
                        Sample ord = new Sample();
                        // The existing sample is looked up by OrderNo whatever its status or
                        // branch. The branch is checked only in update mode.
                        Sample existing = context.Samples.Where(a => a.SampleNo == sale.OrderNo).SingleOrDefault();
                        // Update == 2 edits an existing sample. Any other value creates a new one.
                        if (sale.Update == 2)//2 == update sample
                        {
                            if (existing == null) {
                                dbContextTransaction.Rollback();
                                return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "sample not found." });
                            } 
                            if(existing.BranchId != branchId) {
                                dbContextTransaction.Rollback();
                                return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "invalid branch." });
                            } 
                            SaleDate = existing.SampleDate;
                            // Counts the detail rows already stored for the sample. When the
                            // number of posted lines equals that count, the sample is closed.
                            // Example: a sample with 3 stored rows and 3 posted lines becomes
                            // Completed, while 2 posted lines leave it Available.
                            int qty = context.SampleDetails.Where(f => f.SampleNo == sale.OrderNo).Count();
                            if ((sale.SalesDetails.Count) == (qty))//return all items and make sale
                            {
                                existing.SampleDate = SaleDate;
                                // SampleNo is set to OrderNo, which is the value it was just found
                                // by, so the key does not change.
                                existing.SampleNo = sale.OrderNo;
                                existing.AccountNo = sale.ChildAccounts.ChildCode;
                                existing.SaleMenChildCode = sale.SalesMenAccount != null ? sale.SalesMenAccount.ChildCode : "";
                                existing.BranchId = branchId;
                                existing.UserId = userId;
                                existing.CompletedDate = Convert.ToDateTime(datetime);
                                existing.Status = "Completed";
                                existing.Description = sale.Description;
                                context.Entry(existing).State = System.Data.Entity.EntityState.Modified;
                                context.SaveChanges();
                            }
                        }
                        else
                        {
                            ord.SampleDate = Convert.ToDateTime(datetime);
                            // The new number is the highest stored number plus one, or 1 on an
                            // empty table. It is computed inside the transaction but from a plain
                            // Max query.
                            ord.SampleNo = (context.Samples.Max(u => (int?)u.SampleNo) ?? 0) + 1;
                            ord.AccountNo = sale.ChildAccounts.ChildCode;
                            ord.SaleMenChildCode = sale.SalesMenAccount != null ? sale.SalesMenAccount.ChildCode : "";
                            ord.BranchId = branchId;
                            ord.UserId = userId;
                            ord.Status = "Available";
                            ord.Description = sale.Description;
                            context.Samples.Add(ord);
                        }
                        // With Update == 0 the new header is saved at once, so it exists before
                        // its detail rows are added. With other non-update values it is written by
                        // a later SaveChanges.
                        if (sale.Update == 0)
                        {
                            context.SaveChanges();
                        }

                        List<SampleDetail> list = new List<SampleDetail>();
                        List<SampleDetail> add = new List<SampleDetail>();
                        List<string> Sampledtags = new List<string>();
                        List<string> Returntags = new List<string>();

                        foreach (var item in sale.SalesDetails)
                        {
                            // Lines typed "Sample" become new detail rows. Every other type is
                            // handled as a return of a tag already on the sample.
                            if (item.SType == "Sample")
                            {
                                item.Status = "Sample";
                                list.Add(new SampleDetail()
                                {
                                    SampleNo = sale.Update == 2 ? existing.SampleNo : ord.SampleNo,
                                    TagNo = item.TagNo,
                                    SampleDate = sale.Update == 2 ? existing.SampleDate : ord.SampleDate,
                                    Status = item.Status,
                                    BranchId = branchId,
                                    UserId = userId
                                });
                                Sampledtags.Add(item.TagNo);
                            }
                            else if (item.SType != "Sample")
                            {
                                // The tag match ignores case. Id 0 from FirstOrDefault means no
                                // detail row with this tag exists on the sample in this branch,
                                // and the whole transaction is rolled back.
                                long idx = (from b in context.SampleDetails where b.SampleNo == sale.OrderNo && b.TagNo.ToUpper() == item.TagNo.ToUpper() && b.BranchId == branchId select b.Id).FirstOrDefault();
                                if (idx == 0)
                                {
                                    dbContextTransaction.Rollback();
                                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { message = "item not found in sample." });
                                }
                                item.SampleDetailId = (int)idx;
                                // A stub carrying only the key and new values is attached instead
                                // of loading the row. Marking just ReturnDate and Status as
                                // modified makes the UPDATE write only those two columns, so the
                                // other fields set on the stub are not saved.
                                SampleDetail detail = new SampleDetail()
                                {
                                    Id = (long)item.SampleDetailId,
                                    SampleNo = (int)sale.OrderNo,
                                    TagNo = item.TagNo,
                                    SampleDate = SaleDate,
                                    ReturnDate = Convert.ToDateTime(datetime),
                                    Status = "Return",
                                    BranchId = branchId,
                                    UserId = userId
                                };
                                Returntags.Add(item.TagNo);
                                context.SampleDetails.Attach(detail);
                                context.Entry(detail).Property(a => a.ReturnDate).IsModified = true;
                                context.Entry(detail).Property(a => a.Status).IsModified = true;
                                // Each return is saved as soon as it is processed, within the
                                // still-open transaction.
                                context.SaveChanges();
                            }
                        }
                        if (list.Count > 0)
                        {
                            context.SampleDetails.AddRange(list);
                            // Stock rows for newly sampled tags are marked "Sample". Tag matching
                            // here uses the database's string comparison.
                            context.Stocks.Where(f => Sampledtags.Contains(f.TagNo)).ToList().ForEach(a => a.Status = "Sample");

                        }
                        if (Returntags.Count > 0)
                        {
                            // Returned tags put their stock rows back to "Available".
                            context.Stocks.Where(f => Returntags.Contains(f.TagNo)).ToList().ForEach(a => a.Status = "Available");
                        }

                        // This final save writes the new detail rows and stock status changes, and
                        // also the new header when it was not saved earlier. Commit then makes all
                        // of it permanent together.
                        context.SaveChanges();
                        dbContextTransaction.Commit();
                        // In update mode ord is never filled in, so ordernum carries its unset
                        // default rather than the updated sample's number.
                        return Request.CreateResponse(HttpStatusCode.OK, new { message = "Success", ordernum = ord.SampleNo });
                    }
                    catch (Exception)
                    {
                        // Any exception, including one from a missing ChildAccounts on the
                        // request, undoes every save made in this transaction.
                        dbContextTransaction.Rollback();
                        return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
                    }
                }
            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/sample/getSampleList")]
        public HttpResponseMessage getSampleList()
        {
            try
            {
                var userId = User.Identity.GetUserId();
                int branchId = (from a in db.Users where a.Id == userId select a.BranchId).SingleOrDefault();
                // The sample number is returned under both OrdersNo and OrderNo, with BillNo
                // always empty. This gives each row the same keys that order lists use.
                var items = db.Samples.Where(a => a.Status == "Available" && a.BranchId == branchId).Select(a => new { OrdersNo = (int)a.SampleNo, OrderNo = (int)a.SampleNo, BillNo = "" }).ToList();
                return Request.CreateResponse(HttpStatusCode.OK, new { message = "data fetched successfully", Orders = items });
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        [Authorize]
        [HttpGet]
        [Route("api/sample/getSampleTagList")]
        public HttpResponseMessage getSampleTagList(int? sampleNo, string status)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                int branchId = (from a in db.Users where a.Id == userId select a.BranchId).SingleOrDefault();
                Sample order = new Sample();
                PaymentVm vv = new PaymentVm();
                ChildAccount cc = new ChildAccount();
                List<CurrencyDetail> curr = new List<CurrencyDetail>();
                List<string> itemtags = new List<string>();
                // Unlike getSample, this finds the sample whatever its status.
                order = db.Samples.Where(c => c.SampleNo == sampleNo && c.BranchId == branchId).FirstOrDefault();
                // Detail rows are filtered by the status passed in, for example "Sample" or
                // "Return", and sorted by tag. This list is filled even when no sample header
                // matches.
                var itemtag = db.SampleDetails.Where(c => c.SampleNo == sampleNo && c.Status == status && c.BranchId == branchId).OrderBy(x => x.TagNo).Select(a => new { a.Id, a.SampleNo, a.TagNo,a.SampleDate,a.Status, }).ToList();
                if (order != null)
                {
                    // The same filter is run again to return just the tag strings, which stay
                    // empty when the header is not found.
                    itemtags = db.SampleDetails.Where(c => c.SampleNo == sampleNo && c.Status == status && c.BranchId == branchId).OrderBy(x => x.TagNo).Select(a => a.TagNo).ToList();
                    curr = db.CurrencyDetails.Where(c => c.TransactionId == sampleNo && c.FormType == "Sample").ToList();
                    cc = db.ChildAccounts.Where(a => a.ChildCode == order.AccountNo).SingleOrDefault();
                    // The account is expected to exist. A null result from the line above makes
                    // this assignment throw, and the request ends in the 500 response.
                    cc.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == order.AccountNo).SingleOrDefault();
                    vv.ChildAccount = cc;
                    order.SalesMenAccount = db.ChildAccounts.Where(a => a.ChildCode == order.SaleMenChildCode).SingleOrDefault();
                    // Currency, gold and cheque details are linked to the sample through
                    // TransactionId together with FormType "Sample". The currency list is also
                    // sent on its own as curr.
                    vv.CurrencyDetails = db.CurrencyDetails.Where(a => a.TransactionId == sampleNo && a.FormType == "Sample").ToList();
                    vv.GoldDetails = db.GoldDetails.Where(a => a.TransactionId == sampleNo && a.FormType == "Sample").ToList();
                    vv.ChequeDetails = db.ChequeDetails.Where(a => a.TransactionId == sampleNo && a.FormType == "Sample").ToList();
                }
                return Request.CreateResponse(HttpStatusCode.OK, new { sale = order, itemTags = itemtags,curr = curr, vv = vv, itemTags1 = itemtag });
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { message = "internal server error" });
            }
        }

        /// <summary>
        /// This context is created with each controller instance and used by every read action.
        /// SaveSample does not use it.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();
    }
}
