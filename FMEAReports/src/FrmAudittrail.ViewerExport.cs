/*
 * Handles export requests from four Stimulsoft report viewers on the audit trail form, gating them
 * on the license name stored in application settings. Each handler takes the export service that
 * raised the event. When the setting is empty, only PDF, HTML5 and HTML exports run and other
 * formats show a demo-mode message. With any other license name, the report of the raising viewer
 * is exported in any format. Dispose releases the designer component container before base
 * disposal.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Export;

namespace FMEAReports
{
    public partial class FrmAudittrail : System.Windows.Forms.Form
    {
        /// <summary>
        /// The four handlers differ only in which viewer's Report they export, so any change to the
        /// gating rule has to be repeated in all four.
        /// </summary>
        private void stiViewerControl1_ProcessExport(object sender, EventArgs e)
        {
            // The sender is the export service itself: service1 supplies the format and performs
            // the export, while service2 is the same object used only for the type checks below.
            StiExportService service1 = sender as StiExportService;
            var format = service1.ExportFormat;
            StiService service2 = sender as StiService;
            // An empty name means demo mode; a null setting is not equal to string.Empty, so it
            // falls to the licensed branch.
            if (Properties.Settings.Default.licensename == string.Empty)
            {
                // Only these three service types pass in demo mode; a subclass of any of them also
                // passes the is test.
                if (service2 is StiPdfExportService || service2 is StiHtml5ExportService || service2 is StiHtmlExportService)
                {
                    service1.Export(this.stiViewerControl1.Report);
                }
                else
                {
                    // Nothing is exported here; the user only sees the format's name in the
                    // message.
                    MessageBox.Show("Demo Version:\nExport to " + format.ToString() + " not supported in demo mode", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
                service1.Export(this.stiViewerControl1.Report);
        }

        /// <summary>
        /// Same rule as the first handler, but exports stiViewerControl2's report.
        /// </summary>
        private void stiViewerControl2_ProcessExport(object sender, EventArgs e)
        {
            StiExportService service1 = sender as StiExportService;
            var format = service1.ExportFormat;
            StiService service2 = sender as StiService;
            if (Properties.Settings.Default.licensename == String.Empty)
            {
                if (service2 is StiPdfExportService || service2 is StiHtml5ExportService || service2 is StiHtmlExportService)
                {
                    service1.Export(this.stiViewerControl2.Report);
                }
                else
                {
                    MessageBox.Show("Demo Version:\nExport to " + format.ToString() + " not supported in demo mode", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
                service1.Export(this.stiViewerControl2.Report);
        }

        /// <summary>
        /// Same rule, exporting stiViewerControl4's report.
        /// </summary>
        private void stiViewerControl4_ProcessExport(object sender, EventArgs e)
        {
            StiExportService service1 = sender as StiExportService;
            var format = service1.ExportFormat;
            StiService service2 = sender as StiService;
            if (Properties.Settings.Default.licensename == string.Empty)
            {
                if (service2 is StiPdfExportService || service2 is StiHtml5ExportService || service2 is StiHtmlExportService)
                {
                    service1.Export(this.stiViewerControl4.Report);
                }
                else
                {
                    MessageBox.Show("Demo Version:\nExport to " + format.ToString() + " not supported in demo mode", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
                service1.Export(this.stiViewerControl4.Report);
        }

        /// <summary>
        /// Same rule, exporting stiViewerControl3's report.
        /// </summary>
        private void stiViewerControl3_ProcessExport(object sender, EventArgs e)
        {
            StiExportService service1 = sender as StiExportService;
            var format = service1.ExportFormat;
            StiService service2 = sender as StiService;
            if (Properties.Settings.Default.licensename == string.Empty)
            {
                if (service2 is StiPdfExportService || service2 is StiHtml5ExportService || service2 is StiHtmlExportService)
                {
                    service1.Export(this.stiViewerControl3.Report);
                }
                else
                {
                    MessageBox.Show("Demo Version:\nExport to " + format.ToString() + " not supported in demo mode", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
                service1.Export(this.stiViewerControl3.Report);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call, not from a finalizer, and
            // only if the designer created the container.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            // The base call runs in both cases so the form's own window resources are released.
            base.Dispose(disposing);
        }
    }
}
