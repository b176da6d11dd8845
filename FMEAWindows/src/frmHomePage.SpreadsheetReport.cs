/*
 * Builds an FMEA study report in code with the Stimulsoft library and shows it in a modal viewer
 * form. One click handler reads the study type, header details, core team, company logo and footer
 * text from either the Access connection con or the SQL connection sqlcon. It places every text
 * and image at fixed page coordinates, and the flagA3 and flagA4 fields choose between two sets of
 * coordinates. The 21-column item table is sized and filled in two passes over the same item list.
 * The first pass raises the Cntrow field while calling FindItemInner for each item. The second
 * pass runs after the 21 header cells are written and hands the shared dataindex position to
 * setdatacell and FindInnerItem, so cells fill row by row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Services;
using System.IO;

namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        /// <summary>
        /// Builds the report for the study whose ID is held in the FmeaID setting, reading from
        /// whichever store the Database setting names ("AccessDB" or "SqlDB"). It lays out a title
        /// band, the header details, an optional logo, a table of one header row plus item rows,
        /// and footers, then shows the result in a modal viewer. Every step reads fields shared
        /// with FindItemInner, FindInnerItem, setheader and setdatacell, so the order of the steps
        /// here matters.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            // A single try covers the whole build, so a failure in any read, parse or layout step
            // abandons the report. The partly built report held in the local variable is never
            // handed to a viewer.
            try
            {
                int PrimFMEAID = 0;
                // fmeatype is a field, so it is cleared first. Otherwise a type left over from the
                // previous report would survive a lookup that returns no row, and that report's
                // wording and column headings would be reused.
                fmeatype = "";
                // The wait cursor stays on through all the queries and the layout work. It is
                // reset just before the viewer opens, or in the catch block when something fails.
                this.Cursor = Cursors.WaitCursor;
                // int.Parse throws if the setting is empty or not numeric. The catch block at the
                // end reports that and no report is shown.
                PrimFMEAID = int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID);
                // The parsed ID is also kept in the CurrFMEAId field. Every read in this method is
                // passed the local PrimFMEAID instead.
                CurrFMEAId = PrimFMEAID;
                StiReport report = new StiReport();
                // page is a field that holds the same object as report.Pages[0]. Later writes
                // through report.Pages[0] and reads through page therefore see the same paper
                // size, orientation and components. The footer checks near the end rely on this.
                page = report.Pages[0];
                // Both flags are checked in turn, so if both were set A4 would win because it is
                // assigned last. Every later position uses the same pair of checks, and the text
                // components are only created inside them.
                if (flagA3 == true)
                {
                    // Only the paper kind is chosen here. Orientation is set to Landscape much
                    // later, after every component has been placed.
                    page.PaperSize = System.Drawing.Printing.PaperKind.A3;
                }
                if (flagA4 == true)
                {
                    page.PaperSize = System.Drawing.Printing.PaperKind.A4;
                }

                // This first read only determines the FMEA type. fmeatype stays "" when no row
                // comes back or FmeaType is neither "P" nor "D". In that case the title and labels
                // use the Design wording, but neither header-table branch below runs.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // The Access and SQL branches run the same lookup through different connection
                    // objects. Every returned row is read, and each P or D value overwrites
                    // fmeatype, so with several rows the last matching row decides. A row with any
                    // other value leaves the earlier result in place.
                    var reader = con.readSelectedFMEADetails(PrimFMEAID);
                    while (reader.Read())
                    {
                        if (reader["FmeaType"].ToString() == "P")
                            fmeatype = "P";
                        else if (reader["FmeaType"].ToString() == "D")
                            fmeatype = "D";
                    }
                    // The reader is closed before the getFMEANumber call that follows also uses
                    // con.
                    reader.Close();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // This is the same type lookup as the Access branch, made through sqlcon. The
                    // reader is closed before sqlcon is asked for the FMEA number.
                    var reader = sqlcon.readSelectedFMEADetails(PrimFMEAID);
                    while (reader.Read())
                    {
                        if (reader["FmeaType"].ToString() == "P")
                            fmeatype = "P";
                        else if (reader["FmeaType"].ToString() == "D")
                            fmeatype = "D";
                    }
                    reader.Close();
                }

                // The report name is later copied to the viewer form as its report name, and the
                // type suffix follows the same P/else split as the title.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // getFMEANumber is a separate lookup from readSelectedFMEADetails. For a study
                    // numbered F-12 of type P, the name becomes "FMEA : F-12 Report (Process
                    // FMEA)". An empty or unknown type falls to the Design wording.
                    if (fmeatype == "P")
                        report.ReportName = "FMEA : " + con.getFMEANumber(PrimFMEAID) + " Report (Process FMEA)";
                    else
                        report.ReportName = "FMEA : " + con.getFMEANumber(PrimFMEAID) + " Report (Design FMEA)";


                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL branch builds the same name, with the number taken from sqlcon.
                    if (fmeatype == "P")
                        report.ReportName = "FMEA : " + sqlcon.getFMEANumber(PrimFMEAID) + " Report (Process FMEA)";
                    else
                        report.ReportName = "FMEA : " + sqlcon.getFMEANumber(PrimFMEAID) + " Report (Design FMEA)";

                }


                // This one band carries the whole header block: title, date, logo and study
                // details. PrintOnAllPages repeats that block at the top of every printed page.
                RectangleD r2 = new RectangleD(0, 0, 10, 0.2);
                // The band rectangle is 10 wide and 0.2 high at the page origin. The text
                // components added to it below use y values from 0 to 0.9 in their own rectangles.
                StiDataBand databand = new StiDataBand(r2);

                databand.DataSourceName = "FMEA Report";
                databand.Name = "DataBand";
                databand.PrintOnAllPages = true;

                page.Components.Add(databand);

                // txtdata is reused for every header text. Each new StiText replaces the
                // reference, while the earlier component stays in the band's collection. If
                // neither flagA3 nor flagA4 is set, txtdata is still null at the first Text
                // assignment, which throws and ends in the catch block.
                StiText txtdata = null;

                if (flagA3 == true)
                {

                    // On A3 the title is pushed 2.5 units right so it stays roughly centred over
                    // the wider table. On A4 it starts at the left edge.
                    txtdata = new StiText(new RectangleD(2.5, 0, 10, 0.5));

                }
                if (flagA4 == true)
                {
                    // On A4 the 10-wide title box starts at 0, so it spans exactly the width of
                    // the header band.
                    txtdata = new StiText(new RectangleD(0, 0, 10, 0.5));

                }

                if (fmeatype == "P")
                    txtdata.Text = "Potential Failure Mode and Effects Analysis (Process FMEA)";
                else
                    txtdata.Text = "Potential Failure Mode and Effects Analysis (Design FMEA)";

                // Centering works within the title's own box. On A3 the box runs from 2.5 to 12.5,
                // so the text centres on x = 7.5. On A4 it runs from 0 to 10, so the text centres
                // on x = 5.
                txtdata.HorAlignment = StiTextHorAlignment.Center;
                // The title is 9 pt bold, the largest text in the header. The labels added later
                // keep the component's default font.
                txtdata.Font = new System.Drawing.Font("Microsoft Sans Serif", 9, System.Drawing.FontStyle.Bold);
                databand.Components.Add(txtdata);

                if (flagA3 == true)
                {

                    // The date sits at the right end of the header row: x = 9 on A3 and x = 6.5 on
                    // A4. It is the print date, not a date stored with the study.
                    txtdata = new StiText(new RectangleD(9, 0, 3, 0.5));

                }
                // The date box is 3 wide. On A4 it runs from 6.5 to 9.5, and on A3 from 9 to 12.
                if (flagA4 == true)
                {
                    txtdata = new StiText(new RectangleD(6.5, 0, 3, 0.5));

                }
                // ToShortDateString formats with the machine's current culture, so the same day
                // can print in different day, month and year orders on different computers.
                txtdata.Text = "Date : " + System.DateTime.Now.ToShortDateString();
                // Right alignment pushes the date against the right edge of its box: x = 12 on A3
                // and x = 9.5 on A4.
                txtdata.HorAlignment = StiTextHorAlignment.Right;
                // The date is 7 pt bold, smaller than the 9 pt title beside it.
                txtdata.Font = new System.Drawing.Font("Microsoft Sans Serif", 7, System.Drawing.FontStyle.Bold);
                databand.Components.Add(txtdata);

                // The logo source depends on the store. AccessDB uses a file path, and SqlDB uses
                // an image stored as bytes in a row.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {

                    // An empty logoPath is the only value that skips the file check below. On a
                    // cloud login it is never empty, because it holds either a matching file or
                    // the folder path.
                    string logoPath = "";
                    Image img;
                    // IscloudLogin affects where the logo comes from only in the Access branch.
                    // The SQL branch reads the logo from the database whatever the login type.
                    if (IscloudLogin == false)
                    {
                        // For a local login the path comes from the ini file. An empty value skips
                        // the logo entirely.
                        logoPath = ini.IniReadValue("Info", "companyLogoPath");
                    }

                    else if (IscloudLogin == true)
                    {

                        // For a cloud login the logo is searched for in a "Company Logo" folder
                        // under the user path. If that folder does not exist, the report is shown
                        // without a logo.
                        logoPath =Path.Combine(AccessModule.AccessDB.GlobalUserPath, "Company Logo");

                        // The order of this list is the priority. The first extension with any
                        // match wins, and within it the first file GetFiles returns is used.
                        string[] extensions = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                        foreach (string ext in extensions)
                        {
                            // Directory.Exists is checked on every pass. A missing folder
                            // therefore yields an empty list for each of the five patterns, and
                            // the loop ends with no match.
                            string[] LogoFile = Directory.Exists(logoPath) ? Directory.GetFiles(logoPath, ext) : new string[0];

                            if (LogoFile.Length > 0)
                            {
                                // When no extension matches, logoPath still holds the folder path.
                                // File.Exists returns false for a folder, so the report goes on
                                // with no logo.
                                logoPath = LogoFile[0];
                                break;
                            }
                        }

                    }


                    if (logoPath != "")
                    {

                        // File.Exists also covers an ini path that names a file no longer present.
                        // In that case the band simply gets no image.
                        if (File.Exists(logoPath))
                        {
                            // The using disposes the image first loaded from the file, which
                            // releases the file. The resized image later stored in img is a
                            // different object from the one the using disposes.
                            using (img = Image.FromFile(logoPath))
                            {
                                // The logo frame is 3 by 0.5 at the band's top-left corner, on the
                                // same row as the title and the date.
                                StiImage ImgComp = new StiImage(new RectangleD(0, 0, 3, 0.5));
                                ImgComp.Left = 0;
                                ImgComp.Top = 0;
                                double h = (double)img.Height;
                                double w = (double)img.Width;

                                Class_Image_Resize_AspectRatio objImageResize1 = new Class_Image_Resize_AspectRatio();
                                // On this path the logo is always fitted to 200 x 50, whatever its
                                // size. The SqlDB path only resizes when the image is larger than
                                // that.
                                img = objImageResize1.FixedSize(img, 200, 50, false);

                                ImgComp.Image = img;
                                databand.Components.Add(ImgComp);
                            }
                        }
                    }
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    Image img;
                    // Only the first row returned for the companylogo key is used, and its
                    // fldvalue column is read as the image bytes.
                    var reader = sqlcon.read_LogoDetails("companylogo");
                    // If no row exists for the key, Read returns false and the band gets no image
                    // component.
                    if (reader.Read())
                    {
                        Stream filestr;
                        // The as byte[] cast gives null when the column is DBNull or not a byte
                        // array. The ?? then turns that into an empty array, so a missing logo
                        // stops at the length check below instead of throwing.
                        byte[] data = reader["fldvalue"] as byte[] ?? new byte[0];
                        // The stream is left open on purpose. GDI+ needs the source stream for as
                        // long as an image loaded from a stream is in use.
                        filestr = new MemoryStream(data);
                        // A zero-length stream means no stored bytes, and no image component is
                        // created.
                        if (filestr.Length != 0)
                        {
                            // Bytes that are not a readable image make FromStream throw. That goes
                            // to the catch block and stops the whole report, not just the logo.
                            img = Image.FromStream(filestr);
                            StiImage ImgComp = new StiImage(new RectangleD(0, 0, 3, 0.5));

                            ImgComp.Left = 0;
                            ImgComp.Top = 0;
                            double h = (double)img.Height;
                            double w = (double)img.Width;
                            // Only images wider than 200 or taller than 50 are reduced. Smaller
                            // logos are kept at their own size inside the 3 x 0.5 frame.
                            if (w > 200 || h > 50)
                            {
                                // A 300 by 40 logo reaches this call because 300 is more than 200,
                                // while a 150 by 40 logo skips it and is placed at its own size.
                                Class_Image_Resize_AspectRatio objImageResize1 = new Class_Image_Resize_AspectRatio();
                                img = objImageResize1.FixedSize(img, 200, 50, false);
                            }
                            // ImgComp.Image holds either the image read from the stream or the
                            // resized copy that FixedSize returned.
                            ImgComp.Image = img;
                            databand.Components.Add(ImgComp);
                        }
                    }
                    // The reader is closed and disposed whether or not a row or a usable image was
                    // found.
                    reader.Close();
                    reader.Dispose();
                }

                // This loads the viewer's global configuration, switches off the text, spreadsheet
                // and data export formats, and saves it back. Because the change is saved, it
                // persists beyond this report.
                StiConfig.Load();
                // GetServices returns every registered export service. Each type test below
                // matches one format and switches it off, and every other export keeps whatever
                // state the loaded configuration gave it.
                StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiExportService));
                foreach (StiService service in services)
                {
                    if (service is StiTxtExportService) service.ServiceEnabled = false;
                    if (service is StiOdsExportService) service.ServiceEnabled = false;
                    if (service is StiOdtExportService) service.ServiceEnabled = false;
                    if (service is StiCsvExportService) service.ServiceEnabled = false;
                    if (service is StiDbfExportService) service.ServiceEnabled = false;
                    if (service is StiDifExportService) service.ServiceEnabled = false;
                    if (service is StiSylkExportService) service.ServiceEnabled = false;
                }
                StiConfig.Save();

                // Only unlicensed copies get the diagonal watermark. It is set on the first page
                // of the template, the only page this method lays out.
                if (FMEAWindows.Properties.Settings.Default.Licensed == false)
                {
                    // The watermark text is split into three lines by the \n characters and drawn
                    // in 50 pt Arial, turned 45 degrees. On a licensed copy the page's watermark
                    // is left untouched.
                    report.Pages[0].Watermark.Font = new System.Drawing.Font("Arial", 50.0f);
                    report.Pages[0].Watermark.Angle = 45;
                    report.Pages[0].Watermark.Text = "FMEA Executive\nExample Software\nDemo Copy";
                }

                // allstring holds the owners (Role "O") for the Responsibility field, and
                // allteamstring holds every member tagged (O) or (M). For members A (owner) and B,
                // the results are "A" and "A (O); B (M); ".
                StringBuilder allstring = new StringBuilder();
                string allteamstring = "";
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // readCoreTeam returns one row per team member. The names appear in both
                    // strings in the order the rows arrive.
                    var reader = con.readCoreTeam(PrimFMEAID);
                    while (reader.Read())
                    {
                        // Role is matched exactly against "O". Every other value, including an
                        // empty one, counts the member as (M) and keeps that name out of the
                        // Responsibility list.
                        if (reader["Role"].ToString() == "O")
                        {
                            // Owner names are joined with ", ", and the trailing separator is
                            // removed once the loop ends.
                            allstring.Append(reader["DisplayName"].ToString() + ", ");
                            allteamstring += reader["DisplayName"].ToString() + " (O); ";
                        }
                        else
                            allteamstring += reader["DisplayName"].ToString() + " (M); ";

                    }
                    reader.Close();
                    // The connection is closed here because the next step opens a fresh reader on
                    // the same connection object.
                    con.CloseConnection();
                    // This strips the trailing ", " left by the loop: "A, B, " becomes "A, B". The
                    // guard keeps Remove from running on an empty builder when there are no
                    // owners. allteamstring keeps its trailing "; ".
                    if (allstring.Length > 0)
                    {
                        allstring.Remove(allstring.Length - 2, 2);
                    }
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // This mirrors the Access branch through sqlcon, with the same owner and
                    // member tagging and the same trailing-separator removal.
                    var reader = sqlcon.readCoreTeam(PrimFMEAID);
                    while (reader.Read())
                    {

                        if (reader["Role"].ToString() == "O")
                        {
                            allstring.Append(reader["DisplayName"].ToString() + ", ");
                            allteamstring += reader["DisplayName"].ToString() + " (O); ";
                        }
                        else
                            allteamstring += reader["DisplayName"].ToString() + " (M); ";

                    }
                    reader.Close();
                    sqlcon.CloseConnection();
                    if (allstring.Length > 0)
                    {
                        allstring.Remove(allstring.Length - 2, 2);
                    }

                }

                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {

                    // Each returned row adds a full set of header labels at the same fixed
                    // positions. More than one row would therefore print overlapping copies. A
                    // single study row is expected.
                    var reader = con.readSelectedFMEADetails(PrimFMEAID);
                    while (reader.Read())
                    {
                        // On A3 the Access layout starts the subject label at x = 4. On A4 it
                        // starts at x = 0. Both sit on row y = 0.5, just under the title row.
                        if (flagA3 == true)
                        {

                            // The A3 label offsets differ between the AccessDB and SqlDB branches
                            // (4 here, 3 there). Check both branches when moving header fields.
                            txtdata = new StiText(new RectangleD(4, 0.5, 5, 0.5));

                        }
                        if (flagA4 == true)
                        {
                            txtdata = new StiText(new RectangleD(0, 0.5, 5, 0.5));
                        }
                        // Process studies label the subject "Item :" and design studies
                        // "System/Sub-System/Component :". The value that follows starts further
                        // right for the longer design label (1.7 instead of 0.3 on A4).
                        if (fmeatype == "P")
                            txtdata.Text = "Item :";
                        else
                            txtdata.Text = "System/Sub-System/Component : ";
                        databand.Components.Add(txtdata);

                        // The subject value starts just past its label. On A3 that is 4.3 after
                        // "Item :" or 5.8 after the longer design label, both measured from the
                        // label at 4.
                        if (fmeatype == "P")
                        {
                            if (flagA3 == true)
                            {

                                txtdata = new StiText(new RectangleD(4.3, 0.5, 5, 0.5));

                            }
                            if (flagA4 == true)
                            {
                                txtdata = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));
                            }
                            // SystemName is printed through ReplaceUnderscore_SingleQuotes, as are
                            // most stored text fields here. Values are underlined 8 pt Verdana,
                            // which sets them apart from the labels in the default font.
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["SystemName"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                        }
                        else
                        {
                            if (flagA3 == true)
                            {

                                txtdata = new StiText(new RectangleD(5.8, 0.5, 5, 0.5));

                            }
                            if (flagA4 == true)
                            {
                                txtdata = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));
                            }
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["SystemName"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                        }

                        // The A3 detail block lays out three label columns with their values on
                        // rows y = 0.5, 0.7 and 0.9. Model year and core team sit at x = 3,
                        // responsibility and key date at x = 7, and FMEA number, preparer and
                        // original date at x = 11.
                        if (flagA3 == true)
                        {

                            txtdata = new StiText(new RectangleD(3, 0.7, 5, 0.5));
                            txtdata.Text = "Model Year(s)/Program(s) :";
                            databand.Components.Add(txtdata);

                            // Each value box starts at a fixed offset after its label. Here the
                            // offset is 1.4 units after the model-year label at 3, giving 4.4.
                            txtdata = new StiText(new RectangleD(4.4, 0.7, 5, 0.5));
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["ModelYearProgram"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);



                            // Core Team is on the lowest header row, y = 0.9, directly under the
                            // model-year line.
                            txtdata = new StiText(new RectangleD(3, 0.9, 5, 0.5));
                            txtdata.Text = "Core Team :";
                            databand.Components.Add(txtdata);

                            // This cell is 30 units wide so a long team list runs on one line
                            // across the page instead of wrapping into the table below.
                            txtdata = new StiText(new RectangleD(3.65, 0.9, 30, 0.5));
                            txtdata.Text = allteamstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            // The responsibility label follows the study type again: Process for
                            // P, and Design for D or an unknown type.
                            txtdata = new StiText(new RectangleD(7, 0.5, 5, 0.5));
                            if (fmeatype == "P")
                                txtdata.Text = "Process Responsibility :";
                            else
                                txtdata.Text = "Design Responsibility :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(8.2, 0.5, 5, 0.5));
                            // allstring holds only the owners, comma separated. With owners A and
                            // C it reads "A, C". With no owners the value box is empty.
                            txtdata.Text = allstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(7, 0.7, 5, 0.5));
                            txtdata.Text = "Key Date :";
                            databand.Components.Add(txtdata);

                            // Ordinal 6 is read as the key date and ordinal 5 as the original FMEA
                            // date. This depends on the column order of readSelectedFMEADetails.
                            // GetDateTime throws on a DBNull value. Going through
                            // ToShortDateString drops the time of day.
                            DateTime dt1 = Convert.ToDateTime(reader.GetDateTime(6).ToShortDateString());
                            // The key-date value sits 0.55 after its label at x = 7, on row 0.7.
                            txtdata = new StiText(new RectangleD(7.55, 0.7, 5, 0.5));
                            txtdata.Text = dt1.ToShortDateString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);




                            // The A3 Access layout prints the FMEA number value with no "FMEA
                            // Number :" label, unlike the other three layouts.
                            txtdata = new StiText(new RectangleD(11.8, 0.5, 5, 0.5));
                            // FmeaNo is taken from this row rather than from the earlier
                            // getFMEANumber call. It sits at 11.8 on row 0.5, in the right-hand
                            // column.
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["FmeaNo"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            // The Prepared By label sits in the right-hand column at x = 11, one
                            // row under the FMEA number value.
                            txtdata = new StiText(new RectangleD(11, 0.7, 5, 0.5));
                            txtdata.Text = "Prepared By :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(11.7, 0.7, 5, 0.5));
                            // PreparedBy is printed as stored. Unlike the other fields, it does
                            // not go through ReplaceUnderscore_SingleQuotes.
                            txtdata.Text = reader["PreparedBy"].ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(11, 0.9, 5, 0.5));
                            txtdata.Text = "FMEA Date(orig.) :";
                            databand.Components.Add(txtdata);

                            // Ordinal 5 must hold a date. Any other type makes GetDateTime throw
                            // an invalid cast, and the catch block then ends the report.
                            DateTime dt = Convert.ToDateTime(reader.GetDateTime(5).ToShortDateString());
                            txtdata = new StiText(new RectangleD(11.95, 0.9, 5, 0.5));
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            txtdata.Text = dt.ToShortDateString();
                            databand.Components.Add(txtdata);

                        }

                        // The A4 detail block uses the same three rows with narrower columns:
                        // label groups at x = 0, 4 and 7.5. The core-team box starts at 0.6 and is
                        // still 30 wide.
                        if (flagA4 == true)
                        {

                            txtdata = new StiText(new RectangleD(0, 0.7, 5, 0.5));
                            txtdata.Text = "Model Year(s)/Program(s) :";
                            databand.Components.Add(txtdata);

                            // The model-year value starts 1.4 after its label, the same offset as
                            // on A3.
                            txtdata = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["ModelYearProgram"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);



                            txtdata = new StiText(new RectangleD(0, 0.9, 5, 0.5));
                            txtdata.Text = "Core Team :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
                            txtdata.Text = allteamstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(4, 0.5, 5, 0.5));
                            if (fmeatype == "P")
                                txtdata.Text = "Process Responsibility :";
                            else
                                txtdata.Text = "Design Responsibility :";
                            databand.Components.Add(txtdata);

                            // The owners list starts 1.2 past the responsibility label at 4, on
                            // row 0.5.
                            txtdata = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
                            txtdata.Text = allstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(4, 0.7, 5, 0.5));
                            txtdata.Text = "Key Date :";
                            databand.Components.Add(txtdata);

                            // This reads the key date from ordinal 6 of the same row, exactly as
                            // the A3 block does.
                            DateTime dt1 = Convert.ToDateTime(reader.GetDateTime(6).ToShortDateString());
                            txtdata = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
                            txtdata.Text = dt1.ToShortDateString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                            // Unlike the A3 Access layout, A4 prints an "FMEA Number :" label at
                            // 7.5, with the value at 8.3.
                            txtdata = new StiText(new RectangleD(7.5, 0.5, 5, 0.5));
                            txtdata.Text = "FMEA Number :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(8.3, 0.5, 5, 0.5));
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["FmeaNo"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(7.5, 0.7, 5, 0.5));
                            txtdata.Text = "Prepared By :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(8.3, 0.7, 5, 0.5));
                            // PreparedBy is printed unchanged again, at 8.3 so it lines up with
                            // the FMEA number value above it.
                            txtdata.Text = reader["PreparedBy"].ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(7.5, 0.9, 5, 0.5));
                            txtdata.Text = "FMEA Date(orig.) :";
                            databand.Components.Add(txtdata);

                            // The original-date value is at 8.5, 0.2 further right than the two
                            // values above it in the same column.
                            DateTime dt = Convert.ToDateTime(reader.GetDateTime(5).ToShortDateString());
                            txtdata = new StiText(new RectangleD(8.5, 0.9, 5, 0.5));
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            txtdata.Text = dt.ToShortDateString();
                            databand.Components.Add(txtdata);

                        }
                    }
                    // The reader is closed before the counting pass opens another reader on con.
                    reader.Close();


                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {

                    // The SQL header block repeats the Access one through sqlcon. On A3 the
                    // subject label starts one unit further left, at x = 3, and the FMEA number
                    // gets its own label.
                    var reader = sqlcon.readSelectedFMEADetails(PrimFMEAID);
                    while (reader.Read())
                    {
                        if (flagA3 == true)
                        {

                            txtdata = new StiText(new RectangleD(3, 0.5, 5, 0.5));

                        }
                        if (flagA4 == true)
                        {
                            txtdata = new StiText(new RectangleD(0, 0.5, 5, 0.5));
                        }
                        if (fmeatype == "P")
                            txtdata.Text = "Item :";
                        else
                            txtdata.Text = "System/Sub-System/Component : ";
                        databand.Components.Add(txtdata);

                        // On A3 the subject value starts at 3.3 for process studies or 4.8 for
                        // other types. That is 0.3 or 1.8 past the label at 3, the same gaps the
                        // Access layout uses from its label at 4.
                        if (fmeatype == "P")
                        {

                            if (flagA3 == true)
                            {

                                txtdata = new StiText(new RectangleD(3.3, 0.5, 5, 0.5));


                            }
                            if (flagA4 == true)
                            {
                                txtdata = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));

                            }
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["SystemName"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                        }
                        else
                        {
                            if (flagA3 == true)
                            {

                                txtdata = new StiText(new RectangleD(4.8, 0.5, 5, 0.5));

                            }
                            if (flagA4 == true)
                            {
                                txtdata = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));

                            }
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["SystemName"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                        }

                        // The SQL A3 group positions match the Access A3 ones: label columns at 3,
                        // 7 and 11 on rows 0.5, 0.7 and 0.9.
                        if (flagA3 == true)
                        {

                            txtdata = new StiText(new RectangleD(3, 0.7, 5, 0.5));
                            txtdata.Text = "Model Year(s)/Program(s) :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(4.4, 0.7, 5, 0.5));
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["ModelYearProgram"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);



                            txtdata = new StiText(new RectangleD(3, 0.9, 5, 0.5));
                            txtdata.Text = "Core Team :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(3.65, 0.9, 30, 0.5));
                            txtdata.Text = allteamstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(7, 0.5, 5, 0.5));
                            if (fmeatype == "P")
                                txtdata.Text = "Process Responsibility :";
                            else
                                txtdata.Text = "Design Responsibility :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(8.2, 0.5, 5, 0.5));
                            txtdata.Text = allstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(7, 0.7, 5, 0.5));
                            txtdata.Text = "Key Date :";
                            databand.Components.Add(txtdata);

                            DateTime dt1 = Convert.ToDateTime(reader.GetDateTime(6).ToShortDateString());
                            txtdata = new StiText(new RectangleD(7.55, 0.7, 5, 0.5));
                            txtdata.Text = dt1.ToShortDateString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                            // The SQL A3 layout labels the FMEA number at x = 11 and puts the
                            // value at 11.8, the same value position as the Access A3 layout.
                            txtdata = new StiText(new RectangleD(11, 0.5, 5, 0.5));
                            txtdata.Text = "FMEA Number :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(11.8, 0.5, 5, 0.5));
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["FmeaNo"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(11, 0.7, 5, 0.5));
                            txtdata.Text = "Prepared By :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(11.7, 0.7, 5, 0.5));
                            txtdata.Text = reader["PreparedBy"].ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(11, 0.9, 5, 0.5));
                            txtdata.Text = "FMEA Date(orig.) :";
                            databand.Components.Add(txtdata);

                            DateTime dt = Convert.ToDateTime(reader.GetDateTime(5).ToShortDateString());
                            txtdata = new StiText(new RectangleD(11.95, 0.9, 5, 0.5));
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            txtdata.Text = dt.ToShortDateString();
                            databand.Components.Add(txtdata);

                        }

                        // SQL A4 matches Access A4 except for the right-hand group. It starts at x
                        // = 7 instead of 7.5, with values at 7.8 and the original date at 8.
                        if (flagA4 == true)
                        {

                            txtdata = new StiText(new RectangleD(0, 0.7, 5, 0.5));
                            txtdata.Text = "Model Year(s)/Program(s) :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["ModelYearProgram"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);



                            txtdata = new StiText(new RectangleD(0, 0.9, 5, 0.5));
                            txtdata.Text = "Core Team :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
                            txtdata.Text = allteamstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(4, 0.5, 5, 0.5));
                            if (fmeatype == "P")
                                txtdata.Text = "Process Responsibility :";
                            else
                                txtdata.Text = "Design Responsibility :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
                            txtdata.Text = allstring.ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(4, 0.7, 5, 0.5));
                            txtdata.Text = "Key Date :";
                            databand.Components.Add(txtdata);

                            DateTime dt1 = Convert.ToDateTime(reader.GetDateTime(6).ToShortDateString());
                            txtdata = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
                            txtdata.Text = dt1.ToShortDateString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(7, 0.5, 5, 0.5));
                            txtdata.Text = "FMEA Number :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(7.8, 0.5, 5, 0.5));
                            txtdata.Text = ReplaceUnderscore_SingleQuotes(reader["FmeaNo"].ToString());
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(7, 0.7, 5, 0.5));
                            txtdata.Text = "Prepared By :";
                            databand.Components.Add(txtdata);

                            txtdata = new StiText(new RectangleD(7.8, 0.7, 5, 0.5));
                            txtdata.Text = reader["PreparedBy"].ToString();
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            databand.Components.Add(txtdata);


                            txtdata = new StiText(new RectangleD(7, 0.9, 5, 0.5));
                            txtdata.Text = "FMEA Date(orig.) :";
                            databand.Components.Add(txtdata);

                            DateTime dt = Convert.ToDateTime(reader.GetDateTime(5).ToShortDateString());
                            txtdata = new StiText(new RectangleD(8, 0.9, 5, 0.5));
                            txtdata.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Underline);
                            txtdata.Text = dt.ToShortDateString();
                            databand.Components.Add(txtdata);

                        }
                    }
                    // The reader is closed before the counting pass starts its own read on sqlcon.
                    reader.Close();
                }

                // This first pass only counts rows. Cntrow starts at 1 for the header row, and
                // each item adds one. FindItemInner is called for each item before the table is
                // created, and RowCount below takes whatever Cntrow has reached by then.
                int ID = 0;

                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {

                    // Cntrow is a field, so it is reset to 1 here. That keeps a count from an
                    // earlier report out of this one.
                    Cntrow = 1;
                    var reader = con.readItemDetails(PrimFMEAID);
                    while (reader.Read())
                    {
                        // Convert.ToInt32 throws if ItemID is DBNull, which ends the report
                        // through the catch block.
                        ID = Convert.ToInt32(reader["ItemID"]);
                        Cntrow++;
                        // Cntrow is raised before FindItemInner runs, so the item's own row is
                        // counted before whatever FindItemInner contributes for it.
                        FindItemInner(ID);
                    }
                    reader.Close();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    Cntrow = 1;
                    DataTable dataTable = new DataTable();
                    var reader = sqlcon.readItemDetails(PrimFMEAID);
                    // Loading the whole result into a DataTable first means no reader is left
                    // pending while FindItemInner runs its own queries. SqlClient allows only one
                    // open reader per connection unless MARS is enabled. The Access branch keeps
                    // its reader open during the loop instead.
                    dataTable.Load(reader);

                    foreach (DataRow row in dataTable.Rows)
                    {
                        // The SQL counting loop works the same way, walking the loaded rows in the
                        // order the query returned them.
                        ID = Convert.ToInt32(row["ItemID"]);
                        Cntrow++;
                        FindItemInner(ID);
                    }
                    reader.Close();

                    sqlcon.CloseConnection();
                }

                // The table starts at y = 1, below the header band, and spans the page width. Its
                // rows and cells exist only after CreateCell, so ColumnCount and RowCount must be
                // set before that call.
                stitable = new StiTable(new RectangleD(0, 1, (double)page.Width, (double)(page.GridSize * 12)));
                stitable.Name = "FMEA Listing";
                // There are 21 columns, and each header branch below fills exactly 21 cells.
                // Adding or removing a column means changing this count, every header block, and
                // the data writers together.
                stitable.ColumnCount = 21;
                // With three items and no rows added by FindItemInner, Cntrow is 4. CreateCell
                // then makes 4 × 21 = 84 cells, indices 0 to 83, with data starting at 21.
                stitable.RowCount = Cntrow;

                // One header row means cells 0 to 20 form the row that the header flags below act
                // on.
                stitable.HeaderRowsCount = 1;
                // The header row repeats on every printed page, and is printed even when there are
                // no item rows.
                stitable.HeaderPrintOnAllPages = true;
                stitable.HeaderPrintIfEmpty = true;
                page.Components.Add(stitable);
                // Cells are numbered row by row. Indices 0 to 20 are the header row, and data rows
                // start at 21. dataindex carries that running position into setdatacell and
                // FindInnerItem.
                stitable.CreateCell();
                stitable.TableStyle = StiTableStyle.AutomaticStyle1;


                // The column positions are cumulative sums of the widths. For A3 the widths are 1,
                // 1.3, 1.3, 1.4, 1.9 …, giving left edges of 0, 1, 2.3, 3.6, 5, 6.9 …, and the
                // Status column ends at 15.5 + 0.5 = 16. The A4 edges run 0, 0.8, 1.3, 2 … and end
                // at 9.9 + 0.5 = 10.4. Changing one width means shifting every Left value after
                // it.
                dataindex = 0;
                if (fmeatype == "P")
                {


                    // Each header cell is fetched from stitable.Components at the current
                    // dataindex, given its heading and width through setheader, moved to its left
                    // edge and shaded LightGray. dataindex then moves on by one.
                    StiTableCell cell1 = stitable.Components[dataindex] as StiTableCell;

                    if (flagA3 == true)
                    {
                        // The first column has no Left value set, so it keeps the position
                        // CreateCell gave it.
                        setheader(cell1, "Process StepID/\r\nProcess Name", 1);

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Process StepID/\r\nProcess Name", 0.8);

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    // Function starts at 1 on A3, the end of the 1-wide first column. On A4 it
                    // starts at 0.8, the end of the 0.8-wide first column.
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Function", 1.3);
                        cell1.Left = 1;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Function", 0.5);
                        cell1.Left = 0.8;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Requirement starts where Function ends: 1 + 1.3 = 2.3 on A3 and 0.8 + 0.5 =
                    // 1.3 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Requirement", 1.3);
                        cell1.Left = 2.3;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Requirement", 0.7);
                        cell1.Left = 1.3;
                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Failure mode starts at 2.3 + 1.3 = 3.6 on A3 and 1.3 + 0.7 = 2 on A4.
                    // Headings split with \r\n print as stacked lines in the narrow cell.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Potential\r\nFailure\r\nMode", 1.4);
                        cell1.Left = 3.6;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Potential\r\nFailure\r\nMode", 0.6);
                        cell1.Left = 2;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // The effects column starts at 3.6 + 1.4 = 5 on A3 and 2 + 0.6 = 2.6 on A4. At
                    // 1.9 it is the widest A3 column.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Potential\r\nEffect(s)\r\nof Failure", 1.9);
                        cell1.Left = 5;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Potential\r\nEffect(s)\r\nof Failure", 0.6);
                        cell1.Left = 2.6;


                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;


                    // Severity starts at 5 + 1.9 = 6.9 on A3 and 2.6 + 0.6 = 3.2 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Severity", 0.3);
                        cell1.Left = 6.9;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Severity", 0.2);
                        cell1.Left = 3.2;

                    }
                    // The single-digit rating columns (severity, classification, occurrence,
                    // detection) are only 0.2 to 0.4 wide. Their headers are rotated 90 degrees so
                    // the words fit.
                    cell1.TextOptions.Angle = 90;
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Classification is 0.4 wide on both sizes and starts at 6.9 + 0.3 = 7.2 on A3
                    // or 3.2 + 0.2 = 3.4 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Classification", 0.4);
                        cell1.Left = 7.2;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Classification", 0.4);
                        cell1.Left = 3.4;

                    }
                    cell1.TextOptions.Angle = 90;
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Causes start at 7.2 + 0.4 = 7.6 on A3 and 3.4 + 0.4 = 3.8 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Potential\r\nCause(s)\r\n of Failure", 1.3);
                        cell1.Left = 7.6;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Potential\r\nCause(s)\r\n of Failure", 0.6);
                        cell1.Left = 3.8;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Prevention controls start at 7.6 + 1.3 = 8.9 on A3 and 3.8 + 0.6 = 4.4 on
                    // A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Controls\r\nPrevention", 0.9);
                        cell1.Left = 8.9;

                    }

                    if (flagA4 == true)
                    {

                        setheader(cell1, "Controls\r\nPrevention", 0.6);
                        cell1.Left = 4.4;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;


                    // Occurrence starts at 8.9 + 0.9 = 9.8 on A3 and 4.4 + 0.6 = 5 on A4, and is
                    // 0.2 wide on both.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Occurrence", 0.2);
                        cell1.Left = 9.8;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Occurrence", 0.2);
                        cell1.Left = 5;

                    }
                    cell1.TextOptions.Angle = 90;
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Detection controls start at 9.8 + 0.2 = 10 on A3 and 5 + 0.2 = 5.2 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Controls\r\nDetection", 0.9);
                        cell1.Left = 10;


                    }

                    if (flagA4 == true)
                    {

                        setheader(cell1, "Controls\r\nDetection", 0.6);
                        cell1.Left = 5.2;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // The detection rating starts at 10 + 0.9 = 10.9 on A3 and 5.2 + 0.6 = 5.8 on
                    // A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Detection", 0.2);
                        cell1.Left = 10.9;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Detection", 0.2);
                        cell1.Left = 5.8;

                    }
                    cell1.TextOptions.Angle = 90;
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // RPN starts at 10.9 + 0.2 = 11.1 on A3 and 5.8 + 0.2 = 6 on A4. It is 0.4
                    // wide on A3 and 0.5 on A4, and its heading is not rotated.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "RPN", 0.4);
                        cell1.Left = 11.1;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "RPN", 0.5);
                        cell1.Left = 6;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Recommended action starts at 11.1 + 0.4 = 11.5 on A3 and 6 + 0.5 = 6.5 on
                    // A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Recommended\r\nAction", 1.1);
                        cell1.Left = 11.5;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Recommended\r\nAction", 0.8);
                        cell1.Left = 6.5;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Responsibility starts at 11.5 + 1.1 = 12.6 on A3 and 6.5 + 0.8 = 7.3 on A4.
                    // Its four-line heading is the tallest in the row.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.9);
                        cell1.Left = 12.6;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
                        cell1.Left = 7.3;

                    }

                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Action taken starts at 12.6 + 0.9 = 13.5 on A3 and 7.3 + 0.8 = 8.1 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Action Taken &\r\nCompletion\r\nDate", 1);
                        cell1.Left = 13.5;
                    }
                    if (flagA4 == true)
                    {
                        setheader(cell1, "Action Taken &\r\nCompletion\r\nDate", 0.8);
                        cell1.Left = 8.1;
                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // Columns 16 to 20 repeat severity, occurrence, detection and RPN. These are
                    // the re-rated values after the recommended actions, and they sit beside the
                    // action columns.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    // The second severity starts at 13.5 + 1 = 14.5 on A3 and 8.1 + 0.8 = 8.9 on
                    // A4.
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Severity", 0.2);
                        cell1.Left = 14.5;
                    }
                    if (flagA4 == true)
                    {
                        setheader(cell1, "Severity", 0.2);
                        cell1.Left = 8.9;
                    }
                    cell1.TextOptions.Angle = 90;
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // The second occurrence follows 0.2 later: 14.7 on A3 and 9.1 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Occurrence", 0.2);
                        cell1.Left = 14.7;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Occurrence", 0.2);
                        cell1.Left = 9.1;
                    }
                    cell1.TextOptions.Angle = 90;
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;

                    // The second detection follows another 0.2 later: 14.9 on A3 and 9.3 on A4.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Detection", 0.2);
                        cell1.Left = 14.9;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Detection", 0.2);
                        cell1.Left = 9.3;
                    }
                    cell1.TextOptions.Angle = 90;
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;


                    // The second RPN is 0.4 wide on both sizes, at 15.1 or 9.5, and like the first
                    // it is not rotated.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "RPN", 0.4);
                        cell1.Left = 15.1;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "RPN", 0.4);
                        cell1.Left = 9.5;
                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;


                    // Status is the 21st cell, index 20. After it dataindex is 21, the first cell
                    // of the first data row.
                    cell1 = stitable.Components[dataindex] as StiTableCell;
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Status", 0.5);
                        cell1.Left = 15.5;

                    }
                    if (flagA4 == true)
                    {

                        setheader(cell1, "Status", 0.5);
                        cell1.Left = 9.9;

                    }
                    cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                    dataindex++;


                }
                else if (fmeatype == "D")
                {
                    // Design studies use the same 21 columns and widths as process studies. Only
                    // the first heading differs. Here the A3 and A4 layouts are written as two
                    // whole blocks rather than per cell.
                    StiTableCell cell1 = stitable.Components[dataindex] as StiTableCell;

                    // The A3 design block sets the same headings, widths and left edges as the
                    // process A3 cells, only without the per-cell flag checks.
                    if (flagA3 == true)
                    {

                        setheader(cell1, "Item\r\nDescription", 1);
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Function", 1.3);
                        cell1.Left = 1;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Requirement", 1.3);
                        cell1.Left = 2.3;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Potential\r\nFailure\r\nMode", 1.4);
                        cell1.Left = 3.6;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Potential\r\nEffect(s)\r\nof Failure", 1.9);
                        cell1.Left = 5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Severity", 0.3);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 6.9;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Classification", 0.4);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 7.2;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Potential\r\nCause(s)\r\n of Failure", 1.3);
                        cell1.Left = 7.6;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Controls\r\nPrevention", 0.9);
                        cell1.Left = 8.9;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Occurrence", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 9.8;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Controls\r\nDetection", 0.9);
                        cell1.Left = 10;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Detection", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 10.9;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "RPN", 0.4);
                        cell1.Left = 11.1;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Recommended\r\nAction", 1.1);
                        cell1.Left = 11.5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.9);
                        cell1.Left = 12.6;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Action Taken &\r\nCompletion\r\nDate", 1);
                        cell1.Left = 13.5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Severity", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 14.5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;



                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Occurrence", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 14.7;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Detection", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 14.9;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "RPN", 0.4);
                        cell1.Left = 15.1;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Status", 0.5);
                        cell1.Left = 15.5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        // dataindex reaches 21 here, just as at the end of the process branch.
                        dataindex++;


                    }
                    // cell1 still points at index 0 here when only A4 is set, because the A3 block
                    // above did not run and advance dataindex.
                    if (flagA4 == true)
                    {
                        // These are the same A4 widths and edges as the process A4 layout,
                        // starting with the 0.8-wide Item Description column at its CreateCell
                        // position.
                        setheader(cell1, "Item\r\nDescription", 0.8);
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Function", 0.5);
                        cell1.Left = 0.8;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Requirement", 0.7);
                        cell1.Left = 1.3;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Potential\r\nFailure\r\nMode", 0.6);
                        cell1.Left = 2;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Potential\r\nEffect(s)\r\nof Failure", 0.6);
                        cell1.Left = 2.6;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Severity", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 3.2;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Classification", 0.4);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 3.4;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Potential\r\nCause(s)\r\n of Failure", 0.6);
                        cell1.Left = 3.8;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Controls\r\nPrevention", 0.6);
                        cell1.Left = 4.4;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Occurrence", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Controls\r\nDetection", 0.6);
                        cell1.Left = 5.2;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Detection", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 5.8;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "RPN", 0.5);
                        cell1.Left = 6;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Recommended\r\nAction", 0.8);
                        cell1.Left = 6.5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
                        cell1.Left = 7.3;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Action Taken &\r\nCompletion\r\nDate", 0.8);
                        cell1.Left = 8.1;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Severity", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 8.9;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;



                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Occurrence", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 9.1;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;

                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Detection", 0.2);
                        cell1.TextOptions.Angle = 90;
                        cell1.Left = 9.3;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "RPN", 0.4);
                        cell1.Left = 9.5;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                        cell1 = stitable.Components[dataindex] as StiTableCell;
                        setheader(cell1, "Status", 0.5);
                        cell1.Left = 9.9;
                        cell1.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
                        dataindex++;


                    }
                }

                // Both connections are closed before the second pass so that each read below
                // starts on a freshly opened connection, whichever store is in use.
                con.CloseConnection();
                sqlcon.CloseConnection();
                ID = 0;
                // This second pass walks the same items in the same order as the counting pass.
                // The row count fixed above must match the rows FindInnerItem fills, or cell
                // indices will run past the table or leave blank rows.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {

                    var reader = con.readItemDetails(PrimFMEAID);
                    while (reader.Read())
                    {

                        ID = Convert.ToInt32(reader["ItemID"]);


                        if (fmeatype == "P")
                        {
                            // An empty step ID prints just the description. Otherwise the cell
                            // reads "step - description", for example "10 - Welding". A DBNull
                            // step ID also prints as "" through ToString.
                            if (reader["ProcessStepID"].ToString() == "")
                            {

                                if (flagA3 == true)
                                {
                                    // dataCell is a field passed straight through. The width
                                    // argument is 1 on A3 and 0.8 on A4, the same as the first
                                    // header column, and dataindex is the current cell position.
                                    setdatacell(dataCell, reader["ItemDescription"].ToString(),
                   1, 0, dataindex);

                                }
                                if (flagA4 == true)
                                {
                                    setdatacell(dataCell, reader["ItemDescription"].ToString(),
                    0.8, 0, dataindex);

                                }
                                // itemorprocessname keeps the same text that went into the first
                                // cell, for use by FindInnerItem.
                                itemorprocessname = reader["ItemDescription"].ToString();
                            }
                            else
                            {
                                if (flagA3 == true)
                                {
                                    setdatacell(dataCell, reader["ProcessStepID"].ToString() + " - " + reader["ItemDescription"].ToString(),
                       1, 0, dataindex);

                                }
                                if (flagA4 == true)
                                {
                                    setdatacell(dataCell, reader["ProcessStepID"].ToString() + " - " + reader["ItemDescription"].ToString(),
                    0.8, 0, dataindex);

                                }

                                // itemorprocessname holds the same joined "step - description"
                                // text that was just written into the first cell.
                                itemorprocessname = reader["ProcessStepID"].ToString() + " - " + reader["ItemDescription"].ToString();
                            }

                        }
                        else
                        {
                            // Design studies, and studies whose type was not found, print only the
                            // description in the first cell.
                            if (flagA3 == true)
                            {
                                setdatacell(dataCell, reader["ItemDescription"].ToString(),
                  1, 0, dataindex);

                            }
                            if (flagA4 == true)
                            {
                                setdatacell(dataCell, reader["ItemDescription"].ToString(),
                   0.8, 0, dataindex);

                            }
                            itemorprocessname = reader["ItemDescription"].ToString();
                        }
                        // FindInnerItem is called after the item cell is written, so it continues
                        // from the dataindex that setdatacell left.
                        FindInnerItem(ID);
                    }
                    // The reader and con are closed only after every item and the rows
                    // FindInnerItem adds for it have been written.
                    reader.Close();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL second pass also loads the items into a DataTable before
                    // FindInnerItem runs its own reads, matching the counting pass row for row.
                    DataTable dataTable = new DataTable();
                    var reader = sqlcon.readItemDetails(PrimFMEAID);
                    dataTable.Load(reader);

                    foreach (DataRow row in dataTable.Rows)
                    {
                        ID = Convert.ToInt32(row["ItemID"]);

                        if (fmeatype == "P")
                        {
                            if (row["ProcessStepID"].ToString() == "")
                            {
                                if (flagA3 == true)
                                {
                                    setdatacell(dataCell, row["ItemDescription"].ToString(),
                  1, 0, dataindex);

                                }
                                if (flagA4 == true)
                                {
                                    setdatacell(dataCell, row["ItemDescription"].ToString(),
                   0.8, 0, dataindex);

                                }
                                itemorprocessname = row["ItemDescription"].ToString();
                            }
                            else
                            {
                                if (flagA3 == true)
                                {
                                    setdatacell(dataCell, row["ProcessStepID"].ToString() + " - " + row["ItemDescription"].ToString(),
                         1, 0, dataindex);

                                }
                                if (flagA4 == true)
                                {


                                    setdatacell(dataCell, row["ProcessStepID"].ToString() + " - " + row["ItemDescription"].ToString(),
               0.8, 0, dataindex);

                                }

                                itemorprocessname = row["ProcessStepID"].ToString() + " - " + row["ItemDescription"].ToString();
                            }

                        }
                        else
                        {
                            if (flagA3 == true)
                            {
                                setdatacell(dataCell, row["ItemDescription"].ToString(),
                      1, 0, dataindex);

                            }
                            if (flagA4 == true)
                            {
                                setdatacell(dataCell, row["ItemDescription"].ToString(),
                   0.8, 0, dataindex);

                            }
                            itemorprocessname = row["ItemDescription"].ToString();
                        }

                        FindInnerItem(ID);
                    }
                    reader.Close();
                    sqlcon.CloseConnection();
                }

                // Landscape must be set before the footer loops, because they only add footers
                // when page.Orientation is Landscape. Moving this line below them would drop the
                // footers.
                report.Pages[0].Orientation = StiPageOrientation.Landscape;
                // Design studies read the "FMEA Design" footer row and everything else reads "FMEA
                // Process". When no footer row exists, no footer is printed.
                if (fmeatype == "D")
                {

                    // The Access and SQL footer branches differ only in the connection used to
                    // read the footer row.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {

                        var reader = con.readFooters("FMEA Design");
                        // Only the first footer row for the key is used. With no row, Read returns
                        // false and no footer components are added.
                        if (reader.Read())
                        {
                            // Important Coding for Footer
                            for (int i = 0; i < report.Pages.Count; i++)
                            {

                                if (page.Orientation == StiPageOrientation.Landscape)
                                {
                                    StiText textComp;
                                    // Left Footer
                                    RectangleD ri = new RectangleD(.1, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                    // DocumentNo, RevisionNo and RevDate are printed through
                                    // ToString as stored, without ReplaceUnderscore_SingleQuotes
                                    // or the date formatting used in the header.
                                    textComp.Text = reader["DocumentNo"].ToString();
                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    // Each footer text is centred vertically in its 0.2-high box
                                    // and aligned left, centre or right to match its position on
                                    // the row.
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
                                    page.Components.Add(textComp);
                                    // Center Footer
                                    ri = new RectangleD(3.2, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                    textComp.Text = reader["RevisionNo"].ToString();
                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);

                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                    page.Components.Add(textComp);

                                    // Right Footer
                                    ri = new RectangleD(6.5, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                    textComp.Text = reader["RevDate"].ToString();
                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
                                    page.Components.Add(textComp);

                                }

                            }
                        }
                        reader.Close();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // This is the same footer layout as the Access branch, read through
                        // sqlcon.
                        var reader = sqlcon.readFooters("FMEA Design");
                        if (reader.Read())
                        {
                            // Important Coding for Footer
                            for (int i = 0; i < report.Pages.Count; i++)
                            {

                                if (page.Orientation == StiPageOrientation.Landscape)
                                {

                                    StiText textComp;

                                    // Left Footer
                                    RectangleD ri = new RectangleD(.1, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["DocumentNo"].ToString();

                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
                                    page.Components.Add(textComp);

                                    // Center Footer
                                    ri = new RectangleD(3.2, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["RevisionNo"].ToString();


                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                    page.Components.Add(textComp);

                                    // Right Footer
                                    ri = new RectangleD(6.5, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "RightFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["RevDate"].ToString();

                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
                                    page.Components.Add(textComp);
                                }
                            }
                        }
                        reader.Close();
                    }

                }
                else
                {
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The footer row read here has the same three fields, placed at the same
                        // three positions as the design footers.
                        var reader = con.readFooters("FMEA Process");
                        if (reader.Read())
                        {
                            // Important Coding for Footer
                            for (int i = 0; i < report.Pages.Count; i++)
                            {

                                if (page.Orientation == StiPageOrientation.Landscape)
                                {
                                    StiText textComp;
                                    // Left Footer
                                    RectangleD ri = new RectangleD(.1, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["DocumentNo"].ToString();
                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
                                    page.Components.Add(textComp);

                                    // Center Footer
                                    ri = new RectangleD(3.2, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["RevisionNo"].ToString();

                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);

                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                    page.Components.Add(textComp);

                                    // Right Footer
                                    ri = new RectangleD(6.5, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "RightFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["RevDate"].ToString();

                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
                                    page.Components.Add(textComp);
                                }

                            }
                        }
                        reader.Close();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // This is the SQL counterpart of the process footer read, with identical
                        // boxes, fonts and names.
                        var reader = sqlcon.readFooters("FMEA Process");
                        if (reader.Read())
                        {
                            // Important Coding for Footer
                            for (int i = 0; i < report.Pages.Count; i++)
                            {


                                if (page.Orientation == StiPageOrientation.Landscape)
                                {

                                    StiText textComp;

                                    // Left Footer
                                    RectangleD ri = new RectangleD(.1, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["DocumentNo"].ToString();

                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
                                    page.Components.Add(textComp);

                                    // Center Footer
                                    ri = new RectangleD(3.2, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["RevisionNo"].ToString();

                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                    page.Components.Add(textComp);

                                    // Right Footer
                                    ri = new RectangleD(6.5, 7.8, 3, .2);
                                    textComp = new StiText(ri);
                                    textComp.Name = "RightFooter" + report.Pages[i].Name + i.ToString();

                                    textComp.Text = reader["RevDate"].ToString();
                                    textComp.Font = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular);
                                    textComp.VertAlignment = StiVertAlignment.Center;
                                    textComp.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
                                    page.Components.Add(textComp);
                                }

                            }
                        }
                        reader.Close();

                    }
                }


                // The cursor is restored before the modal viewer opens, so the wait cursor is not
                // left showing while the user reads the report.
                this.Cursor = Cursors.Default;
                // A new frmstimulsoftReport form, which hosts stiViewerControl1, is created for
                // each report.
                frmstimulsoftReport frm = new frmstimulsoftReport();
                frm.stiViewerControl1.Refresh();
                // The viewer form's reportname field takes the name built earlier from the FMEA
                // number and the study type.
                frm.reportname = report.ReportName;
                // Interpretation mode runs the report without compiling it. The report is built
                // entirely from components added in code.
                report.CalculationMode = StiCalculationMode.Interpretation;
                report.ViewerControl = frm.stiViewerControl1;
                // Show(false) renders into the viewer control assigned above rather than a
                // separate window. ShowDialog then blocks until the user closes the viewer.
                report.Show(false);
                frm.stiViewerControl1.Focus();
                frm.ShowDialog();

            }
            catch (Exception ex)
            {
                // Any failure in the steps above ends up here. The cursor is reset and the message
                // is shown, and no report window opens.
                this.Cursor = Cursors.Default;
                // Only ex.Message is shown, under the "FMEA Executive" caption with an error icon.
                // The exception is not rethrown, so the click simply ends.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
