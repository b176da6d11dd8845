/*
 * Builds and shows a Stimulsoft report of the view and edit audit records for each FMEA checked in
 * the selection grid, within the chosen date range. The handler first checks the dates and the
 * selection. It then creates a fresh report and page in the form's report and page fields and adds
 * a heading band, a company logo, and a watermark when the demo licence name is set. Next it lays
 * out a five-column table in the form's stitable field and fills it from Access through con or
 * from SQL Server through sqlcon, depending on the Database setting. Each FMEA's records are led
 * by a full-width banner row, and the form's dataindex field tracks the next table cell to fill.
 * Footers from the footer table are added last, and the report goes to the embedded viewer unless
 * no record rows were produced.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using AccessModule;
using Ini;
using SqlModule;
namespace FMEAReports
{
    public partial class FrmAudittrail : Form
    {

 
        #region FMEA Audit Trial

        #region Click Event

        /// <summary>
        /// Nothing is built unless the date range passes the check and at least one FMEA is
        /// checked; each run replaces the previous report object, so no earlier layout is carried
        /// over.
        /// </summary>
        private void btn_AtFMEAVisitHistoryShow_Click(object sender, EventArgs e)
        {
            // Set as soon as the first checked row is found; the second pass over the grid further
            // down does the querying.
            bool rowflag = false;
            dgvATFmeaVisitHistory.Rows.Clear();
            TimeSpan ts = dtpATFmeaVisitHistoryDateTo.Value.Subtract(dtpATFmeaVisitHistoryDateFrom.Value);
           
            // ts.Days is the whole-day part of To minus From, so the error appears only when To
            // lies at least one full day before From; a To time a few hours earlier on the same
            // day gives Days 0 and continues.
            if (ts.Days < 0)
            {
                MessageBox.Show("'To Date' should be greated than 'From Date'.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                for (int i = 0; i < dgvATFmeaVisitHistorySelectFMEA.Rows.Count; i++)
                {
                    // The check-box cell goes through Convert.ToInt32, so a true value counts as 1
                    // and an unchecked or never-set null value converts to 0.
                    if (Convert.ToInt32(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value) == 1)
                    {
                        rowflag = true;
                            break;
                        }
                    }
                

                if (rowflag)
                {
                    // The viewer takes the place of the message label; the no-results branch near
                    // the end swaps them back.
                    lblATFMEAVisitHistory.Visible = false;
                    stiViewerControl1.Visible = true;

                    // report and page are form fields replaced on every run; page is the first
                    // page a new StiReport already holds, and the table, footers and Access logo
                    // are added to it.
                    report = new StiReport();
                    page = report.Pages[0];

                    // The heading texts are placed on this 0.2-high band rather than directly on
                    // the page, and the SQL Server logo goes here too.
                    StiDataBand datab = new StiDataBand();
                    datab.DataSourceName = "Audit Trial";
                    datab.Height = 0.2;
                    datab.Name = "DataBand";
                    page.Components.Add(datab);


                    report.ReportName = "Audit Trail Report - FMEA Visit History";
                    // The licence name is centred across the top; each RectangleD is given as
                    // left, top, width and height in report units.
                    StiText stiText2 = new StiText(new RectangleD(1.5, 0.0, 5.0, 0.2));
                    stiText2.Text = FMEAReports.Properties.Settings.Default.licensename.ToString();
                    stiText2.HorAlignment = StiTextHorAlignment.Center;
                    stiText2.Font = new Font("Verdana", 10, FontStyle.Bold);
                    datab.Components.Add(stiText2);

                    stiText2 = new StiText(new RectangleD(1.5, 0.6, 5.0, 0.2));
                    stiText2.Text = "Audit Trail Report - FMEA Visit History";
                    stiText2.HorAlignment = StiTextHorAlignment.Center;
                    stiText2.Font = new Font("Verdana", 9, FontStyle.Bold);
                    datab.Components.Add(stiText2);

                    // The date shares the top line with the licence name, right-aligned in a box
                    // from 4.5 to 7.5, and uses the current culture's short date format.
                    stiText2 = new StiText(new RectangleD(4.5, 0.0, 3, 0.2));
                    stiText2.Text = "Date : " + DateTime.Now.ToShortDateString();
                    stiText2.HorAlignment = StiTextHorAlignment.Right;
                    stiText2.Font = new Font("Verdana", 7, FontStyle.Bold);
                    datab.Components.Add(stiText2);

                    // The Database setting picks the Access or SQL Server branch here and again
                    // for the records and footers. Any other value adds no logo, no records and no
                    // footers, so the run ends with "No results found."
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        String smallLogoPath = "";
                        // A local login reads the logo path from the ini file, and a cloud login
                        // searches the user's "Company Logo" folder instead.
                        if (IscloudLogin == false)
                        {
                            smallLogoPath = ini.IniReadValue("Info", "companyLogoPath");
                        }
                        else if (IscloudLogin == true)
                        {
                            smallLogoPath = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                            String[] types = new string[] { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };

                            // The extensions are tried in the listed order and the first pattern
                            // with a match wins, so a folder holding both a jpg and a png uses the
                            // jpg.
                            foreach (var item in types)
                            {
                                // A missing folder yields an empty list, not an exception. If no
                                // pattern matches, smallLogoPath still names the folder, and
                                // File.Exists returns false for a directory, so no logo is added.
                                String[] files = Directory.Exists(smallLogoPath) ? Directory.GetFiles(smallLogoPath, item) : new string[0];
                                if (files.Length > 0)
                                {
                                    smallLogoPath = files[0];
                                    break;
                                }
                            }
                        }

                        // An empty path, or one that does not name an existing file, leaves the
                        // report without a logo and raises no error.
                        if (smallLogoPath != "")
                        {
                            if (File.Exists(smallLogoPath))
                            {
                                Image logoimg = Image.FromFile(smallLogoPath);
                                StiImage img = new StiImage(new RectangleD(0, 0, 3, 0.50));
                                img.Left = 0.0;
                                img.Top = 0.0;

                                double imgHeight = logoimg.Height;
                                double imgWidth = logoimg.Width;

                                // Image Width and Height are in pixels. Only a logo wider than 200
                                // or taller than 50 is passed to FixedSize with 200 and 50, so a
                                // 150 by 40 image is used as is while a 400 by 100 one is resized.
                                if (imgWidth > 200 || imgHeight > 50)
                                {
                                    Class_Image_Resize_AspectRatio aspectratio = new Class_Image_Resize_AspectRatio();
                                    logoimg = aspectratio.FixedSize(logoimg, 200, 50, false);
                                }
                                // The Access logo sits at the top-left corner of the page in a 3
                                // by 0.5 box.
                                img.Image = logoimg;
                                page.Components.Add(img);
                            }
                        }
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        Image img;
                        // The SQL Server logo arrives as bytes in the fldvalue column of the row
                        // read for "companylogo"; with no row, no logo is drawn and the reader is
                        // still closed below.
                        SqlDataReader obj_sdr = sqlcon.read_LogoDetails("companylogo");
                        if (obj_sdr.Read())
                        {
                            Stream mystream;
                            byte[] imgbyte = (byte[])obj_sdr["fldvalue"];
                            mystream = new MemoryStream(imgbyte);

                            // A zero-length byte array gives an empty stream, which is skipped
                            // rather than handed to Image.FromStream.
                            if (mystream.Length != 0)
                            {
                                img = Image.FromStream(mystream);
                                StiImage simg = new StiImage(new RectangleD(0, 0, 3, 0.50));
                                simg.Left = 0.0;
                                simg.Top = 0.0;
                                double imgHeight = img.Height;
                                double imgWidth = img.Width;
                                // The same 200 by 50 pixel threshold as the Access branch decides
                                // whether FixedSize is called.
                                if (imgWidth > 200 || imgHeight > 50)
                                {
                                    Class_Image_Resize_AspectRatio aspectratio = new Class_Image_Resize_AspectRatio();
                                    img = aspectratio.FixedSize(img, 200, 50, false);
                                }

                                simg.Image = img;
                                // Unlike the Access branch, this logo is added to the data band
                                // instead of the page.
                                datab.Components.Add(simg);
                            }
                        }
                        obj_sdr.Close();
                        obj_sdr.Dispose();
                    }

                   
                    // Loads the global Stimulsoft configuration and turns off the text, ODS, ODT,
                    // CSV, DBF, DIF and SYLK export services, so those formats are not available.
                    // It then saves the configuration; other export formats stay as they were
                    // configured.
                    StiConfig.Load();
                    StiServiceContainer exportServices = StiConfig.Services.GetServices(typeof(StiExportService));
                    foreach (StiService service in exportServices)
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

                    // An exact match on the licence name is required, and only that value gets the
                    // diagonal three-line watermark.
                    if (Properties.Settings.Default.licensename == "GarvoRa Demo Copy")
                    {
                        report.Pages[0].Watermark.Font = new Font("Arial", 50);
                        report.Pages[0].Watermark.Angle = 45;
                        report.Pages[0].Watermark.Text = "FMEA Executive\nGarvoRa\nDemo Copy";
                    }

                    // create Table - pass the Rectangle as Size
                    stitable = new StiTable(new RectangleD(0, 0.6, page.Width, 9));
                    stitable.Name = "Table1";
                    stitable.AutoWidth = StiTableAutoWidth.None;
                    // The table starts with five columns and two rows, one header row and one data
                    // row; the header repeats on every page and prints even when the table has no
                    // data rows.
                    stitable.ColumnCount = 5;
                    stitable.RowCount = 2;
                    stitable.HeaderRowsCount = 1;
                    stitable.HeaderPrintOnAllPages = true;
                    stitable.HeaderPrintIfEmpty = true;
                    page.Components.Add(stitable);

                    // After CreateCell, the code addresses the cells through Components in row
                    // order: indices 0 to 4 are the header row and 5 is the first cell of the next
                    // row.
                    stitable.CreateCell();
                    // dataindex is the running position in Components and is only ever moved
                    // forward, one cell at a time.
                    dataindex = 0;

                    StiTableCell headerCell = (stitable.Components[dataindex]) as StiTableCell;
                    setheader(headerCell, "Sr.No.", 0.4);
                    headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                    dataindex++;
                    headerCell = (stitable.Components[dataindex]) as StiTableCell;
                    setheader(headerCell, "Date", 1);
                    // Each header Left is the previous Left plus the previous width: 0 + 0.4 =
                    // 0.4, 0.4 + 1 = 1.4, 1.4 + 1 = 2.4, and 2.4 + 2.5 = 4.9, for a total table
                    // width of 7.4.
                    headerCell.Left = 0.4;
                    headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                    dataindex++;
                    headerCell = (stitable.Components[dataindex]) as StiTableCell;
                    setheader(headerCell, "Time", 1);
                    headerCell.Left = 1.4;
                    headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                    dataindex++;
                    headerCell = (stitable.Components[dataindex]) as StiTableCell;
                    setheader(headerCell, "View / Edit [FMEA]", 2.5);
                    headerCell.Left = 2.4;
                    headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                    dataindex++;
                    headerCell = (stitable.Components[dataindex]) as StiTableCell;
                    setheader(headerCell, "Member Name", 2.5);
                    headerCell.Left = 4.9;
                    headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                    // After the five header cells, dataindex is 5, the first cell of the first
                    // data row.
                    dataindex++;

                    string memberaction = "";
                    bool fmearowflag = true;
                    
                    // record is declared once before the loop, so numbering runs on across all
                    // FMEAs: if the first has 3 records and the second has 2, the second group is
                    // numbered 4 and 5.
                    int record = 1;
                    for (int i = 0; i < dgvATFmeaVisitHistorySelectFMEA.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorSelectFMEAyChk"].Value) == 1)
                        {
                            // Reset for each checked FMEA so its banner is written with its first
                            // record; an FMEA with no records in the range gets no banner at all.
                            fmearowflag = true;

                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // The grid row's Tag is the identifier passed to the query. From
                                // is cut to midnight of its day, and To is moved one day on and
                                // cut to midnight, so a To value at any time on day D becomes the
                                // start of day D+1.
                                OleDbDataReader obj_rd = con.readATFMEAVisitHistory(Convert.ToInt32(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Tag), Convert.ToDateTime(dtpATFmeaVisitHistoryDateFrom.Value.ToShortDateString()), Convert.ToDateTime(dtpATFmeaVisitHistoryDateTo.Value.AddDays(1).ToShortDateString()));
                                while (obj_rd.Read())
                                {
                                    // Each record adds one table row here, and the first record of
                                    // an FMEA also adds the banner row just below; the SQL Server
                                    // branch adds the same rows in the opposite order.
                                    stitable.RowCount = stitable.RowCount + 1;
                                    if (fmearowflag)
                                    {
                                        stitable.RowCount = stitable.RowCount + 1;

                                        // The banner takes the current cell with a light blue
                                        // fill. Its text joins the FMEA number, description,
                                        // system and type, and its width of 7.4 equals the sum of
                                        // the five column widths.
                                        dataCell = (stitable.Components[dataindex]) as StiTableCell;
                                        dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightBlue);
                                        setdatacell(dataCell, "FMEA No: " + dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value.ToString()
                                            + "    FMEA Desc : " + ReplaceUnderscore_SingleQuotes(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value.ToString())
                                            + "    System:" + ReplaceUnderscore_SingleQuotes(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value.ToString())
                                            + "    Type : " + dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEAType"].Value.ToString(), 7.4, 0, dataindex);

                                        // Each of the four cells from dataindex onward is emptied,
                                        // set to width 0 and GlobalMerge, and stepped past, so
                                        // only the wide first cell of the banner row shows.
                                        for (int c = 0; c < 4; c++)
                                        {
                                            dataCell = (stitable.Components[dataindex]) as StiTableCell;
                                            dataCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                            dataCell.Text.Value = "";

                                            dataCell.Width = 0;
                                            dataindex++;
                                        }
                                        fmearowflag = false;
                                    }

                                    // The five record cells reuse the header widths and lefts (0.4
                                    // at 0, 1 at 0.4, 1 at 1.4, 2.5 at 2.4, 2.5 at 4.9), and
                                    // setdatacell is handed the running dataindex each time.
                                    setdatacell(dataCell, record.ToString(), 0.4, 0, dataindex);
                                    // The date and time cells both come from AuditDate, formatted
                                    // with the current culture's short date and short time
                                    // patterns.
                                    setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(obj_rd["AuditDate"]).ToShortDateString()), 1, 0.4, dataindex);
                                    setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(obj_rd["AuditDate"]).ToShortTimeString()), 1, 1.4, dataindex);
                                    // An AuditActionEvent of 1 is shown as View and 2 as Edit.
                                    if (Convert.ToInt32(obj_rd["AuditActionEvent"]) == 1) memberaction = "View"; else if (Convert.ToInt32(obj_rd["AuditActionEvent"]) == 2) memberaction = "Edit";
                                    setdatacell(dataCell, memberaction.ToString(), 2.5, 2.4, dataindex);

                                    // A second reader per record looks up the user by UserID and
                                    // is closed before the next record is read; DisplayName passes
                                    // through ReplaceUnderscore_SingleQuotes, as the banner's
                                    // description and system do.
                                    OleDbDataReader obj_rd1 = con.readUserDetails(Convert.ToInt32(obj_rd["UserID"]));
                                    if (obj_rd1.Read())
                                    {
                                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(obj_rd1["DisplayName"].ToString()), 2.5, 4.9, dataindex);
                                    }
                                    else
                                        setdatacell(dataCell, "", 2.0, 4.4, dataindex);
                                    obj_rd1.Close();

                                    record++;
                                }
                                // Closed after the last record of this FMEA, before the next
                                // checked row is queried.
                                obj_rd.Close();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                // Uses the same query and the same midnight-cut date bounds as the
                                // Access branch.
                                SqlDataReader obj_rd = sqlcon.readATFMEAVisitHistory(Convert.ToInt32(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Tag), Convert.ToDateTime(dtpATFmeaVisitHistoryDateFrom.Value.ToShortDateString()), Convert.ToDateTime(dtpATFmeaVisitHistoryDateTo.Value.AddDays(1).ToShortDateString()));
                                DataTable dt = new DataTable();
                                // dt.Load reads the whole result before any user lookup runs, so
                                // the per-record readUserDetails readers below are never open
                                // while this result is still being read.
                                dt.Load(obj_rd);
                                foreach (System.Data.DataRow rw in dt.Rows)
                                {
                                    if (fmearowflag)
                                    {
                                        stitable.RowCount = stitable.RowCount + 1;

                                        dataCell = (stitable.Components[dataindex]) as StiTableCell;
                                        dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightBlue);
                                        setdatacell(dataCell, "FMEA No: " + dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEAFMEANo"].Value.ToString()
                                            + "    FMEA Desc : " + ReplaceUnderscore_SingleQuotes(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEAFMEADesc"].Value.ToString())
                                            + "    System:" + ReplaceUnderscore_SingleQuotes(dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEASystem"].Value.ToString())
                                            + "    Type : " + dgvATFmeaVisitHistorySelectFMEA.Rows[i].Cells["colATFmeaVisitHistorySelectFMEAType"].Value.ToString(), 7.4, 0, dataindex);

                                        for (int c = 0; c < 4; c++)
                                        {
                                            dataCell = (stitable.Components[dataindex]) as StiTableCell;
                                            dataCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                            dataCell.Text.Value = "";

                                            dataCell.Width = 0;
                                            dataindex++;
                                        }
                                        fmearowflag = false;
                                    }

                                    // The record row is added after the banner row, so each FMEA
                                    // adds one banner row plus one row per record, the same total
                                    // as the Access branch.
                                    stitable.RowCount = stitable.RowCount + 1;
                                    setdatacell(dataCell, record.ToString(), 0.4, 0, dataindex);
                                    setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(rw["AuditDate"]).ToShortDateString()), 1, 0.4, dataindex);
                                    setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(rw["AuditDate"]).ToShortTimeString()), 1, 1.4, dataindex);
                                    if (Convert.ToInt32(rw["AuditActionEvent"]) == 1) memberaction = "View"; else if (Convert.ToInt32(rw["AuditActionEvent"]) == 2) memberaction = "Edit";
                                    setdatacell(dataCell, memberaction.ToString(), 2.5, 2.4, dataindex);

                                    SqlDataReader obj_rd1 = sqlcon.readUserDetails(Convert.ToInt32(rw["UserID"]));
                                    if (obj_rd1.Read())
                                    {
                                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(obj_rd1["DisplayName"].ToString()), 2.5, 4.9, dataindex);
                                    }
                                    else
                                        setdatacell(dataCell, "", 2.0, 4.4, dataindex);
                                    obj_rd1.Close();

                                    record++;
                                }
                                obj_rd.Close();
                                // The connection is closed once per checked FMEA, after the result
                                // reader and the last user lookup reader have both been closed.
                                sqlcon.CloseConnection();
                            }
                        }
                    }
                    // The table is created with two rows (header plus one data row) and gains a
                    // row per record and per analysis banner, so one row is spare; it is taken
                    // back here (as in the unvisited and inactive reports, which also start at
                    // two rows).
                    stitable.RowCount = stitable.RowCount - 1;

                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Footer texts come from the row stored under this report's name; with no
                        // such row, no footers are added.
                        OleDbDataReader obj_rdr1 = con.readFooters("Audit Trail - FMEA Visit History");
                        if (obj_rdr1.Read())
                        {
                            // Pages counts design pages, not rendered ones. Each pass adds its
                            // texts to the page field, and the page name plus pageIndex keeps the
                            // component names distinct.
                            int pageCount = report.Pages.Count;

                            for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
                            {
                                #region Left Footer

                                // Footers are placed only on a portrait page, at top 10.3 in three
                                // 2.3-wide boxes at lefts 0.1, 2.7 and 5.3, for the document
                                // number, revision number and revision date.
                                if (page.Orientation == StiPageOrientation.Portrait ? true : false)
                                {
                                    StiText stiText1;
                                    RectangleD Lefttext = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                    stiText1 = new StiText(Lefttext);
                                    stiText1.Name = "LeftFooter" + (report.Pages[pageIndex].Name + pageIndex.ToString());
                                    stiText1.Text = obj_rdr1["DocumentNo"].ToString();
                                    stiText1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    stiText1.VertAlignment = StiVertAlignment.Center;
                                    stiText1.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(stiText1);
                                    #endregion

                                    #region Center Footer
                                    RectangleD Centertext = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                    stiText1 = new StiText(Centertext);
                                    stiText1.Name = "CenterFooter" + (report.Pages[pageIndex].Name + pageIndex.ToString());
                                    stiText1.Text = obj_rdr1["RevisionNo"].ToString();
                                    stiText1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    stiText1.VertAlignment = StiVertAlignment.Center;
                                    stiText1.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(stiText1);
                                    #endregion

                                    #region right Footer
                                    RectangleD Righttext = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                    stiText1 = new StiText(Righttext);
                                    stiText1.Name = "RightFooter" + (report.Pages[pageIndex].Name + pageIndex.ToString());
                                    stiText1.Text = obj_rdr1["RevDate"].ToString();
                                    stiText1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    stiText1.VertAlignment = StiVertAlignment.Center;
                                    stiText1.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(stiText1);
                                    #endregion

                                }

                            }
                        }
                        obj_rdr1.Close();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The SQL Server branch writes the same three footers, from the same
                        // columns and at the same positions.
                        SqlDataReader obj_rdr1 = sqlcon.readFooters("Audit Trail - FMEA Visit History");
                        if (obj_rdr1.Read())
                        {
                            int pageCount = report.Pages.Count;

                            for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
                            {
                                #region Left Footer

                                if (page.Orientation == StiPageOrientation.Portrait ? true : false)
                                {
                                    StiText stiText1;
                                    RectangleD Lefttext = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                    stiText1 = new StiText(Lefttext);
                                    stiText1.Name = "LeftFooter" + (report.Pages[pageIndex].Name + pageIndex.ToString());
                                    stiText1.Text = obj_rdr1["DocumentNo"].ToString();
                                    stiText1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    stiText1.VertAlignment = StiVertAlignment.Center;
                                    stiText1.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(stiText1);
                                    #endregion

                                    #region Center Footer
                                    RectangleD Centertext = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                    stiText1 = new StiText(Centertext);
                                    stiText1.Name = "CenterFooter" + (report.Pages[pageIndex].Name + pageIndex.ToString());
                                    stiText1.Text = obj_rdr1["RevisionNo"].ToString();
                                    stiText1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    stiText1.VertAlignment = StiVertAlignment.Center;
                                    stiText1.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(stiText1);
                                    #endregion

                                    #region right Footer
                                    RectangleD Righttext = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                    stiText1 = new StiText(Righttext);
                                    stiText1.Name = "RightFooter" + (report.Pages[pageIndex].Name + pageIndex.ToString());
                                    stiText1.Text = obj_rdr1["RevDate"].ToString();
                                    stiText1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    stiText1.VertAlignment = StiVertAlignment.Center;
                                    stiText1.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(stiText1);
                                    #endregion

                                }

                            }
                        }
                        obj_rdr1.Close();
                    }

                    // After the final subtraction, RowCount is 1 when no record was read and at
                    // least 3 otherwise (header, banner, record). For example, one FMEA with 3
                    // records gives 2 + 1 + 3 - 1 = 5.
                    if (stitable.RowCount < 2)
                    {
                        lblATFMEAVisitHistory.Visible = true;
                        stiViewerControl1.Visible = false;
                        lblATFMEAVisitHistory.Text = "No results found.";
                    }
                    else
                    {
                        stiViewerControl1.Refresh();
                        // Assigning ViewerControl before Show sends the rendered report into the
                        // form's embedded viewer.
                        report.ViewerControl = stiViewerControl1;
                        report.Show(false);
                        stiViewerControl1.Focus();
                            
                    }
                    
                }

                else
                {
                    // Reached only when no row of the selection grid is checked; the date check
                    // has already passed by this point.
                    MessageBox.Show("Please select at least one FMEA.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        #endregion
        #endregion
    }
}
