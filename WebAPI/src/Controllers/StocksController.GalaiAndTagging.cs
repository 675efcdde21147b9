/*
 * Serves stock endpoints for the StocksController. It reports how much weight of an item and karat
 * is available in the caller's branch, stores and edits Galai records, issues tag numbers, and
 * sets a stock tag's RFID and rack number. It also lists pending orders. The helper methods run
 * raw SQL for next-number lookups and deletes. The voucher helpers build matched debit and credit
 * Voucher rows. Those rows are only appended to the shared VouchersEntryList member, and the
 * voucher number comes from VouchersDAL.CreateVNO with the shared index member.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinesEntities;
using Microsoft.AspNet.Identity;
using WebAPI.Core;
using WebAPI.Models;
using DAL;
using DAL.Helpers;
using System.Data.SqlClient;
using System.Configuration;

namespace WebAPI.Controllers
{
    public partial class StocksController : ApiController
    {
        /// <summary>
        /// Returns the available weight for an item in the caller's branch. Silver is totalled from
        /// EF queries. Every other item type is read from the CompleteStockReport stored procedure.
        /// Any exception, including a missing item, becomes a generic 500 response.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getItemKaratAvlWeight")]
        public HttpResponseMessage GetItemKaratAvlWeight(int? itemId, string karat, string itemType = null)
        {
            try
            {
                // An itemId of 0 or a null karat is rejected with a 500 status and a prompt
                // message. A null itemId is not caught by this check.
                if (itemId == 0 || karat == null)
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Error = "Please Select Item Or Karat First Thanks.!" });

                var userId = User.Identity.GetUserId();
                // The branch is resolved from the signed-in user. Both the silver queries and the
                // stored procedure are filtered by this branch.
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                var img = new Item();
                img = db.Items.Where(i => i.ItemId == itemId).FirstOrDefault();
                // The lowercased name is what the report rows are compared against. That
                // comparison ignores case anyway.
                img.ItemName = img.ItemName.ToLower();


                // Most of these terms stay 0 in every path shown. For silver, the weight therefore
                // reduces to purchase weight minus bulk-sale weight.
                decimal purchaseWeight = 0, returnWeight = 0, ammendWeight = 0,
                    breakageWeight = 0, returnBreakageWeight = 0, convertionWeight = 0, dealingWeight = 0, purchaseAvlWeight = 0, cartWeight = 0,
                    alterationWeight = 0, repairingWeight = 0, repairingReturnWeight = 0, alterationReturnWeight = 0, cartAvlWeight = 0, isCartWeight = 0;
                int? cartAvlPcs = 0, Quantity = 0; ;
                decimal bulkSalesWt = 0, bulkSalesAvlWt = 0, bulkSalesPcs = 0;
                int bulkSalesAvlPcs = 0;
                // The comparison is exact and case-sensitive, so "silver" or a null itemType falls
                // through to the stored-procedure branch.
                if (itemType == "Silver")
                {
                    // Casting to decimal? lets Sum return null on an empty set, and ?? 0 turns
                    // that into zero instead of an exception.
                    purchaseWeight = db.PurchaseDetails.Where(a => a.ItemId == itemId && a.ItemType == itemType && (a.Status == "Available") && a.BranchId == branchId).Sum(c => (decimal?)c.NetWeight) ?? 0;

                    Quantity = db.PurchaseDetails.Where(a => a.ItemId == itemId && a.ItemType == itemType && (a.Status == "Available") && a.BranchId == branchId).Sum(c => (int?)c.Quantity) ?? 0;

                    bulkSalesWt = db.SalesDetails.Where(a => a.ItemId == itemId && a.ItemType == itemType && a.SaleType == "Bulk" && a.Status == "Available" && a.BranchId == branchId).Sum(a => (decimal?)a.NetWeight) ?? 0;
                    bulkSalesPcs = db.SalesDetails.Where(a => a.ItemId == itemId && a.ItemType == itemType && a.SaleType == "Bulk" && a.Status == "Available" && a.BranchId == branchId).Sum(a => (decimal?)a.Qty) ?? 0;

                    // Example: available purchases of 120.5 g and 10 pieces, and bulk sales of 20
                    // g and 3 pieces. The result is Weight 100.5 and Quantity 7. The piece count
                    // is cast to int, so any fractional part is truncated.
                    var data = new response
                    {
                        Weight = (purchaseWeight + dealingWeight) - (returnWeight + returnBreakageWeight + breakageWeight + bulkSalesWt + ammendWeight + alterationWeight + alterationReturnWeight + repairingWeight + repairingReturnWeight),
                        Quantity = (int)(Quantity - bulkSalesPcs - bulkSalesAvlPcs),
                        Status = "success"
                    };
                    return Request.CreateResponse(HttpStatusCode.OK, new { Success = "weight fetched successfully", data });
                }
                else
                {
                    decimal pureWeight = 0;
                    string itemName = img.ItemName;

                    // The whole branch stock report is loaded into memory, and one row is then
                    // picked out. The cost grows with the size of the branch's stock, not with
                    // this one item.
                    using (SqlConnection sqlConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString))
                    {
                        using (SqlCommand cmd = new SqlCommand("[CompleteStockReport]", sqlConnection))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            // A null start date and an end date of tomorrow make the report cover
                            // everything up to and including today.
                            cmd.Parameters.AddWithValue("@DFrom", DBNull.Value);
                            cmd.Parameters.AddWithValue("@DTo", DateTime.Now.AddDays(1));
                            cmd.Parameters.AddWithValue("@BranchId", branchId);

                            sqlConnection.Open();

                            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                            {
                                DataTable dataTable = new DataTable();
                                adapter.Fill(dataTable);

                                // Only the first row is used whose ItemName matches with case
                                // ignored and whose KaratCode equals the karat exactly. If no row
                                // matches, the weight stays 0.
                                DataRow row = dataTable
                                    .AsEnumerable()
                                    .FirstOrDefault(r => string.Equals(r.Field<string>("ItemName"), itemName, StringComparison.OrdinalIgnoreCase)
                                                         && r.Field<string>("KaratCode") == karat);

                                if (row != null)
                                {
                                    pureWeight = row.Field<decimal?>("PurchaseAvlWeight") ?? 0;
                                }
                            }
                        }
                    }

                    var data = new response
                    {
                        Weight = pureWeight,
                        Status = "success"
                    };
                    return Request.CreateResponse(HttpStatusCode.OK, new { Success = "weight fetched successfully", data });
                }
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Error = "internal server error" });
            }
        }


        /// <summary>
        /// Inserts all posted Galai rows in one transaction, so either every row is saved or none
        /// is. Any failure rolls back and returns a generic 500.
        /// </summary>
        [Authorize]
        [HttpPost]
        [Route("api/stocks/addGalai")]
        public HttpResponseMessage PostGalai(List<Galai> galai)
        {
            using (var context = new ApplicationDbContext())
            using (var trans = context.Database.BeginTransaction())
            {
                try
                {
                    context.Galais.AddRange(galai);
                    context.SaveChanges();
                    trans.Commit();
                    return Request.CreateResponse(HttpStatusCode.OK, new { Success = "Save Successfully" });
                }
                catch (Exception)
                {
                    trans.Rollback();
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Error = "internal server error" });
                }
            }
        }

        /// <summary>
        /// Returns every Galai whose TotalPureWeight is still 0, meaning entries not yet completed
        /// through UpdateGalaiById. Dates play no part in the filter.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/galaiToday")]
        public HttpResponseMessage GetGalaiData()
        {
            DateTime yesterday = DateTime.Today.AddDays(-1);
            var galaiDataList = db.Galais.Where(g => g.TotalPureWeight == 0).ToList();
            return Request.CreateResponse(HttpStatusCode.OK, galaiDataList);
        }
      
        /// <summary>
        /// Overwrites the listed fields of the Galai found by GaiaiId with the values from the
        /// request body. A field missing from the body is written as its default value. An unknown
        /// id gives 404, and a save error gives 400 with the exception message.
        /// </summary>
        [Authorize]
        [HttpPut]
        [Route("api/stocks/galaiupdate/{id}")]
        public IHttpActionResult UpdateGalaiById(int id, Galai updatedGalai)
        {
            try
            {
                var existingGalai = db.Galais.FirstOrDefault(g => g.GaiaiId == id);
                if (existingGalai == null)
                {
                    return NotFound();
                }

                // Update existing Galai fields
                existingGalai.GoldForMelting = updatedGalai.GoldForMelting;
                existingGalai.GoldPrice = updatedGalai.GoldPrice;
                existingGalai.Polish21K = updatedGalai.Polish21K;
                existingGalai.Polish22K = updatedGalai.Polish22K;
                existingGalai.Polish24K = updatedGalai.Polish24K;
                existingGalai.Polish18K = updatedGalai.Polish18K;
                existingGalai.GoldwithStone = updatedGalai.GoldwithStone;
                existingGalai.GoldWithOutStone = updatedGalai.GoldWithOutStone;
                existingGalai.LessStone = updatedGalai.LessStone;
                existingGalai.ReadyForMelt = updatedGalai.ReadyForMelt;
                existingGalai.RecoverdPiece = updatedGalai.RecoverdPiece;
                existingGalai.Loss = updatedGalai.Loss;
                existingGalai.BarWeight = updatedGalai.BarWeight;
                existingGalai.LabortaryPoint = updatedGalai.LabortaryPoint;
                existingGalai.TotalPureWeight = updatedGalai.TotalPureWeight;
                existingGalai.Desciption = updatedGalai.Desciption;
                existingGalai.TotalPrice = updatedGalai.TotalPrice;
                existingGalai.OtherCharges = updatedGalai.OtherCharges;
                existingGalai.UserId = updatedGalai.UserId;
                existingGalai.Extra = updatedGalai.Extra;

                // Only the fields assigned above are marked changed, so other columns such as
                // GalaiNo keep their stored values.
                db.SaveChanges();
                return Ok("Galai data updated successfully.");
            }
            catch (Exception e)
            {
                return BadRequest("Error occurred: " + e.Message);
            }
        }

        
        /// <summary>
        /// Returns the highest GalaiNo. The nullable cast makes an empty table yield 0 instead of
        /// throwing.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/MaxGaiaiId")]
        public HttpResponseMessage GetGalaiId()
        {
            int gId = db.Galais.Max(u => (int?)u.GalaiNo) ?? 0;
            return Request.CreateResponse(HttpStatusCode.OK, gId);
        }
      
        /// <summary>
        /// Tag generation is left entirely to StockHelper.GenrateTagNo, keyed on the item id and
        /// abbreviation. ItemFor is not passed to it.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/GenrateTagNo")]
        public HttpResponseMessage GenrateTagNo(int itemId, string abbreviation, string ItemFor)
        {
            StockHelper helper = new StockHelper();
            string uniqueTag = helper.GenrateTagNo(itemId, abbreviation);
            return Request.CreateResponse(HttpStatusCode.OK, uniqueTag);
        }

        /// <summary>
        /// Looks up a stock row by TagNo, ignoring case, and writes either the RFID and rack
        /// ("New") or the rack only ("Old"). Any other IsUpdate value changes nothing but still
        /// returns success.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/updateRFID")]
        public HttpResponseMessage UpdateRFIDByTag(string TagNo,int RackNo,string IsUpdate, string RFID = null)
        {
            using (var context = new ApplicationDbContext())
            using (var trans = context.Database.BeginTransaction())
            {
                try
                {
                    // The row is read through the controller's db context. It is then attached to
                    // the separate local context, whose transaction covers the write.
                    var query = db.Stocks.Where(a => a.TagNo.ToUpper() == TagNo.ToUpper()).FirstOrDefault();
                    if(query == null)
                    {
                        return Request.CreateResponse(HttpStatusCode.BadRequest, new { Error = "Tag Not Found" });
                    }

                    if (IsUpdate == "New")
                    {
                        query.DesignName = RFID;
                        query.UniqueId = RackNo;
                        context.Stocks.Attach(query);
                        // After Attach, only properties flagged IsModified are sent by
                        // SaveChanges. This means the UPDATE touches just the flagged column.
                        context.Entry(query).Property(x => x.DesignName).IsModified = true;
                        context.SaveChanges();
                        trans.Commit();
                    }
                    else if(IsUpdate == "Old")
                    {
                        query.UniqueId = RackNo;
                        context.Stocks.Attach(query);
                        context.Entry(query).Property(x => x.UniqueId).IsModified = true;
                        context.SaveChanges();
                        trans.Commit();
                    }                   
                    return Request.CreateResponse(HttpStatusCode.OK, new { Success = "Update Successfully" });
                }
                catch (Exception)
                {
                    return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Error = "internal server error" });
                }
            }
        }

        /// <summary>
        /// Runs the given SQL and derives the next sequence number from the StockNo column of the
        /// first row. A DBNull value gives 1, a value of 41 gives 42, and no row at all gives 0.
        /// The query text is executed as given, so the caller must supply a query that returns a
        /// StockNo column.
        /// </summary>
        public int transid(string query)
        {
            // The connection is opened outside the try block. If opening fails, the exception
            // propagates directly and the finally block never runs.
            SqlConnection cn = new SqlConnection(DALHelper.ConnectionString);
            cn.Open();
            SqlCommand cmd = new SqlCommand(query, cn);
            SqlDataReader dr = null;
            int TransID = 0;
            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    if (dr["StockNo"] == DBNull.Value)
                    {
                        TransID = 1;
                    }
                    else
                    {
                        TransID = Convert.ToInt32(dr["StockNo"]) + 1;
                    }
                }
            }
            catch (Exception ex)
            { throw ex; }
            finally { cn.Close(); dr.Close(); }

            return TransID;
        }

        /// <summary>
        /// Executes the given SQL text on the transaction's own connection, so the delete commits
        /// or rolls back together with the caller's other work. The command is disposed, but the
        /// transaction and connection stay with the caller.
        /// </summary>
        public void DeleteStockById(string query, SqlTransaction tran)
        {
            using (SqlCommand cmd = new SqlCommand(query, tran.Connection, tran))
            {
                cmd.CommandType = CommandType.Text;
                try
                {
                    // A closed connection is reopened so the command can run. Normally a live
                    // transaction already holds an open connection.
                    if (tran.Connection.State == ConnectionState.Closed)
                        tran.Connection.Open();

                    cmd.ExecuteNonQuery();

                }
                catch (Exception ex)
                { throw ex; }
                
            }
        }

        /// <summary>
        /// Builds a double-entry pair for a stock bill. The header voucher is posted on the
        /// "&lt;type&gt; In Hand" current-asset account, and an optional counterpart on accountcode
        /// takes the opposite side. The tr argument must not be null, because its Connection is
        /// used for every account and voucher-number call.
        /// </summary>
        public void VoucherEntry(string type, string vno, int adNo, string paiding, string accountcode, string accountname, decimal? tx, int v, CurrencyDetail obj = null, SqlTransaction tr = null)
        {
            Voucher VH;
            ChildAccount chAccount = new ChildAccount();
            AccountDAL adb = new AccountDAL();
            VouchersDAL vdb = new VouchersDAL();
            VH = new Voucher();
            VH.UserId = VH.UserId;
           
            // The cash-type account is looked up and created on first use, then read again so that
            // ChildCode and the other fields come from the stored row.
            chAccount = adb.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
           
            if (chAccount == null)
            {
                adb.CreateAccount(1, "Current Asset", type + " In Hand", 0,0, 0.0,0.0, tr.Connection, tr,0);
                chAccount = adb.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            }
            
            chAccount = adb.GetAccount(1, "Current Asset", type + " In Hand", tr.Connection, tr);
            VH.ChildAccount = chAccount;
            VH.AccountCode = chAccount.ChildCode;
            VH.AccountName = chAccount.ChildName;
            VH.HeadCode = chAccount.HeadCode;
            VH.ParentCode = chAccount.ParentCode;
            VH.FormType = "Stock";
            VH.TransactionId = adNo;
            // "Received" debits the in-hand account, and any other value credits it. When v is 4,
            // the amount comes from obj.Amount, so obj must be supplied. Otherwise tx is converted
            // through FormControl.GetDoubleValue.
            if (paiding == "Received")
            {
                VH.Dr = v==4?obj.Amount:FormControl.GetDoubleValue(tx);
                VH.Cr = 0;
            }
            else
            {
                VH.Cr = v==4 ? obj.Amount: FormControl.GetDoubleValue(tx);
                VH.Dr = 0;
            }
            // The voucher date is UTC shifted by a fixed five hours, not the server's local time.
            VH.DDate = DateTime.UtcNow.AddHours(5);
            VH.VoucheNo = vdb.CreateVNO(vno, tr.Connection, tr,index);
            VH.Description = "Bill of Stock No." + adNo + " from " + accountname;
            VH.Type = type;
            // When v is 1, the header voucher is built, and its voucher number generated, but it
            // is not queued. Only the counterpart entry can then be added.
            if (v != 1)
            {
                VouchersEntryList.Add(VH);
            }

            // Example: paiding "Received" with tx 500 gives the header Dr 500 and the counterpart
            // Cr 500, which balances. When v is 4, the header uses obj.Amount while the
            // counterpart still uses tx.
            if (accountcode != null)
            {
                Voucher VDetail = new Voucher();
                ChildAccount chAccount2 = new ChildAccount();
                chAccount2 = adb.GetChildByCode(accountcode, tr.Connection, tr);
                VDetail.ChildAccount = chAccount2;
                VDetail.AccountCode = chAccount2.ChildCode;
                VDetail.AccountName = chAccount2.ChildName;
                VDetail.HeadCode = chAccount2.HeadCode;
                VDetail.ParentCode = chAccount2.ParentCode;
                if (paiding == "Received")
                {
                    VDetail.Cr = FormControl.GetDoubleValue(tx);
                    VDetail.Dr = 0;
                }
                else
                {
                    VDetail.Dr = FormControl.GetDoubleValue(tx);
                    VDetail.Cr = 0;
                }
                VDetail.DDate = DateTime.UtcNow.AddHours(5);
                VDetail.AccountCode = chAccount2.ChildCode;
                VDetail.VoucheNo = VH.VoucheNo;
                // When v is 4, the counterpart is typed with the conversion type in upper case
                // rather than the header type. This is how a converted payment is recorded under
                // its target type.
                VDetail.Type = v==4? obj.ConvertType.ToUpper():type;
                VDetail.Description = VH.Description;
                VDetail.FormType = VH.FormType;
                VDetail.TransactionId = VH.TransactionId;
                // A zero amount on the counterpart means no entry is queued, so empty lines never
                // reach VouchersEntryList.
                if (VDetail.Cr > 0 || VDetail.Dr > 0)
                {
                    VouchersEntryList.Add(VDetail);
                }
            }
        }

        /// <summary>
        /// Builds the same kind of voucher pair as VoucherEntry for a worker dealing, with FormType
        /// "Worker". The user, branch and transaction id come from wd. The method opens its own
        /// connection and passes a null transaction, so account creation and voucher numbering
        /// commit independently of any caller's transaction.
        /// </summary>
        public void VoucherEntryForGoldDetails(string type, string vno, int adNo,WorkerDealing wd, string paiding, string accountcode, decimal tx, int v,GoldDetail obj = null)
        {
            SqlConnection cn = new SqlConnection(DALHelper.ConnectionString);
           
            Voucher VH;
            ChildAccount chAccount = new ChildAccount();
            AccountDAL adb = new AccountDAL();
            VouchersDAL vdb = new VouchersDAL();
            SqlTransaction tr = null;
            VH = new Voucher();
            VH.UserId = wd.UserId;
            VH.BranchId = wd.BranchId;

            // The connection is opened before the try block, and the finally block closes it
            // whether or not the voucher building throws.
            if (cn.State == ConnectionState.Closed)
                cn.Open();

            try
            {
            chAccount = adb.GetAccount(1, "Current Asset", type + " In Hand", cn, tr);
            if (chAccount == null)
            {
                adb.CreateAccount(1, "Current Asset", type + " In Hand", 0,0, 0.0,0.0, cn, tr,0);
                chAccount = adb.GetAccount(1, "Current Asset", type + " In Hand", cn, tr);
            }
            chAccount = adb.GetAccount(1, "Current Asset", type + " In Hand", cn, tr);
            VH.ChildAccount = chAccount;
            VH.AccountCode = chAccount.ChildCode;
            VH.AccountCode = chAccount.ChildCode;
            VH.AccountName = chAccount.ChildName;
            VH.HeadCode = chAccount.HeadCode;
            VH.ParentCode = chAccount.ParentCode;
            VH.FormType = "Worker";
            VH.TransactionId = wd.WorkerDealingId;
            VH.CreatedOn = DateTime.UtcNow.AddHours(5);
            if (paiding == "Received")
            {
                // When v is 4, the header amount is the gold detail's pure weight, so obj must not
                // be null in that case.
                VH.Dr = v == 4 ? obj.Pureweight: FormControl.GetDoubleValue(tx);
                VH.Cr = 0;
            }
            else
            {
                VH.Cr = v == 4 ? obj.Pureweight: FormControl.GetDoubleValue(tx);
                VH.Dr = 0;
            }
            VH.DDate = DateTime.UtcNow.AddHours(5);
            VH.VoucheNo = vdb.CreateVNO(vno, cn, tr, index);
            // A description is set only when v is 4. It records the pure weight, and when
            // ConvertType differs from type it adds the worker's gold rate and the bill number.
            // For other values of v the description stays unset.
            if (v == 4)
            {
                VH.Description = (obj.Pureweight).ToString()+ " grams "+type +" "+paiding + (obj.ConvertType==type?"": " Convert To Cash GoldRate: "+wd.GoldRate.ToString()) + " for Bill No." + wd.WorkerDealingId;
            }
            VH.Type = type;
            if (v != 1)
            {
                VouchersEntryList.Add(VH);
            }

            // Unlike VoucherEntry, an empty account code also skips the counterpart entry.
            if (accountcode != null && accountcode!="")
            {
                Voucher VDetail = new Voucher();
                ChildAccount chAccount2 = new ChildAccount();
                chAccount2 = adb.GetChildByCode(accountcode, cn, tr);
                VDetail.ChildAccount = chAccount2;
                VDetail.AccountCode = chAccount2.ChildCode;
                VDetail.AccountName = chAccount2.ChildName;
                VDetail.HeadCode = chAccount2.HeadCode;
                VDetail.ParentCode = chAccount2.ParentCode;
                VDetail.BranchId = VH.BranchId;
                VDetail.UserId = VH.UserId;
                if (paiding == "Received")
                {
                    VDetail.Cr = FormControl.GetDoubleValue(tx);
                    VDetail.Dr = 0;
                }
                else
                {
                    VDetail.Dr = FormControl.GetDoubleValue(tx);
                    VDetail.Cr = 0;
                }
                VDetail.DDate = DateTime.UtcNow.AddHours(5);
                VDetail.AccountCode = chAccount2.ChildCode;
                VDetail.VoucheNo = VH.VoucheNo;
                VDetail.Type = v == 4 ? obj.ConvertType.ToUpper() : type;
                VDetail.Description = VH.Description;
                VDetail.FormType = VH.FormType;
                VDetail.TransactionId = VH.TransactionId;
                VDetail.CreatedOn = DateTime.UtcNow.AddHours(5);
                // A counterpart with a zero amount is dropped here, in the same way as in
                // VoucherEntry.
                if (VDetail.Cr > 0 || VDetail.Dr > 0)
                {
                    VouchersEntryList.Add(VDetail);
                }
            }
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Returns every order with status "Pending", across all branches. Exceptions are reported
        /// as a generic 500 response.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/orderList")]
        public HttpResponseMessage orderList()
        {
            try
            {
                List<Order> orders = db.Orders.Where(a => a.Status == "Pending").ToList();
                return Request.CreateResponse(HttpStatusCode.OK, orders);
            }
            catch (Exception ex)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Error = "internal server error" });
            }
        }

        /// <summary>
        /// Returns the pending detail lines of one pending order, limited to the caller's branch
        /// and sorted by TagNo.
        /// </summary>
        [Authorize]
        [HttpGet]
        [Route("api/stocks/getOrder/{OrderNo:int}")]
        public HttpResponseMessage getOrder(int orderNo)
        {
            try
            {
                var userId = User.Identity.GetUserId();
                var branchId = db.Users.Where(a => a.Id == userId).Select(b => b.BranchId).SingleOrDefault();

                // SingleOrDefault throws if more than one pending order in the branch shares this
                // OrderNo. The catch block turns that into a 500 response.
                var order = db.Orders.Where(a => a.OrderNo == orderNo && a.Status == "Pending" && a.BranchId==branchId).SingleOrDefault();
                if (order == null)
                {
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new { Error = "order not found" });
                }

                // Detail lines are joined through the order's OrdersNo field, not the OrderNo
                // taken from the route.
                var items = db.OrderDetails.Where(a => a.OrdersNo == order.OrdersNo && a.Status == "Pending").OrderBy(x=>x.TagNo)
                .ToList();
                return Request.CreateResponse(HttpStatusCode.OK, items);
            }
            catch (Exception)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError, new { Error = "internal server error" });
            }
        }
    }
}
