/*
 * Builds and shows a report, made in code with the Stimulsoft library, that lists FMEAs taken from
 * the audit trail for the date picked in dtpATUnvisitedFMEAsDate. The Show button handler first
 * lays out a header band with the title, licence name, today's date and an optional company logo.
 * It then builds a table with a grey header row of eight columns and one row per FMEA found, and
 * adds the document footers. Each database read runs through con on OLE DB for Access, or through
 * sqlcon on SQL Server, depending on the Database setting; any other setting gives the layout with
 * no rows, logo or footers. The handler overwrites the form's report, page, stitable and dataindex
 * fields, so every click rebuilds the report from nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Data.SqlClient;
using AccessModule;
using SqlModule;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Export;
using Ini;

namespace FMEAReports
{
    public partial class FrmAudittrail : Form
    {

        #region FMEA Information
        //Show the report on click the button
        private void btn_AtUnvisitedFMEAShow_Click(object sender, EventArgs e)
        {   
            // Every click makes a new StiReport and replaces the report and page fields, so
            // nothing from an earlier run carries over. The label hidden here is shown again only
            // in the empty-result branch at the end.
            this.lblAtUnvisitedFMEAs.Visible = false;
            this.stiViewerControl3.Visible = true;
            report = new StiReport();
            page = report.Pages[0];
            // The header texts and logo below are added to this band rather than straight onto the
            // page.
            StiDataBand DataBand = new StiDataBand();
            DataBand.DataSourceName = "Audit Trial";
            DataBand.Height = 0.2;
            DataBand.Name = "DataBand";
            ((StiContainer)page).Components.Add(DataBand);

            report.ReportName = "Audit Trail Report - Unvisted FMEA's";
            // Header layout in report units: the title sits 0.6 down, centred over 1.5 to 6.5,
            // below the licence name at the top. The date is right-aligned in a box from 4.5 to
            // 7.5, and a logo, when there is one, takes 0 to 3 at the top left.
            StiText Header = new StiText(new RectangleD(1.5, 0.6, 5, 0.5));
            Header.Text = "Audit Trail Report - Unvisted FMEA's";
            Header.HorAlignment = StiTextHorAlignment.Center;
            Header.Font = new Font("Verdana", 9, FontStyle.Bold);
            ((StiContainer)DataBand).Components.Add(Header);


            Header = new StiText(new RectangleD(1.5, 0, 5, 0.5));
            Header.Text = Properties.Settings.Default.licensename.ToString();
            Header.HorAlignment = StiTextHorAlignment.Center;
            Header.Font = new Font("Verdana", 10, FontStyle.Bold);
            ((StiContainer)DataBand).Components.Add(Header);


                Header = new StiText(new RectangleD(4.5, 0, 3, 0.5));
                Header.Text = "Date : " + DateTime.Now.ToShortDateString();
                Header.HorAlignment = StiTextHorAlignment.Right;
                Header.Font = new Font("Verdana", 7, FontStyle.Bold);
                ((StiContainer)DataBand).Components.Add(Header);


            // Where the logo comes from depends on the Database setting: the Access path reads an
            // image file, while the SQL path reads the image bytes from the database.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                string image_file_name = "";
             
                if (!IscloudLogin)
                {
                    // Without a cloud login, the logo path is the companyLogoPath key in the Info
                    // section of the ini file. An empty value leaves the report without a logo.
                    image_file_name = ini.IniReadValue("Info", "companyLogoPath");
                }
                else if (IscloudLogin)
                {
                    // With a cloud login, the logo is the first image file in the user's Company
                    // Logo folder. Extensions are tried in the order listed, so a .png is used
                    // only when no .jpg is present, and so on down to .ico.
                    string directoryPath = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");

                    // List of supported image file extensions
                    string[] imageExtensions = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };

                    // Check for the first image file in the directory
                    string firstImageFileName = "";

                    foreach (string extension in imageExtensions)
                    {
                        // A missing Company Logo folder is not searched.
                        string[] files = Directory.Exists(directoryPath) ? Directory.GetFiles(directoryPath, extension) : new string[0];

                        if (files.Length > 0)
                        {
                            firstImageFileName = Path.GetFileName(files[0]); // Get the first found image file name
                            break; // Stop searching after finding the first image file
                        }
                    }

                    // Check if an image file was found
                    if (!string.IsNullOrEmpty(firstImageFileName))
                    {
                        // Combine the folder path and image name to create the full path
                        image_file_name = Path.Combine(directoryPath, firstImageFileName);
                    }
                }

                // The path must be non-empty and must point to an existing file. Otherwise the
                // report just has no logo and no error is raised.
                if (image_file_name != "" && File.Exists(image_file_name))
                   {
                       StiImage compLogo;
                       Image image_logo = Image.FromFile(image_file_name);
                       compLogo = new StiImage(new RectangleD(0, 0, 3, 0.5));
                       compLogo.Left = 0;
                       compLogo.Top = 0;


                       double image_height = image_logo.Height;
                       double image_width = image_logo.Width;
                       // Logos wider than 200 or taller than 50 pixels go through FixedSize with a
                       // 200 by 50 box. For example, a 400 by 100 logo is resized, while a 180 by
                       // 40 logo is used as it is. The StiImage box stays 3 by 0.5 units either
                       // way.
                       if (image_width > 200 || image_height > 50)
                       {
                           Class_Image_Resize_AspectRatio img = new Class_Image_Resize_AspectRatio();
                           image_logo = img.FixedSize(image_logo, 200, 50, false);
                       }
                       compLogo.Image = image_logo;
                       ((StiContainer)DataBand).Components.Add(compLogo);
                   }

                image_file_name = "";
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                Image image_logo;
                // The fldvalue column of the companylogo record holds the image bytes. With no
                // record, or with an empty byte array, no logo is added.
                SqlDataReader logodr = sqlcon.read_LogoDetails("companylogo");
                if (logodr.Read())
                {
                    Stream stream;
                    Byte[] blob = (Byte[])logodr["fldvalue"];
                    stream = new MemoryStream(blob);
                    // The length check keeps Image.FromStream away from an empty stream, which it
                    // cannot turn into an image. image_logo is used only inside the matching check
                    // below.
                    image_logo = stream.Length != 0 ? Image.FromStream(stream) : null;
                    if (stream.Length != 0)
                    {

                        StiImage compLogo;
                        compLogo = new StiImage(new RectangleD(0, 0, 3, 0.5));
                        compLogo.Left = 0;
                        compLogo.Top = 0;

                        double image_height = image_logo.Height;
                        double image_width = image_logo.Width;
                        if (image_width > 200 || image_height > 50)
                        {
                            Class_Image_Resize_AspectRatio img = new Class_Image_Resize_AspectRatio();
                            image_logo = img.FixedSize(image_logo, 200, 50, false);
                        }
                        compLogo.Image = image_logo;
                        ((StiContainer)DataBand).Components.Add(compLogo);
                    }
                }
                logodr.Close();
                logodr.Dispose();
            }
            

            

            // The configuration is loaded, the text, ODS, ODT, CSV, DBF, DIF and SYLK export
            // services are switched off, and the configuration is saved. The change therefore goes
            // into the stored Stimulsoft configuration rather than into this report alone.
            StiConfig.Load();
            Stimulsoft.Base.Services.StiServiceContainer container = (Stimulsoft.Base.Services.StiServiceContainer)StiConfig.Services.GetServices(typeof(StiExportService));
            foreach (Stimulsoft.Base.Services.StiService service in container)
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
            // The watermark is set only when the licence name matches the demo-copy name exactly,
            // and only on the first page.
            if(Properties.Settings.Default.licensename== ""+"Northwind"+" Software Demo Copy")
            {

                report.Pages[0].Watermark.Font = new Font("Arial", 50);
                report.Pages[0].Watermark.Angle = 45;
                report.Pages[0].Watermark.Text = "FMEA Executive\nNorthwind Software\n" + "Demo Copy";
            }
            // The table starts one unit down the page, below the header band's content. It spans
            // the full page width and is twelve grid steps high. It is created with two rows, the
            // header row and one data row, so after CreateCell the first eight components are the
            // header cells.
            stitable = new StiTable(new RectangleD(0, 1, page.Width, page.GridSize * 12));
            stitable.Name = "Table1";
            stitable.AutoWidth = StiTableAutoWidth.None;
            stitable.ColumnCount = 8;
            stitable.RowCount = 2;
            stitable.HeaderRowsCount = 1;
            stitable.HeaderPrintOnAllPages = true;
            stitable.HeaderPrintIfEmpty = true;
            ((StiContainer)page).Components.Add(stitable);
            stitable.CreateCell();
            stitable.TableStyle = default(StiTableStyle);
            StiTableCell headerCell;
            // dataindex walks the header cells one at a time. After the eighth it holds 8, and the
            // data cells written through setdatacell start from that value.
            dataindex = 0;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            // Each column's left edge is the sum of the widths before it: 0, 0.40, 1.80, 3.6, 4.3,
            // 4.9, 6.1 and 6.9, so the last column ends at 7.7. The data cells use the same width
            // and left pairs. Changing a column therefore means editing the header and both data
            // paths together.
            setheader(headerCell, "Sr.No.", 0.40); headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "FMEA Number", 1.40); headerCell.Left = 0.40; headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "FMEA Description", 1.8); headerCell.Left = 1.8; headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "System", 0.7); headerCell.Left = 3.6; headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Type", 0.6); headerCell.Left = 4.3; headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Responsible\nPerson", 1.2); headerCell.Left = 4.9; headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Last Visit\nDate", 0.8); headerCell.Left = 6.1; headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Last Visit\nTime", 0.8); headerCell.Left = 6.9; headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;
            // count is the number shown in the Sr.No. column. It rises only when an FMEA is found,
            // so the numbers stay consecutive even when audit rows are skipped.
            string type = "";
            int count = 1;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // The picked date is moved forward one day and passed through a short date string,
                // which drops the time of day. For example, picking 5 March at 14:30 passes
                // midnight at the start of 6 March. Both the formatting and the parse use the
                // current culture.
                OleDbDataReader fmeaDescriptionr = con.readATUnvisitedFMEAs(Convert.ToDateTime(dtpATUnvisitedFMEAsDate.Value.AddDays(1).ToShortDateString()));
                while (fmeaDescriptionr.Read())
                {
                    // Audit rows with an empty FmeaID are skipped, and no FMEA lookup is made for
                    // them.
                    if (fmeaDescriptionr["FmeaID"].ToString() != "")
                    {
                        // Each audit row costs one extra query to fetch the FMEA's number,
                        // description, system, type and responsible person. The visit date and
                        // time come from the audit row's own ADate.
                        OleDbDataReader dr = con.searchFMEADescription(Convert.ToInt32(fmeaDescriptionr["FmeaID"]));
                        // Every record writes all eight columns in the same order, so the cells
                        // stay in step with their columns. An FMEA deleted since keeps its audit
                        // rows; it is not listed.
                        if (dr.Read())
                        {
                            // The row count grows by one for each FMEA listed. The spare row from
                            // the table's first two is removed after both loops.
                            stitable.RowCount = stitable.RowCount + 1;
                            setdatacell(dataCell, "" + count, 0.40, 0, dataindex);
                            setdatacell(dataCell, dr["FmeaNo"].ToString(), 1.40, 0.40, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString()), 1.8, 1.8, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString()), 0.7, 3.6, dataindex);
                            // The type shows as Process only for the exact value P. Any other
                            // value, including an empty one, shows as Design.
                            if (dr["FmeaType"].ToString() == "P") type = "Process"; else type = "Design";
                            setdatacell(dataCell, "" + type, 0.6, 4.3, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(dr["DesignResponsibility"].ToString()), 1.2, 4.9, dataindex);
                            // ADate fills two columns: a short date in one and a short time in the
                            // next.
                            setdatacell(dataCell, "" + Convert.ToDateTime(fmeaDescriptionr["ADate"]).ToShortDateString(), 0.8, 6.1, dataindex);
                            setdatacell(dataCell, "" + Convert.ToDateTime(fmeaDescriptionr["ADate"]).ToShortTimeString(), 0.8, 6.9, dataindex);
                            count++;
                        }
                        // The lookup reader is closed on every pass, whether or not it found the
                        // FMEA, before the next audit row is read.
                        dr.Close();
                    }
                }
                // Both readers are closed before the connection, and the footer query below runs
                // after this.
                fmeaDescriptionr.Close();
                con.CloseConnection();
            }
            //Show for DataBase Type is SQLDB
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The date passed here follows the same rule as on the Access path: midnight at
                // the start of the day after the picked date.
                SqlDataReader fmeaDescriptionr = sqlcon.readATUnvisitedFMEAs(Convert.ToDateTime(dtpATUnvisitedFMEAsDate.Value.AddDays(1).ToShortDateString()));
                // Loading the whole result into a DataTable uses up the reader before any
                // searchFMEADescription call runs, so the loop reads from memory and never from
                // two SQL readers at once.
                DataTable table = new DataTable();
                table.Load(fmeaDescriptionr);
                foreach (DataRow dr in table.Rows)
                {
                    if (dr["FmeaID"].ToString() != "")
                    {
                        SqlDataReader drr = sqlcon.searchFMEADescription(Convert.ToInt32(dr["FmeaID"]));
                        if (drr.Read())
                        {
                            stitable.RowCount = stitable.RowCount + 1;
                            setdatacell(dataCell, "" + count, 0.40, 0, dataindex);
                            setdatacell(dataCell, drr["FmeaNo"].ToString(), 1.40, 0.40, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drr["FmeaDescription"].ToString()), 1.8, 1.8, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drr["SystemName"].ToString()), 0.7, 3.6, dataindex);
                            if (drr["FmeaType"].ToString() == "P") type = "Process"; else type = "Design";
                            setdatacell(dataCell, "" + type, 0.6, 4.3, dataindex);
                            setdatacell(dataCell, ReplaceUnderscore_SingleQuotes(drr["DesignResponsibility"].ToString()), 1.2, 4.9, dataindex);
                            // Here the visit date and time come from the loaded DataRow rather
                            // than from a live reader.
                            setdatacell(dataCell, "" + Convert.ToDateTime(dr["ADate"]).ToShortDateString(), 0.8, 6.1, dataindex);
                            setdatacell(dataCell, "" + Convert.ToDateTime(dr["ADate"]).ToShortTimeString(), 0.8, 6.9, dataindex);
                            count++;
                        }
                        drr.Close();
                    }
                }
                fmeaDescriptionr.Close();
                sqlcon.CloseConnection();
            }

            // The table was created with one data row in advance, and each FMEA found added
            // another, so one row is removed here. With three FMEAs the count goes 2, 5, then 4,
            // which is the header plus three rows. With none it ends at 1, the header alone.
            stitable.RowCount = stitable.RowCount - 1;

            //Show for DataBase Type is AccessDB
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // The footer texts come from the footer record stored under this report's name.
                // With no record, the report has no footer.
                OleDbDataReader footer = con.readFooters("Audit Trail - Unvisited FMEAs");
                if(footer.Read())
                {
                    // Footers are added only to portrait pages, 10.3 units down, in three boxes
                    // 2.3 wide at 0.1, 2.7 and 5.3. They hold the document number, revision number
                    // and revision date. On every pass the texts go onto page, and the page name
                    // plus index in each component name keep the names distinct between passes.
                    for (int i = 0; i < report.Pages.Count; i++)
                    {
                        if (page.Orientation == Stimulsoft.Report.Components.StiPageOrientation.Portrait)
                        {
                            StiText s;

                            s = new StiText(new RectangleD(0.1, 10.3, 2.3, 0.2));
                            s.Name = "LeftFooter" + report.Pages[i].Name + i;
                            s.Text = footer["DocumentNo"].ToString();
                            s.Font = new Font("Verdana", 8, FontStyle.Regular);
                            s.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            s.HorAlignment = StiTextHorAlignment.Left;
                            ((StiContainer)page).Components.Add(s);
                            s = new StiText(new RectangleD(2.7, 10.3, 2.3, 0.2));
                            s.Name = "CenterFooter" + report.Pages[i].Name + i;
                            s.Text = footer["RevisionNo"].ToString();
                            s.Font = new Font("Verdana", 8, FontStyle.Regular);
                            s.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            s.HorAlignment = StiTextHorAlignment.Center;
                            ((StiContainer)page).Components.Add(s);
                            s = new StiText(new RectangleD(5.3, 10.3, 2.3, 0.2));
                            s.Name = "RightFooter" + report.Pages[i].Name + i;
                            s.Text = footer["RevDate"].ToString();
                            s.Font = new Font("Verdana", 8, FontStyle.Regular);
                            s.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            s.HorAlignment = StiTextHorAlignment.Right;
                            ((StiContainer)page).Components.Add(s);
                        }
                    }
                }
                footer.Close();
            }
            //Show for DataBase Type is SQLDB
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // The SQL path reads the same footer record, by the same report name, and lays it
                // out the same way as the Access path.
                SqlDataReader footer = sqlcon.readFooters("Audit Trail - Unvisited FMEAs");
                if (footer.Read())
                {
                    for (int i = 0; i < report.Pages.Count; i++)
                    {
                        if (page.Orientation == Stimulsoft.Report.Components.StiPageOrientation.Portrait)
                        {
                            StiText s;

                            s = new StiText(new RectangleD(0.1, 10.3, 2.3, 0.2));
                            s.Name = "LeftFooter" + report.Pages[i].Name + i;
                            s.Text = footer["DocumentNo"].ToString();
                            s.Font = new Font("Verdana", 8, FontStyle.Regular);
                            s.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            s.HorAlignment = StiTextHorAlignment.Left;
                            ((StiContainer)page).Components.Add(s);
                            s = new StiText(new RectangleD(2.7, 10.3, 2.3, 0.2));
                            s.Name = "CenterFooter" + report.Pages[i].Name + i;
                            s.Text = footer["RevisionNo"].ToString();
                            s.Font = new Font("Verdana", 8, FontStyle.Regular);
                            s.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            s.HorAlignment = StiTextHorAlignment.Center;
                            ((StiContainer)page).Components.Add(s);
                            s = new StiText(new RectangleD(5.3, 10.3, 2.3, 0.2));
                            s.Name = "RightFooter" + report.Pages[i].Name + i;
                            s.Text = footer["RevDate"].ToString();
                            s.Font = new Font("Verdana", 8, FontStyle.Regular);
                            s.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            s.HorAlignment = StiTextHorAlignment.Right;
                            ((StiContainer)page).Components.Add(s);
                        }
                    }
                }
                footer.Close();
            }


            // Whether the report or the No results found label is shown depends on the row count
            // of the dgvATUnvisitedFMEAs grid. It does not depend on how many rows were added to
            // the table above.
            if (this.dgvATUnvisitedFMEAs.Rows.Count == 0)
            {
                this.lblAtUnvisitedFMEAs.Visible = true;
                this.stiViewerControl3.Visible = false;
                this.lblAtUnvisitedFMEAs.Text = "No results found.";
            }
            else
            {
                // Setting ViewerControl before Show makes the report appear inside
                // stiViewerControl3 on this form, and focus then moves to the viewer.
                stiViewerControl3.Refresh();
                report.ViewerControl = this.stiViewerControl3;
                report.Show(false);
                stiViewerControl3.Focus();
            }
        }

        private void btn_AtUnvisitedFMEAExporttoExcel_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
