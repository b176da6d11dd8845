/*
 * Builds a Stimulsoft listing report for the FMEA picked in the selection combo box and shows it
 * in the form's embedded viewer. The handler looks up the FMEA id in fmeaidlist and reads its
 * type, 'P' for process or 'D' for design. It then uses whichever backend the Database setting
 * names, Access through con or SQL Server through sqlcon, to lay out a header band with title,
 * date, logo, team and key fields, a 21-column table, and document footers. Items are read twice:
 * a first pass increments Cntrow and calls FindItemInner so the table can be sized, and a second
 * pass fills cells with setdatacell and FindInnerItem starting at dataindex. The members fmeatype,
 * CurrFMEAId, page, stitable, dataindex, Cntrow and itemorprocessname are overwritten for each new
 * selection. Any exception ends the build and is reported in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Components.Table;
using System.Text;
using ResizeImage;
using System.IO;
using FlexCell;
using Microsoft.Win32;
namespace FMEAReports
{
    public partial class FrmFMEAListing : Form
    {
        /// <summary>
        /// Runs on every selection change and rebuilds the report from scratch. A new StiReport is
        /// created each time and attached to stiViewerControl only at the very end, so no layout
        /// from the previous selection is reused.
        /// </summary>
        private void cmbFMEAListingSelectFMEA_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Everything sits in one try block. A failure at any step, such as a database error,
            // an unreadable logo or a NULL date, skips every later step, so the viewer is never
            // handed the half-built report, and the catch block reports the error.
            try
            {
                // The wait cursor is reset both on the success path, just before rendering, and in
                // the catch block, so every exit restores the normal cursor.
                this.Cursor = Cursors.WaitCursor;
                int FMEAId = 0;
                // fmeatype is cleared first so a type from the previously selected FMEA cannot
                // carry over. If the stored FmeaType is neither 'P' nor 'D', it stays empty. The
                // code below then uses design wording for titles and labels, the process key for
                // footers, and writes no table headers at all.
                fmeatype = "";
                // fmeaidlist runs parallel to the combo box items: the entry at SelectedIndex
                // holds the id as text. A SelectedIndex of -1 or a non-numeric entry throws here
                // and ends in the catch block.
                FMEAId = Convert.ToInt32(fmeaidlist[cmbFMEAListingSelectFMEA.SelectedIndex].ToString());
                // CurrFMEAId keeps the selected id outside this method.
                CurrFMEAId = FMEAId;
                // Each data block below exists twice, once for 'AccessDB' through con (OleDb) and
                // once for 'SqlDB' through sqlcon. A setting with any other value matches neither
                // branch, so those reads are skipped and fmeatype stays empty.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr5 = con.readSelectedFMEADetails(FMEAId);
                    // Every returned row is checked, and the last row holding 'P' or 'D' decides
                    // the type. Rows with other values leave an earlier result in place.
                    while (dr5.Read())
                    {
                        if (dr5["FmeaType"].ToString() == "P")
                            fmeatype = "P";
                        else if (dr5["FmeaType"].ToString() == "D")
                            fmeatype = "D";
                    }
                    // The reader is closed here because the same details query runs again further
                    // down to fill the header fields.
                    dr5.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL Server read applies the same type rules as the Access branch. Keep
                    // the two in step if the type codes change.
                    SqlDataReader dr5 = sqlcon.readSelectedFMEADetails(FMEAId);
                    while (dr5.Read())
                    {
                        if (dr5["FmeaType"].ToString() == "P")
                            fmeatype = "P";
                        else if (dr5["FmeaType"].ToString() == "D")
                            fmeatype = "D";
                    }
                    dr5.Close();
                }
                // page keeps the new report's first page. Every band, table and footer below is
                // added to that one page.
                StiReport report = new StiReport();
                page = report.Pages[0];
                // getFMEANumber is a separate query from the details reader above. For example,
                // number "F-01" with type 'P' gives the name "FMEA : F-01 Report (Process FMEA)".
                // Any type other than 'P' gets the design wording.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    if (fmeatype == "P")
                        report.ReportName = "FMEA : " + con.getFMEANumber(FMEAId) + " Report (Process FMEA)";
                    else
                        report.ReportName = "FMEA : " + con.getFMEANumber(FMEAId) + " Report (Design FMEA)";
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    if (fmeatype == "P")
                        report.ReportName = "FMEA : " + sqlcon.getFMEANumber(FMEAId) + " Report (Process FMEA)";
                    else
                        report.ReportName = "FMEA : " + sqlcon.getFMEANumber(FMEAId) + " Report (Design FMEA)";
                }
                // The band is 10 units across and carries the title, date, logo and header fields.
                // PrintOnAllPages repeats it on each page. Its children are placed at absolute
                // positions inside it, on rows at tops 0, 0.5, 0.7 and 0.9.
                StiDataBand dataBand1 = new StiDataBand(new RectangleD(0, 0, 10, 0.2));
                dataBand1.DataSourceName = "FMEA Report";
                dataBand1.Name = "DataBand";
                dataBand1.PrintOnAllPages = true;
                page.Components.Add(dataBand1);
                // The title spans the full 10-unit width of the band and is centered, so it stays
                // in the middle whatever the logo and date occupy at the sides of the same row.
                StiText text4 = new StiText(new RectangleD(0, 0, 10, 0.5));
                if (fmeatype == "P")
                    text4.Text = "Potential Failure Mode and Effects Analysis (Process FMEA)";
                else
                    text4.Text = "Potential Failure Mode and Effects Analysis (Design FMEA)";
                text4.HorAlignment = StiTextHorAlignment.Center;
                text4.Font = new Font("Microsoft Sans Serif", (float)9, FontStyle.Bold);
                dataBand1.Components.Add(text4);
                // text4 is reused as a scratch variable. Each new StiText replaces it only after
                // the previous one was added to the band, so reassigning it leaves already-added
                // texts alone. The date covers 6.5 to 9.5, right-aligned on the title's row.
                text4 = new StiText(new RectangleD(6.5, 0, 3, 0.5));
                // The date is the time the report is built, in the machine's short date format,
                // not a value stored with the FMEA.
                text4.Text = "Date : " + System.DateTime.Now.ToShortDateString();
                text4.HorAlignment = StiTextHorAlignment.Right;
                text4.Font = new Font("Microsoft Sans Serif", (float)7, FontStyle.Bold);
                dataBand1.Components.Add(text4);
                //******Image Upload Settings
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // For Access the logo is a file. A local login reads its path from the Info
                    // section of the ini file. A cloud login searches a "Company Logo" folder
                    // under AccessDB.GlobalUserPath instead.
                    string imagepath = "";
                    if (!IscloudLogin)
                    {
                        imagepath = ini.IniReadValue("Info", "companyLogoPath");
                    }
                    else if (IscloudLogin)
                    {
                        imagepath = Path.Combine(AccessModule.AccessDB.GlobalUserPath, "Company Logo");
                        string[] imageExtensions = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                        // The extensions are tried in this order, so a jpg wins over a png in the
                        // same folder. Within one extension, the first file GetFiles returns is
                        // used. If nothing matches, imagepath stays the folder path, File.Exists
                        // is false for a directory, and no logo is shown, as with a missing folder.
                        foreach (string extension in imageExtensions)
                        {
                            // Checking Directory.Exists first means a missing folder yields an
                            // empty list instead of an exception from GetFiles.
                            string[] files = Directory.Exists(imagepath) ? Directory.GetFiles(imagepath, extension) : new string[0];
                            if (files.Length > 0)
                            {
                                imagepath = files[0];
                                break;
                            }
                        }
                    }
                    // An empty ini value and a path that is not an existing file are both skipped
                    // here. Without this check, Image.FromFile would throw and abort the whole
                    // report.
                    if (imagepath != "" && File.Exists(imagepath))
                    {
                        Image img = Image.FromFile(imagepath);
                        // Image Pick
                        StiImage created = new StiImage(new RectangleD(0, 0, 3, 0.5));
                        // The logo sits at the band's top-left in a 3 by 0.5 area, on the same row
                        // as the centered title.
                        created.Left = 0;
                        created.Top = 0;
                        double heightv = img.Height;
                        double widthv = img.Width;
                        // Both sizes are in pixels and the tests are strict. A 200 by 50 logo is
                        // kept as is, while 300 by 40 (too wide) or 150 by 80 (too tall) is passed
                        // to FixedSize with the 200 by 50 target.
                        if (widthv > 200 || heightv > 50)
                        {
                            // Image Resize
                            Class_Image_Resize_AspectRatio res = new Class_Image_Resize_AspectRatio();
                            // The returned image replaces img, and that is what the report
                            // component receives. The SQL branch calls FixedSize with the same
                            // arguments, so keep both alike if the logo size changes.
                            img = res.FixedSize(img, 200, 50, false);
                        }
                        created.Image = img;
                        dataBand1.Components.Add(created);
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // For SQL Server the logo is stored in the database under the key
                    // "companylogo" as raw bytes in column fldvalue. Only the first row returned
                    // is used.
                    Image imgcompanylogo;
                    SqlDataReader dr7 = sqlcon.read_LogoDetails("companylogo");
                    if (dr7.Read())
                    {
                        Stream str;
                        // The cast expects binary data. A database NULL in fldvalue cannot be cast
                        // to byte[], so it throws and ends in the catch block.
                        byte[] logobytes = (byte[])dr7["fldvalue"];
                        str = new MemoryStream(logobytes);
                        // A zero-length byte array gives an empty stream, which is skipped here
                        // because Image.FromStream would throw on it. Bytes that are not an image
                        // still throw from FromStream.
                        if (str.Length != 0)
                        {
                            imgcompanylogo = Image.FromStream(str);
                            StiImage created = new StiImage(new RectangleD(0, 0, 3, 0.5));
                            created.Left = 0;
                            created.Top = 0;
                            double heightv = imgcompanylogo.Height;
                            double widthv = imgcompanylogo.Width;
                            if (widthv > 200 || heightv > 50)
                            {
                                // Image Resize
                                ResizeImage.Class_Image_Resize_AspectRatio res = new Class_Image_Resize_AspectRatio();
                                imgcompanylogo = res.FixedSize(imgcompanylogo, 200, 50, false);
                            }
                            created.Image = imgcompanylogo;
                            dataBand1.Components.Add(created);
                        }
                    }
                        // The reader is closed and disposed whether or not a logo row was found,
                        // since both calls sit outside the if.
                        dr7.Close();
                        dr7.Dispose();
                }
                // The Stimulsoft configuration is loaded, changed and saved again. The disabled
                // export formats are therefore written back to the stored configuration and stay
                // off for later reports too, not just this one.
                StiConfig.Load();
                StiServiceContainer c = StiConfig.Services.GetServices(typeof(StiExportService));
                // Each registered export service is tested against seven types: plain text, ODS,
                // ODT, CSV, DBF, DIF and SYLK are switched off. Every other export format keeps
                // whatever enabled state it already had.
                foreach (StiService service in c)
                {
                    if (service is StiTxtExportService)
                        service.ServiceEnabled = false;
                    if (service is StiOdsExportService)
                        service.ServiceEnabled = false;
                    if (service is StiOdtExportService)
                        service.ServiceEnabled = false;
                    if (service is StiCsvExportService)
                        service.ServiceEnabled = false;
                    if (service is StiDbfExportService)
                        service.ServiceEnabled = false;
                    if (service is StiDifExportService)
                        service.ServiceEnabled = false;
                    if (service is StiSylkExportService)
                        service.ServiceEnabled = false;
                }
                StiConfig.Save();
                // Only when the licensename setting equals this exact value does the first page
                // get a 45-degree watermark in 50-point Arial. With any other value no watermark
                // is set.
                if (Properties.Settings.Default.licensename == "GarvoRa Demo Copy")
                {
                    report.Pages[0].Watermark.Font = new Font("Arial", 50);
                    report.Pages[0].Watermark.Angle = 45;
                    report.Pages[0].Watermark.Text = "FMEA Executive\nGarvoRa\nDemo Copy";
                }
                // Two team strings are built from the same rows. sb1 lists only Role 'O' members,
                // comma separated, for the responsibility field. sb2 lists everyone tagged (O) or
                // (M) for the core team field, and any Role other than 'O' counts as (M). For
                // example, rows A/'O', B/'M', C/'O' give sb1 "A, C, " and sb2 "A (O); B (M); C
                // (O); ".
                StringBuilder sb1 = new StringBuilder();
                string sb2 = "";
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr2 = con.readCoreTeam(FMEAId);
                    while (dr2.Read())
                    {
                        if (dr2["Role"].ToString() == "O")
                        {
                            sb1.Append(dr2["DisplayName"].ToString() + ", ");
                            sb2 = sb2 + dr2["DisplayName"].ToString() + " (O); ";
                        }
                        else
                            sb2 = sb2 + dr2["DisplayName"].ToString() + " (M); ";
                    }
                    dr2.Close();
                    con.CloseConnection();
                    // The two removed characters are the ", " left by the last append, turning "A,
                    // C, " into "A, C". The length check avoids a negative index when there is no
                    // 'O' member. sb2 is not trimmed and keeps its final "; ".
                    if (sb1.Length > 0)
                    {
                        sb1.Remove(sb1.Length - 2, 2);
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr2 = sqlcon.readCoreTeam(FMEAId);
                    while (dr2.Read())
                    {
                        if (dr2["Role"].ToString() == "O")
                        {
                            sb1.Append(dr2["DisplayName"].ToString() + ", ");
                            sb2 = sb2 + dr2["DisplayName"].ToString() + " (O); ";
                        }
                        else
                            sb2 = sb2 + dr2["DisplayName"].ToString() + " (M); ";
                    }
                    dr2.Close();
                    sqlcon.CloseConnection();
                    if (sb1.Length > 0)
                    {
                        sb1.Remove(sb1.Length - 2, 2);
                    }
                }
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The details query runs a second time to fill the header fields. Each
                    // returned row adds a full set of label and value texts at fixed positions, so
                    // a second row would print on top of the first.
                    OleDbDataReader dr3 = con.readSelectedFMEADetails(FMEAId);
                    while (dr3.Read())
                    {
                        // Labels form three columns starting at 0, 4 and 7, on rows 0.5, 0.7 and
                        // 0.9. Each value starts right of its label at an offset matched to that
                        // label's length: the short process label "Item :" is followed by its
                        // value at 0.3, the longer design label by its value at 1.7.
                        text4 = new StiText(new RectangleD(0, 0.5, 5, 0.5));
                        if (fmeatype == "P")
                            text4.Text = "Item :";
                        else
                            text4.Text = "System/Sub-System/Component : ";
                        dataBand1.Components.Add(text4);
                        if (fmeatype == "P")
                        {
                            text4 = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));
                            // System name, model year and FMEA number go through
                            // ReplaceUnderscore_SingleQuotes before display. PreparedBy further
                            // down is shown exactly as read.
                            text4.Text = ReplaceUnderscore_SingleQuotes(dr3["SystemName"].ToString());
                            text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                            dataBand1.Components.Add(text4);
                        }
                        else
                        {
                            text4 = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));
                            text4.Text = ReplaceUnderscore_SingleQuotes(dr3["SystemName"].ToString());
                            text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                            dataBand1.Components.Add(text4);
                        }
                        text4 = new StiText(new RectangleD(0, 0.7, 5, 0.5));
                        text4.Text = "Model Year(s)/Program(s) :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
                        text4.Text = ReplaceUnderscore_SingleQuotes(dr3["ModelYearProgram"].ToString());
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(0, 0.9, 5, 0.5));
                        text4.Text = "Core Team :";
                        dataBand1.Components.Add(text4);
                        // The core team value gets a 30-unit width, three times the 10-unit band,
                        // giving a long member list room along its row.
                        text4 = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
                        text4.Text = sb2.ToString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(4, 0.5, 5, 0.5));
                        if (fmeatype == "P")
                            text4.Text = "Process Responsibility :";
                        else
                            text4.Text = "Design Responsibility :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
                        // The responsibility value is sb1, the trimmed list of 'O' members. It is
                        // empty when the FMEA has none.
                        text4.Text = sb1.ToString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(4, 0.7, 5, 0.5));
                        text4.Text = "Key Date :";
                        dataBand1.Components.Add(text4);
                        // Ordinal 6 is read as the key date and ordinal 5 below as the original
                        // FMEA date, so the column order returned by readSelectedFMEADetails must
                        // stay fixed. Going through ToShortDateString and Convert.ToDateTime drops
                        // the time of day. A NULL in either column throws from GetDateTime.
                        DateTime dt1= Convert.ToDateTime(dr3.GetDateTime(6).ToShortDateString());
                        text4 = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
                        text4.Text = dt1.ToShortDateString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7, 0.5, 5, 0.5));
                        text4.Text = "FMEA Number :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7.8, 0.5, 5, 0.5));
                        text4.Text = ReplaceUnderscore_SingleQuotes(dr3["FmeaNo"].ToString());
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7, 0.7, 5, 0.5));
                        text4.Text = "Prepared By :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7.8, 0.7, 5, 0.5));
                        text4.Text = dr3["PreparedBy"].ToString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7, 0.9, 5, 0.5));
                        text4.Text = "FMEA Date(orig.) :";
                        dataBand1.Components.Add(text4);
                        DateTime dt2 = Convert.ToDateTime(dr3.GetDateTime(5).ToShortDateString());
                        text4 = new StiText(new RectangleD(8, 0.9, 5, 0.5));
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        text4.Text = dt2.ToShortDateString();
                        dataBand1.Components.Add(text4);
                    }
                   dr3.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL Server header block mirrors the Access one. Positions, fonts and
                    // date ordinals 5 and 6 must match it for both backends to print alike.
                    SqlDataReader dr3 = sqlcon.readSelectedFMEADetails(FMEAId);
                    while (dr3.Read())
                    {
                        text4 = new StiText(new RectangleD(0, 0.5, 5, 0.5));
                        if (fmeatype == "P")
                            text4.Text = "Item :";
                        else
                            text4.Text = "System/Sub-System/Component : ";
                        dataBand1.Components.Add(text4);
                        if (fmeatype == "P")
                        {
                            text4 = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));
                            text4.Text = ReplaceUnderscore_SingleQuotes(dr3["SystemName"].ToString());
                            text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                            dataBand1.Components.Add(text4);
                        }
                        else
                        {
                            text4 = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));
                            text4.Text = ReplaceUnderscore_SingleQuotes(dr3["SystemName"].ToString());
                            text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                            dataBand1.Components.Add(text4);
                        }
                        text4 = new StiText(new RectangleD(0, 0.7, 5, 0.5));
                        text4.Text = "Model Year(s)/Program(s) :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
                        text4.Text = ReplaceUnderscore_SingleQuotes(dr3["ModelYearProgram"].ToString());
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(0, 0.9, 5, 0.5));
                        text4.Text = "Core Team :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
                        text4.Text = sb2.ToString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(4, 0.5, 5, 0.5));
                        if (fmeatype == "P")
                            text4.Text = "Process Responsibility :";
                        else
                            text4.Text = "Design Responsibility :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
                        text4.Text = sb1.ToString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(4, 0.7, 5, 0.5));
                        text4.Text = "Key Date :";
                        dataBand1.Components.Add(text4);
                        DateTime dt1 = Convert.ToDateTime(dr3.GetDateTime(6).ToShortDateString());
                        text4 = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
                        text4.Text = dt1.ToShortDateString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7, 0.5, 5, 0.5));
                        text4.Text = "FMEA Number :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7.8, 0.5, 5, 0.5));
                        text4.Text = ReplaceUnderscore_SingleQuotes(dr3["FmeaNo"].ToString());
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7, 0.7, 5, 0.5));
                        text4.Text = "Prepared By :";
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7.8, 0.7, 5, 0.5));
                        text4.Text = dr3["PreparedBy"].ToString();
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        dataBand1.Components.Add(text4);
                        text4 = new StiText(new RectangleD(7, 0.9, 5, 0.5));
                        text4.Text = "FMEA Date(orig.) :";
                        dataBand1.Components.Add(text4);
                        DateTime dt2 = Convert.ToDateTime(dr3.GetDateTime(5).ToShortDateString());
                        text4 = new StiText(new RectangleD(8, 0.9, 5, 0.5));
                        text4.Font = new Font("Verdana", (float)8.0, FontStyle.Underline);
                        text4.Text = dt2.ToShortDateString();
                        dataBand1.Components.Add(text4);
                    }
                     dr3.Close();
                }
                // First item pass, used only for counting. Cntrow restarts at 1 for the header row
                // and gains one per top-level item, and FindItemInner is called with each item id.
                // The resulting Cntrow becomes the table's RowCount below, so this pass has to
                // finish before the table is created.
                int ItemID5 = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    Cntrow = 1;
                    OleDbDataReader dr1 = con.readItemDetails(FMEAId);
                    while (dr1.Read())
                    {
                        ItemID5 = Convert.ToInt32(dr1["ItemID"]);
                        Cntrow++;
                        FindItemInner(ItemID5);
                    }
                    dr1.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    Cntrow = 1;
                    SqlDataReader dr1 = sqlcon.readItemDetails(FMEAId);
                    // Loading the SQL rows into a DataTable reads the whole result before the loop
                    // starts, so no reader from this query is still being read while FindItemInner
                    // runs.
                    DataTable rample = new DataTable();
                    rample.Load(dr1);
                    foreach (DataRow dr11 in rample.Rows)
                    {
                        ItemID5 = Convert.ToInt32(dr11["ItemID"]);
                        Cntrow++;
                        FindItemInner(ItemID5);
                    }
                     dr1.Close();
                    sqlcon.CloseConnection();
                }
                // The table starts at top 1, below the header fields, and spans the page width. It
                // has 21 columns, matching the 21 header cells set below. Row 0 is the header row,
                // repeated on every page and printed even when there are no data rows.
                stitable = new StiTable(new RectangleD(0, 1, page.Width, page.GridSize * 12));
                stitable.Name = "FMEA Listing";
                stitable.ColumnCount = 21;
                stitable.RowCount = Cntrow;
                stitable.HeaderRowsCount = 1;
                stitable.HeaderPrintOnAllPages = true;
                stitable.HeaderPrintIfEmpty = true;
                page.Components.Add(stitable);
                // CreateCell builds the cells, which are then reached by position through
                // stitable.Components. The code treats positions 0 to 20 as header cells, and
                // dataindex walks them. After either header block, dataindex stands at 21, the
                // value passed to setdatacell for the data rows.
                stitable.CreateCell();
                stitable.TableStyle = StiTableStyle.Plain;
                dataindex = 0;
                // Columns are positioned by hand: each cell's Left equals the previous Left plus
                // the number passed to setheader for the previous cell. For example 0 + 0.8 = 0.8
                // and 0.8 + 0.5 = 1.3, up to Status at 9.9, whose 0.5 ends the row at 10.4.
                // Changing one number means shifting every Left after it.
                if (fmeatype == "P")
                {
                    setheader((StiTableCell)stitable.Components[dataindex], "Process StepID/\r\nProcess Name", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Function", 0.5);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 0.8;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Requirement", 0.7);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 1.3;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Potential\r\nFailure\r\nMode", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 2;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Potential\r\nEffect(s)\r\nof Failure", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 2.6;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                  
                    dataindex++;
                    // The narrow rating columns (Severity, Classification, Occurrence, Detection)
                    // get headers rotated 90 degrees, so the words fit in cells given 0.2 or 0.4.
                    setheader((StiTableCell)stitable.Components[dataindex], "Severity", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 3.2;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Classification", 0.4);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 3.4;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Potential\r\nCause(s)\r\n of Failure", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 3.8;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Controls\r\nPrevention", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 4.4;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Occurrence", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 5;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Controls\r\nDetection", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 5.2;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Detection", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 5.8;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    // Positions 5 to 12 hold the first Severity-to-RPN set. Positions 16 to 19
                    // repeat Severity, Occurrence, Detection and RPN after the Action Taken
                    // column, and Status closes the row at position 20.
                    setheader((StiTableCell)stitable.Components[dataindex], "RPN", 0.5);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 6;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Recommended\r\nAction", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 6.5;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 7.3;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Action Taken &\r\nCompletion\r\nDate", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 8.1;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Severity", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 8.9;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Occurrence", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.1;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Detection", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.3;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "RPN", 0.4);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.5;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Status", 0.5);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.9;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                }
                else if (fmeatype == "D")
                {
                    // The design header block differs from the process block only in the first
                    // header text. Every other text, position and number is identical, so any
                    // layout change has to be made in both blocks.
                    setheader((StiTableCell)stitable.Components[dataindex], "Item\r\nDescription", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Function", 0.5);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 0.8;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Requirement", 0.7);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 1.3;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Potential\r\nFailure\r\nMode", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 2;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Potential\r\nEffect(s)\r\nof Failure", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 2.6;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Severity", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 3.2;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Classification", 0.4);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 3.4;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Potential\r\nCause(s)\r\n of Failure", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 3.8;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Controls\r\nPrevention", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 4.4;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Occurrence", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 5;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Controls\r\nDetection", 0.6);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 5.2;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Detection", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 5.8;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "RPN", 0.5);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 6;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Recommended\r\nAction", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 6.5;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 7.3;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Action Taken &\r\nCompletion\r\nDate", 0.8);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 8.1;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Severity", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 8.9;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Occurrence", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.1;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Detection", 0.2);
                    ((StiTableCell)stitable.Components[dataindex]).TextOptions.Angle = 90;
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.3;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "RPN", 0.4);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.5;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    setheader((StiTableCell)stitable.Components[dataindex], "Status", 0.5);
                    ((StiTableCell)stitable.Components[dataindex]).Left = 9.9;
                    ((StiTableCell)stitable.Components[dataindex]).Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                }
                // Both connections are closed whichever backend is in use, before the second item
                // pass opens its own reader.
                con.CloseConnection();
                sqlcon.CloseConnection();
                ItemID5 = 0;
                // Second item pass: it reads the items again and fills the table. For each item
                // the first cell gets the item's name, and itemorprocessname is set to that same
                // text before FindInnerItem is called with the item id.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr1 = con.readItemDetails(FMEAId);
                    while (dr1.Read())
                    {
                        ItemID5 = Convert.ToInt32(dr1["ItemID"]);
                        if (fmeatype == "P")
                        {
                            // An empty ProcessStepID gives just the description. Otherwise the two
                            // are joined with " - ", so step "10" with description "Cutting" gives
                            // "10 - Cutting". Design FMEAs always use only the description.
                            if (dr1["ProcessStepID"].ToString() == "")
                            {
                                setdatacell(dataCell, dr1["ItemDescription"].ToString(), 0.8, 0, dataindex);
                                itemorprocessname = dr1["ItemDescription"].ToString();
                            }
                            else
                            {
                                setdatacell(dataCell, dr1["ProcessStepID"].ToString() + " - " + dr1["ItemDescription"].ToString(), 0.8, 0, dataindex);
                                itemorprocessname = dr1["ProcessStepID"].ToString() + " - " + dr1["ItemDescription"].ToString();
                            }
                        }
                        else
                        {
                            setdatacell(dataCell, dr1["ItemDescription"].ToString(), 0.8, 0, dataindex);
                            itemorprocessname = dr1["ItemDescription"].ToString();
                        }
                        FindInnerItem(ItemID5);
                    }
                    dr1.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr1 = sqlcon.readItemDetails(FMEAId);
                    DataTable rample = new DataTable();
                    // As in the counting pass, the rows are loaded fully before the loop, so no
                    // reader from this query is open while setdatacell and FindInnerItem run.
                    rample.Load(dr1);
                    foreach (DataRow dr11 in rample.Rows)
                    {
                        ItemID5 = Convert.ToInt32(dr11["ItemID"]);
                        if (fmeatype == "P")
                        {
                            if (dr11["ProcessStepID"].ToString() == "")
                            {
                                setdatacell(dataCell, dr11["ItemDescription"].ToString(), 0.8, 0, dataindex);
                                itemorprocessname = dr11["ItemDescription"].ToString();
                            }
                            else
                            {
                                setdatacell(dataCell, dr11["ProcessStepID"].ToString() + " - " + dr11["ItemDescription"].ToString(), 0.8, 0, dataindex);
                                itemorprocessname = dr11["ProcessStepID"].ToString() + " - " + dr11["ItemDescription"].ToString();
                            }
                        }
                        else
                        {
                            setdatacell(dataCell, dr11["ItemDescription"].ToString(), 0.8, 0, dataindex);
                            itemorprocessname = dr11["ItemDescription"].ToString();
                        }
                        FindInnerItem(ItemID5);
                    }
                dr1.Close();
                    sqlcon.CloseConnection();
                }
                // Orientation is set on the first page before the footers are built. page refers
                // to that same page, so the Portrait checks below pass.
                report.Pages[0].Orientation = StiPageOrientation.Portrait;
                // Design FMEAs read the footer row keyed "FMEA Design". Any other type, including
                // an empty one, reads "FMEA Process". If no row matches, no footer is added.
                if (fmeatype == "D")
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader dr7 = con.readFooters("FMEA Design");
                        if (dr7.Read())
                        {
                            // The loop runs once per report page, but each footer is added to
                            // page, the first page. Putting the page name and index d into each
                            // Name keeps the component names distinct across iterations.
                            for (int d = 0; d < report.Pages.Count; d++)
                            {
                                if (page.Orientation == StiPageOrientation.Portrait)
                                {
                                    StiText created;
                                    // Footers sit at top 7.8 in three 3-unit slots starting at
                                    // 0.1, 3.2 and 6.5. They hold DocumentNo left-aligned,
                                    // RevisionNo centered and RevDate right-aligned, each shown as
                                    // its ToString text.
                                    RectangleD rectd1 = new RectangleD(0.1, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "LeftFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["DocumentNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(3.2, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "CenterFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevisionNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(6.5, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "RightFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevDate"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(created);
                                }
                            }
                        }
                        dr7.Close();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server design footer uses the same row key, slots, names and
                        // fonts as the Access block above.
                        SqlDataReader dr7 = sqlcon.readFooters("FMEA Design");
                        if (dr7.Read())
                        {
                            for (int d = 0; d < report.Pages.Count; d++)
                            {
                                if (page.Orientation == StiPageOrientation.Portrait)
                                {
                                    StiText created;
                                    RectangleD rectd1 = new RectangleD(0.1, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "LeftFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["DocumentNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(3.2, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "CenterFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevisionNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(6.5, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "RightFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevDate"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(created);
                                }
                            }
                        }
                        dr7.Close();
                    }
                }
                else
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Process footers use the same three slots and fields as design footers;
                        // only the footer row key differs.
                        OleDbDataReader dr7 = con.readFooters("FMEA Process");
                        if (dr7.Read())
                        {
                            for (int d = 0; d < report.Pages.Count; d++)
                            {
                                if (page.Orientation == StiPageOrientation.Portrait)
                                {
                                    StiText created;
                                    RectangleD rectd1 = new RectangleD(0.1, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "LeftFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["DocumentNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(3.2, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "CenterFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevisionNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(6.5, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "RightFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevDate"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(created);
                                }
                            }
                        }
                        dr7.Close();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server process footer mirrors the Access block above. Keep all
                        // four footer blocks alike when changing the footer layout.
                        SqlDataReader dr7 = sqlcon.readFooters("FMEA Process");
                        if (dr7.Read())
                        {
                            for (int d = 0; d < report.Pages.Count; d++)
                            {
                                if (page.Orientation == StiPageOrientation.Portrait)
                                {
                                    StiText created;
                                    RectangleD rectd1 = new RectangleD(0.1, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "LeftFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["DocumentNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(3.2, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "CenterFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevisionNo"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(created);
                                    rectd1 = new RectangleD(6.5, 7.8, 3, 0.2);
                                    created = new StiText(rectd1);
                                    created.Name = "RightFooter" + report.Pages[d].Name + d.ToString();
                                    created.Text = dr7["RevDate"].ToString();
                                    created.Font = new Font("Verdana", (float)8.0, FontStyle.Regular);
                                    created.VertAlignment = StiVertAlignment.Center;
                                    created.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(created);
                                }
                            }
                        }
                        dr7.Close();
                    }
                }
                // The cursor is restored before rendering. The viewer is refreshed, the report is
                // set to Interpretation calculation mode and attached to stiViewerControl, and
                // only then is Show(false) called, so the output appears in the form's own viewer.
                this.Cursor = Cursors.Default;
                stiViewerControl.Refresh();
                report.CalculationMode = StiCalculationMode.Interpretation;
                report.ViewerControl = stiViewerControl;
                report.Show(false);
                stiViewerControl.Focus();
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                // Only the exception message is shown. Nothing is rethrown, so the form stays open
                // and another FMEA can be selected.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
