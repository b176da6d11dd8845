/*
 * Builds and shows the member login history report when the show button is clicked. It first
 * checks the date range and that at least one member row is ticked, then assembles a Stimulsoft
 * report in code with a title block, a company logo, a six-column table and document footers. Data
 * comes from an Access database through con or a SQL Server database through sqlcon, chosen by the
 * Database setting, so each stage has a matching branch for each. The report, page, stitable,
 * dataCell and dataindex fields are shared state, and dataindex walks the table's cells in order,
 * so cells are filled strictly left to right, row after row.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ini;
using AccessModule;
using SqlModule;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Export;

namespace FMEAReports
{
    public partial class FrmAudittrail : Form
    {
        /// <summary>
        /// Rebuilds everything on each click: the result grid is cleared, a new StiReport replaces
        /// the previous one and dataindex is reset, so only the saved export configuration carries
        /// over between clicks.
        /// </summary>
        private void btn_AtMembersLoginShow_Click(object sender, System.EventArgs e)
        {

            bool visitselected = false;
            dgvATMemberLogin.Rows.Clear();
            TimeSpan timespan;

            // Subtract gives To minus From, and TimeSpan.Days truncates toward zero, so only a gap
            // of a full day or more backwards is rejected. For example, a To set five hours before
            // From gives Days of 0 and the report still runs.
            timespan = dtpATMemberLoginDateTo.Value.Subtract(dtpATMemberLoginDateFrom.Value);
            if (timespan.Days < 0)
                MessageBox.Show("'To Date' should be greated than 'From Date'.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                // This loop only needs to know whether any member is ticked, so it stops at the
                // first row whose check cell converts to 1. A null cell converts to 0 and a true
                // value converts to 1.
                for (int i = 0; i < dgvATMemberLoginSelectUser.Rows.Count; i++)
                {
                    if (Convert.ToInt32(dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value) == 1)
                    {
                        visitselected = true;
                        break;
                    }
                }

                if (visitselected)
                {
                    lblATMemberLogin.Visible = false;
                    stiViewerControl2.Visible = true;

                    // The fresh report starts with one page, and the later code places the table,
                    // logo and footers through the report and page fields.
                    report = new StiReport();
                    page = report.Pages[0];

                    // The data band is 0.2 tall and carries the title, license name and print date
                    // as fixed text. The coordinates use the same units as the table widths below,
                    // and the title is centred across the span from 1.5 to 6.5.
                    StiDataBand databand = new StiDataBand();
                    databand.DataSourceName = "Audit Trial";
                    databand.Height = 0.2;
                    databand.Name = "DataBand";
                    page.Components.Add(databand);

                    report.ReportName = "Audit Trail Report - Member Login History";
                    StiText text = new StiText(new RectangleD(1.5, 0.6, 5, 0.2));
                    text.Text = "Audit Trail Report - Member Login History";
                    text.HorAlignment = StiTextHorAlignment.Center;
                    text.Font = new Font("Verdana", 9, FontStyle.Bold);
                    databand.Components.Add(text);

                    text = new StiText(new RectangleD(1.5, 0.0, 5, 0.2));
                    // The license name from settings is printed centred at the very top, above the
                    // title, which sits 0.6 down.
                    text.Text = FMEAReports.Properties.Settings.Default.licensename.ToString();
                    text.HorAlignment = StiTextHorAlignment.Center;
                    text.Font = new Font("Verdana", 10, FontStyle.Bold);
                    databand.Components.Add(text);

                    text = new StiText(new RectangleD(4.5, 0, 3, 0.2));
                    // The print date is today's date in the current culture's short format,
                    // right-aligned in a box that runs from 4.5 to 7.5.
                    text.Text = "Date : " + DateTime.Now.ToShortDateString();
                    text.HorAlignment = StiTextHorAlignment.Right;
                    text.Font = new Font("Verdana", 7, FontStyle.Bold);
                    databand.Components.Add(text);

                    // The logo source depends on the Database setting. Access installs read an
                    // image file from disk, and SQL installs read image bytes stored in the
                    // database. If the setting matches neither value, no logo is drawn.
                    if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                    {
                        string path = "";
                        // Non-cloud logins take the logo file path directly from the Info section
                        // of the ini file. Cloud logins search a Company Logo folder under the
                        // global user path instead.
                        if (!IscloudLogin)
                            path = ini.IniReadValue("Info", "companyLogoPath");
                        else if (IscloudLogin)
                        {
                            path = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");

                            // The patterns are tried in this order, and the first pattern with any
                            // match wins, taking the first file that Directory.GetFiles returns
                            // for it. A missing folder gives an empty list rather than an
                            // exception.
                            string[] imageFiles = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                            string imagePath = "";
                            foreach (string pattern in imageFiles)
                            {
                                string[] files = Directory.Exists(path) ? Directory.GetFiles(path, pattern) : new string[0];
                                if (files.Length > 0)
                                {
                                    imagePath = Path.GetFileName(files[0]);
                                    break;
                                }
                            }

                            // When no image is found, path still points at the folder itself. The
                            // File.Exists test below then fails, and no logo is added.
                            if (!string.IsNullOrEmpty(imagePath))
                            {
                                path = Path.Combine(path, imagePath);
                            }
                        }
                        // An empty path, or a path to a file that does not exist, skips the logo
                        // before Image.FromFile is reached.
                        if (path != "" && File.Exists(path))
                        {
                            Image resultImage = Image.FromFile(path);
                            StiImage image = new StiImage(new RectangleD(0, 0, 3, 0.5));
                            image.Left = 0;
                            image.Top = 0;

                            Double Height = resultImage.Height;
                            Double Width = resultImage.Width;
                            // Images wider than 200 or taller than 50 pixels are passed to
                            // FixedSize with a 200 by 50 target, and smaller images are used as
                            // loaded. For example, a 400 by 40 logo goes through FixedSize, while
                            // a 180 by 50 logo does not.
                            if ((Width > 200 || Height > 50))
                            {
                                Class_Image_Resize_AspectRatio classimgresize = new Class_Image_Resize_AspectRatio();
                                resultImage = classimgresize.FixedSize(resultImage, 200, 50, false);
                            }
                            image.Image = resultImage;
                            // In this branch the logo is added directly to the page, in a 3 by 0.5
                            // box at the top-left corner.
                            page.Components.Add(image);
                        }
                        // Clears path after use, whether or not a logo was found.
                        path = "";
                    }
                    else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                    {
                        Image resultImage;
                        // Reads the stored row named companylogo and uses only the first row. The
                        // reader is closed and disposed after this block whether or not a row was
                        // found.
                        SqlDataReader dr1 = sqlcon.read_LogoDetails("companylogo");
                        if (dr1.Read())
                        {
                            System.IO.Stream stream1;
                            byte[] data = (byte[])(dr1["fldvalue"]);
                            stream1 = new MemoryStream(data);
                            // A zero-length byte array means no logo is stored, so no image
                            // component is created.
                            if (stream1.Length != 0)
                            {
                                resultImage = Image.FromStream(stream1);
                                StiImage image = new StiImage(new RectangleD(0, 0, 3, 0.5));
                                image.Left = 0;
                                image.Top = 0;
                                Double Height = resultImage.Height;
                                Double Width = resultImage.Width;
                                if ((Width > 200 || Height > 50))
                                {
                                    Class_Image_Resize_AspectRatio classimgresize = new Class_Image_Resize_AspectRatio();
                                    resultImage = classimgresize.FixedSize(resultImage, 200, 50, false);
                                }
                                image.Image = resultImage;
                                // Unlike the Access branch, the SQL branch places the logo inside
                                // the data band rather than directly on the page.
                                databand.Components.Add(image);
                            }
                        }
                        dr1.Close();
                        dr1.Dispose();
                    }

                    #region " Export Config "

                    // Loads the global Stimulsoft configuration, switches off seven export
                    // services (text, ODS, ODT, CSV, DBF, DIF and SYLK), then saves the
                    // configuration again. This happens on every run that reaches this point.
                    StiConfig.Load();

                    StiServiceContainer databandervices = StiConfig.Services.GetServices(typeof(StiExportService));
                    foreach (StiService service in databandervices)
                    {
                        // Each service is tested against every one of the seven types. Any other
                        // export service keeps the state it had in the loaded configuration.
                        if (service is StiTxtExportService) service.ServiceEnabled = false;
                        if (service is StiOdsExportService) service.ServiceEnabled = false;
                        if (service is StiOdtExportService) service.ServiceEnabled = false;
                        if (service is StiCsvExportService) service.ServiceEnabled = false;
                        if (service is StiDbfExportService) service.ServiceEnabled = false;
                        if (service is StiDifExportService) service.ServiceEnabled = false;
                        if (service is StiSylkExportService) service.ServiceEnabled = false;
                    }

                    // Save the settings.
                    StiConfig.Save();
                    #endregion

                    // Only an exact match of the license name with one fixed demo value adds a
                    // large 45 degree watermark to the first page. Any other name, including one
                    // that differs only in case, leaves the page unmarked.
                    if (FMEAReports.Properties.Settings.Default.licensename == "Northwind Labs Demo Copy")
                    {
                        report.Pages[0].Watermark.Font = new Font("Arial", 50);
                        report.Pages[0].Watermark.Angle = 45;
                        report.Pages[0].Watermark.Text = "FMEA Executive\nNorthwind Labs\nDemo Copy";
                    }

                    // The table starts 0.6 from the top, just under the 0.5-tall logo, spans the
                    // page width and is 9 tall. AutoWidth None leaves the column widths to the
                    // explicit cell widths set below.
                    stitable = new StiTable(new RectangleD(0, 0.6, page.Width, 9));
                    stitable.Name = "Table1";
                    ((StiTable)stitable).AutoWidth = StiTableAutoWidth.None;
                    ((StiTable)stitable).ColumnCount = 6;
                    ((StiTable)stitable).HeaderRowsCount = 1;
                    ((StiTable)stitable).HeaderPrintOnAllPages = true;
                    ((StiTable)stitable).HeaderPrintIfEmpty = true;

                    page.Components.Add(stitable);

                    // CreateCell runs after ColumnCount and HeaderRowsCount are set, and the cell
                    // lookups by index below depend on the cells it produces.
                    stitable.CreateCell();
                    stitable.TableStyle = StiTableStyle.Normal;

                    // dataindex is the running index into stitable.Components, which this code
                    // reads as a flat, row-by-row list of cells. Indices 0 to 5 are the header
                    // row, and the same counter continues into the data rows.
                    dataindex = 0;
                    StiTableCell headerCell;
                    #region " Table Header "
                    //first row Headers start

                    headerCell = stitable.Components[dataindex] as StiTableCell;
                    // The column widths are 0.4, 1, 1, 1.5, 2 and 1.5. Each Left is the sum of the
                    // widths before it: 0, 0.4, 1.4, 2.4, 3.9 and 5.9, for a total width of 7.4.
                    setheader(headerCell, "Sr.No.", 0.4);
                    headerCell.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex += 1;

                    headerCell = stitable.Components[dataindex] as StiTableCell;
                    setheader(headerCell, "Date", 1);
                    headerCell.Left = 0.4;
                    headerCell.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex += 1;

                    headerCell = stitable.Components[dataindex] as StiTableCell;
                    setheader(headerCell, "Time", 1);
                    headerCell.Left = 1.4;
                    headerCell.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex += 1;

                    headerCell = stitable.Components[dataindex] as StiTableCell;
                    setheader(headerCell, "FMEA Number", 1.5);
                    headerCell.Left = 2.4;
                    headerCell.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex += 1;

                    headerCell = stitable.Components[dataindex] as StiTableCell;
                    setheader(headerCell, "FMEA Description", 2);
                    headerCell.Left = 3.9;
                    headerCell.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex += 1;

                    headerCell = stitable.Components[dataindex] as StiTableCell;
                    setheader(headerCell, "View /\nEdit (FMEA)", 1.5);
                    headerCell.Left = 5.9;
                    headerCell.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex += 1;

                    #endregion
                    // These three variables live outside the member loop. Sr_no numbers rows
                    // continuously across all members, dt is reset for each member, and viewedit
                    // keeps its last value from row to row.
                    string viewedit = "";
                    Boolean dt = true;
                    int Sr_no = 1; 
                    for (int i = 0; i < dgvATMemberLoginSelectUser.Rows.Count; i++)
                    {
                        // Rows whose check cell is not 1 are skipped. For a ticked row, its Tag is
                        // converted to the member id that the history query uses.
                        if (Convert.ToInt32(dgvATMemberLoginSelectUser.Rows[i].Cells["colATmemberLoginSelectChk"].Value) == 1)
                        {
                            dt = true;
                            if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                            {
                                // Both dates pass through ToShortDateString and back, which drops
                                // the time of day, and one day is added to To so the range ends at
                                // midnight after the To day. For example, From at 14:20 on day D
                                // and To at 09:00 on day E become midnight starting D and midnight
                                // starting E plus one, so all of day E is included.
                                OleDbDataReader dr = con.readATMemberVisitHistory(Convert.ToInt32(dgvATMemberLoginSelectUser.Rows[i].Tag), Convert.ToDateTime(dtpATMemberLoginDateFrom.Value.ToShortDateString()), Convert.ToDateTime(((dtpATMemberLoginDateTo.Value).AddDays(1).ToShortDateString())));
                                while (dr.Read())
                                {
                                    // The first history record of each member emits a light-blue
                                    // group row before its data row. A member with no records in
                                    // the range gets no group row at all.
                                    if (dt)
                                    {
                                        stitable.RowCount += 1;
                                        dataCell = stitable.Components[dataindex] as StiTableCell;
                                        dataCell.Brush = new StiSolidBrush(Color.LightBlue);
                                        // The member name and login share one cell that is 7.4
                                        // wide, the full table width, starting at left 0.
                                        setdatacell(dataCell,
                                            "Member Name: " + dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value.ToString()
                                            + "    Login : " + dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value.ToString(),
                                            7.4, 0, dataindex);

                                        // The other five cells of the group row get empty text,
                                        // zero width and the Empty setting for duplicates, so the
                                        // first cell alone fills the row.
                                        for (int k = 0; k < 5; k++)
                                        {
                                            dataCell = stitable.Components[dataindex] as StiTableCell;
                                            dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.Empty;
                                            dataCell.Text.Value = "";
                                            dataCell.Width = 0;
                                            dataindex++;
                                        }
                                        dt = false;
                                    }

                                    // Each history record adds one table row. Its six cells are
                                    // filled in column order, with the same widths and Left
                                    // offsets as the header.
                                    stitable.RowCount += 1;

                                    setdatacell(dataCell, Sr_no.ToString(), 0.4, 0, dataindex);
                                    setdatacell(dataCell, Convert.ToDateTime(dr["AuditDate"]).ToShortDateString(), 1, 0.4, dataindex);
                                    setdatacell(dataCell, Convert.ToDateTime(dr["AuditDate"]).ToShortTimeString(), 1, 1.4, dataindex);
                                    // A DBNull FmeaID converts to an empty string, so records
                                    // without an FMEA skip the lookup and get empty number and
                                    // description cells.
                                    if (dr["FmeaID"].ToString() != "")
                                    {
                                        // Looks up the FMEA number and description for this id. If
                                        // no FMEA matches, both cells are still written, with
                                        // empty text.
                                        OleDbDataReader dr2 = con.searchFMEADescription(Convert.ToInt32(dr["FmeaID"]));
                                        if (dr2.Read())
                                        {
                                            setdatacell(dataCell, dr2["FmeaNo"].ToString(), 1.5, 2.4, dataindex);
                                            // The description goes through
                                            // ReplaceUnderscore_SingleQuotes before display, while
                                            // the number is shown as read.
                                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString()), 2, 3.9, dataindex);
                                        }
                                        else
                                        {
                                            setdatacell(dataCell, "", 1.5, 2.4, dataindex);
                                            setdatacell(dataCell, "", 2, 3.9, dataindex);
                                        }
                                        dr2.Close();
                                    }
                                    else
                                    {
                                        setdatacell(dataCell, "", 1.5, 2.4, dataindex);
                                        setdatacell(dataCell, "", 2, 3.9, dataindex);
                                    }

                                    // Action code 1 shows View, 2 shows Edit and 0 shows Login.
                                    // Any other code matches no branch, so the row repeats the
                                    // previous viewedit text, which is empty for the very first
                                    // row.
                                    if (Convert.ToInt32(dr["AuditActionEvent"]) == 1)
                                        viewedit = "View";
                                    else if (Convert.ToInt32(dr["AuditActionEvent"]) == 2)
                                        viewedit = "Edit";
                                    else if (Convert.ToInt32(dr["AuditActionEvent"]) == 0)
                                        viewedit = "Login";
                                    setdatacell(dataCell, viewedit, 1.5, 5.9, dataindex);
                                    // Sr_no is incremented only after a record row, so group rows
                                    // take no number.
                                    Sr_no++;
                                }
                                dr.Close();
                            }
                            else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                            {

                                // Uses the same query and date range as the Access branch, but
                                // first loads the rows into a DataTable. The per-row
                                // searchFMEADescription readers therefore open only after this
                                // reader has been fully read.
                                SqlDataReader dr = sqlcon.readATMemberVisitHistory(Convert.ToInt32(dgvATMemberLoginSelectUser.Rows[i].Tag), Convert.ToDateTime(dtpATMemberLoginDateFrom.Value.ToShortDateString()), Convert.ToDateTime(((dtpATMemberLoginDateTo.Value).AddDays(1).ToShortDateString())));
                                DataTable table = new DataTable();
                                table.Load(dr);
                                foreach (DataRow drrow in table.Rows)
                                {
                                    if (dt)
                                    {
                                        stitable.RowCount += 1;
                                        dataCell = stitable.Components[dataindex] as StiTableCell;
                                        dataCell.Brush = new StiSolidBrush(Color.LightBlue);
                                        setdatacell(dataCell,
                                            "Member Name: " + dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectName"].Value.ToString()
                                            + "    Login : " + dgvATMemberLoginSelectUser.Rows[i].Cells["colATMemberLoginSelectLogin"].Value.ToString(),
                                            7.4, 0, dataindex);

                                        for (int k = 0; k < 5; k++)
                                        {
                                            dataCell = stitable.Components[dataindex] as StiTableCell;
                                            dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.Empty;
                                            dataCell.Text.Value = "";
                                            dataCell.Width = 0;
                                            dataindex++;
                                        }
                                        dt = false;
                                    }

                                    stitable.RowCount += 1;

                                    setdatacell(dataCell, Sr_no.ToString(), 0.4, 0, dataindex);
                                    setdatacell(dataCell, Convert.ToDateTime(drrow["AuditDate"]).ToShortDateString(), 1, 0.4, dataindex);
                                    setdatacell(dataCell, Convert.ToDateTime(drrow["AuditDate"]).ToShortTimeString(), 1, 1.4, dataindex);
                                    if (drrow["FmeaID"].ToString() != "")
                                    {
                                        SqlDataReader dr2 = sqlcon.searchFMEADescription(Convert.ToInt32(drrow["FmeaID"]));
                                        if (dr2.Read())
                                        {
                                            setdatacell(dataCell, dr2["FmeaNo"].ToString(), 1.5, 2.4, dataindex);
                                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString()), 2, 3.9, dataindex);
                                        }
                                        else
                                        {
                                            setdatacell(dataCell, "", 1.5, 2.4, dataindex);
                                            setdatacell(dataCell, "", 2, 3.9, dataindex);
                                        }
                                        dr2.Close();
                                    }
                                    else
                                    {
                                        setdatacell(dataCell, "", 1.5, 2.4, dataindex);
                                        setdatacell(dataCell, "", 2, 3.9, dataindex);
                                    }

                                    if (Convert.ToInt32(drrow["AuditActionEvent"]) == 1)
                                        viewedit = "View";
                                    else if (Convert.ToInt32(drrow["AuditActionEvent"]) == 2)
                                        viewedit = "Edit";
                                    else if (Convert.ToInt32(drrow["AuditActionEvent"]) == 0)
                                        viewedit = "Login";
                                    setdatacell(dataCell, viewedit, 1.5, 5.9, dataindex);
                                    Sr_no++;
                                }
                                dr.Close();
                                // The SQL connection is closed after each selected member's rows
                                // are processed.
                                sqlcon.CloseConnection();
                            }
                        }
                    }

                    // Four rows are subtracted from the table's row count after all data is added,
                    // and the empty-result test below uses this reduced count.
                    stitable.RowCount -= 4;
                    if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The footer text is looked up by this report's name. If no footer row
                        // exists, no footer is added.
                        OleDbDataReader dr = con.readFooters("Audit Trail - Member Login History");
                        if (dr.Read())
                        {
                            // The loop runs once for each page the report has at this point, and
                            // each pass adds three footer texts to page. Each name carries the
                            // page name and loop index, so the names differ between passes. A
                            // landscape page gets no footer.
                            for (int i = 0; i < report.Pages.Count; i++)
                            {
                                if (page.Orientation == StiPageOrientation.Portrait)
                                {
                                    StiText text1;
                                    RectangleD rectangle;
                                    // The footer boxes sit 10.3 from the top, each 2.3 wide, at
                                    // left 0.1, 2.7 and 5.3. They hold the document number,
                                    // revision number and revision date, aligned left, centre and
                                    // right.
                                    rectangle = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                    text1 = new StiText(rectangle);
                                    text1.Name = "LeftFooter" + report.Pages[i].Name + i;
                                    text1.Text = dr["DocumentNo"].ToString();
                                    text1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    text1.VertAlignment = StiVertAlignment.Center;
                                    text1.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(text1);

                                    rectangle = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                    text1 = new StiText(rectangle);
                                    text1.Name = "CenterFooter" + report.Pages[i].Name + i;
                                    text1.Text = dr["RevisionNo"].ToString();
                                    text1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    text1.VertAlignment = StiVertAlignment.Center;
                                    text1.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(text1);

                                    rectangle = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                    text1 = new StiText(rectangle);
                                    text1.Name = "RightFooter" + report.Pages[i].Name + i;
                                    text1.Text = dr["RevDate"].ToString();
                                    text1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    text1.VertAlignment = StiVertAlignment.Center;
                                    text1.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(text1);
                                }
                            }
                        }
                        dr.Close();
                    }
                    else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Uses the same footer layout and positions as the Access branch, with the
                        // values read from the SQL database.
                        SqlDataReader dr = sqlcon.readFooters("Audit Trail - Member Login History");
                        if (dr.Read())
                        {
                            for (int i = 0; i < report.Pages.Count; i++)
                            {
                                if (page.Orientation == StiPageOrientation.Portrait)
                                {
                                    StiText text1;
                                    RectangleD rectangle;
                                    rectangle = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                    text1 = new StiText(rectangle);
                                    text1.Name = "LeftFooter" + report.Pages[i].Name + i;
                                    text1.Text = dr["DocumentNo"].ToString();
                                    text1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    text1.VertAlignment = StiVertAlignment.Center;
                                    text1.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(text1);

                                    rectangle = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                    text1 = new StiText(rectangle);
                                    text1.Name = "CenterFooter" + report.Pages[i].Name + i;
                                    text1.Text = dr["RevisionNo"].ToString();
                                    text1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    text1.VertAlignment = StiVertAlignment.Center;
                                    text1.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(text1);

                                    rectangle = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                    text1 = new StiText(rectangle);
                                    text1.Name = "RightFooter" + report.Pages[i].Name + i;
                                    text1.Text = dr["RevDate"].ToString();
                                    text1.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    text1.VertAlignment = StiVertAlignment.Center;
                                    text1.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(text1);
                                }
                            }
                        }
                        dr.Close();
                    }
                    // A count below 2 after the trim is treated as no data, so the viewer is
                    // hidden and a message is shown in its place.
                    if (stitable.RowCount < 2)
                    {
                        lblATMemberLogin.Visible = true;
                        stiViewerControl2.Visible = false;
                        lblATMemberLogin.Text = "No results found."; 
                    }
                    else
                    {
                        // Otherwise the report is bound to the form's viewer control and shown
                        // there, and the viewer takes focus.
                        stiViewerControl2.Refresh();
                        report.ViewerControl = stiViewerControl2;
                        report.Show(false);
                        stiViewerControl2.Focus();
                    }
                }
                else
                    MessageBox.Show("Please select at least one Member.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }
        
    }

}
