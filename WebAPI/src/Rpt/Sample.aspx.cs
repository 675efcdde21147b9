/*
 * Renders the sample report as a PDF into the HTTP response, passing query-string filters to a
 * single Crystal Reports template as parameters. Page_PreInit connects the database context and
 * parses the query string into the public fields, and then GenerateReport accepts three selection
 * values that all lead to the same template. The sample type also rewrites the report's title
 * text. Errors from report generation are written back as plain text.
 */
using DAL;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using CryRpt = CrystalDecisions.CrystalReports.Engine;

namespace WebAPI.Rpt
{
    public partial class Sample : System.Web.UI.Page
    {
        public DateTime? fromDate;
        public DateTime? toDate;
        public int? karat;
        public string itemType;
        public string accCode;
        public string saleMenAccountCode;
        public string sampleType;
        public string radioSelection;
        public int? itemId;
        public int? designId;
        public string designNo;
        /// <summary>
        /// These become 0 rather than null when absent, because Convert.ToDecimal of a null string
        /// returns 0. Only unparsable text leaves them null.
        /// </summary>
        public decimal? weightFrom;
        public decimal? weightTo;

        WebAPI.Models.ApplicationDbContext db = new Models.ApplicationDbContext();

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
            // completeSample, sampleSelection and sampleReturn are handled identically. The title
            // depends on sampleType, not on which of these three was chosen.
            switch (radioSelection)
            {
                case "completeSample":
                case "sampleSelection":
                case "sampleReturn":
                    HandleSampleReport();
                    break;

                default:
                    Response.Write("Invalid report selection.");
                    break;
            }
        }

        private void HandleSampleReport()
        {
            string reportPath = "../Reports/Sample/SampleReport.rpt";

            ExportCrystalReport(reportPath, rpt =>
            {
                rpt.SetParameterValue("@ItemId", itemId);
                rpt.SetParameterValue("@Karat", karat);
                rpt.SetParameterValue("@ItemType", itemType);
                rpt.SetParameterValue("@DFrom", fromDate);
                rpt.SetParameterValue("@DTo", toDate);
                rpt.SetParameterValue("@DesignNo", designNo);
                rpt.SetParameterValue("@DesignId", designId);
                rpt.SetParameterValue("@AccountCode", accCode);
                rpt.SetParameterValue("@SaleMenCode", saleMenAccountCode);
                rpt.SetParameterValue("@WeightFrom", weightFrom);
                rpt.SetParameterValue("@WeightTo", weightTo);
                rpt.SetParameterValue("@SampleType", sampleType);

                // Update report title based on sample type
                var section = rpt.ReportDefinition.Sections[0];
                // The title is the object named Text11 in the first section. If the template lacks
                // it or it is not a text object, the resulting exception appears as the page's
                // error text.
                var textObject = (CryRpt.TextObject)section.ReportObjects["Text11"];
                // Only an exact match on Return changes the title. Any other value, including
                // null, shows Sample Report.
                textObject.Text = sampleType == "Return" ? "Sample Return Report" : "Sample Report";

            }, "SampleReport");
        }

        /// <summary>
        /// Follows the same sequence as the sale page: check the path, load, log in, refresh, let
        /// the caller configure, then stream an inline PDF.
        /// </summary>
        private void ExportCrystalReport(string reportPath, Action<CryRpt.ReportDocument> configure, string fileName)
        {
            var mappedPath = Server.MapPath(reportPath);
            if (!System.IO.File.Exists(mappedPath))
            {
                Response.Write("Report not found: " + mappedPath);
                return;
            }

            using (var rpt = new CryRpt.ReportDocument())
            {
                rpt.Load(mappedPath);

                
                db.ReportDatabaseLogin(rpt);

                rpt.Refresh();
                configure(rpt);

                rpt.ExportToHttpResponse(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Response, false, fileName);
            }
        }

        /// <summary>
        /// Re-encodes the given image as JPEG in memory and returns the bytes, whatever its
        /// original format.
        /// </summary>
        public byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            using (var ms = new MemoryStream())
            {
                imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }


        /// <summary>
        /// There is no SafeQuery check here. A missing karat, item or designId gives 0 through
        /// Convert.ToInt32, while unparsable text leaves the field null. Of the text fields,
        /// designNo, accountCode, saleMenAccountCode and itemType turn the literal null into null,
        /// and itemType also maps empty text to null.
        /// </summary>
        private void ParseQueryStrings()
        {
            try { fromDate = Convert.ToDateTime(Request.QueryString["fromDate"]); } catch { }
            try { toDate = Convert.ToDateTime(Request.QueryString["toDate"]); } catch { }
            try { karat = Convert.ToInt32(Request.QueryString["karat"]); } catch { }
            try { itemId = Convert.ToInt32(Request.QueryString["item"]); } catch { }
            try { designId = Convert.ToInt32(Request.QueryString["designId"]); } catch { }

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
                saleMenAccountCode = Request.QueryString["saleMenAccountCode"];
                if (saleMenAccountCode == "null") saleMenAccountCode = null;
            }
            catch { }

            try
            {
                itemType = Request.QueryString["itemType"];
                if (itemType == "null" || itemType == "") itemType = null;
            }
            catch { }

            try { weightFrom = Convert.ToDecimal(Request.QueryString["weightFrom"]); } catch { }
            try { weightTo = Convert.ToDecimal(Request.QueryString["weightTo"]); } catch { }

            try { radioSelection = Request.QueryString["selectionType"]; } catch { }
            try
            {
                // Kept exactly as sent. HandleSampleReport compares it with Return to choose the
                // title.
                sampleType = Request.QueryString["sampleType"];
            }
            catch { }
        }
        /// <summary>
        /// Checks each installed printer against IsDefaultPrinter and returns the first match. It
        /// returns an empty string when no printer is installed or none is marked default.
        /// </summary>
        private string GetDefaultPrinter()
        {
            var pd = new System.Drawing.Printing.PrinterSettings();
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                pd.PrinterName = printer;
                if (pd.IsDefaultPrinter) return printer;
            }
            return string.Empty;
        }
    }
}
