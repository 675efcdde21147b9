/*
 * Defines two sales-report row shapes and a controller that streams report rows from two stored
 * procedures, SaleReports and SaleEditReport. Each action turns its optional query-string filters
 * into procedure parameters, sending DBNull for omitted ones. It resolves the branch through
 * DALHelper.isBranch and yields one SaleRow per result row as the reader advances. Both actions
 * are iterators, so the database work runs while Web API serializes the response rather than when
 * the action is called. Columns that come back NULL are mapped to 0, DateTime.MinValue or null.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using WebAPI.Models;
using BusinesEntities;
using System.Data.SqlClient;
using System.Configuration;
using DAL;
using System.Data;
using System.Collections;

namespace WebAPI.Controllers
{
    /// <summary>
    /// A single line of either report. The procedure columns map onto differently named properties:
    /// SaleNo to No, TWeight to TotalWeight, ItemRate to GoldRate, CashReceive to Received,
    /// OverAllBalance to Balance and ImageName to ImageUrl.
    /// </summary>
    public class SaleRow
    {
        public int No { get; set; }
        public string CustomerName { get; set; }
        public string TagNo { get; set; }
        public string ItemName { get; set; }
        public decimal TotalWeight { get; set; }
        public decimal NetWeight { get; set; }
        public decimal GoldRate { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal Received { get; set; }
        public decimal GoldReceived { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue when SalesDate comes back NULL.
        /// </summary>
        public DateTime Date { get; set; }
        public string ImageUrl { get; set; }
      
    }
    /// <summary>
    /// Holds before and after weight and price values for an edited sale. Being nullable, either
    /// side can be absent.
    /// </summary>
    public class SaleEditReport
    {
        public int SaleNo { get; set; }
        public string Karat { get; set; }
        public DateTime Date { get; set; }
        public string CustomerName { get; set; }
        public string Remarks { get; set; }
        public decimal? AfterWt { get; set; }
         public decimal? BeforeWt { get; set; }
        public decimal? BeforePrice { get; set; }
        public decimal? AfterPrice { get; set; }
        public  string TagNo { get; set; }

    }
    public class SalesReportController : ApiController
    {
      
        ApplicationDbContext db = new ApplicationDbContext();
        List<Voucher> VouchersEntryList = new List<Voucher>();
        List<SalesStoneDetail> StonesDetailsTemp = new List<SalesStoneDetail>();
        private int index;

        // GET api/Sale
        [Authorize]
        [HttpGet, Route("api/Sale/Report")]
        public IEnumerable<SaleRow> GetSalesReport(int? ItemId = null, string designNo = null,
                                                               string karat = null, string ItemType = null, DateTime? fromDate = null,
                                                              DateTime? toDate = null, string accCode = null, string saleMenAccountCode = null,
                                                              string saleType= null, string BillBook = null, int? fromBill = null,
                                                              int? toBill = null, int? BranchId = null)
        {
           
            // Because this is an iterator, calling it runs nothing. The connection opens and the
            // procedure executes only when enumeration starts, and both are disposed when
            // enumeration finishes or stops early.
            string connectionString = ConfigurationManager
                                        .ConnectionStrings["DefaultConnection"]
                                        .ConnectionString;

            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("SaleReports", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;



                // Omitted filters are sent as DBNull so the procedure receives SQL NULL.
                // AddWithValue with a plain C# null would leave the parameter unsent.
                cmd.Parameters.AddWithValue("@ItemId", ItemId ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@DesignNo", designNo ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@karat", karat ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@ItemType", ItemType ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@DFrom", fromDate ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@DTo", toDate ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@AccCode", accCode ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@saleMenAccountCode", saleMenAccountCode ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@saleType", saleType ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@BillBook", BillBook ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@SaleNofrom", fromBill ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@SaleNoto", toBill ?? (object)DBNull.Value);
                 // BranchId is used only when isBranch converts to a number above 0, and falls
                 // back to 1 when it is absent. For example, isBranch 1 with BranchId 3 sends 3,
                 // and with no BranchId sends 1. When isBranch is 0, 1 is sent every time.
                 cmd.Parameters.AddWithValue("@BranchId", Convert.ToInt32( DALHelper.isBranch )> 0 ? (BranchId??1) :1 );
               
    
                connection.Open();
                
                // Rows are yielded as they are read, so the reader and connection stay open while
                // the response body is written.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The text columns use ?. but a NULL column arrives as DBNull rather than
                        // null. DBNull.ToString() returns an empty string, so a NULL name, tag or
                        // item name comes out as "".
                        yield return new SaleRow
                        {
                          
                            No =reader["SaleNo"]!= DBNull.Value ? Convert.ToInt32(reader["SaleNo"]) :0,
                            CustomerName =reader["Name"]?.ToString(),
                            TagNo = reader["TagNo"]?.ToString(),
                            ItemName = reader["ItemName"]?.ToString(),
                            TotalWeight = reader["TWeight"]!=DBNull.Value? Convert.ToDecimal(reader["TWeight"]) : 0m,
                            NetWeight = reader["NetWeight"]!= DBNull.Value ? Convert.ToDecimal(reader["NetWeight"]):0m,
                            GoldRate = reader["ItemRate"]!=DBNull.Value? Convert.ToDecimal(reader["ItemRate"]) :0m,
                            TotalPrice = reader["ItemPrice"]!= DBNull.Value ? Convert.ToDecimal(reader["ItemPrice"]) : 0m,
                            Received = reader["CashReceive"]!= DBNull.Value ? Convert.ToDecimal(reader["CashReceive"]) : 0m,
                            GoldReceived = reader["GoldReceive"]!= DBNull.Value ? Convert.ToDecimal(reader["GoldReceive"]) :0m,
                            Balance = reader["OverAllBalance"]!= DBNull.Value ? Convert.ToDecimal(reader["OverAllBalance"]) : 0m,
                            Date = reader["SalesDate"]!= DBNull.Value ? Convert.ToDateTime(reader["SalesDate"]) : DateTime.MinValue,
                            ImageUrl = reader["ImageName"]!= DBNull.Value ? reader["ImageName"].ToString() : null,
                            
                };
                    }
                }

            }

        }

        // Sales Edit Report
        [Authorize]
        [HttpGet, Route("api/Sale-Edit/Report")]
        public IEnumerable<SaleRow> GetSalesEditReport(DateTime? fromDate = null,
                                                               DateTime? toDate = null,
                                                               int? BranchId = null)
        {

            // Follows the same deferred pattern as GetSalesReport, calling the SaleEditReport
            // procedure with only a date range and a branch.
            string connectionString = ConfigurationManager
                                        .ConnectionStrings["DefaultConnection"]
                                        .ConnectionString;

            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("SaleEditReport", connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;



               
                // Missing dates go to the procedure as NULL, so the procedure decides what an open
                // range means.
                cmd.Parameters.AddWithValue("@DFrom", fromDate ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@DTo", toDate ?? (object)DBNull.Value);
                // Applies the same branch rule as the sale report: the requested BranchId counts
                // only when isBranch is above 0, and 1 is sent otherwise.
                cmd.Parameters.AddWithValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? (BranchId ?? 1) : 1);


                connection.Open();

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Rows are built as SaleRow rather than SaleEditReport, and the price
                        // comes from a TotalPrice column instead of ItemPrice. The procedure must
                        // return every column named here, or the reader's indexer throws.
                        yield return new SaleRow
                        {
                            No = reader["SaleNo"] != DBNull.Value ? Convert.ToInt32(reader["SaleNo"]) : 0,
                            CustomerName = reader["Name"]?.ToString(),
                            TagNo = reader["TagNo"]?.ToString(),
                            ItemName = reader["ItemName"]?.ToString(),
                            TotalWeight = reader["TWeight"] != DBNull.Value ? Convert.ToDecimal(reader["TWeight"]) : 0m,
                            NetWeight = reader["NetWeight"] != DBNull.Value ? Convert.ToDecimal(reader["NetWeight"]) : 0m,
                            GoldRate = reader["ItemRate"] != DBNull.Value ? Convert.ToDecimal(reader["ItemRate"]) : 0m,
                            TotalPrice = reader["TotalPrice"] != DBNull.Value ? Convert.ToDecimal(reader["TotalPrice"]) : 0m,
                            Received = reader["CashReceive"] != DBNull.Value ? Convert.ToDecimal(reader["CashReceive"]) : 0m,
                            GoldReceived = reader["GoldReceive"] != DBNull.Value ? Convert.ToDecimal(reader["GoldReceive"]) : 0m,
                            Balance = reader["OverAllBalance"] != DBNull.Value ? Convert.ToDecimal(reader["OverAllBalance"]) : 0m,
                            Date = reader["SalesDate"] != DBNull.Value ? Convert.ToDateTime(reader["SalesDate"]) : DateTime.MinValue,
                            ImageUrl = reader["ImageName"] != DBNull.Value ? reader["ImageName"].ToString() : null,

                        };
                    }
                }
            }
        }


    }
}
