// Stand-in for Microsoft.Reporting.WebForms (Microsoft.ReportViewer.WebForms, RDLC; a renderer not rebuilt): shows a local report's data as HTML and as a plain PDF.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using ReportStandIn;

namespace Microsoft.Reporting.WebForms
{
    /// <summary>
    /// The viewer control. With a report bound it renders the report's name, a table per data
    /// source and a link to the same report as PDF (the viewer's export); with none, nothing.
    /// </summary>
    public class ReportViewer : Control
    {
        public LocalReport LocalReport { get; } = new LocalReport();

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(LocalReport.ReportPath))
                return;
            writer.Write("<div id=\"" + ClientID + "\">\n<h3>" + HttpUtility.HtmlEncode(Path.GetFileName(LocalReport.ReportPath)) + "</h3>\n");
            foreach (var ds in LocalReport.DataSources)
            {
                var table = ds.Value;
                if (table == null) continue;
                writer.Write("<table border=\"1\">\n<caption>" + HttpUtility.HtmlEncode(ds.Name) + "</caption>\n<tr>");
                foreach (DataColumn c in table.Columns)
                    writer.Write("<th>" + HttpUtility.HtmlEncode(c.ColumnName) + "</th>");
                writer.Write("</tr>\n");
                foreach (DataRow row in table.Rows)
                {
                    writer.Write("<tr>");
                    foreach (DataColumn c in table.Columns)
                        writer.Write("<td>" + HttpUtility.HtmlEncode(ReportPdf.Format(row[c])) + "</td>");
                    writer.Write("</tr>\n");
                }
                writer.Write("</table>\n");
            }
            string name = Path.GetFileNameWithoutExtension(LocalReport.ReportPath) + ".pdf";
            writer.Write("<a download=\"" + HttpUtility.HtmlAttributeEncode(name) + "\" href=\"data:application/pdf;base64,"
                + Convert.ToBase64String(LocalReport.RenderPdf()) + "\">PDF</a>\n</div>\n");
        }
    }

    public class LocalReport
    {
        public string ReportPath { get; set; }

        /// <summary>Accepted; the stand-in shows no images.</summary>
        public bool EnableExternalImages { get; set; }

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        /// <summary>The data is read when the report is rendered, so there is nothing to reload.</summary>
        public void Refresh()
        {
        }

        /// <summary>Renders the report as PDF: the report file's name and every data source's rows.</summary>
        internal byte[] RenderPdf()
        {
            var pdf = new ReportPdf(ReportPath);
            foreach (var ds in DataSources)
                if (ds.Value != null)
                    pdf.Table(ds.Name, ds.Value);
            return pdf.ToPdf();
        }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; }

        public DataTable Value { get; }
    }
}
