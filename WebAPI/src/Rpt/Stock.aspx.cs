/*
 * Serves stock reports as PDFs written straight into the HTTP response, choosing the report from
 * the selectionType query value. Page_PreInit connects through the page's ApplicationDbContext,
 * fills the public fields from the query string, and then calls GenerateReport. GenerateReport
 * maps the selection to an .rpt file and a lambda that supplies that report's inputs. Most
 * selections go through ExportCrystalReport, which loads the report, logs it in through db,
 * refreshes it and then applies the lambda. The card and tag-history selections use
 * ExportWithDataset instead, which runs a stored procedure itself, attaches item images as JPEG
 * bytes and binds the result table. Any exception from report generation is written to the
 * response as text.
 */
using BusinesEntities;
using CrystalDecisions.Shared;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DAL;
using WebAPI.Models;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;

namespace WebAPI.Rpt
{
    /// <summary>
    /// ASP.NET creates a new page instance for each request, so these fields hold only the current
    /// request's parsed inputs.
    /// </summary>
    public class Stock : System.Web.UI.Page
    {
        /// <summary>
        /// Only ParseQueryStrings sets these. A missing query key becomes 0 or DateTime.MinValue
        /// rather than null, while unparsable text leaves the field null.
        /// </summary>
        public DateTime? fromDate, toDate;
        public int? karat;
        public string accCode;
        public string tagNo;
        public string itemType;
        public string KaratType;
        public string WorkerChildCode;
        public string GiveReceive;
        public string radioSelection;
        public string designNo;
        public int? ItemId;
        public int? designId;
        public int? StockNo;
        public int? ScanId;
        public decimal? fromWeight;
        public decimal? toWeight;
        /// <summary>
        /// Only the stockCalculator selection reads these values.
        /// </summary>
        public decimal? NetWeight, Kaat, PureWeight, ItemRate, ItemPrice;
        public int? BranchId;
        public int? RackNo;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;

        /// <summary>
        /// ConnectToSqlServer must run on this context before ExportCrystalReport uses it for
        /// ReportDatabaseLogin, and Page_PreInit keeps that order.
        /// </summary>
        ApplicationDbContext db = new ApplicationDbContext();



        /// <summary>
        /// All the work happens in PreInit, the earliest page event. Only GenerateReport is inside
        /// the try, so a failure in ConnectToSqlServer is not turned into the text message.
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
            string reportPath = string.Empty;

            // A null or unrecognised selectionType falls to default, which writes plain text
            // instead of a PDF.
            switch (radioSelection)
            {
                case "detailStock":
                    // ResolveStockReportPath throws when the file is missing. For this selection
                    // that error reaches the catch in Page_PreInit as "Error generating report:
                    // ...", not the "Report not found" text.
                    reportPath = ResolveStockReportPath("detailStock", itemType);
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        // These three item types use reports that take only a date range and a
                        // branch. Every other item type, Stock-Transfer included, gets the full
                        // filter set below.
                        if (itemType == "Galai" || itemType == "Scrap-Transfer" || itemType == "StockGoldBalance")
                        {
                            rpt.SetParameterValue("@DFrom", fromDate);
                            rpt.SetParameterValue("@DTo", toDate);
                            // This branch rule repeats across the reports. When DALHelper.isBranch
                            // converts to a positive integer, the query's BranchId is sent;
                            // otherwise branch 1 is forced. For example, isBranch 0 with
                            // branchId=5 in the query still sends 1.
                            rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                        }
                        else
                        {
                            rpt.SetParameterValue("@ItemId", ItemId);
                            rpt.SetParameterValue("@designId", designId);
                            rpt.SetParameterValue("@DesignNo", designNo);
                            rpt.SetParameterValue("@StockNo", StockNo);
                            rpt.SetParameterValue("@karat", karat);
                            rpt.SetParameterValue("@ItemType", itemType);
                            rpt.SetParameterValue("@WorkerChildCode", WorkerChildCode);
                            rpt.SetParameterValue("@DFrom", fromDate);
                            rpt.SetParameterValue("@DTo", toDate);
                            rpt.SetParameterValue("@fromWeight", fromWeight);
                            rpt.SetParameterValue("@toWeight", toWeight);
                            rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                        }
                    }, "Stock");
                    break;

                // The tag list filters only by branch and item, so any dates, weights or karat in
                // the query are ignored.
                case "tagList":
                    reportPath = Server.MapPath("~/Reports/Stock/TagList.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                        rpt.SetParameterValue("@ItemId", ItemId);
                    }, "TagList");
                    break;

                case "cardreport":
                    reportPath = Server.MapPath("~/Reports/Stock/CardReport.rpt");
                    // The card and tag-history reports are filled from a stored procedure with the
                    // same name as the table, not through the report's own database login.
                    ExportWithDataset(reportPath, "CardReport", "CardReport", cmd =>
                    {
                        cmd.Parameters.Add(new SqlParameter("@tagNo", tagNo));
                    });
                    break;

                case "tagHistory":
                    reportPath = Server.MapPath("~/Reports/Stock/TagHistory.rpt");
                    ExportWithDataset(reportPath, "TagHistory", "TagHistory", cmd =>
                    {
                        cmd.Parameters.Add(new SqlParameter("@tagNo", tagNo));
                        // Only under one specific brand name does the procedure receive the extra
                        // date, account and branch arguments. BranchId is passed here as parsed,
                        // without the isBranch rule used elsewhere.
                        if (DALHelper.BrandName == "rallario")
                        {
                            cmd.Parameters.Add(new SqlParameter("@DFrom", fromDate));
                            cmd.Parameters.Add(new SqlParameter("@DTo", toDate));
                            cmd.Parameters.Add(new SqlParameter("@ChildCode", accCode));
                            cmd.Parameters.Add(new SqlParameter("@BranchId", BranchId));
                        }
                    });
                    break;

                // The calculator report is built purely from the five values in the query, and no
                // branch is sent.
                case "stockCalculator":
                    reportPath = Server.MapPath("~/Reports/RateCalculator.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@NetWeight", NetWeight);
                        rpt.SetParameterValue("@Kaat", Kaat);
                        rpt.SetParameterValue("@PureWeight", PureWeight);
                        rpt.SetParameterValue("@ItemRate", ItemRate);
                        rpt.SetParameterValue("@ItemPrice", ItemPrice);
                    }, "StockCalculator");
                    break;

                case "completeStock":
                    reportPath = Server.MapPath("~/Reports/Stock/CompleteStockRpt.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                        if (DALHelper.BrandAddress == "belverio")
                        {
                            rpt.SetParameterValue("@ItemType", itemType);
                        }
                    }, "CompleteStockRpt");
                    break;

                case "comprehensiveStock":
                    reportPath = Server.MapPath("~/Reports/Stock/StockCom.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        // This report names its date parameters @datef and @datet rather than
                        // @DFrom and @DTo.
                        rpt.SetParameterValue("@datef", fromDate);
                        rpt.SetParameterValue("@datet", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                        if (DALHelper.BrandAddress == "belverio")
                        {
                            rpt.SetParameterValue("@ItemType", itemType);
                        }
                    }, "StockCom");
                    break;

                case "stockDamage":
                    reportPath = Server.MapPath("~/Reports/Stock/StockDamage.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@ItemId", ItemId);
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@DesignNo", designNo);
                        rpt.SetParameterValue("@WeightFrom", fromWeight);
                        rpt.SetParameterValue("@WeightTo", toWeight);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "StockCom");
                    break;

                case "completeStockKarat":
                    reportPath = Server.MapPath("~/Reports/Stock/CompleteStockKarat_ItemRpt.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@karat", karat);
                        rpt.SetParameterValue("@ItemId", ItemId);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "CompleteStockKarat_ItemRpt");
                    break;

                case "completeStockSummary":
                    reportPath = Server.MapPath("~/Reports/Stock/StockSummary.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@Karat", karat);
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "CompleteStockKarat_ItemRpt");
                    break;

                case "stockEdit":
                    reportPath = Server.MapPath("~/Reports/Stock/StockEdit.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        rpt.SetParameterValue("@TagNo", tagNo);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "CompleteStockKarat_ItemRpt");
                    break;

                case "stockCheck":
                    reportPath = Server.MapPath("~/Reports/Stock/StockCheck.rpt");
                    ExportCrystalReport(reportPath, rpt =>
                    {
                        // The query key ScanNo is what arrives here as ScanId.
                        rpt.SetParameterValue("@ScanId", ScanId);
                        rpt.SetParameterValue("@ItemId", ItemId);
                        rpt.SetParameterValue("@RackNo", RackNo);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                    }, "StockCheck");
                    break;

                default:
                    Response.Write("Invalid report selection.");
                    break;
            }
        }

        /// <summary>
        /// Only the detailStock type is recognised; any other value throws ArgumentException. The
        /// checks run in order, so Silver is matched before any brand test, and Diamond gets its
        /// own report only under one brand address. An unmatched or null itemType, such as Diamond
        /// under any other address, falls back to Stock.rpt.
        /// </summary>
        private string ResolveStockReportPath(string reportType = "detailStock", string itemType = "")
        {
            string reportPath = string.Empty;

            if (reportType == "detailStock")
            {
                if (itemType == "Silver")
                    reportPath = Server.MapPath("~/Reports/Stock/StockSilver.rpt");
                else if (DALHelper.BrandAddress == "belverio" && itemType == "Diamond")
                    reportPath = Server.MapPath("~/Reports/Stock/StockDiamond.rpt");
                else if (itemType == "Stock-Transfer")
                    reportPath = Server.MapPath("~/Reports/Stock/StockTransfer.rpt");
                else if (itemType == "StockGoldBalance")
                    reportPath = Server.MapPath("~/Reports/Stock/StockGoldBalance.rpt");
                else if (itemType == "Scrap-Transfer")
                    reportPath = Server.MapPath("~/Reports/Stock/ScrapTransfer.rpt");
                else if (itemType == "Galai")
                    reportPath = Server.MapPath("~/Reports/Stock/Galai.rpt");
                else
                    reportPath = Server.MapPath("~/Reports/Stock/Stock.rpt");
            }
            else
            {
                throw new ArgumentException("Invalid report type.");
            }

            if (!File.Exists(reportPath))
            {
                throw new FileNotFoundException("Report file not found at " + reportPath);
            }
            return reportPath;
        }

        /// <summary>
        /// This is the export path for parameter-driven reports. Steps run in a fixed order: load,
        /// log the report's connections in through db, Refresh, then call configure so its
        /// parameter values are the ones in place when the PDF is exported inline (asAttachment
        /// false) under fileName. A missing file writes a text message and returns without
        /// exporting.
        /// </summary>
        private void ExportCrystalReport(string reportPath, Action<ReportDocument> configure, string fileName)
        {
            if (!File.Exists(reportPath))
            {
                Response.Write("Report not found: " + reportPath);
                return;
            }

            using (var rpt = new ReportDocument())
            {
                rpt.Load(reportPath);
                db.ReportDatabaseLogin(rpt);
                rpt.Refresh();

                configure(rpt);
                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, fileName);
                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        /// <summary>
        /// Builds the report's data itself. It runs spName as a stored procedure on a new
        /// connection from DALHelper.ConnectionString and fills a table named tableName. It then
        /// adds JPEG bytes for each row's image, binds that table as the report source and exports
        /// an inline PDF named tableName.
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

                DataSet ds = new DataSet();
                // The table is created empty first, so Fill loads the procedure's columns into
                // this name and the later lookups by tableName find it.
                ds.Tables.Add(tableName);

                using (var cmd = new SqlCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    configureCmd(cmd);

                    // Fill opens and closes the connection itself when it is closed, which is why
                    // conn is never opened explicitly.
                    SqlDataAdapter sda = new SqlDataAdapter(cmd);
                    sda.Fill(ds.Tables[tableName]);
                }

                // This guarantees a byte[] Image column for the report to bind, even when the
                // procedure returns none.
                if (!ds.Tables[tableName].Columns.Contains("Image"))
                {
                    ds.Tables[tableName].Columns.Add(new DataColumn("Image", typeof(byte[])));
                }

                foreach (DataRow row in ds.Tables[tableName].Rows)
                {
                    // The result must contain an ImageName column, because indexing a missing
                    // column throws. A DBNull name becomes an empty string, giving the ~/Image/
                    // folder path itself. File.Exists reports false for a folder, so that row's
                    // Image stays empty.
                    string imgPath = Server.MapPath("~/Image/" + row["ImageName"]?.ToString());
                    if (File.Exists(imgPath))
                    {
                        // Image.FromFile keeps the file locked until it is disposed, so the using
                        // block releases it right after conversion.
                        using (System.Drawing.Image img = System.Drawing.Image.FromFile(imgPath))
                        {
                            row["Image"] = imageToByteArray(img);
                        }
                    }
                }

                ds.AcceptChanges();
                rpt.SetDataSource(ds.Tables[tableName]);

                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, tableName);
            }
        }

        /// <summary>
        /// Each read is wrapped so that one bad value cannot stop the request. Convert maps a
        /// missing key (a null string) to 0, 0m or DateTime.MinValue without throwing, so absent
        /// numbers become 0, not null. Only unparsable text, such as karat=abc, throws and leaves
        /// the field null. String fields turn the literal text "null" into null.
        /// </summary>
        private void ParseQueryStrings()
        {
            try { fromDate = Convert.ToDateTime(Request.QueryString["fromDate"]); } catch { }
            try { toDate = Convert.ToDateTime(Request.QueryString["toDate"]); } catch { }
            try { karat = Convert.ToInt32(Request.QueryString["karat"]); } catch { }
            try { ItemId = Convert.ToInt32(Request.QueryString["item"]); } catch { }
            try { BranchId = Convert.ToInt32(Request.QueryString["branchId"]); } catch { }
            try { RackNo = Convert.ToInt32(Request.QueryString["rackNo"]); } catch { }
            try
            {
                designId = Convert.ToInt32(Request.QueryString["designId"]);
            }
            catch { }
            try
            {
                designNo = Request.QueryString["designNo"];
                if (designNo == "null") designNo = null;
            }
            catch { }

            try
            {
                accCode = Request.QueryString["accountCode"];
                if (accCode == "null") accCode = null;
            }
            catch { }

            try
            {
                itemType = Request.QueryString["itemType"];
                if (itemType == "null") itemType = null;
            }
            catch { }

            try
            {
                KaratType = Request.QueryString["KaratType"];
                if (KaratType == "null") KaratType = null;
            }
            catch { }

            try
            {
                WorkerChildCode = Request.QueryString["WorkerChildCode"];
                if (WorkerChildCode == "null") WorkerChildCode = null;
            }
            catch { }

            try
            {
                GiveReceive = Request.QueryString["GiveReceive"];
                if (GiveReceive == "null") GiveReceive = null;
            }
            catch { }

            try
            {
                tagNo = Request.QueryString["TagNo"];
                if (tagNo == "null") tagNo = null;
            }
            catch { }

            try { radioSelection = Request.QueryString["selectionType"]; } catch { }
            try { StockNo = Convert.ToInt32(Request.QueryString["StockNo"]); } catch { }
            try { ScanId = Convert.ToInt32(Request.QueryString["ScanNo"]); } catch { }
            try { fromWeight = Convert.ToDecimal(Request.QueryString["fromWeight"]); } catch { }
            try { toWeight = Convert.ToDecimal(Request.QueryString["toWeight"]); } catch { }

            // These five values are parsed as one group. If Kaat is unparsable, PureWeight,
            // ItemRate and ItemPrice are never read and stay null, while NetWeight keeps its
            // value.
            try
            {
                NetWeight = Convert.ToDecimal(Request.QueryString["NetWeight"]);
                Kaat = Convert.ToDecimal(Request.QueryString["Kaat"]);
                PureWeight = Convert.ToDecimal(Request.QueryString["PureWeight"]);
                ItemRate = Convert.ToDecimal(Request.QueryString["ItemRate"]);
                ItemPrice = Convert.ToDecimal(Request.QueryString["ItemPrice"]);
            }
            catch { }
        }

        /// <summary>
        /// Re-encodes any source image format as JPEG and returns the encoded bytes.
        /// ExportWithDataset stores these bytes in each row's Image column.
        /// </summary>
        public byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                imageIn.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        private string GetDefaultPrinter()
        {
            System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                settings.PrinterName = printer;
                if (settings.IsDefaultPrinter)
                {
                    return printer;
                }
            }
            return string.Empty;
        }
    }
}
