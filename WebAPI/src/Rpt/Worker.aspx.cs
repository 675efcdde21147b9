/*
 * Serves worker reports as inline PDFs, choosing the report from selectionType. Page_PreInit
 * connects through db, parses the dates, bill number and child code from the query string, and
 * runs GenerateReport. GenerateReport maps the selection to a report under ../Reports/Worker plus
 * a lambda that sets its parameters. ExportCrystalReport then loads, logs in, refreshes, applies
 * the lambda and exports. Unknown selections and any exception write plain text instead.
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
    public class Worker : System.Web.UI.Page
    {
        public DateTime? fromDate, toDate;
        public string childCode;
        public int? BillNo;
        public string radioSelection;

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
                case "workerSelection":
                    ExportCrystalReport("../Reports/Worker/Worker.rpt", rpt =>
                    {
                        // childCode is null when the query sends no value or the text "null".
                        rpt.SetParameterValue("@ChildCode", childCode);
                        rpt.SetParameterValue("@DFrom", fromDate);
                        rpt.SetParameterValue("@DTo", toDate);
                    }, "Worker");
                    break;

                case "workerBill":
                    ExportCrystalReport("../Reports/Worker/WorkerBill.rpt", rpt =>
                    {
                        // A missing billNo arrives here as 0, because Convert.ToInt32 on a null
                        // string returns 0. Only unparsable text leaves it null.
                        rpt.SetParameterValue("@BillNo", BillNo);
                    }, "WorkerBill");
                    break;

                case "workerSummary":
                    // The summary and list reports take no query-string parameters, and the empty
                    // lambda keeps them on the common export path.
                    ExportCrystalReport("../Reports/Worker/WorkerSummary.rpt", rpt =>
                    {
                    }, "WorkerSummary");
                    break;

                case "workerList":
                    ExportCrystalReport("../Reports/Worker/WorkerList.rpt", rpt =>
                    {
                    }, "WorkerList");
                    break;

                default:
                    Response.Write("Invalid report selection.");
                    break;
            }
        }

        /// <summary>
        /// Follows the same order as the other report pages. A missing file writes text and
        /// returns; otherwise it loads, logs in through db, runs Refresh, applies the parameter
        /// lambda and exports an inline PDF under fileName.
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
        /// Each field is parsed in its own try, so one bad value does not block the rest.
        /// Unparsable dates or numbers stay null, while missing ones become DateTime.MinValue or 0.
        /// </summary>
        private void ParseQueryStrings()
        {
            try { fromDate = Convert.ToDateTime(Request.QueryString["fromDate"]); } catch { }
            try { toDate = Convert.ToDateTime(Request.QueryString["toDate"]); } catch { }
            try { BillNo = Convert.ToInt32(Request.QueryString["billNo"]); } catch { }
            try
            {
                childCode = Request.QueryString["childCode"];
                if (childCode == "null") childCode = null;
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
