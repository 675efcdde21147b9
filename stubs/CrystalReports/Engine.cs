// Stand-in for CrystalDecisions.CrystalReports.Engine (Crystal Reports runtime; a renderer not rebuilt): ReportDocument exports a plain PDF of its input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using CrystalDecisions.Shared;
using ReportStandIn;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// Holds what the caller gives the report (the .rpt path, parameter values, text objects,
    /// data tables) and exports it as a PDF listing. The .rpt file itself is not read, so
    /// its stored query is not run: the rows shown are those passed to SetDataSource.
    /// </summary>
    public class ReportDocument : IDisposable
    {
        readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
        readonly List<DataTable> tables = new List<DataTable>();
        string fileName;

        public Database Database { get; } = new Database();

        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();

        public void Load(string filename)
        {
            // The .rpt designer files are not in the repository; only the name is shown.
            fileName = filename;
        }

        public void SetDataSource(DataTable dataTable)
        {
            tables.Clear();
            tables.Add(dataTable);
        }

        /// <summary>Sets (or replaces) the value of the named parameter.</summary>
        public void SetParameterValue(string name, object val)
        {
            int i = parameters.FindIndex(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            var entry = new KeyValuePair<string, object>(name, val);
            if (i >= 0) parameters[i] = entry; else parameters.Add(entry);
        }

        /// <summary>Nothing is cached from a database, so there is nothing to discard.</summary>
        public void Refresh()
        {
        }

        /// <summary>No database is read (see Load), so the logon is not used.</summary>
        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
        }

        byte[] ExportToPdf()
        {
            var pdf = new ReportPdf(fileName);
            pdf.Values("Parameters", parameters);
            pdf.Values("Text objects", ReportDefinition.Sections.TextValues());
            foreach (var t in tables)
                pdf.Table(string.IsNullOrEmpty(t.TableName) ? "Table" : t.TableName, t);
            return pdf.ToPdf();
        }

        /// <summary>
        /// Replaces the response body with the PDF and ends the response: the bytes are flushed,
        /// later output (the page's own markup, error text) is suppressed, and the request skips
        /// to EndRequest. A second export into a response that is already ended does nothing.
        /// </summary>
        public void ExportToHttpResponse(ExportFormatType formatType, HttpResponse response, bool asAttachment, string attachmentName)
        {
            if (response.SuppressContent)
                return;
            byte[] bytes = ExportToPdf();
            response.Clear();
            response.ContentType = "application/pdf";
            response.AddHeader("Content-Disposition", (asAttachment ? "attachment" : "inline") + "; filename=\"" + attachmentName + ".pdf\"");
            response.BinaryWrite(bytes);
            response.Flush();
            response.SuppressContent = true;
            HttpContext.Current?.ApplicationInstance?.CompleteRequest();
        }

        public void Dispose()
        {
            parameters.Clear();
            tables.Clear();
        }
    }

    public class Database
    {
        /// <summary>The tables named in the .rpt; the stand-in does not read the file, so none.</summary>
        public Tables Tables { get; } = new Tables();
    }

    public class Tables : IEnumerable
    {
        public IEnumerator GetEnumerator() { return Array.Empty<Table>().GetEnumerator(); }
    }

    public class Table
    {
        public void ApplyLogOnInfo(TableLogOnInfo logonInfo)
        {
        }
    }

    public class ReportDefinition
    {
        public Sections Sections { get; } = new Sections();
    }

    /// <summary>Sections by index; a section is made when first asked for (the .rpt is not read).</summary>
    public class Sections
    {
        readonly SortedDictionary<int, Section> items = new SortedDictionary<int, Section>();

        public Section this[int index]
        {
            get
            {
                if (!items.TryGetValue(index, out var s)) items[index] = s = new Section();
                return s;
            }
        }

        internal IEnumerable<KeyValuePair<string, object>> TextValues()
        {
            foreach (var s in items.Values)
                foreach (var o in s.ReportObjects.All())
                    if (o is TextObject t && t.Text != null)
                        yield return new KeyValuePair<string, object>(t.Name, t.Text);
        }
    }

    public class Section
    {
        public ReportObjects ReportObjects { get; } = new ReportObjects();
    }

    /// <summary>Report objects by name; a text object is made when first asked for.</summary>
    public class ReportObjects
    {
        readonly List<ReportObject> items = new List<ReportObject>();

        public ReportObject this[string name]
        {
            get
            {
                var o = items.Find(x => x.Name == name);
                if (o == null) items.Add(o = new TextObject { Name = name });
                return o;
            }
        }

        internal IEnumerable<ReportObject> All() { return items; }
    }

    public abstract class ReportObject
    {
        public string Name { get; internal set; }
    }

    public class TextObject : ReportObject
    {
        public string Text { get; set; }
    }
}
