/*
 * Serves a repair bill as an inline PDF. Page_PreInit connects db and parses the query string,
 * then GenerateReport handles only the "repairBill" selection and writes a message for any other.
 * The bill number is resolved inside the parameter callback, after the template is loaded and
 * refreshed. It starts from fromBill and steps to the previous or next existing repair when
 * billStatus asks for it.
 */
using System;
using System.Web.UI;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using WebAPI.Models;

namespace WebAPI.Rpt
{
    public partial class Repairing : System.Web.UI.Page
    {
        public string billStatus = null;
        public string radioSelection = null;
        public int? fromBill = null;
        public int? toBill = null;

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

            if (radioSelection == "repairBill")
            {
                reportPath = Server.MapPath("~/Reports/Repairing/RepairingBillRpt.rpt");
                ExportCrystalReport(reportPath, rpt =>
                {
                    int? repairBillNumber = GetRepairBillNumber();
                    // Because this runs inside configure, a failing lookup query throws out of
                    // ExportCrystalReport and reaches the error message in Page_PreInit.
                    rpt.SetParameterValue("@RepairingNo", repairBillNumber);
                }, "RepairingReport");
            }
            else
            {
                Response.Write("Invalid report selection.");
            }
        }

        private int? GetRepairBillNumber()
        {
            var billDAL = new DAL.AccountDAL();
            // Starts from fromBill, which is 0 when the key is missing and null only when the
            // value is not a number.
            int? billNumber = fromBill;

            if (billStatus == "p")
            {
                // The bound is tested before each decrement, so the walk goes no lower than 0.
                // From 3, with 2 and 1 missing, it checks 2, 1 and 0 and ends at 0; a null number
                // skips the loop.
                while (billNumber > 0 && !billDAL.isExist("SELECT * FROM Repairing WHERE RepairingNo=" + --billNumber)) { }
            }
            else if (billStatus == "n")
            {
                // Moves to the smallest RepairingNo above the current one, keeping the number when
                // none is higher.
                billNumber = FindNextBillNo("SELECT MIN(RepairingNo) FROM Repairing WHERE RepairingNo > @No", billNumber);
            }

            return billNumber;
        }

        private int? FindNextBillNo(string sql, int? billNumber)
        {
            using (var conn = new SqlConnection(DAL.DALHelper.ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.Add(new SqlParameter("@No", SqlDbType.Int) { Value = (object)billNumber ?? DBNull.Value });
                conn.Open();
                object next = cmd.ExecuteScalar();
                return next == null || next == DBNull.Value ? billNumber : Convert.ToInt32(next);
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
                rpt.Load(reportPath);
                db.ReportDatabaseLogin(rpt);
                rpt.Refresh();

                configure(rpt);

                rpt.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        private void ParseQueryStrings()
        {
            try { fromBill = Convert.ToInt32(Request.QueryString["fromBill"]); } catch { }
            try { toBill = Convert.ToInt32(Request.QueryString["toBill"]); } catch { }
            try { billStatus = Request.QueryString["billStatus"]; if (billStatus == "null") billStatus = null; } catch { }
            // Unlike the other fields, here the text "null" becomes null, which GenerateReport
            // then treats as an invalid selection.
            try { radioSelection = Request.QueryString["selectionType"]; if (radioSelection == "null") radioSelection = null; } catch { }
        }
                 
        /// <summary>
        /// Sets each installed printer name in turn and returns the first one the settings report
        /// as default, or an empty string when none is.
        /// </summary>
        private string GetDefaultPrinter()
        {
            var settings = new System.Drawing.Printing.PrinterSettings();
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                settings.PrinterName = printer;
                if (settings.IsDefaultPrinter)
                    return printer;
            }
            return string.Empty;
        }   

    }
}
