/*
 * Looks up a tag number and returns either its sale record, with the sale's stone details and
 * accounts, or its stock record. The user's branch and the tag feed the stocks helper, and the tag
 * alone selects the sales detail, sale header, accounts and stone rows. Two flags then pick the
 * response: whether a matching sales detail is "Available", and whether the helper's tag exists in
 * Stocks. Tags are compared case-insensitively by upper-casing both sides. Any exception becomes a
 * 500 response.
 */
using AutoMapper;
using BusinesEntities;
using DAL;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.UI.WebControls;
using WebAPI.Models;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        /// <summary>
        /// When val is 1 the caller gets a marker-led array ("sale", "stock" or "NotFound"). Any
        /// other val, including null, returns the bare stock item only when it qualifies, and a 400
        /// otherwise.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getStockTagNos")]
        public HttpResponseMessage GetStockTagNos(string tag = null, int? val = null,
           string saleStatus = null, string description = null)
        {
            // A null tag throws at the first ToUpper call. Duplicate rows where SingleOrDefault is
            // used also throw. Both cases end in the catch and return a 500.
            try
            {
                var userId = User.Identity.GetUserId();
                // SingleOrDefault yields the default branch id when no user row matches, and that
                // value is still passed to the stocks helper.
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                object stockitem = null;
                // The helper's result decides the stock side of the response. It is also the tag
                // source used later when checking Stocks.
                Stock stockitem1 = stocks(tag.ToUpper(), branchId, description);

                // These placeholders are sent as-is whenever their lookup never runs. For example,
                // ChildAcc stays an empty ChildAccount when the stock row has no ChildCode.
                Sale Sitem = new Sale();
                SalesDetail SDItem = new SalesDetail();
                List<SalesStoneDetail> SSDItem = new List<SalesStoneDetail>();
                List<SaleSplitStoneDetail> SSSDItem = new List<SaleSplitStoneDetail>();
                StonesType SsType = new StonesType();
                StonesName SsName = new StonesName();
                StoneColor SColor = new StoneColor();
                ChildAccount ChildAcc = new ChildAccount();
                StoneCut SCut = new StoneCut();
                StoneClearity SClear = new StoneClearity();

                // At most one sales detail may carry a given tag. Everything from here to the
                // response check depends on it being non-null.
                SDItem = db.SalesDetails.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).SingleOrDefault();
                if (SDItem != null)
                {
                    SDItem.Images = db.Images.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).ToList();
                    Sitem = db.Sales.Where(a => a.SalesNo == SDItem.SalesNo).SingleOrDefault();
                    if (Sitem != null)
                    {
                        Sitem.ChildAccounts = new ChildAccount();
                        // The sale's customer account is matched by AccountNo. The result may be
                        // null, which the next check guards before attaching the account master.
                        Sitem.ChildAccounts = db.ChildAccounts.Where(a => a.ChildCode == Sitem.AccountNo).SingleOrDefault();

                        if (Sitem.ChildAccounts != null)
                        {
                        Sitem.ChildAccounts.AccountMasters = new AccountMaster();
                        Sitem.ChildAccounts.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == Sitem.AccountNo).SingleOrDefault();
                        }

                        // This is the stock row's own ChildCode, which can differ from the sale's
                        // AccountNo. It fills ChildAcc, the fourth element of the sale response.
                        string ss = db.Stocks.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).Select(a => a.ChildCode).SingleOrDefault();

                        if (ss != null && ss != "")
                        {
                            ChildAcc = db.ChildAccounts.Where(a => a.ChildCode == ss).SingleOrDefault();
                            ChildAcc.AccountMasters = new AccountMaster();
                            ChildAcc.AccountMasters = db.AccountMasters.Where(a => a.ChildCode == ss).SingleOrDefault();
                        }

                        // The detail collection is emptied so the sale header goes out without
                        // nested details. The detail itself travels separately as SDItem.
                        Sitem.SalesDetails = new List<SalesDetail>();
                        // Only the exact string "split" selects the split stone table. Null or any
                        // other value uses the regular stone details.
                        if (saleStatus != "split")
                        {
                            SSDItem = db.SalesStoneDetails.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).ToList();
                            // Each stone row gets five lookups by id: name, type, colour, cut and
                            // clarity. When a lookup finds nothing, SingleOrDefault returns null
                            // and that reference replaces the new instance.
                            foreach (var item in SSDItem)
                            {
                                SsName = db.StonesNames.Where(a => a.StoneId == item.StoneId).SingleOrDefault();
                                item.StonesName = new StonesName();
                                item.StonesName = SsName;
                                SsType = db.StonesTypes.Where(a => a.StoneTypeId == item.StoneTypeId).SingleOrDefault();
                                item.StonesType = new StonesType();
                                item.StonesType = SsType;
                                SColor = db.StoneColors.Where(a => a.ColorId == item.ColorId).SingleOrDefault();
                                item.StoneColor = new StoneColor();
                                item.StoneColor = SColor;
                                SCut = db.StoneCuts.Where(a => a.CutId == item.CutId).SingleOrDefault();
                                item.StoneCut = new StoneCut();
                                item.StoneCut = SCut;
                                SClear = db.StoneClearities.Where(a => a.ClearityId == item.ClearityId).SingleOrDefault();
                                item.StoneClearity = new StoneClearity();
                                item.StoneClearity = SClear;
                            }
                        }
                        else
                        {
                            SSSDItem = db.SaleSplitStoneDetails.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).ToList();
                            // The same five lookups are done per split stone row, so their output
                            // matches the regular stone rows.
                            foreach (var item in SSSDItem)
                            {
                                SsName = db.StonesNames.Where(a => a.StoneId == item.StoneId).SingleOrDefault();
                                item.StonesName = new StonesName();
                                item.StonesName = SsName;
                                SsType = db.StonesTypes.Where(a => a.StoneTypeId == item.StoneTypeId).SingleOrDefault();
                                item.StonesType = new StonesType();
                                item.StonesType = SsType;
                                SColor = db.StoneColors.Where(a => a.ColorId == item.ColorId).SingleOrDefault();
                                item.StoneColor = new StoneColor();
                                item.StoneColor = SColor;
                                SCut = db.StoneCuts.Where(a => a.CutId == item.CutId).SingleOrDefault();
                                item.StoneCut = new StoneCut();
                                item.StoneCut = SCut;
                                SClear = db.StoneClearities.Where(a => a.ClearityId == item.ClearityId).SingleOrDefault();
                                item.StoneClearity = new StoneClearity();
                                item.StoneClearity = SClear;
                            }
                            // For split sales the weight and quantity are summed across all split
                            // rows, e.g. two splits of 3.5 and 1.5 give NetWeight 5.0, while
                            // Description and Karat are taken from the first split row.
                            SDItem.NetWeight = db.SaleSplits.Where(a => a.TagNo.ToUpper() == tag.ToUpper())
                                .Select(b => b.NetWeight).Sum();
                            SDItem.Qty = db.SaleSplits.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).Select(b => b.Qty).Sum();
                            SDItem.Description = db.SaleSplits.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).Select(b => b.Description).FirstOrDefault();
                            SDItem.Karat = db.SaleSplits.Where(a => a.TagNo.ToUpper() == tag.ToUpper()).Select(b => b.Karat).FirstOrDefault();
                        }
                    }
                }

                // The method continues if either the stocks helper or the sales detail found the
                // tag.
                if (stockitem1 != null || SDItem != null)
                {
                    // This takes the first Stocks row with the tag regardless of branch. It is
                    // sent only as the last element of the sale response.
                    var item1 = db.Stocks.Where(b => b.TagNo.ToUpper() == tag.ToUpper()).FirstOrDefault();
                    // Both tables are loaded fully into memory before matching. When stockitem1 is
                    // null the comparison is against null, so itry1 is false.
                    var itry1 = db.Stocks.ToList().Any(m => m.TagNo.ToUpper() == stockitem1?.TagNo.ToUpper());
                    // The status match is case-sensitive. A tag whose sales detail has any other
                    // status leaves itry false.
                    var itry = db.SalesDetails.ToList().Any(m =>
                        m.TagNo.ToUpper() == tag.ToUpper() && m.Status == "Available");
                    // With val 1, an available sales detail takes precedence over the stock
                    // record.
                    if (val == 1)
                    {
                        if (itry)
                        {
                            // Element 0 is the marker. The other six elements are the sale, the
                            // stock account, the detail, both stone lists (one stays empty
                            // depending on saleStatus) and the raw stock row.
                            return Request.CreateResponse(HttpStatusCode.OK, new object[7]
                            {
                                "sale", Sitem, ChildAcc, SDItem, SSDItem, SSSDItem, item1
                            });
                        }
                        else if (itry1)
                        {
                            return Request.CreateResponse(HttpStatusCode.OK, new object[2] { "stock", stockitem1 });
                        }
                        else
                        {
                            // A missing tag here is still reported with status 200, using the
                            // marker instead of an error code.
                            return Request.CreateResponse(HttpStatusCode.OK, new object[1] { "NotFound" });
                        }
                    }
                    else if (!itry && itry1 && stockitem1.Status == "Available")
                    {
                        stockitem = stockitem1;
                        return Request.CreateResponse(HttpStatusCode.OK, stockitem);
                    }

                    // For example, with val null, a tag whose stock status is not "Available" ends
                    // here with a 400.
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new {Message = ("tag not found")});
                }

                // This 400 is reached when neither the stocks helper nor the sales detail lookup
                // found the tag.
                return Request.CreateResponse(HttpStatusCode.BadRequest, new {Message = ("tag not found")});
            }
            catch (Exception)
            {
                // The exception is discarded, and the caller sees only a generic message.
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new {Message = "internal server error"});
            }
        }
    }
}
