// Stand-in for the report library's export services and viewer control. Not the real library:
// exports write the report's plain text (HTML wraps it in a page, PDF lays it out in a simple
// PDF file); the viewer shows the same text in a read-only text box.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Export
{
    public abstract class StiExportService : StiService
    {
        public abstract StiExportFormat ExportFormat { get; }
        protected virtual string Extension { get { return ".txt"; } }

        /// <summary>Asks where to save (as the viewer's save button does), then writes the file.</summary>
        public void Export(StiReport report)
        {
            if (report == null) throw new ArgumentNullException("report");
            string name = report.ReportName ?? "Report";
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            using (var dlg = new SaveFileDialog())
            {
                dlg.FileName = name + Extension;
                dlg.Filter = ExportFormat + " files (*" + Extension + ")|*" + Extension + "|All files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK) Export(report, dlg.FileName);
            }
        }

        public void Export(StiReport report, string fileName)
        {
            using (FileStream stream = File.Create(fileName)) Export(report, stream);
        }

        /// <summary>
        /// Formats without an override (text, CSV, ODS, ODT, DBF, DIF, SYLK) all get these same
        /// UTF-8 lines under their own extension, so an .ods or .dbf file here is plain text rather
        /// than the spreadsheet or table file the real service writes.
        /// </summary>
        public virtual void Export(StiReport report, Stream stream)
        {
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            foreach (string line in report.RenderLines()) writer.WriteLine(line);
            writer.Flush();
        }
    }

    public class StiTxtExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Text; } }
    }

    public class StiCsvExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Csv; } }
        protected override string Extension { get { return ".csv"; } }
    }

    public class StiOdsExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Ods; } }
        protected override string Extension { get { return ".ods"; } }
    }

    public class StiOdtExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Odt; } }
        protected override string Extension { get { return ".odt"; } }
    }

    public class StiDbfExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Dbf; } }
        protected override string Extension { get { return ".dbf"; } }
    }

    public class StiDifExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Dif; } }
        protected override string Extension { get { return ".dif"; } }
    }

    public class StiSylkExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Sylk; } }
        protected override string Extension { get { return ".slk"; } }
    }

    /// <summary>The text in a &lt;pre&gt; block, a rule between pages.</summary>
    public class StiHtmlExportService : StiExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Html; } }
        protected override string Extension { get { return ".html"; } }

        public override void Export(StiReport report, Stream stream)
        {
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.WriteLine("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>"
                + WebUtility.HtmlEncode(report.ReportName ?? "Report") + "</title></head><body>");
            bool first = true;
            foreach (List<string> page in report.RenderPages())
            {
                if (!first) writer.WriteLine("<hr>");
                first = false;
                writer.WriteLine("<pre>");
                foreach (string line in page) writer.WriteLine(WebUtility.HtmlEncode(line));
                writer.WriteLine("</pre>");
            }
            writer.WriteLine("</body></html>");
            writer.Flush();
        }
    }

    public class StiHtml5ExportService : StiHtmlExportService
    {
        public override StiExportFormat ExportFormat { get { return StiExportFormat.Html5; } }
    }

    /// <summary>A PDF of Letter pages with the text in 7 pt Courier; long report pages run over several PDF pages.</summary>
    public class StiPdfExportService : StiExportService
    {
        const int Columns = 128, LinesPerPage = 80;

        public override StiExportFormat ExportFormat { get { return StiExportFormat.Pdf; } }
        protected override string Extension { get { return ".pdf"; } }

        public override void Export(StiReport report, Stream stream)
        {
            var sheets = new List<List<string>>();
            foreach (List<string> page in report.RenderPages())
            {
                var wrapped = new List<string>();
                foreach (string raw in page)
                {
                    string line = raw.Replace("\t", "    ");
                    do { wrapped.Add(line.Length > Columns ? line.Substring(0, Columns) : line); line = line.Length > Columns ? line.Substring(Columns) : ""; }
                    while (line.Length > 0);
                }
                for (int i = 0; i == 0 || i < wrapped.Count; i += LinesPerPage)
                    sheets.Add(wrapped.GetRange(i, Math.Min(LinesPerPage, Math.Max(0, wrapped.Count - i))));
            }

            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content stream per sheet.
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>" };
            var kids = new StringBuilder();
            foreach (List<string> sheet in sheets)
            {
                // Each sheet is one text block flowing down from a fixed start near the top left,
                // without the report's own fonts, images or component positions, which the real
                // PDF export keeps.
                var content = new StringBuilder("BT /F1 7 Tf 9 TL 30 762 Td\n");
                foreach (string line in sheet) content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                int pageNo = objects.Count + 1;
                kids.Append(pageNo).Append(" 0 R ");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents "
                    + (pageNo + 1) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            objects[1] = "<< /Type /Pages /Kids [" + kids + "] /Count " + sheets.Count + " >>";

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n")
               .Append(xref).Append("\n%%EOF\n");
            byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        static string Escape(string line)
        {
            var sb = new StringBuilder();
            foreach (char c in line)
            {
                if (c == '\\' || c == '(' || c == ')') sb.Append('\\');
                // Characters outside Latin-1 or below space become a question mark, so text in
                // other scripts is lost, unlike the real export, which can show such text.
                sb.Append(c > 255 || c < 32 ? '?' : c);
            }
            return sb.ToString();
        }
    }
}

namespace Stimulsoft.Report.Viewer
{
    using Stimulsoft.Report.Export;

    /// <summary>
    /// Shows a report's text in a read-only box. Its Save menu lists the enabled export services;
    /// choosing one raises ProcessExport with the service as sender, or exports directly when
    /// nothing handles the event.
    /// </summary>
    public class StiViewerControl : UserControl
    {
        readonly TextBox box;
        readonly ToolStripDropDownButton save;
        StiReport report;

        public event EventHandler ProcessExport;

        public StiViewerControl()
        {
            box = new TextBox
            {
                Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f), BackColor = SystemColors.Window
            };
            save = new ToolStripDropDownButton("Save");
            save.DropDownOpening += (s, e) => FillSaveMenu();
            save.DropDownItems.Add("(none)");
            var bar = new ToolStrip();
            bar.Items.Add(save);
            Controls.Add(box);
            Controls.Add(bar);
        }

        /// <summary>The report shown; setting it shows its text.</summary>
        public StiReport Report
        {
            get { return report; }
            set
            {
                report = value;
                box.Lines = value == null ? new string[0] : value.RenderLines().ToArray();
            }
        }

        void FillSaveMenu()
        {
            save.DropDownItems.Clear();
            foreach (StiService s in StiConfig.Services.GetServices(typeof(StiExportService)))
            {
                if (!s.ServiceEnabled) continue;
                var service = (StiExportService)s;
                save.DropDownItems.Add(service.ExportFormat + " file...", null, (o, e) => RunExport(service));
            }
        }

        void RunExport(StiExportService service)
        {
            if (report == null) return;
            if (ProcessExport != null) ProcessExport(service, EventArgs.Empty);
            else service.Export(report);
        }
    }
}
