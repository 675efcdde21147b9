/*
 * Serves a voucher bill as an inline PDF for one bill number and branch read from the query
 * string. Page_PreInit connects db and parses the query string into the fields, then builds the
 * report. Only report generation sits inside the try, so any exception it raises is written to the
 * response as text instead of a PDF. The same db instance is later given each loaded report for
 * its database login.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data.SqlClient;
using System.Drawing.Printing;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using WebAPI.Models;
using System.Drawing.Imaging;

namespace WebAPI.Rpt
{
    public partial class Payment : System.Web.UI.Page
    {
        public string CurrencyDetail;
        public string GoldDetail;

        public int? CurrencyTrId = null;
        public int? GoldTrId = null;
        public int? BranchId = null;
        public int? BillNo = null;
        public string radioSelection;
        private readonly ApplicationDbContext db = new ApplicationDbContext();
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

            // Only the selectionType value "voucherBill" produces a report; any other value,
            // including a missing one, writes a plain message.
            if (radioSelection == "voucherBill")
            {
                reportPath = Server.MapPath("~/Reports/VoucherBill.rpt");
                ExportCrystalReport(reportPath, rpt =>
                {
                    rpt.SetParameterValue("@BillNo", BillNo);
                    rpt.SetParameterValue("@BranchId", BranchId);
                }, "Voucher");
            }
            else
            {
                Response.Write("Invalid report selection.");
            }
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
                // The steps run in this order: load the template, hand it to db for the database
                // login, refresh, let the caller set parameters, then export the PDF inline (not
                // as an attachment) with fileName as its name.
                rpt.Load(reportPath);
                db.ReportDatabaseLogin(rpt);
                rpt.Refresh();

                configure(rpt);

                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        private void ParseQueryStrings()
        {
            try { CurrencyDetail = Request.QueryString["CurrencyDetail"]; } catch { CurrencyDetail = null; }
            try { GoldDetail = Request.QueryString["GoldDetail"]; } catch { GoldDetail = null; }
            // Convert.ToInt32 returns 0 for a null string, so an absent billNo or branchId becomes
            // 0; only a non-numeric value throws and leaves the field null.
            try { BillNo = Convert.ToInt32(Request.QueryString["billNo"]); } catch { BillNo = null; }
            try { BranchId = Convert.ToInt32(Request.QueryString["branchId"]); } catch { BranchId = null; }
            try { radioSelection = Request.QueryString["selectionType"]; } catch { }
        }
    }
}
