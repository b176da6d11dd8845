/*
 * Sets up the FMEA listing form. On load it builds a two-row header for a 24-column FlexCell grid,
 * then fills the FMEA selection combo from Access or SQL Server, depending on the Database
 * setting, while keeping a list of FMEA IDs in the same order. The company logo path is taken from
 * the ini file or from the user's cloud folder and stored for later use. Two helpers format
 * Stimulsoft table header and data cells. Viewer exports are limited to PDF and HTML formats when
 * no licence name is set.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Printing;
using AccessModule;
using SqlModule;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using System.Drawing;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Ini;
namespace FMEAReports
{
    public partial class FrmFMEAListing : System.Windows.Forms.Form
    {
        private void FrmFMEAListing_Load(object sender, EventArgs e)
        {
            // Column 0 gets no heading and is kept narrow, so the labelled columns start at 1.
            flexGridTableView.Column(0).Width = 20;

            // Merging rows 0 and 1 in one column lets a single-level heading fill both header
            // rows. Columns 1–8, 13–16 and 23 follow this same pattern.
            FlexCell.Range rng1 = flexGridTableView.Range(0, 1, 1, 1);
            rng1.Merge();
            flexGridTableView.Cell(0, 1).Text = "Item";
            flexGridTableView.Column(1).Width = 60;

            flexGridTableView.Cell(0, 1).WrapText = true;
            rng1 = flexGridTableView.Range(0, 2, 1, 2);
            rng1.Merge();
            flexGridTableView.Cell(0, 2).Text = "Function";
            flexGridTableView.Column(2).Width = 70;
            flexGridTableView.Cell(0, 2).WrapText = true;

            rng1 = flexGridTableView.Range(0, 3, 1, 3);
            rng1.Merge();
            flexGridTableView.Cell(0, 3).Text = "Requirement";
            flexGridTableView.Column(3).Width = 80;
            flexGridTableView.Cell(0, 3).WrapText = true;

            rng1 = flexGridTableView.Range(0, 4, 1, 4);
            rng1.Merge();
            flexGridTableView.Cell(0, 4).Text = "Potential Failure Mode";
            flexGridTableView.Column(4).Width = 100;
            flexGridTableView.Cell(0, 4).WrapText = true;


            rng1 = flexGridTableView.Range(0, 5, 1, 5);
            rng1.Merge();
            flexGridTableView.Cell(0, 5).Text = "Potential Effect(s) of Failure";
            flexGridTableView.Column(5).Width = 60;
            flexGridTableView.Cell(0, 5).WrapText = true;


            rng1 = flexGridTableView.Range(0, 6, 1, 6);
            rng1.Merge();
            flexGridTableView.Cell(0, 6).Text = "Max Effect SEV";
            flexGridTableView.Column(6).Width = 35;
            flexGridTableView.Cell(0, 6).WrapText = true;


            rng1 = flexGridTableView.Range(0, 7, 1, 7);
            rng1.Merge();
            flexGridTableView.Cell(0, 7).Text = "Classification";
            flexGridTableView.Column(7).Width = 75;
            flexGridTableView.Cell(0, 7).WrapText = true;


            rng1 = flexGridTableView.Range(0, 8, 1, 8);
            rng1.Merge();
            flexGridTableView.Cell(0, 8).Text = "Potential Cause(s) of Failure";
            flexGridTableView.Column(8).Width = 60;
            flexGridTableView.Cell(0, 8).WrapText = true;

            // Columns 9–12 share a group heading. Row 0 is merged across all four columns, and row
            // 1 holds the separate sub-headings Controls Prevention, OCC, Controls Detection and
            // DET.
            rng1 = flexGridTableView.Range(0, 9, 0, 12);
            rng1.Merge();
            flexGridTableView.Cell(0, 9).Text = "Current Process";
            flexGridTableView.Cell(0, 9).Alignment = FlexCell.AlignmentEnum.cellAlignCenterCenter;
            flexGridTableView.Cell(1, 9).Text = "Controls Prevention";
            flexGridTableView.Column(9).Width = 100;
            flexGridTableView.Cell(1, 9).WrapText = true;
            flexGridTableView.Cell(1, 10).Text = "OCC";
            flexGridTableView.Column(10).Width = 30;
            flexGridTableView.Cell(1, 10).WrapText = true;
            flexGridTableView.Cell(1, 11).Text = "Controls Detection";
            flexGridTableView.Column(11).Width = 100;
            flexGridTableView.Cell(1, 11).WrapText = true;
            flexGridTableView.Cell(1, 12).Text = "DET";
            flexGridTableView.Column(12).Width = 30;
            flexGridTableView.Cell(1, 12).WrapText = true;

            rng1 = flexGridTableView.Range(0, 13, 1, 13);
            rng1.Merge();
            flexGridTableView.Cell(0, 13).Text = "RPN";
            flexGridTableView.Column(13).Width = 30;
            flexGridTableView.Cell(0, 13).WrapText = true;

            rng1 = flexGridTableView.Range(0, 14, 1, 14);
            rng1.Merge();
            flexGridTableView.Cell(0, 14).Text = "Recommended Action";
            flexGridTableView.Column(14).Width = 100;
            flexGridTableView.Cell(0, 14).WrapText = true;


            rng1 = flexGridTableView.Range(0, 15, 1, 15);
            rng1.Merge();
            flexGridTableView.Cell(0, 15).Text = "Responsibility";
            flexGridTableView.Column(15).Width = 73;
            flexGridTableView.Cell(0, 15).WrapText = true;

            rng1 = flexGridTableView.Range(0, 16, 1, 16);
            rng1.Merge();
            flexGridTableView.Cell(0, 16).Text = "Target Completion Date";
            flexGridTableView.Column(16).Width = 65;
            flexGridTableView.Cell(0, 16).WrapText = true;

            // Row 0 holds the short group titles, so it is lower than row 1, which needs room for
            // the wrapped sub-heading text.
            flexGridTableView.Row(0).Height = 25;
            flexGridTableView.Row(1).Height = 40;
            // Columns 17–22 are grouped the same way as 9–12, with "Action Result" over six
            // sub-headings.
            rng1 = flexGridTableView.Range(0, 17, 0, 22);
            rng1.Merge();
            flexGridTableView.Cell(0, 17).Text = "Action Result";
            flexGridTableView.Cell(0, 17).Alignment = FlexCell.AlignmentEnum.cellAlignCenterCenter;
            flexGridTableView.Cell(1, 17).Text = "Action Taken";
            flexGridTableView.Column(17).Width = 90;
            flexGridTableView.Cell(1, 17).WrapText = true;
            flexGridTableView.Cell(1, 18).Text = "Completion Date";
            flexGridTableView.Column(18).Width = 65;
            flexGridTableView.Cell(1, 18).WrapText = true;
            flexGridTableView.Cell(1, 19).Text = "SEV";
            flexGridTableView.Column(19).Width = 30;
            flexGridTableView.Cell(1, 19).WrapText = true;
            flexGridTableView.Cell(1, 20).Text = "OCC";
            flexGridTableView.Column(20).Width = 30;
            flexGridTableView.Cell(1, 20).WrapText = true;
            flexGridTableView.Cell(1, 21).Text = "DET";
            flexGridTableView.Column(21).Width = 30;
            flexGridTableView.Cell(1, 21).WrapText = true;
            flexGridTableView.Cell(1, 22).Text = "RPN";
            flexGridTableView.Column(22).Width = 58;
            flexGridTableView.Cell(1, 22).WrapText = true;
            rng1 = flexGridTableView.Range(0, 23, 1, 23);
            rng1.Merge();
            flexGridTableView.Cell(0, 23).Text = "Status";
            flexGridTableView.Column(23).Width = 55;
            flexGridTableView.Cell(0, 23).WrapText = true;




            // The Database setting chooses the data provider. Any value other than "AccessDB" or
            // "SqlDB" skips both branches, leaving the combo unfilled and fmeaidlist unassigned by
            // this method.
            if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
            {
                // fmeaidlist gets one FmeaID string for each FmeaNo added to the combo, in the
                // same order. When the combo starts empty, combo index i and list index i refer to
                // the same FMEA.
                fmeaidlist = new ArrayList();
                fmeaidlist.Clear();

                OleDbDataReader rs = con.searchReleaseFMEA();
                while (rs.Read())
                {
                    cmbFMEAListingSelectFMEA.Items.Add(rs["FmeaNo"]);
                    fmeaidlist.Add(rs["FmeaID"].ToString());
                }
                // The reader is closed before its connection is closed.
                rs.Close();
                con.CloseConnection();

            }
            else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
            {

                fmeaidlist = new ArrayList();
                fmeaidlist.Clear();


                // Same loading as the Access branch, but it uses the SQL Server reader and
                // connection objects.
                SqlDataReader rs = sqlcon.searchReleaseFMEA();
                while (rs.Read())
                {
                    cmbFMEAListingSelectFMEA.Items.Add(rs["FmeaNo"]);
                    fmeaidlist.Add(rs["FmeaID"].ToString());
                }
                rs.Close();
                sqlcon.CloseConnection();


            }
            // The date label shows the picker's current value as a short date string.
            lbl_date.Text = dateTimePicker1.Value.ToShortDateString();
        }
        /// <summary>
        /// Returns a logo file path. For a non-cloud login, it reads companyLogoPath from the
        /// [Info] section of the ini file and falls back to the default GIF under the application
        /// folder when that value is empty. The result is returned without checking that the file
        /// exists.
        /// </summary>
        public static string GetCompanyLogo(bool Iscloud)
        {
            string filepath = "";
            if (Iscloud == false)
            {
                filepath = ini.IniReadValue("Info", "companyLogoPath");
                if (filepath == "")
                    filepath = AppDomain.CurrentDomain.BaseDirectory + @"Company Logo\Logo_Only.GIF";
            }
            else if (Iscloud == true)
            {
                // For a cloud login the logo is whatever image sits in the user's "Company Logo"
                // folder. If that folder does not exist, the default logo under the application
                // folder is used.
                filepath = Path.Combine(AccessDB.GlobalUserPath, @"Company Logo");
                if (!Directory.Exists(filepath))
                    return AppDomain.CurrentDomain.BaseDirectory + @"Company Logo\Logo_Only.GIF";
                // Extensions are tried in this order, and the first extension that matches any
                // file wins. For example, a folder holding only a.png and b.gif yields a.png,
                // because "*.png" comes before "*.gif".
                string[] imageExtensions = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };

                string logoFileName = "";
                foreach (string extension in imageExtensions)
                {
                    string[] files = Directory.GetFiles(filepath, extension);
                    if (files.Length > 0)
                    {
                        // Only the file name is kept here, and it is combined with the folder path
                        // below.
                        logoFileName = Path.GetFileName(files[0]);
                        break;
                    }
                }

                // Check if the logo file name exists
                if (!string.IsNullOrEmpty(logoFileName))
                {
                    filepath = Path.Combine(filepath, logoFileName);
                }
            }
            return filepath;
        }
        /// <summary>
        /// The IscloudLogin flag chooses which branch of GetCompanyLogo runs, and the result is
        /// stored in companyLogo.
        /// </summary>
        public void setPathValues()
        {
            companyLogo = GetCompanyLogo(IscloudLogin);
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Formats one report table header cell. It sets the given text and width, a fixed height
        /// of 0.75 in the report's units, and a 9-point Microsoft Sans Serif font.
        /// </summary>
        private void setheader(StiTableCell headerCell, string headertext, double cellwidth)
        {
            headerCell.Text.Value = headertext;
            headerCell.Height = 0.75;
            // The header cell gets a center-horizontally text alignment
            headerCell.HorAlignment = StiTextHorAlignment.Center;
            // The header cell gets a center-vertically text alignment
            headerCell.VertAlignment = StiVertAlignment.Center;
            headerCell.Width = cellwidth;
            headerCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 9);
        }
        /// <summary>
        /// The dataCell argument is replaced right away by the component at data_index in
        /// stitable.Components, so the cell that gets formatted is always the one chosen by that
        /// index.
        /// </summary>
        public void setdatacell(StiTableCell dataCell, string datacelltext, double width, double left, int data_index)
        {
            dataCell = stitable.Components[data_index] as StiTableCell;
            // GlobalMerge makes the report merge cells that repeat the same value, so equal values
            // running down a column show as one cell.
            dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
            dataCell.Text.Value = datacelltext;
            dataCell.VertAlignment = StiVertAlignment.Center;
            dataCell.HorAlignment = StiTextHorAlignment.Center;
            dataCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 9);
            // CanGrow together with WordWrap lets the row grow taller for long text instead of
            // cutting it off, while the width and left position stay fixed.
            dataCell.CanGrow = true;
            dataCell.WordWrap = true;
            dataCell.Width = width;
            dataCell.Left = left;
            // The shared dataindex field goes up by one on every call. A caller that passes
            // dataindex as data_index therefore moves through consecutive table components with
            // each call.
            dataindex++;
        }

        /// <summary>
        /// Handles the viewer's export request. The sender is both the export service that runs the
        /// export and the service whose type decides whether demo mode allows it.
        /// </summary>
        private void stiViewerControl_ProcessExport(object sender, EventArgs e)
        {
            // Get type of export
            StiExportService exportService = sender as StiExportService;
            StiExportFormat format = exportService.ExportFormat;
            StiService serv = sender as StiService;
            // An empty licence name means demo mode. Only PDF, HTML5 and HTML exports go ahead,
            // and any other format shows a message naming it without exporting.
            if (FMEAReports.Properties.Settings.Default.licensename == string.Empty)
            {
                if ((serv is StiPdfExportService) || (serv is StiHtml5ExportService) || (serv is StiHtmlExportService))
                {
                    exportService.Export(stiViewerControl.Report);
                }
                else
                {
                    MessageBox.Show("Demo Version:\nExport to " + format.ToString() + " not supported in demo mode", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // With a licence name set, every export format runs on the report currently loaded
                // in the viewer.
                exportService.Export(stiViewerControl.Report);
            }
        }

        /// <summary>
        /// Standard form disposal: designer components are released only on an explicit dispose,
        /// and base disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
