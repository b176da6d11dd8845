// Stand-in for the report library's report object and settings. Not the real library: the report
// keeps the pages the code builds; showing it puts the report's texts, page by page, in a viewer.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report
{
    public enum StiCalculationMode { Compilation, Interpretation }

    public enum StiExportFormat { Pdf, Html, Html5, Text, Ods, Odt, Csv, Dbf, Dif, Sylk }

    /// <summary>The text of a component; a string converts to it.</summary>
    public class StiExpression
    {
        public StiExpression() : this("") { }
        public StiExpression(string value) { Value = value; }
        public string Value { get; set; }
        public static implicit operator StiExpression(string value) { return new StiExpression(value); }
        public override string ToString() { return Value ?? ""; }
    }

    public class StiComponentsCollection : Collection<StiComponent> { }

    public class StiReport
    {
        public StiReport()
        {
            Pages = new StiPagesCollection();
            Pages.Add(new StiPage(this));
        }

        public StiPagesCollection Pages { get; private set; }
        public string ReportName { get; set; }
        public StiCalculationMode CalculationMode { get; set; }
        /// <summary>When set, Show puts the report in this viewer instead of a window of its own.</summary>
        public StiViewerControl ViewerControl { get; set; }

        public void Show(bool dialog)
        {
            if (ViewerControl != null)
            {
                ViewerControl.Report = this;
                return;
            }
            var form = new Form { Text = ReportName ?? "Report", Width = 900, Height = 700 };
            form.Controls.Add(new StiViewerControl { Dock = DockStyle.Fill, Report = this });
            if (dialog) { form.ShowDialog(); form.Dispose(); }
            else form.Show();
        }

        /// <summary>The report as plain lines, one list per page.</summary>
        internal List<List<string>> RenderPages()
        {
            var pages = new List<List<string>>();
            foreach (StiPage page in Pages)
            {
                var lines = new List<string>();
                page.WriteLines(lines);
                var split = new List<string>();
                foreach (string line in lines)
                    split.AddRange(line.Replace("\r", "").Split('\n'));
                pages.Add(split);
            }
            return pages;
        }

        /// <summary>All pages as plain lines, with a page-break line between pages.</summary>
        internal List<string> RenderLines()
        {
            var all = new List<string>();
            foreach (List<string> page in RenderPages())
            {
                if (all.Count > 0) { all.Add(""); all.Add("---------- page break ----------"); all.Add(""); }
                all.AddRange(page);
            }
            return all;
        }
    }

    /// <summary>The export services the viewer offers; Save keeps their enabled flags, Load puts them back.</summary>
    public static class StiConfig
    {
        static readonly StiServiceContainer services = new StiServiceContainer
        {
            new StiPdfExportService(), new StiHtmlExportService(), new StiHtml5ExportService(),
            new StiTxtExportService(), new StiOdsExportService(), new StiOdtExportService(),
            new StiCsvExportService(), new StiDbfExportService(), new StiDifExportService(), new StiSylkExportService()
        };
        static bool[] saved;

        public static StiServiceContainer Services { get { return services; } }

        public static void Load()
        {
            if (saved == null) return;
            for (int i = 0; i < services.Count; i++) services[i].ServiceEnabled = saved[i];
        }

        public static void Save()
        {
            saved = new bool[services.Count];
            for (int i = 0; i < services.Count; i++) saved[i] = services[i].ServiceEnabled;
        }
    }
}
