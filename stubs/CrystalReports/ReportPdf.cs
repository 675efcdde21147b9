// Stand-in renderer shared by the CrystalDecisions.* and Microsoft.Reporting.WebForms stand-ins (not a rebuilt renderer): a plain PDF 1.4 listing of a report's input.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace ReportStandIn
{
    /// <summary>
    /// What a stand-in report shows: the report file's name, its parameter/text values and the
    /// rows of every data table it was given. Rendered as landscape A4 pages in Helvetica.
    /// </summary>
    internal sealed class ReportPdf
    {
        const double PageW = 842, PageH = 595, Margin = 36, Size = 9, Leading = 11;

        readonly List<KeyValuePair<bool, string>> lines = new List<KeyValuePair<bool, string>>(); // (bold, text)

        public ReportPdf(string reportPath)
        {
            Heading("Report: " + (string.IsNullOrEmpty(reportPath) ? "(none)" : Path.GetFileName(reportPath)));
        }

        public void Heading(string text) { lines.Add(new KeyValuePair<bool, string>(true, text)); }

        public void Line(string text) { lines.Add(new KeyValuePair<bool, string>(false, text)); }

        public void Values(string title, IEnumerable<KeyValuePair<string, object>> values)
        {
            bool any = false;
            foreach (var v in values)
            {
                if (!any) Heading(title);
                any = true;
                Line(v.Key + " = " + Format(v.Value));
            }
        }

        public void Table(string name, DataTable table)
        {
            Heading("Data: " + name + " (" + table.Rows.Count + " rows)");
            var cells = new string[table.Columns.Count];
            for (int i = 0; i < cells.Length; i++) cells[i] = table.Columns[i].ColumnName;
            Line(string.Join(" | ", cells));
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                for (int i = 0; i < cells.Length; i++) cells[i] = Format(row[i]);
                Line(string.Join(" | ", cells));
            }
        }

        public static string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            if (value is byte[] bytes) return "[" + bytes.Length + " bytes]";
            if (value is DateTime d) return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        public byte[] ToPdf()
        {
            // Wrap to the printable width, then cut into pages.
            var wrapped = new List<KeyValuePair<bool, string>>();
            foreach (var l in lines)
                foreach (var part in Wrap(l.Value, PageW - 2 * Margin, l.Key))
                    wrapped.Add(new KeyValuePair<bool, string>(l.Key, part));
            int perPage = (int)((PageH - 2 * Margin) / Leading);
            var pages = new List<string>();
            for (int start = 0; start == 0 || start < wrapped.Count; start += perPage)
            {
                var sb = new StringBuilder("BT\n");
                double y = PageH - Margin - Size;
                for (int i = start; i < Math.Min(start + perPage, wrapped.Count); i++, y -= Leading)
                    sb.Append(wrapped[i].Key ? "/F2 " : "/F1 ").Append(Num(Size)).Append(" Tf 1 0 0 1 ")
                      .Append(Num(Margin)).Append(' ').Append(Num(y)).Append(" Tm (").Append(Escape(wrapped[i].Value)).Append(") Tj\n");
                sb.Append("ET\n");
                pages.Add(sb.ToString());
            }

            // Objects: 1 catalog, 2 pages, 3 Helvetica, 4 Helvetica-Bold, then page + content pairs.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>",
            };
            var kids = new StringBuilder();
            foreach (var content in pages)
            {
                int pageObj = objects.Count + 1;
                kids.Append(pageObj).Append(" 0 R ");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Num(PageW) + " " + Num(PageH) + "] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (pageObj + 1) + " 0 R >>");
                objects.Add("<< /Length " + Latin1(content).Length + " >>\nstream\n" + content + "endstream");
            }
            objects[1] = "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>";

            var ms = new MemoryStream();
            var offsets = new List<long>();
            Write(ms, "%PDF-1.4\n%\xE2\xE3\xCF\xD3\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(ms.Position);
                Write(ms, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = ms.Position;
            var tail = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets) tail.Append(o.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            tail.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            Write(ms, tail.ToString());
            return ms.ToArray();
        }

        static void Write(Stream s, string text) { var b = Latin1(text); s.Write(b, 0, b.Length); }

        static byte[] Latin1(string text)
        {
            var b = new byte[text.Length];
            for (int i = 0; i < text.Length; i++) b[i] = text[i] < 256 ? (byte)text[i] : (byte)'?';
            return b;
        }

        static string Num(double v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

        static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == '(' || c == ')') sb.Append('\\');
                sb.Append(c < ' ' ? ' ' : c);
            }
            return sb.ToString();
        }

        // Helvetica advance widths (1/1000 em) for ' '..'~'; others count as 0.6 em.
        static readonly short[] Widths =
        {
            278,278,355,556,556,889,667,191,333,333,389,584,278,333,278,278,556,556,556,556,556,556,556,556,556,556,
            278,278,584,584,584,556,1015,667,667,722,722,667,611,778,722,278,500,667,556,833,722,778,667,778,722,667,
            611,722,667,944,667,667,611,278,278,278,469,556,333,556,556,500,556,556,278,556,556,222,222,500,222,833,
            556,556,556,556,333,500,278,556,500,722,500,500,500,334,260,334,584
        };

        static IEnumerable<string> Wrap(string text, double width, bool bold)
        {
            double limit = width * 1000 / Size / (bold ? 1.1 : 1.0);
            int start = 0, lastSpace = -1;
            double w = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == ' ') lastSpace = i;
                w += c >= ' ' && c <= '~' ? Widths[c - ' '] : 600;
                if (w > limit && i > start)
                {
                    int cut = lastSpace > start ? lastSpace : i;
                    yield return text.Substring(start, cut - start);
                    start = cut == lastSpace ? cut + 1 : cut;
                    lastSpace = -1;
                    w = 0;
                    for (int j = start; j <= i; j++) w += text[j] >= ' ' && text[j] <= '~' ? Widths[text[j] - ' '] : 600;
                }
            }
            yield return text.Substring(start);
        }
    }
}
