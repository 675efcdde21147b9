/*
 * Renders sale reports as PDF directly into the HTTP response, choosing a Crystal Reports template
 * and its parameters from query-string values. At PreInit the page connects the database context,
 * fills its public fields from the query string, and then GenerateReport dispatches on the
 * selection type. The handlers share those fields and pass them either as report parameters
 * through ExportCrystalReport or as stored-procedure parameters through ExportWithDataset. The two
 * paths differ in who fetches the data: the first logs the report into the database and lets the
 * report query, and the second runs the procedure itself and hands the report a filled table.
 * Exceptions raised while generating a report are written to the response as plain text.
 */
using DAL;
using System;
using System.Data;
using System.Data.SqlClient;

namespace WebAPI.Rpt
{
    public partial class Sale : System.Web.UI.Page
    {
        /// <summary>
        /// Filled by ParseQueryStrings. A missing fromDate gives DateTime.MinValue rather than
        /// null, because Convert.ToDateTime of a null string returns that value. Only unparsable
        /// text leaves the field null.
        /// </summary>
        public DateTime? fromDate;
        public DateTime? toDate;
        public int? karat;
        public string ItemType;
        public string accCode;
        public string saleMenAccountCode;
        public string saleType;
        public string billStatus;
        /// <summary>
        /// Holds the raw selectionType value. GenerateReport switches on it, and any unmatched
        /// value, including null, reaches the invalid-selection message.
        /// </summary>
        public string radioSelection;
        public int? ItemId;
        public int? designId;
        public string designNo;
        public string BillBook;
        public int? fromBill;
        public int? toBill;
        /// <summary>
        /// Sent to reports only when DALHelper.isBranch converts to a positive number; otherwise
        /// every report gets branch 1. This field stays null if branchId was absent or not numeric.
        /// </summary>
        public int? BranchId;
        /// <summary>
        /// Created once per page request. It is connected in Page_PreInit and used by
        /// ExportCrystalReport to log report tables into the database.
        /// </summary>
        WebAPI.Models.ApplicationDbContext db = new Models.ApplicationDbContext();

        /// <summary>
        /// Connecting and parsing happen outside the try, so only failures from GenerateReport
        /// become the plain-text error. Parsing swallows its own conversion errors field by field.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            db.ConnectToSqlServer();
            ParseQueryStrings();

            try
            {
                GenerateReport();
            }
            catch (Exception ex)
            {
                Response.Write("Error generating report: " + ex.Message);
            }
        }

        private void GenerateReport()
        {
            // Most summary cases pass only the date range and branch. saleProfitLoss also passes
            // the salesman code, and saleReturn passes only the branch. Four selections share
            // HandleSaleReports, and saleBill has its own handler.
            switch (radioSelection)
            {
                case "completeSale":
                case "saleSelection":
                case "saleRange":
                case "saleBillBook":
                    HandleSaleReports();
                    break;

                case "saleSummaryKarat":
                    // The branch conditional yields an int?: BranchId (possibly null) when
                    // branches are enabled, otherwise 1.
                    ExportCrystalReport("../Reports/Sale/SaleSummryByKarat.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleSummryByKarat");
                    break;
                case "saleSummaryItem":
                    ExportCrystalReport("../Reports/Sale/SaleSummryByItem.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleSummryByItem");
                    break;

                case "saleSummarySaleType":
                    ExportCrystalReport("../Reports/Sale/SaleSummryByType.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleSummryByType");
                    break;

                case "saleReceiveable":
                    ExportCrystalReport("../Reports/Sale/SaleReceiveableRpt.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleReceiveableRpt");
                    break;

                case "saleSplit":
                    // Unlike the other summaries, this template sits directly under Reports rather
                    // than Reports/Sale.
                    ExportCrystalReport("../Reports/SaleSplit.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleSplit");
                    break;

                case "saleProfitLoss":
                    ExportCrystalReport("../Reports/Sale/SalesProfitLose.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@saleMenAccountCode", saleMenAccountCode);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SalesProfitLose");
                    break;

                case "saleBill":
                    HandleSaleBill();
                    break;

                case "saleEdit":
                    ExportCrystalReport("../Reports/Sale/SaleEdit.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleEdit");
                    break;

                case "saleDelete":
                    ExportCrystalReport("../Reports/Sale/SaleDelete.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleDelete");
                    break;

                case "saleReturn":
                    ExportCrystalReport("../Reports/Sale/SaleReturn.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "SaleReturn");
                    break;

                default:
                    Response.Write("Invalid report selection.");
                    break;
            }
        }
        /// <summary>
        /// Picks a template from the sale type, item type and brand. Each branch exports at most
        /// one report and then stops.
        /// </summary>
        private void HandleSaleReports()
        {
            // For range and bill-book selections, nothing is rendered when both fromBill and
            // billBook are absent, so the response carries no report output. Either value being
            // present lets processing continue.
            if ((radioSelection == "saleRange" || radioSelection == "saleBillBook") &&
                (fromBill == null && BillBook == null))
                return;
            // The scrap and repairing types are checked first, and each returns after exporting
            // its own report, so ItemType and brand have no effect on them. Only the Scrap Gold
            // ledger receives karat.
            if (saleType == "Scrap Gold")
            {
                ExportCrystalReport("../Reports/Sale/ScrapGoldLedger.rpt", rpt =>
                {
                    rpt.SetParameterValue("@karat", karat);
                    rpt.SetParameterValue("@DFrom", fromDate);
                    rpt.SetParameterValue("@DTo", toDate);
                    rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                }, "salereport");
                return;
            }
            if (saleType == "Scrap Gold Bar")
            {
                ExportCrystalReport("../Reports/Sale/ScrapGoldBarLedger.rpt", rpt =>
                {
                    rpt.SetParameterValue("@DFrom", fromDate);
                    rpt.SetParameterValue("@DTo", toDate);
                    rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                }, "ScrapGoldBarLedger");
                return;
            }
            if (saleType == "Repairing")
            {
                ExportCrystalReport("../Reports/Sale/Repairing.rpt", rpt =>
                {
                    rpt.SetParameterValue("@DFrom", fromDate);
                    rpt.SetParameterValue("@DTo", toDate);
                    rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                }, "RepairingReport");
                return;
            }

            // Any ItemType other than exactly Silver, including null, uses the general sale
            // template.
            string reportPath = ItemType == "Silver" ? "../Reports/Sale/SilverSaleReport.rpt" : "../Reports/Sale/SaleReport.rpt";

            // For these two brand names, the rows come from the SaleReports stored procedure with
            // the same values the report would take. Other brands let the template query through
            // its own database login.
            if (DALHelper.BrandName == "rallario" || DALHelper.BrandName == "Daltafen")
            {
                ExportWithDataset(reportPath, "SaleReports", "SaleReports", cmd =>
                {
                    ConfigureSaleReportCommand(cmd);
                }, "SaleReport");
            }
            else
            {
                ExportCrystalReport(reportPath, rpt =>
                {
                    ConfigureSaleReportParameters(rpt);
                }, "SaleReport");
            }
        }

        /// <summary>
        /// Prints a single invoice. When billStatus is p, it first swaps fromBill for the previous
        /// existing sale number.
        /// </summary>
        private void HandleSaleBill()
        {
            // Only fromBill identifies the bill; toBill plays no part here.
            int? saleNo = fromBill;

            // Step back to the nearest earlier invoice number that exists
            if (billStatus == "p" && saleNo.HasValue)
            {
                using (var conn = new SqlConnection(DALHelper.ConnectionString))
                using (var cmd = new SqlCommand("select max(SaleNo) from Sales where SaleNo < @SaleNo", conn))
                {
                    cmd.Parameters.Add("@SaleNo", SqlDbType.Int).Value = saleNo.Value;
                    conn.Open();
                    object previous = cmd.ExecuteScalar();
                    // ExecuteScalar returns DBNull when no smaller SaleNo exists, and the code
                    // then falls back to plain subtraction. For example, fromBill 120 with sales
                    // 117 and 120 gives 117, and fromBill 5 with no earlier sale gives 4.
                    saleNo = (previous == null || previous == DBNull.Value) ? saleNo - 1 : Convert.ToInt32(previous);
                }
            }
            // Only billStatus small selects the compact template. The value p and every other
            // value use the full bill layout.
            string reportPath = billStatus == "small" ? "../Reports/Sale/SSaleBillRpt.rpt" : "../Reports/Sale/SaleBillRpt.rpt";

            // An isDataset value of zero lets the report query through its login. Any other value
            // runs the SaleBillRpt procedure here and supplies the resulting table.
            if (Convert.ToInt32(DALHelper.isDataset) == 0)
            {
                ExportCrystalReport(reportPath, rpt =>
                {
                    rpt.SetParameterValue("@SaleNo", saleNo);
                    rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                }, "SaleBill");
            }
            else
            {
                ExportWithDataset(reportPath, "SaleBillRpt", "SaleBillRpt", cmd =>
                {
                    // The cast to object selects the name/value SqlParameter constructor, so
                    // saleNo is sent as the parameter's value.
                    cmd.Parameters.Add(new SqlParameter("@SaleNo", (object)saleNo));
                    cmd.Parameters.Add(new SqlParameter("@BranchId", (object)(Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1)));
                }, "SaleBill");
            }
        }

        /// <summary>
        /// Supplies the same thirteen values as ConfigureSaleReportParameters, under the same
        /// names. A parameter added to one should be added to the other so that both brand paths
        /// agree. Fields that are null become parameters whose Value is null, which ADO.NET does
        /// not send, so the procedure's own default applies for them.
        /// </summary>
        private void ConfigureSaleReportCommand(SqlCommand cmd)
        {
            cmd.Parameters.AddWithValue("@ItemId", ItemId);
            cmd.Parameters.AddWithValue("@DesignNo", designNo);
            cmd.Parameters.AddWithValue("@karat", karat);
            cmd.Parameters.AddWithValue("@ItemType", ItemType);
            cmd.Parameters.AddWithValue("@DFrom", fromDate);
            cmd.Parameters.AddWithValue("@DTo", toDate);
            cmd.Parameters.AddWithValue("@AccCode", accCode);
            cmd.Parameters.AddWithValue("@saleMenAccountCode", saleMenAccountCode);
            cmd.Parameters.AddWithValue("@saleType", saleType);
            cmd.Parameters.AddWithValue("@BillBook", BillBook);
            cmd.Parameters.AddWithValue("@SaleNofrom", fromBill);
            cmd.Parameters.AddWithValue("@SaleNoto", toBill);
            cmd.Parameters.AddWithValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
        }
        /// <summary>
        /// Mirrors ConfigureSaleReportCommand name for name, for templates that fetch their own
        /// data.
        /// </summary>
        private void ConfigureSaleReportParameters(CrystalDecisions.CrystalReports.Engine.ReportDocument rpt)
        {
            rpt.SetParameterValue("@ItemId", ItemId);
            rpt.SetParameterValue("@DesignNo", designNo);
            rpt.SetParameterValue("@karat", karat);
            rpt.SetParameterValue("@ItemType", ItemType);
            rpt.SetParameterValue("@DFrom", fromDate);
            rpt.SetParameterValue("@DTo", toDate);
            rpt.SetParameterValue("@AccCode", accCode);
            rpt.SetParameterValue("@saleMenAccountCode", saleMenAccountCode);
            rpt.SetParameterValue("@saleType", saleType);
            rpt.SetParameterValue("@BillBook", BillBook);
            rpt.SetParameterValue("@SaleNofrom", fromBill);
            rpt.SetParameterValue("@SaleNoto", toBill);
            rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
        }
        /// <summary>
        /// Resolves the template relative to this page and writes a not-found message instead of
        /// throwing when the file is missing. It then loads the template, applies the context's
        /// database login, refreshes, lets the caller set parameters, and streams a PDF inline
        /// rather than as an attachment, named fileName.
        /// </summary>
        private void ExportCrystalReport(string reportPath, Action<CrystalDecisions.CrystalReports.Engine.ReportDocument> configure, string fileName)
        {
            var mappedPath = Server.MapPath(reportPath);
            if (!System.IO.File.Exists(mappedPath))
            {
                Response.Write("Report not found: " + mappedPath);
                return;
            }
            // The using block disposes the loaded document once the export has been written.
            using (var rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument())
            {
                rpt.Load(mappedPath);
                db.ReportDatabaseLogin(rpt);
                rpt.Refresh();
                configure(rpt);
                rpt.ExportToHttpResponse(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        /// <summary>
        /// Runs spName as a stored procedure and gives its rows to the report as a table named
        /// tableName. Callers in this page pass the same name for both. No database login is
        /// applied, because the report receives data instead of querying.
        /// </summary>
        private void ExportWithDataset(string reportPath, string tableName, string spName,
                                       Action<SqlCommand> configureCmd, string fileName)
        {
            var mappedPath = Server.MapPath(reportPath);
            if (!System.IO.File.Exists(mappedPath))
            {
                Response.Write("Report not found: " + mappedPath);
                return;
            }

            using (var rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument())
            using (var conn = new SqlConnection(DALHelper.ConnectionString))
            {
                rpt.Load(mappedPath);
                var dt = new DataTable(tableName);

                using (var cmd = new SqlCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    configureCmd(cmd);
                    using (var adapter = new SqlDataAdapter(cmd))
                        adapter.Fill(dt);
                }

                // Ensure the Image column exists
                if (!dt.Columns.Contains("Image"))
                    dt.Columns.Add("Image", typeof(byte[]));

                // Attach images if available
                foreach (DataRow dr in dt.Rows)
                {
                    // The result set must contain an ImageName column, because the indexer throws
                    // otherwise and the page then shows the error text. A DBNull value converts to
                    // an empty string and is skipped.
                    var imageName = dr["ImageName"]?.ToString();
                    if (!string.IsNullOrEmpty(imageName))
                    {
                        // Names resolve under the site's Image folder. A missing file leaves Image
                        // null, and the row still prints without a picture.
                        var fullPath = System.Web.HttpContext.Current.Server.MapPath("~/Image/" + imageName);
                        if (System.IO.File.Exists(fullPath))
                            dr["Image"] = System.IO.File.ReadAllBytes(fullPath);
                    }
                }

                // Commits the added image values so the rows carry no pending edits when bound.
                dt.AcceptChanges();
                rpt.SetDataSource(dt);
                rpt.ExportToHttpResponse(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        /// <summary>
        /// Each numeric or date field is converted in its own try, so one bad value leaves only
        /// that field unset. Fields checked through SafeQuery stay null when absent. designId has
        /// no such check and becomes 0 when missing, because Convert.ToInt32 of a null string
        /// returns 0. For example, karat=abc leaves karat null, and a missing designId gives 0.
        /// </summary>
        private void ParseQueryStrings()
        {
            try { fromDate = Convert.ToDateTime(Request.QueryString["fromDate"]); } catch { }
            try { toDate = Convert.ToDateTime(Request.QueryString["toDate"]); } catch { }
            try { karat = SafeQuery("karat") == null ? (int?)null : Convert.ToInt32(Request.QueryString["karat"]); } catch { }
            try { designId = Convert.ToInt32(Request.QueryString["designId"]); } catch { }

            designNo = SafeQuery("designNo");

            try { ItemId = SafeQuery("item") == null ? (int?)null : Convert.ToInt32(Request.QueryString["item"]); } catch { }
            try { BranchId = SafeQuery("branchId") == null ? (int?)null : Convert.ToInt32(Request.QueryString["branchId"]); } catch { }

            accCode = SafeQuery("accountCode");
            saleMenAccountCode = SafeQuery("saleMenAccountCode");
            saleType = SafeQuery("saleType");
            BillBook = SafeQuery("billBook");
            ItemType = SafeQuery("ItemType");

            try { fromBill = SafeQuery("fromBill") == null ? (int?)null : Convert.ToInt32(Request.QueryString["fromBill"]); } catch { }
            try { toBill = SafeQuery("toBill") == null ? (int?)null : Convert.ToInt32(Request.QueryString["toBill"]); } catch { }

            billStatus = SafeQuery("billStatus");
            // This value is read without SafeQuery, so a literal null or undefined reaches the
            // switch unchanged and lands in the default case.
            radioSelection = Request.QueryString["selectionType"];
        }

        /// <summary>
        /// Maps empty text and the literal strings null and undefined to null. For example,
        /// karat=undefined leaves karat null instead of failing conversion.
        /// </summary>
        private string SafeQuery(string key)
        {
            string value = Request.QueryString[key];
            return (!string.IsNullOrEmpty(value) && value != "null" && value != "undefined") ? value : null;
        }
    }
}
