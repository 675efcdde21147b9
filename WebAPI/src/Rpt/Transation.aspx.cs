/*
 * Serves transaction and account reports as inline PDFs, choosing the report from the
 * selectionType query value. Page_PreInit connects through db, reads the dates, branch, account
 * code and selection from the query string, and then runs GenerateReport. GenerateReport picks a
 * report under the Reports folder and a lambda that sets its parameters. ExportCrystalReport then
 * loads, logs in, refreshes and exports that report. For GoldPurchaseSale, the account code also
 * chooses between three reports. Exceptions from report generation are written to the response as
 * text.
 */
using BusinesEntities;
using CrystalDecisions.CrystalReports.Engine;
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
using System.Drawing;
using System.Drawing.Imaging;

namespace WebAPI.Rpt
{
    public class Transation : System.Web.UI.Page
    {
        public DateTime? fromDate, toDate;
        public string accCode;
        public string radioSelection;
        public int? BranchId;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected CrystalDecisions.Web.CrystalReportViewer CrystalReportViewer1;

        ApplicationDbContext db = new ApplicationDbContext();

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
            switch (radioSelection)
            {
                case "transaction":
                    // Server.MapPath resolves these relative paths against the current request's
                    // directory, so "../Reports" leads out of the page's folder into Reports.
                    ExportCrystalReport("../Reports/Trans_LogRpt.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@ChildCode", accCode);
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                    }, "Trans_LogRpt");
                    break;

                case "CustomersList":
                    // The lambda sets nothing, so this report is exported with no parameter values
                    // taken from the query string.
                    ExportCrystalReport("../Reports/CustomersList.rpt", rpt =>
                    {
                    }, "Customers_List");
                    break;

                case "GoldPurchaseSale":
                    HandleGoldPurchaseSale();
                    break;

                case "DailyReport":
                    ExportCrystalReport("../Reports/DailyReport.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        // The query's branchId is sent only when DALHelper.isBranch converts to a
                        // positive integer; otherwise 1 is sent.
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);

                    }, "DailyReport");
                    break;

                case "cashCRCP":
                    ExportCrystalReport("../Reports/cashCRCP.rpt", rpt =>
                    {
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                        rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);

                    }, "cashCRCP");
                    break;

                default:
                    Response.Write("Invalid report selection.");
                    break;
            }
        }

        private void HandleGoldPurchaseSale()
        {
            if (accCode == "Deleted Vouchers")
            {
                ExportCrystalReport("../Reports/DeletedVouchers.rpt", rpt =>
                {
                    rpt.SetParameterValue("@DFrom", fromDate);
                    rpt.SetParameterValue("@DTo", toDate);
                    rpt.SetParameterValue("@BranchId", Convert.ToInt32(DALHelper.isBranch) > 0 ? BranchId : 1);
                }, "DeletedVouchers");
            }
            else if (accCode == "TrailBalance")
            {
                ExportCrystalReport("../Reports/TrailBalance.rpt", rpt =>
                {
                    rpt.SetParameterValue("@DFrom", fromDate);
                    rpt.SetParameterValue("@DTo", toDate);
                }, "TrailBalance");
            }
            else
            {
                ExportCrystalReport("../Reports/GoldPurchaseSale.rpt", rpt =>
                {
                    rpt.SetParameterValue("@ChildCode", accCode);
                    rpt.SetParameterValue("@DFrom", fromDate);
                    rpt.SetParameterValue("@DTo", toDate);
                }, "GoldPurchaseSale");
            }
        }

        /// <summary>
        /// Maps the relative path and, if the file is missing, writes a text message and stops.
        /// Otherwise it loads, logs in through db and refreshes before configure sets the
        /// parameters, then exports an inline PDF under fileName.
        /// </summary>
        private void ExportCrystalReport(string reportPath, Action<ReportDocument> configure, string fileName)
        {
            string fullPath = Server.MapPath(reportPath);
            if (!File.Exists(fullPath))
            {
                Response.Write("Report not found: " + fullPath);
                return;
            }

            using (var rpt = new ReportDocument())
            {
                rpt.Load(fullPath);
                db.ReportDatabaseLogin(rpt);
                rpt.Refresh();

                configure(rpt);

                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        /// <summary>
        /// Errors are swallowed one field at a time. A missing date or branch key converts to
        /// DateTime.MinValue or 0 instead of null, and an unparsable value leaves the field null.
        /// The literal text "null" for accountCode becomes null, which HandleGoldPurchaseSale then
        /// routes to GoldPurchaseSale.
        /// </summary>
        private void ParseQueryStrings()
        {
            try { fromDate = Convert.ToDateTime(Request.QueryString["fromDate"]); } catch { }
            try { toDate = Convert.ToDateTime(Request.QueryString["toDate"]); } catch { }
            try { BranchId = Convert.ToInt32(Request.QueryString["branchId"]); } catch { }
            try
            {
                accCode = Request.QueryString["accountCode"];
                if (accCode == "null") accCode = null;
            }
            catch { }
            try { radioSelection = Request.QueryString["selectionType"]; } catch { }
        }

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
