/*
 * Builds and shows the inactive-logins audit trail report on FrmAudittrail with the Stimulsoft
 * engine, reading from an Access or a SQL Server database as the Database setting chooses. The
 * Show handler lays out a header band (title, license name, date, optional company logo), switches
 * off several export formats, then fills a six-column table. Users from the dated query get their
 * last access date, time and FMEA, and users from the undated query are marked Not Accessed. Table
 * cells are written by position through the shared dataindex field, which setdatacell advances and
 * setheader leaves alone, so each row must be filled in column order. Footers come from a stored
 * record keyed by report name, and a table with no data rows shows a message label instead of the
 * viewer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using AccessModule;
using Stimulsoft.Report.Components;
using System.Data.SqlClient;
using SqlModule;
using Ini;

namespace FMEAReports
{
    public partial class FrmAudittrail : Form
    {
		
        /// <summary>
        /// Any exception from layout, logo loading or the queries jumps to the catch at the end,
        /// which closes both connections and shows the message, so nothing after the failing step
        /// runs.
        /// </summary>
        private void btn_AtInactiveLoginsShow_Click(object sender, EventArgs e)
        {
            try
            {
                #region "Header settings"
                // The view is reset on every click: the label is hidden and the viewer shown until
                // the row count at the end decides otherwise.
                lblATInactiveLogins.Visible = false;
                stiViewerControl4.Visible = true;
                // report and page are form fields replaced on each click, so a second click starts
                // from a new report rather than adding to the previous one.
                report = new StiReport();
                page = report.Pages[0];
                StiDataBand DataBand=new StiDataBand();
                DataBand.DataSourceName = "Audit Trial";
                DataBand.Height=0.2;
                DataBand.Name = "DataBand";
                page.Components.Add(DataBand);
                report.ReportName = "Audit Trail Report - Inactive Logins";
                
                
                // The title sits at y 0.6, below the license name at y 0. The date box runs from x
                // 4.5 to 7.5, so it overlaps the right end of the license line and is
                // right-aligned to stay clear of the centred name.
                StiText Header = new StiText(new RectangleD(1.5, 0.6, 5, 0.5));
                Header.Text = "Audit Trail Report - Inactive Logins";
                Header.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                Header.Font = new Font("Verdana", 9, FontStyle.Bold);
                DataBand.Components.Add(Header);

                Header = new StiText(new RectangleD(1.5, 0, 5, 0.5));
                Header.Text = FMEAReports.Properties.Settings.Default.licensename.ToString(); ;
                Header.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                Header.Font = new Font("Verdana", 10, FontStyle.Bold);
                DataBand.Components.Add(Header);

                

                Header = new StiText(new RectangleD(4.5, 0, 3, 0.5));
                Header.Text = "Date : " + DateTime.Now.ToShortDateString();
                Header.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
                Header.Font = new Font("Verdana", 7, FontStyle.Bold);
                DataBand.Components.Add(Header);
            
                // Each database branch has its own logo source; both add the picture at the
                // top-left corner of the data band.
                if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                {
                    // Unlike GetCompanyLogo, an empty ini entry or a cloud folder with no matching
                    // image leaves path empty here, so no logo is drawn and the bundled GIF is not
                    // used.
                    string path = "";
                    if (IscloudLogin == false)
                    {
                        path = ini.IniReadValue("Info", "companyLogoPath"); ;
                    }
                    else if (IscloudLogin == true)
                    {
                        string sourcepath = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                        // The folder is searched by extension in this order, and the first match
                        // wins. A .jpg is chosen over a .png, for example. A missing folder is not
                        // searched.
                        string[] types = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                        foreach (string type in types)
                        {
                            string[] filelogo = Directory.Exists(sourcepath) ? Directory.GetFiles(sourcepath, type) : new string[0];
                            if (filelogo.Length > 0)
                            {
                                path = filelogo[0];
                                break;
                            }
                        }
                    }
                    // An empty path, or one naming a file that no longer exists, adds no logo
                    // instead of failing.
                    if (path != "" && File.Exists(path))
                    {
                        System.Drawing.Image pic = System.Drawing.Image.FromFile(path);
                        StiImage picture = new StiImage(new RectangleD(0, 0, 3, 0.5));
                        picture.Left = 0;
                        picture.Top = 0;
                        double picheight = pic.Height;
                        double picwidth = pic.Width;
                        // Only images wider than 200 or taller than 50 pixels are resized. For
                        // example, 180 by 60 exceeds the height and is passed to FixedSize with
                        // the 200 by 50 box, while 150 by 40 is used as it is.
                        if (picwidth > 200 || picheight > 50)
                        {
                            Class_Image_Resize_AspectRatio objImageResizer = new Class_Image_Resize_AspectRatio();
                            pic = objImageResizer.FixedSize(pic, 200, 50, false);
                        }
                        picture.Image = pic;
                        DataBand.Components.Add(picture);
                    }

                }
                else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Drawing.Image pic;
                    // In SQL mode the logo is a blob in the companylogo record instead of a file
                    // on disk. With no such row, no logo is added.
                    SqlDataReader CLogodr = sqlcon.read_LogoDetails("companylogo");
                    if (CLogodr.Read())
                    {
                        Stream blobStream;
                        byte[] imgBinaryData;
                        
                        imgBinaryData = (byte[])CLogodr["fldvalue"];

                        blobStream = new MemoryStream(imgBinaryData);
                        // An empty blob adds no logo.
                        if (blobStream.Length != 0)
                        {
                            pic = System.Drawing.Image.FromStream(blobStream);
                            StiImage picture = new StiImage(new RectangleD(0, 0, 3, 0.5));
                            picture.Left = 0;
                            picture.Top = 0;
                            double picheight = pic.Height;
                            double picwidth = pic.Width;
                            // Same size rule as the AccessDB branch: anything over 200 by 50
                            // pixels goes through FixedSize.
                            if (picwidth > 200 || picheight > 50)
                            {
                                Class_Image_Resize_AspectRatio objImageResizer = new Class_Image_Resize_AspectRatio();
                                pic = objImageResizer.FixedSize(pic, 200, 50, false);
                            }
                            picture.Image = pic;
                            DataBand.Components.Add(picture);
                        }
                    }
                    CLogodr.Close();
                    CLogodr.Dispose();
                }
               
                // Load reads the current Stimulsoft configuration so the changes below apply to
                // it, and Save stores it afterwards, so the disabled exports are not limited to
                // this report.
                Stimulsoft.Report.StiConfig.Load();

                // Get export services
                Stimulsoft.Base.Services.StiServiceContainer services = Stimulsoft.Report.StiConfig.Services.GetServices(typeof(Stimulsoft.Report.Export.StiExportService));
                foreach (Stimulsoft.Base.Services.StiService service in services)
                {
                    // Disable the text export by the filter
                    if (service is Stimulsoft.Report.Export.StiTxtExportService) service.ServiceEnabled = false;
                    if (service is Stimulsoft.Report.Export.StiOdsExportService) service.ServiceEnabled = false;
                    if (service is Stimulsoft.Report.Export.StiOdtExportService) service.ServiceEnabled = false;
                    if (service is Stimulsoft.Report.Export.StiCsvExportService) service.ServiceEnabled = false;
                    if (service is Stimulsoft.Report.Export.StiDbfExportService) service.ServiceEnabled = false;
                    if (service is Stimulsoft.Report.Export.StiDifExportService) service.ServiceEnabled = false;
                    if (service is Stimulsoft.Report.Export.StiSylkExportService) service.ServiceEnabled = false;
                }

                // Save the modified StiConfig class
                Stimulsoft.Report.StiConfig.Save();
                
                // Only the demo license name gets the 45-degree watermark on the first page; any
                // other name leaves the page unmarked.
                if (FMEAReports.Properties.Settings.Default.licensename == "GarvoRa Demo Copy")
                {
                    report.Pages[0].Watermark.Font = new Font("Arial", 50);
                    report.Pages[0].Watermark.Angle = 45;
                    report.Pages[0].Watermark.Text = "FMEA Executive\nGarvoRa\nDemo Copy";
                }
                #endregion
                #region "AT Inactive Logins"
                // The table is added to the page itself, starting at y 1 below the header texts
                // and spanning the full page width.
                stitable = new Stimulsoft.Report.Components.Table.StiTable(new RectangleD(0, 1, page.Width, page.GridSize * 12));
                stitable.Name = "Table1";
                stitable.AutoWidth = Stimulsoft.Report.Components.Table.StiTableAutoWidth.None;
                // Two rows to start with: the header and one spare data row. Each listed user adds
                // a row before its cells are written, and the spare row is removed at the end.
                stitable.ColumnCount = 6;
                stitable.RowCount = 2;
                stitable.HeaderRowsCount = 1;
                // The header row repeats on every page and prints even when no data rows follow.
                stitable.HeaderPrintOnAllPages = true;
                stitable.HeaderPrintIfEmpty = true;

                page.Components.Add(stitable);

                stitable.CreateCell();
                stitable.TableStyle = Stimulsoft.Report.Components.Table.StiTableStyle.Default;
                // The code below treats stitable.Components as the cells in row order: positions 0
                // to 5 are the header row and 6 onward are the data rows, six per row.
                dataindex = 0;
                dataCell = stitable.Components[dataindex] as Stimulsoft.Report.Components.Table.StiTableCell;
                // Widths 0.4, 0.8, 1.5, 1.5, 1.5 and 2 add up to the lefts used below (0, 0.4,
                // 1.2, 2.7, 4.2, 5.7) for a total of 7.7. The first cell keeps its default left.
                setheader(dataCell, "Sr.No.", .4);
                dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                dataindex = dataindex + 1;
                dataCell = stitable.Components[dataindex] as Stimulsoft.Report.Components.Table.StiTableCell;
                setheader(dataCell, "Login ID", .8);
                dataCell.Left = .4;
                dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                dataindex = dataindex + 1;
                dataCell = stitable.Components[dataindex] as Stimulsoft.Report.Components.Table.StiTableCell;
                setheader(dataCell, "Name", 1.5);
                dataCell.Left = 1.2;
                dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                dataindex = dataindex + 1;
                dataCell = stitable.Components[dataindex] as Stimulsoft.Report.Components.Table.StiTableCell;
                setheader(dataCell, "Last Access\nDate", 1.5);
                dataCell.Left = 2.7;
                dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                dataindex = dataindex + 1;
                dataCell = stitable.Components[dataindex] as Stimulsoft.Report.Components.Table.StiTableCell;
                setheader(dataCell, "Last Access\nTime", 1.5);
                dataCell.Left = 4.2;
                dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                dataindex = dataindex + 1;
                dataCell = stitable.Components[dataindex] as Stimulsoft.Report.Components.Table.StiTableCell;
                setheader(dataCell, "Last FMEA\nAccessed", 2);
                dataCell.Left = 5.7;
                dataCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);

                // dataindex now points at the first data cell, position 6. rowno is the serial
                // number printed in the first column and counts only rows actually written.
                dataindex = dataindex + 1;
                int rowno = 1;
                if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                {
                    // The cutoff is midnight after the picked date, so activity on the picked day
                    // itself falls before it. The value goes through a short date string and back,
                    // which drops the time of day, so it depends on the current culture parsing
                    // its own format.
                    OleDbDataReader atinactivelogins = con.readATInactiveLogins(Convert.ToDateTime(dtpATInactiveLogins.Value.AddDays(1).ToShortDateString()));
                    // Each row is read for UserID and MaxDate; the second query below uses both to
                    // fetch the audit row for that user at that time.
                    while (atinactivelogins.Read())
                    {
                        OleDbDataReader LoginName = con.readUserDetails(Convert.ToInt32(atinactivelogins["UserID"]));
                        // A member deleted since keeps his audit rows; he is not listed.
                        if (!LoginName.Read()) { LoginName.Close(); continue; }
                        // The table grows by one row before the six cells are written, so one
                        // spare row always stays ahead of the filled cells.
                        stitable.RowCount += 1;

                        // The cell written is chosen by position, not by column, so these six
                        // calls must stay in this order with widths and lefts matching the header
                        // at the same position.
                        setdatacell(dataCell, rowno.ToString(), .4, 0, dataindex);

                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(LoginName["Login"].ToString()), .8, .4, dataindex);

                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(LoginName["DisplayName"].ToString()), 1.5, 1.2, dataindex);

                        LoginName.Close();

                        // If MaxDate is a DateTime, its default string form keeps whole seconds
                        // only, so any fraction is dropped before the value is parsed back for the
                        // lookup.
                        OleDbDataReader AtFmeaAccessedDetails = con.readATInactiveLogins(Convert.ToInt32(atinactivelogins["UserID"]), Convert.ToDateTime(atinactivelogins["MaxDate"].ToString()));
                        AtFmeaAccessedDetails.Read();
                        // A database null in FmeaID converts to an empty string. In that case the
                        // access is shown without an FMEA: date and time are still written and the
                        // last column is left blank.
                        if (AtFmeaAccessedDetails["FmeaID"].ToString() != "")
                        {
                            OleDbDataReader CurrentFmeaDetails = con.searchFMEADescription(Convert.ToInt32(AtFmeaAccessedDetails["FmeaID"]));



                            setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(AtFmeaAccessedDetails["AuditDate"]).ToShortDateString()), 1.5, 2.7, dataindex);

                            setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(AtFmeaAccessedDetails["AuditDate"]).ToShortTimeString()), 1.5, 4.2, dataindex);

                            // If the FMEA record is not found, the column is written blank, so the
                            // row still gets all six cells and the next row starts at the right
                            // position.
                            if (CurrentFmeaDetails.Read()) setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(CurrentFmeaDetails["FmeaDescription"].ToString()), 2, 5.7, dataindex);
                            else setdatacell(dataCell, "", 2, 5.7, dataindex);

                            CurrentFmeaDetails.Close();

                        }
                        else if (AtFmeaAccessedDetails["FmeaID"].ToString() == "")
                        {
                            setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(AtFmeaAccessedDetails["AuditDate"]).ToShortDateString()), 1.5, 2.7, dataindex);

                            setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(AtFmeaAccessedDetails["AuditDate"]).ToShortTimeString()), 1.5, 4.2, dataindex);

                            setdatacell(dataCell, "", 2, 5.7, dataindex);
                        }

                        AtFmeaAccessedDetails.Close();
                        rowno++;
                    }
                    atinactivelogins.Close();

                    // The undated overload supplies users who are listed with Not Accessed in all
                    // three access columns. rowno continues from the first list, so numbering runs
                    // through both; with 3 accessed users, the first Not Accessed user is number
                    // 4.
                    atinactivelogins = con.readATInactiveLogins();

                    while (atinactivelogins.Read())
                    {
                        stitable.RowCount += 1;

                        setdatacell(dataCell, rowno.ToString(), .4, 0, dataindex);

                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(atinactivelogins["Login"].ToString()), .8, .4, dataindex);

                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(atinactivelogins["DisplayName"].ToString()), 1.5, 1.2, dataindex);

                        setdatacell(dataCell, "Not Accessed", 1.5, 2.7, dataindex);

                        setdatacell(dataCell, "Not Accessed", 1.5, 4.2, dataindex);

                        setdatacell(dataCell, "Not Accessed", 2, 5.7, dataindex);

                        rowno++;
                    }
                    atinactivelogins.Close();

                    con.CloseConnection();
                }
                else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same cutoff as the AccessDB branch. The results are loaded into DataTables,
                    // so each reader is fully read before the next query for that row runs.
                    SqlDataReader atinactivelogins = sqlcon.readATInactiveLogins(Convert.ToDateTime(dtpATInactiveLogins.Value.AddDays(1).ToShortDateString()));
                    DataTable dtatinactivelogins = new DataTable();
                    dtatinactivelogins.Load(atinactivelogins);
                    foreach (DataRow datrow in dtatinactivelogins.Rows)
                    {
                        SqlDataReader AtFmeaAccessedDetails = sqlcon.readATInactiveLogins(Convert.ToInt32(datrow["UserID"]), Convert.ToDateTime(datrow["MaxDate"].ToString()));
                        DataTable dtatfmeaaccesseddetails = new DataTable();
                        dtatfmeaaccesseddetails.Load(AtFmeaAccessedDetails);
                        foreach (DataRow dr in dtatfmeaaccesseddetails.Rows)
                        {
                            // Only the first audit row at MaxDate is written (the loop breaks after
                            // it), as the AccessDB branch reads one, so the user appears once.
                            SqlDataReader LoginName = sqlcon.readUserDetails(Convert.ToInt32(datrow["UserID"]));
                            DataTable dtloginname = new DataTable();
                            dtloginname.Load(LoginName);
                            // A member deleted since keeps his audit rows; he is not listed.
                            if (dtloginname.Rows.Count == 0) { LoginName.Close(); continue; }
                            // As in the AccessDB branch, the row is added only after the user is
                            // found, and before its six cells are written.
                            stitable.RowCount += 1;
                            // The user's details fill the first three columns.
                            foreach (DataRow loginnameRow in dtloginname.Rows)
                            {
                                setdatacell(dataCell, rowno.ToString(), .4, 0, dataindex);

                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(loginnameRow["Login"].ToString()), .8, .4, dataindex);

                                setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(loginnameRow["DisplayName"].ToString()), 1.5, 1.2, dataindex);
                            }
                            LoginName.Close();

                            // Same rule as the AccessDB branch: a blank FmeaID still shows the
                            // audit date and time, with an empty FMEA column.
                            if (dr["FmeaID"].ToString() != "")
                            {
                                SqlDataReader CurrentFmeaDetails = sqlcon.searchFMEADescription(Convert.ToInt32(dr["FmeaID"]));

                                setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(dr["AuditDate"]).ToShortDateString()), 1.5, 2.7, dataindex);

                                setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(dr["AuditDate"]).ToShortTimeString()), 1.5, 4.2, dataindex);

                                if (CurrentFmeaDetails.Read()) setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(CurrentFmeaDetails["FmeaDescription"].ToString()), 2, 5.7, dataindex);
                                else setdatacell(dataCell, "", 2, 5.7, dataindex);

                                CurrentFmeaDetails.Close();

                            }
                            else if (dr["FmeaID"].ToString() == "")
                            {
                                setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(dr["AuditDate"]).ToShortDateString()), 1.5, 2.7, dataindex);

                                setdatacell(dataCell, Convert.ToString(Convert.ToDateTime(dr["AuditDate"]).ToShortTimeString()), 1.5, 4.2, dataindex);

                                setdatacell(dataCell, "", 2, 5.7, dataindex);
                            }
                            rowno++;
                            break;
                        }
                        AtFmeaAccessedDetails.Close();
                    }
                    atinactivelogins.Close();

                    // The connection is closed between the two queries, and readATInactiveLogins
                    // is then called again for the Not Accessed list.
                    sqlcon.CloseConnection();

                    atinactivelogins = sqlcon.readATInactiveLogins();

                    while (atinactivelogins.Read())
                    {
                        stitable.RowCount += 1;

                        setdatacell(dataCell, rowno.ToString(), .4, 0, dataindex);

                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(atinactivelogins["Login"].ToString()), .8, .4, dataindex);

                        setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(atinactivelogins["DisplayName"].ToString()), 1.5, 1.2, dataindex);

                        setdatacell(dataCell, "Not Accessed", 1.5, 2.7, dataindex);

                        setdatacell(dataCell, "Not Accessed", 1.5, 4.2, dataindex);

                        setdatacell(dataCell, "Not Accessed", 2, 5.7, dataindex);

                        rowno++;
                    }
                    atinactivelogins.Close();

                    sqlcon.CloseConnection();
                }
                // This removes the spare row. With two users listed, RowCount goes 2, 3, 4 and
                // ends at 3 (header plus two). With none, it ends at 1.
                stitable.RowCount -= 1;

                if (FMEAReports.Properties.Settings.Default.Database == "AccessDB")
                {
                    // The footer record is looked up by this exact report name; if no row matches,
                    // no footer is drawn.
                    OleDbDataReader footer = con.readFooters("Audit Trail - Inactive Logins");
                    if (footer.Read())
                    {
                        // Each pass adds its texts to page. The pass index and page name in each
                        // component name keep the names distinct.
                        for (int i = 0; i < report.Pages.Count; i++)
                        {
                            // Footers are only drawn in portrait orientation; a landscape page
                            // gets none.
                            if (page.Orientation == Stimulsoft.Report.Components.StiPageOrientation.Portrait)
                            {
                                StiText sttext;
                                // The three boxes share y 10.3 and a width of 2.3, at x 0.1, 2.7
                                // and 5.3, holding the document number, revision number and
                                // revision date aligned left, centre and right.
                                RectangleD textbox = new RectangleD(.1, 10.3, 2.3, 0.2);
                                sttext = new StiText(textbox);
                                sttext.Name = "LeftFooter" + report.Pages[i].Name + i;
                                sttext.Text = footer["DocumentNo"].ToString();
                                sttext.Font = new Font("Verdana", 8, FontStyle.Regular);
                                sttext.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                sttext.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;

                                page.Components.Add(sttext);
                                textbox = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                sttext = new StiText(textbox);
                                sttext.Name = "CenterFooter" + report.Pages[i].Name + i;
                                sttext.Text = footer["RevisionNo"].ToString();
                                sttext.Font = new Font("Verdana", 8, FontStyle.Regular);
                                sttext.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                sttext.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;

                                page.Components.Add(sttext);

                                textbox = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                sttext = new StiText(textbox);
                                sttext.Name = "RightFooter" + report.Pages[i].Name + i;
                                sttext.Text = footer["RevDate"].ToString();
                                sttext.Font = new Font("Verdana", 8, FontStyle.Regular);
                                sttext.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                sttext.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;

                                page.Components.Add(sttext);

                            }
                        }
                    }
                    footer.Close();
                }
                else if (FMEAReports.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader footer = sqlcon.readFooters("Audit Trail - Inactive Logins");
                    if (footer.Read())
                    {
                        for (int i = 0; i < report.Pages.Count; i++)
                        {
                            if (page.Orientation == Stimulsoft.Report.Components.StiPageOrientation.Portrait)
                            {
                                StiText sttext;
                                RectangleD textbox = new RectangleD(.1, 10.3, 2.3, 0.2);
                                sttext = new StiText(textbox);
                                sttext.Name = "LeftFooter" + report.Pages[i].Name + i;
                                sttext.Text = footer["DocumentNo"].ToString();
                                sttext.Font = new Font("Verdana", 8, FontStyle.Regular);
                                sttext.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                sttext.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;

                                page.Components.Add(sttext);
                                textbox = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                sttext = new StiText(textbox);
                                sttext.Name = "CenterFooter" + report.Pages[i].Name + i;
                                sttext.Text = footer["RevisionNo"].ToString();
                                sttext.Font = new Font("Verdana", 8, FontStyle.Regular);
                                sttext.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                sttext.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;

                                page.Components.Add(sttext);

                                textbox = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                sttext = new StiText(textbox);
                                sttext.Name = "RightFooter" + report.Pages[i].Name + i;
                                sttext.Text = footer["RevDate"].ToString();
                                sttext.Font = new Font("Verdana", 8, FontStyle.Regular);
                                sttext.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                sttext.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;

                                page.Components.Add(sttext);

                            }
                        }
                    }
                    footer.Close();
                }
                // After the trim, a RowCount below 2 means only the header is left, so the label
                // replaces the viewer.
                if (stitable.RowCount < 2)
                {
                    lblATInactiveLogins.Visible = true;
                    stiViewerControl4.Visible = false;
                    lblATInactiveLogins.Text = "No results found.";
                }
                else
                {

                    // The report is bound to the viewer and shown inside it rather than in a
                    // separate window.
                    stiViewerControl4.Refresh();
                    report.ViewerControl = stiViewerControl4;
                    report.Show(false);
                    stiViewerControl4.Focus();
                }


                #endregion
            }
            catch (Exception ex)
            {
                // Both connections are closed whichever database is in use, so a reader left open
                // by the failing step does not keep its connection busy.
                con.CloseConnection();
                sqlcon.CloseConnection();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        private void btn_AtInactiveLoginExporttoExcel_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Each single quote becomes two underscores; for example, O'Neil becomes O__Neil.
        /// ReplaceUnderscore_SingleQuotes reverses this.
        /// </summary>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            return value.Replace("'", "__");
        }

        /// <summary>
        /// Each double underscore becomes a single quote, so a stored O__Neil prints as O'Neil.
        /// Every login, name and FMEA description in the report passes through this.
        /// </summary>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            return value.Replace("__", "'");
        }

        /// <summary>
        /// Outside the cloud, the path comes from the ini file, and an empty entry falls back to
        /// the GIF bundled with the program. In the cloud, the first image found by extension order
        /// is used. If none is found, the folder path itself is returned; a missing folder gives
        /// the bundled GIF.

        /// </summary>
        public static string GetCompanyLogo(bool Iscloud)
        {
            string path="";

            if (!Iscloud)
            {
                // This is the same ini key the Show handler reads for the AccessDB logo.
                path = ini.IniReadValue("Info", "companyLogoPath");
                if (path == "")
                    path = AppDomain.CurrentDomain.BaseDirectory + "Company Logo\\Logo_Only.GIF"; ;
            }
            else if (Iscloud)
            {
                path = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                // A missing cloud folder returns the bundled GIF at once, without searching.
                if (!Directory.Exists(path))
                    return AppDomain.CurrentDomain.BaseDirectory + "Company Logo\\Logo_Only.GIF";
                string[] types = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                string filename = "";
                foreach (string type in types)
                {
                    string[] filelogo = Directory.GetFiles(path, type);
                    if (filelogo.Length > 0)
                    {
                        // Only the file name is kept and joined back to the folder, which gives
                        // the same full path as the match.
                        filename = Path.GetFileName(filelogo[0]);
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(filename))
                {
                    path = Path.Combine(path, filename);
                }
            }
            return path;
        }

        /// <summary>
        /// Stores the resolved logo path in companyLogo, using the form's IscloudLogin flag to
        /// choose the ini or cloud lookup.
        /// </summary>
        public void setPathValues()
        {
            companyLogo = GetCompanyLogo(IscloudLogin);
        }

        /// <summary>
        /// This and the three handlers below all close the whole form.
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_MemClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_UnvClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_IncClose_Click(object sender, EventArgs e)
        {
            Close();
        }
         
        /// <summary>
        /// Header cells are 0.5 high, centred both ways, with the given width. Left is set by the
        /// caller, except for the first column.
        /// </summary>
        public void setheader(Stimulsoft.Report.Components.Table.StiTableCell headerCell, string headertext, double cellwidth)
        {
            headerCell.Text.Value = headertext;
            headerCell.Height = 0.5;
            headerCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            headerCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            headerCell.Width = cellwidth;
            headerCell.Font = new Font("Verdana", 9);
        }

        /// <summary>
        /// The cell to write is taken from stitable.Components at data_index. The field dataindex
        /// then advances by one, so consecutive calls fill consecutive cells whatever cell is
        /// passed in.
        /// </summary>
        public void setdatacell(Stimulsoft.Report.Components.Table.StiTableCell dataCell, string datacelltext, Double width, Double left, int data_index)
        {
            dataCell = stitable.Components[data_index] as Stimulsoft.Report.Components.Table.StiTableCell;
            dataCell.Text.Value = datacelltext;
            dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            dataCell.Font = new Font("Verdana", 9);
            // CanGrow and WordWrap let long names or FMEA descriptions wrap within the fixed
            // column width, making the row taller.
            dataCell.CanGrow = true;
            dataCell.WordWrap = true;
            dataCell.Width = width;
            dataCell.Left = left;
            // This increments the form field, not the parameter, so the next call writes the next
            // cell in the row.
            dataindex++;
        }

    }
}
