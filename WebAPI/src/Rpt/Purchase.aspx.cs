/*
 * Builds purchase reports as inline PDFs, choosing the template and its parameters from
 * selectionType in the query string. Page_PreInit connects db and fills the fields from the query
 * string before GenerateReport reads them. Most selections go through ExportCrystalReport, where
 * the report queries the database itself with parameters set in a callback. The bill selections
 * instead run a stored procedure into a DataSet, attach item images as JPEG bytes and hand that
 * table to the report. Exceptions from GenerateReport, including a missing template from
 * ResolvePurchaseReportPath, end up as an error message in the response.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using DAL;
using WebAPI.Models;

namespace WebAPI.Rpt
{
    public partial class Purchase : System.Web.UI.Page
    {
        // Query string parameters
        public DateTime? fromDate = null;
        public DateTime? toDate = null;
        public int? karat = null;
        public string accCode = null;
        public string billStatus = null;
        public string radioSelection = null;
        public int? ItemId = null;
        public string BillBook = null;
        public string ItemType = null;
        public int? fromBill = null;
        public int? toBill = null;
        public int? BranchId = null;

        private readonly ApplicationDbContext db = new ApplicationDbContext();
        protected void Page_PreInit(object sender, EventArgs e)
        {
            db.ConnectToSqlServer();
            ParseQueryStrings();
            try { GenerateReport(); }
            catch (Exception ex) { Response.Write("Error generating report: " + ex.Message); }
        }

        private void GenerateReport()
        {
            string reportPath = string.Empty;

            // The three purchase listing selections share one template and parameter set; fields
            // they don't use keep whatever ParseQueryStrings left, such as 0 for a missing item or
            // karat.
            switch (radioSelection)
            {
                case "completePurchase":
                case "purchaseSelection":
                case "purchaseRange":
                    reportPath = ResolvePurchaseReportPath(ItemType);
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@ItemId", ItemId);
                        rpt.SetParameterValue("@karat", karat);
                        rpt.SetParameterValue("@ItemType", ItemType);
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@AccCode", accCode);
                        rpt.SetParameterValue("@BillBook", BillBook);
                        rpt.SetParameterValue("@PurchaseNofrom", fromBill);
                        rpt.SetParameterValue("@PurchaseNoto", toBill);
                        // When DALHelper.isBranch converts to a value above zero, the requested
                        // branch is used; otherwise the report runs for branch 1, so an isBranch
                        // of 0 sends 1 whatever branchId says.
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "Purchase");
                    break;

                case "PurchaseSummaryKarat":
                    reportPath = Server.MapPath("~/Reports/Purchase/PurchseSummryByKarat.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "PurchseSummryByKarat");
                    break;

                case "PurchaseSummaryItem":
                    reportPath = Server.MapPath("~/Reports/Purchase/PurchseSummryByItem.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "PurchseSummryByItem");
                    break;

                case "purchaseEdit":
                    reportPath = Server.MapPath("~/Reports/Purchase/PurchaseEdit.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "PurchaseEdit");
                    break;

                case "purchaseDelete":
                    reportPath = Server.MapPath("~/Reports/Purchase/PurchaseDelete.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "PurchaseDelete");
                    break;

                case "purchaseReturn":
                    reportPath = Server.MapPath("~/Reports/Purchase/PurchaseReturn.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "PurchaseReturn");
                    break;

                case "purchaseBulk":
                    reportPath = Server.MapPath("~/Reports/Purchase/PurchaseBulk.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "PurchaseBulk");
                    break;
                case "purchaseBill":
                case "purchaseBillBook":
                    reportPath = Server.MapPath("~/Reports/Purchase/PurchaseBillRpt.rpt");
                    // Both bill selections take their rows from the PurchaseBillRpt stored
                    // procedure rather than the report's own connection; the same name serves as
                    // the DataTable name and the export file name.
                    ExportWithDataset(reportPath, "PurchaseBillRpt", "PurchaseBillRpt", FillBillParameters);
                    break;

                default:
                    Response.Write("Invalid Selection Type");
                    break;
            }
        }

        /// <summary>
        /// Picks the silver template only for the exact ItemType "Silver"; null, empty or any other
        /// type uses the general purchase template. Unlike the check in ExportCrystalReport, a
        /// missing file here throws, and Page_PreInit turns that into the error message.
        /// </summary>
        private string ResolvePurchaseReportPath(string itemType = "")
        {
            string path;
            if (itemType == "Silver")
                path = Server.MapPath("~/Reports/Purchase/SilverPurchase.rpt");
            else
                path = Server.MapPath("~/Reports/Purchase/Purchase.rpt");

            if (!File.Exists(path))
                throw new FileNotFoundException("Report file not found at " + path);

            return path;
        }

        private void ExportCrystalReport(string reportPath, Action<ReportDocument> configure, string fileName)
        {
            if (!File.Exists(reportPath))
            {
                Response.Write("Report not found: " + reportPath);
                return;
            }

            using (var rpt = new ReportDocument())
            {
                // Same order as in the other exports: load, db login, refresh, apply the caller's
                // parameters, then export an inline PDF named fileName.
                rpt.Load(reportPath);
                db.ReportDatabaseLogin(rpt);
                rpt.Refresh();
                configure(rpt);

                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        /// <summary>
        /// Skips db's report login: rows come from the stored procedure spName, with parameters
        /// added by configureCmd, over a separate connection built from DALHelper.ConnectionString.
        /// </summary>
        private void ExportWithDataset(string reportPath, string tableName, string spName, Action<SqlCommand> configureCmd)
        {
            if (!File.Exists(reportPath))
            {
                Response.Write("Report not found: " + reportPath);
                return;
            }

            using (var rpt = new ReportDocument())
            using (var conn = new SqlConnection(DALHelper.ConnectionString))
            {
                rpt.Load(reportPath);
                var ds = new DataSet();
                ds.Tables.Add(tableName);

                using (var cmd = new SqlCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    configureCmd(cmd);
                    var adp = new SqlDataAdapter(cmd);
                    // SqlDataAdapter.Fill opens the closed connection itself and closes it again,
                    // so conn is never opened explicitly.
                    adp.Fill(ds.Tables[tableName]);
                }

                // Adds a byte[] Image column when the procedure result lacks one, so every row has
                // a slot for the image bytes filled below.
                if (!ds.Tables[tableName].Columns.Contains("Image"))
                    ds.Tables[tableName].Columns.Add(new DataColumn("Image", typeof(byte[])));

                foreach (DataRow dr in ds.Tables[tableName].Rows)
                {
                    // ImageName is treated as an app-relative path mapped under the site root;
                    // rows whose file doesn't exist are left unchanged.
                    string imgPath = Server.MapPath("~" + dr["ImageName"]?.ToString());
                    if (File.Exists(imgPath))
                    {
                        // Disposing the image right after conversion releases the file, which
                        // Image.FromFile keeps open while the image lives.
                        using (var img = Image.FromFile(imgPath))
                            dr["Image"] = imageToByteArray(img);
                    }
                }

                ds.AcceptChanges();
                rpt.SetDataSource(ds.Tables[tableName]);
                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, tableName);
            }
        }

        private void FillBillParameters(SqlCommand cmd)
        {
            // A fromBill given in the query string takes precedence. Otherwise BillBook is parsed as
            // the number, and an empty value gives 0. A non-numeric BillBook throws a FormatException.
            int? billNo = (string.IsNullOrEmpty(Request.QueryString["fromBill"]) ? null : fromBill) ?? (string.IsNullOrEmpty(BillBook) ? 0 : Convert.ToInt32(BillBook));
            if (billNo == null) throw new ArgumentException("Invalid Bill Number");

            // For "p" the number is decremented before each existence check, so the starting bill
            // itself is never tested. Starting at 10 with 9 missing and 8 present, it checks 9,
            // then 8, and stops at 8. If nothing exists below a positive start, it ends at 0.
            if (billStatus == "p")
            {
                while (!new AccountDAL().isExist("SELECT * FROM Purchases WHERE PurchaseNo=" + (billNo -= 1)) && billNo > 0) ;
            }
            else if (billStatus == "n")
            {
                // "n" moves to the smallest purchase number above the current one: with purchases
                // 5, 7 and 9, a start of 5 becomes 7, and 9 stays 9 because nothing is higher.
                billNo = FindNextBillNo("SELECT MIN(PurchaseNo) FROM Purchases WHERE PurchaseNo > @No", billNo);
            }

            cmd.Parameters.Add(new SqlParameter("@PurchaseId", billNo));
            cmd.Parameters.Add(new SqlParameter("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1));
        }

        private int? FindNextBillNo(string sql, int? billNo)
        {
            using (var conn = new SqlConnection(DALHelper.ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.Add(new SqlParameter("@No", SqlDbType.Int) { Value = (object)billNo ?? DBNull.Value });
                conn.Open();
                object next = cmd.ExecuteScalar();
                return next == null || next == DBNull.Value ? billNo : Convert.ToInt32(next);
            }
        }

        private void ParseQueryStrings()
        {
            // Convert.ToDateTime gives DateTime.MinValue for a missing key and Convert.ToInt32
            // gives 0, so only unparsable values leave these fields null.
            try { fromDate = Convert.ToDateTime(Request.QueryString["fromDate"]); } catch { }
            try { toDate = Convert.ToDateTime(Request.QueryString["toDate"]); } catch { }
            try { karat = Convert.ToInt32(Request.QueryString["karat"]); } catch { }
            try { ItemId = Convert.ToInt32(Request.QueryString["item"]); } catch { }
            try { BranchId = Convert.ToInt32(Request.QueryString["branchId"]); } catch { }
            // FillBillParameters checks the raw fromBill key rather than this field, because a
            // missing key still sets the field to 0.
            try { fromBill = Convert.ToInt32(Request.QueryString["fromBill"]); } catch { }
            try { toBill = Convert.ToInt32(Request.QueryString["toBill"]); } catch { }
            // For these string parameters, the literal text "null" counts as no value; BillBook
            // and ItemType also turn an empty string into null.
            try { accCode = Request.QueryString["accountCode"]; if (accCode == "null") accCode = null; } catch { }
            try { BillBook = Request.QueryString["billBook"]; if (string.IsNullOrEmpty(BillBook) || BillBook == "null") BillBook = null; } catch { }
            try { ItemType = Request.QueryString["ItemType"]; if (string.IsNullOrEmpty(ItemType) || ItemType == "null") ItemType = null; } catch { }
            try { billStatus = Request.QueryString["billStatus"]; if (billStatus == "null") billStatus = null; } catch { }
            try { radioSelection = Request.QueryString["selectionType"]; } catch { }
        }

        /// <summary>
        /// Re-encodes the image as JPEG whatever its original format and returns the encoded bytes.
        /// </summary>
        public byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                imageIn.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }
    }
}
