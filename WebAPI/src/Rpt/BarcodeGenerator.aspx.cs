/*
 * Renders a barcode report page entirely during PreInit. It reads the query-string parameters and,
 * when a stock number is given, replaces the item type with the one stored for that stock. It then
 * picks an RDLC file by item type, runs the BarCodeReport stored procedure with parameters that
 * depend on the selection type, and binds the resulting table to ReportViewer1. ResolveReportPath
 * supplies the report path. The manual mode reads the static tags list, which is shared by every
 * request to this page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web.UI;
using BusinesEntities;
using DAL;
using Microsoft.Reporting.WebForms;
using WebAPI.Models;

namespace WebAPI.Rpt
{
    public partial class ReportViewer : System.Web.UI.Page
    {
        #region Properties

        // Query string params
        public string ItemType;
        public int? ItemId;
        public int? stockNo;
        public string tagFrom;
        public string tagTo;
        public string radioSelection;
        /// <summary>
        /// Static, so one list is shared across all requests and threads; the manual selection mode
        /// enumerates it to build numbered parameters.
        /// </summary>
        public static List<string> tags;

        // Report path
        private string strReportPath;

        /// <summary>
        /// Used here only to look up a stock's item type from its stock number.
        /// </summary>
        private ApplicationDbContext db = new ApplicationDbContext();

        #endregion

        #region Page Life-Cycle

        /// <summary>
        /// All loading and binding happens here rather than in Page_Load, so the report is
        /// configured before the control tree is built.
        /// </summary>
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // Read query string parameters
            try
            {
                ItemType = Request.QueryString["ItemType"];
            }
            catch
            {
                ItemType = null;
            }

            try
            {
                // Convert.ToInt32 turns a missing parameter into 0 rather than null; only a
                // non-numeric or out-of-range value such as "abc" reaches the catch and leaves
                // null.
                ItemId = Convert.ToInt32(Request.QueryString["item"]);
            }
            catch
            {
                ItemId = null;
            }

            try
            {
                stockNo = Convert.ToInt32(Request.QueryString["stockNo"]);
            }
            catch
            {
                stockNo = null;
            }

            try
            {
                tagFrom = Request.QueryString["tagFrom"];
            }
            catch
            {
                tagFrom = null;
            }

            try
            {
                tagTo = Request.QueryString["tagTo"];
            }
            catch
            {
                tagTo = null;
            }


            // If selectionType is absent, radioSelection stays null, no branch below adds
            // parameters, and the procedure runs with none.
            try
            {
                radioSelection = Request.QueryString["selectionType"];
            }
            catch
            {
            }

            // Comparison with a null int? is false, so a null stockNo and the 0 from a missing
            // parameter both skip the lookup. Otherwise the stored item type overrides the query
            // string, and it becomes null if no stock matches, which resolves to the default
            // report.
            if (stockNo > 0)
            {
                string itemty = db.Stocks.Where(x=>x.StockNo==stockNo).Select(t => t.ItemType).FirstOrDefault();
                ItemType = itemty;
            }

            // Locate report file before loading any data
            strReportPath = ResolveReportPath(ItemType);

            // Checked before any database work; on failure only the message is written, and the
            // viewer is left unbound.
            if (!System.IO.File.Exists(Server.MapPath(strReportPath)))
            {
                Response.Write("Unable to locate report file.");
                return;
            }

            // The table name must match the one used by Fill and by the report data source below.
            DataSet data = new DataSet();
            data.Tables.Add("BarCodeReport");

            // Load data
            using (SqlConnection con = new SqlConnection(DALHelper.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("BarCodeReport", con))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                // Each mode sends a one-letter @type code (C, R or M) so the procedure can tell
                // which parameter set it received.
                if (radioSelection == "completeStock")
                {
                    cmd.Parameters.Add(new SqlParameter("@ItemType", ItemType));
                    cmd.Parameters.Add(new SqlParameter("@ItemId", ItemId));
                    cmd.Parameters.Add(new SqlParameter("@stockNo", stockNo));
                    cmd.Parameters.Add(new SqlParameter("@type", "C"));
                }
                else if (radioSelection == "rangeStock")
                {
                    // @1 and @2 carry the range bounds, the same names that manual mode uses for
                    // its first two tags.
                    cmd.Parameters.Add(new SqlParameter("@1", tagFrom));
                    cmd.Parameters.Add(new SqlParameter("@2", tagTo));
                    cmd.Parameters.Add(new SqlParameter("@ItemType", ItemType));
                    cmd.Parameters.Add(new SqlParameter("@type", "R"));
                }
				  else if (radioSelection == "manualStock")
                {
                    // Tags are numbered from @1 in list order, for example ["A","B","C"] gives
                    // @1=A, @2=B, @3=C.
                    int i = 0;
                    foreach (var item in tags)
                    {
                        cmd.Parameters.Add(new SqlParameter(string.Format("@{0}", i+1), item));
                        i++;
                    }
                    cmd.Parameters.Add(new SqlParameter("@ItemType", ItemType));
                    cmd.Parameters.Add(new SqlParameter("@type", "M"));
                }
                // Fill opens the closed connection itself and closes it again when done.
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                da.Fill(data.Tables["BarCodeReport"]);
               
            }

            // Bind report to controls
            ReportViewer1.LocalReport.EnableExternalImages = true;
            // Cleared first so the report is bound to exactly one data source.
            ReportViewer1.LocalReport.DataSources.Clear();
            ReportViewer1.LocalReport.ReportPath = Server.MapPath(strReportPath);
            // The name must match the dataset name declared inside the RDLC files, or the report
            // finds no data.
            ReportViewer1.LocalReport.DataSources.Add(new ReportDataSource("RDLCBarCodeDataSet", data.Tables["BarCodeReport"]));
            ReportViewer1.LocalReport.Refresh();
        }

        /// <summary>
        /// Exact, case-sensitive match on the item type; null or any unlisted value falls back to
        /// the Gold report file.
        /// </summary>
        private string ResolveReportPath(string itemType)
        {
            switch (itemType)
            {
                case "Gold":
                    {
                        return "~/Reports/Barcode.rdlc";
                    }
                case "Diamond":
                    {
                        return "~/Reports/BarCodeDiamond.rdlc";
                    }
                case "Silver":
                    {
                        return "~/Reports/BarCodeSilver.rdlc";
                    }
                case "Artificial":
                    {
                        return "~/Reports/BarCodeArtificial.rdlc";
                    }
                case "Pladium":
                    {
                        return "~/Reports/BarCodePladium.rdlc";
                    }
                case "Plantium":
                    {
                        return "~/Reports/BarCodePlantium.rdlc";
                    }
                default: return "~/Reports/Barcode.rdlc";
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
