/*
 * Builds a landscape FMEA table report for the study whose id is held in the FmeaID setting and
 * opens it in a modal viewer. The Database setting chooses the backend: the OleDb helper con for
 * "AccessDB" or the SQL helper sqlcon for "SqlDB". The method first reads the study type, then
 * builds a repeating heading band with the title, date, optional logo and study details. Next it
 * counts the item rows, calling FindItemInner for each item, so that a 21-column table can be
 * sized; it writes the header cells and fills the data cells in a second item pass through
 * setdatacell and FindInnerItem. Footer texts from the footer table are added last, and the fields
 * page, stitable, Cntrow, dataindex, fmeatype and itemorprocessname carry state between this
 * method and those helpers.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using AccessModule;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Export;

namespace FMEAWindows
{
    public partial class frmHomePage : Form
    {
        #region Report
        // Report Methods
       
        public void rbtn_TableView_Click(object sender, EventArgs e)
        {
            // Every step from parsing the setting to showing the viewer sits in this one try, so
            // the user gets either the finished viewer or a single error box.
            try
            {
                // The normal path resets the cursor just before the viewer opens; the catch resets
                // it if anything throws first.
                this.Cursor = Cursors.WaitCursor;
                // The 0 here is never used for a query; the parse below always overwrites it
                // first.
                int id = 0;
                // fmeatype is a shared field. It is reset on every click because the type loop
                // below only ever assigns "P" or "D". Without the reset, a type from the previous
                // report would survive when the current study's row holds neither.
                fmeatype = "";
                // This view is laid out in the A4 columns.
                flagA3 = false;
                // Nothing else in this method reads flagA3 or flagA4 again; they are only set
                // here.
                flagA4 = true;

                // A non-numeric or empty FmeaID setting throws here, and the catch at the end
                // reports it in a message box.
                id = Int32.Parse(Properties.Settings.Default.FmeaID);
                // The parsed id is also kept in the field CurrFMEAId before any data is read;
                // every query in this method uses the local id.
                CurrFMEAId = id;

                // Any Database value other than "AccessDB" or "SqlDB" skips every read in this
                // method. The study type then stays empty, no counting pass resets Cntrow, and the
                // table gets only its header captions.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // readSelectedFMEADetails is queried twice in this method: this pass only
                    // takes the type, and the later pass builds the detail labels from the same
                    // row.
                    OleDbDataReader selectedFmea = con.readSelectedFMEADetails(id);
                    while (selectedFmea.Read())
                    {
                        // Every row read overwrites fmeatype, so the last row decides. If no row
                        // holds "P" or "D", fmeatype stays empty: the titles below then use the
                        // Design wording, but neither header block fills the header row.
                        if (selectedFmea["FmeaType"].ToString() == "P") fmeatype = "P";
                        else if (selectedFmea["FmeaType"].ToString() == "D") fmeatype = "D";
                    }
                    // The reader is closed before con is used again for getFMEANumber and the
                    // core-team query.
                    selectedFmea.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // This does the same type detection on the SQL backend; keep it in step with
                    // the Access loop above.
                    SqlDataReader selectedFmea = sqlcon.readSelectedFMEADetails(id);
                    while (selectedFmea.Read())
                    {
                        if (selectedFmea["FmeaType"].ToString() == "P") fmeatype = "P";
                        else if (selectedFmea["FmeaType"].ToString() == "D") fmeatype = "D";
                    }
                    selectedFmea.Close();
                }

                // A fresh report is created on every click, so no components from an earlier run
                // are carried over.
                StiReport report = new StiReport();
                // page is a field, so the cells and footers added later and the helper methods all
                // work on this same first page.
                page = report.Pages[0];

                // For example, if getFMEANumber returns 17 and the type is empty or "D", the
                // report name becomes "FMEA : 17 Report (Design FMEA)". Only "P" selects the
                // Process wording.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    if (fmeatype == "P")
                        report.ReportName = "FMEA : " + con.getFMEANumber(id) + " Report (Process FMEA)";
                    else
                        report.ReportName = "FMEA : " + con.getFMEANumber(id) + " Report (Design FMEA)";
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    if (fmeatype == "P")
                        report.ReportName = "FMEA : " + sqlcon.getFMEANumber(id) + " Report (Process FMEA)";
                    else
                        report.ReportName = "FMEA : " + sqlcon.getFMEANumber(id) + " Report (Design FMEA)";
                }

                // The band is 10 wide and 0.2 high at the top of the page. Its child texts are
                // placed at y 0 to 0.9 with heights of 0.5, so they reach below the band's own
                // height.
                StiDataBand db = new StiDataBand(new RectangleD(0, 0, 10, 0.2));
                // The band has a data source name and a component name; the names are the only
                // data settings made on it in this method.
                db.DataSourceName = "FMEA Report";
                db.Name = "DataBand";
                // PrintOnAllPages repeats the whole heading block (title, date, logo, study
                // details) on every printed page.
                db.PrintOnAllPages = true;
                page.Components.Add(db);

                // The title box covers the full 10-wide band and is centred, so it reads in the
                // middle of the heading whatever the type wording.
                StiText t = new StiText(new RectangleD(0, 0, 10, 0.5));
                if (fmeatype == "P")
                    t.Text = "Potential Failure Mode and Effects Analysis (Process FMEA)";
                else
                    t.Text = "Potential Failure Mode and Effects Analysis (Design FMEA)";
                t.HorAlignment = StiTextHorAlignment.Center;
                t.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
                db.Components.Add(t);

                // The date box spans 6.5 to 9.5 and lies over the right part of the 10-wide title
                // box; right alignment keeps the two texts from colliding.
                t = new StiText(new RectangleD(6.5, 0, 3, .5));
                // The date is taken when the report is built, in the short date format of the
                // current culture.
                t.Text = "Date : " + DateTime.Now.ToShortDateString();
                t.HorAlignment = StiTextHorAlignment.Right;
                t.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Bold);
                db.Components.Add(t);

                #region "Layout Changes"
                // By the end of this region imagePathBegin holds an ini value, an image file path,
                // or, in the cloud case, possibly just the folder path.
                string imagePathBegin = "";
                // A local install takes the logo path from the ini file. A cloud login instead
                // searches a "Company Logo" folder under the user path.
                if (!IscloudLogin)
                {
                    // ini is a form field; the logo path is read from the companyLogoPath key in
                    // the Info section.
                    imagePathBegin = ini.IniReadValue("Info", "companyLogoPath");
                }
                else if (IscloudLogin)
                {
                    // GlobalUserPath on AccessDB gives the base folder here; the logo folder name
                    // is fixed.
                    imagePathBegin = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                    string[] imageExtensions = new string[] { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };

                    // Patterns are tried in array order, so a .jpg beats a .png in the same
                    // folder. A missing folder is not searched, so no logo is drawn.
                    foreach (var pattern in imageExtensions)
                    {
                        // The folder check is repeated for each of the five patterns, but its
                        // result cannot change between patterns in this loop.
                        string[] files = Directory.Exists(imagePathBegin) ? Directory.GetFiles(imagePathBegin, pattern) : new string[0];
                        if (files.Length > 0)
                        {
                            // If no pattern matches, imagePathBegin still holds the folder path.
                            // File.Exists returns false for a directory, so no logo is drawn.
                            imagePathBegin = files[0];
                            break;
                        }
                    }

                }
                // An empty path or a missing file simply leaves the logo out; the report still
                // builds.
                if (imagePathBegin != "" && File.Exists(imagePathBegin))
                {
                    // Image.FromFile keeps the file open while the Image object lives, and the
                    // object is handed to the report component rather than disposed here.
                    Image imgrpt = Image.FromFile(imagePathBegin);
                    StiImage image = new StiImage();
                    image.Left = 0;
                    image.Top = 0;
                    // The logo occupies a 2 by 0.6 box at the top-left corner, under the left end
                    // of the centred title and above the first detail row at y 0.5.
                    image.Width = 2;
                    image.Height = 0.6;
                    image.Image = imgrpt;
                    db.Components.Add(image);

                }
                #endregion

                // hide unused export formats
                StiConfig.Load();

                // The configuration is loaded before the services are looked up, and it is saved
                // after the loop. The disabled formats therefore go into the library's
                // configuration and not just into this one report.
                StiServiceContainer exportServices = StiConfig.Services.GetServices(typeof(StiExportService));
                foreach (StiService service in exportServices)
                {
                    // Only these seven formats are switched off; every other export service keeps
                    // its current state.
                    if (service is StiTxtExportService) service.ServiceEnabled = false;
                    if (service is StiOdsExportService) service.ServiceEnabled = false;
                    if (service is StiOdtExportService) service.ServiceEnabled = false;
                    if (service is StiCsvExportService) service.ServiceEnabled = false;
                    if (service is StiDbfExportService) service.ServiceEnabled = false;
                    if (service is StiDifExportService) service.ServiceEnabled = false;
                    if (service is StiSylkExportService) service.ServiceEnabled = false;
                }

                // Saving runs on every report build, even when the seven services were already
                // disabled.
                StiConfig.Save();

                // If not licensed print water mark
                if (!Properties.Settings.Default.Licensed)
                {
                    // The watermark is applied only when the Licensed setting is false.
                    report.Pages[0].Watermark.Font = new Font("Arial", 50);
                    // A 45-degree angle with a 50-point Arial font draws the watermark diagonally
                    // across the first page.
                    report.Pages[0].Watermark.Angle = 45;
                    // The newline characters in the text split the watermark into three separate
                    // lines.
                    report.Pages[0].Watermark.Text = "FMEA Executive\nNorthbridge Software\nDemo Copy";
                }

                // Displays the Core Team
                StringBuilder s = new StringBuilder();
                // s collects only owners (Role "O") for the Responsibility field. cTeam lists
                // every member, tagged (O) or (M), e.g. "Ann (O); Bob (M); ".
                String cTeam = "";
                // Both the owners list s and the full team string cTeam are filled from one pass
                // over the core-team rows.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Each core-team row needs Role and DisplayName. Any Role other than "O" is
                    // tagged (M), including empty or unexpected values.
                    OleDbDataReader coreTeam = con.readCoreTeam(id);
                    while (coreTeam.Read())
                    {
                        if (coreTeam["Role"].ToString() == "O")
                        {
                            s.Append(coreTeam["DisplayName"].ToString() + ", ");
                            // Unlike s, cTeam keeps its trailing "; " after the last name; it is
                            // printed as built.
                            cTeam = cTeam + coreTeam["DisplayName"].ToString() + " (O); ";
                        }
                        else cTeam = cTeam + coreTeam["DisplayName"].ToString() + " (M); ";
                    }
                    coreTeam.Close();
                    // The connection is closed once the team is read; the next Access query
                    // reopens it through con.
                    con.CloseConnection();

                    //remove trailing comma
                    if (s.Length > 0)
                    {
                        // This drops the final ", " that each append leaves behind, e.g. "Ann,
                        // Bob, " becomes "Ann, Bob". The Length check keeps Remove from running on
                        // an empty builder when there are no owners.
                        s.Remove(s.Length - 2, 2);
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader coreTeam = sqlcon.readCoreTeam(id);
                    while (coreTeam.Read())
                    {
                        if (coreTeam["Role"].ToString() == "O")
                        {
                            s.Append(coreTeam["DisplayName"].ToString() + ", ");
                            cTeam = cTeam + coreTeam["DisplayName"].ToString() + " (O); ";
                        }
                        else cTeam = cTeam + coreTeam["DisplayName"].ToString() + " (M); ";
                    }
                    coreTeam.Close();
                    sqlcon.CloseConnection();

                    //remove trailing comma
                    if (s.Length > 0)
                    {
                        // This is the same trailing trim as the Access branch. With no owners, s
                        // stays empty and the Responsibility value prints blank.
                        s.Remove(s.Length - 2, 2);
                    }

                }
                // Displays The System / Sub System / Component Details
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // This second read of the study row builds the heading; the type read earlier
                    // already decided the wording.
                    OleDbDataReader selectedFmea = con.readSelectedFMEADetails(id);
                    // A full set of detail labels is added for each row read, so this assumes the
                    // study query returns one row.
                    while (selectedFmea.Read())
                    {
                        //SystemName

                        t = new StiText(new RectangleD(0, 0.5, 5, 0.5));
                        // The Process label "Item :" is short, so its value starts at 0.3. The
                        // longer Design label pushes the value out to 1.7.
                        if (fmeatype == "P")
                            t.Text = "Item :";
                        else
                            t.Text = "System/Sub-System/Component : ";
                        // Label texts get no font of their own and use the component default.
                        // Value texts are set to underlined Verdana 8 so they stand apart from
                        // their labels.
                        db.Components.Add(t);

                        if (fmeatype == "P")
                        {
                            t = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));
                            // SystemName passes through ReplaceUnderscore_SingleQuotes before
                            // display, as do ModelYearProgram and FmeaNo below.
                            t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["SystemName"].ToString());
                            t.Font = new Font("Verdana", 8, FontStyle.Underline);
                            db.Components.Add(t);
                        }
                        else
                        {
                            t = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));
                            t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["SystemName"].ToString());
                            t.Font = new Font("Verdana", 8, FontStyle.Underline);
                            db.Components.Add(t);
                        }

                        // Model Year
                        t = new StiText(new RectangleD(0, 0.7, 5, 0.5));
                        t.Text = "Model Year(s)/Program(s) :";
                        db.Components.Add(t);
                        // The value starts at 1.4, to the right of the "Model Year(s)/Program(s)
                        // :" label, which starts at 0.
                        t = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
                        t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["ModelYearProgram"].ToString());
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // Core Team
                        t = new StiText(new RectangleD(0, 0.9, 5, 0.5));
                        t.Text = "Core Team :";
                        db.Components.Add(t);
                        // This box is 30 wide, far beyond the 10-wide band, so a long core-team
                        // list is not cut off at the normal width.
                        t = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
                        // cTeam is already a string, so ToString returns it unchanged.
                        t.Text = cTeam.ToString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // ProcessResponsibility
                        t = new StiText(new RectangleD(4, 0.5, 5, 0.5));
                        if (fmeatype == "P")
                            t.Text = "Process Responsibility :";
                        else
                            t.Text = "Design Responsibility :";

                        db.Components.Add(t);
                        t = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
                        // For example, owners Ann and Bob give "Ann, Bob" here after the trim
                        // above.
                        t.Text = s.ToString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // Advanced Date
                        t = new StiText(new RectangleD(4, 0.7, 5, 0.5));
                        // The label reads "Key Date :", and its value comes from column ordinal 6.
                        t.Text = "Key Date :";
                        db.Components.Add(t);
                        // Ordinals 6 (key date) and 5 (original date) depend on the column order
                        // of readSelectedFMEADetails. GetDateTime throws on a null date. Going
                        // through ToShortDateString drops the time part.
                        DateTime aDate = Convert.ToDateTime(selectedFmea.GetDateTime(6).ToShortDateString());
                        // The value box starts at 4.5, half a unit after its label at 4, because
                        // "Key Date :" is short.
                        t = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
                        t.Text = aDate.ToShortDateString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // FMEA No
                        t = new StiText(new RectangleD(7, 0.5, 5, 0.5));
                        // The number and Prepared By values both start at 7.8. The original date
                        // value starts at 8 because its label is longer.
                        t.Text = "FMEA Number :";
                        db.Components.Add(t);
                        t = new StiText(new RectangleD(7.8, 0.5, 5, 0.5));
                        t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["FmeaNo"].ToString());
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // Prepared By - User Entry
                        t = new StiText(new RectangleD(7, 0.7, 5, 0.5));
                        t.Text = "Prepared By :";
                        db.Components.Add(t);
                        t = new StiText(new RectangleD(7.8, 0.7, 5, 0.5));
                        // PreparedBy is printed as stored, without the
                        // ReplaceUnderscore_SingleQuotes conversion used on the other text fields.
                        t.Text = selectedFmea["PreparedBy"].ToString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // FMEA Date Original - User Entry
                        t = new StiText(new RectangleD(7, 0.9, 5, 0.5));
                        t.Text = "FMEA Date(orig.) :";
                        db.Components.Add(t);
                        // The original date comes from ordinal 5 and uses the same date-only round
                        // trip as the key date above.
                        DateTime origDate = Convert.ToDateTime(selectedFmea.GetDateTime(5).ToShortDateString());
                        t = new StiText(new RectangleD(8, 0.9, 5, 0.5));
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        t.Text = origDate.ToShortDateString();
                        db.Components.Add(t);
                    }
                    // The reader is closed after the loop, so it stays open while the heading
                    // texts for every returned row are added.
                    selectedFmea.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL study row is read with the same column ordinals 6 and 5 for the
                    // dates, so the SQL query must keep the same column order as the Access one.
                    SqlDataReader selectedFmea = sqlcon.readSelectedFMEADetails(id);
                    while (selectedFmea.Read())
                    {
                        //SystemName

                        t = new StiText(new RectangleD(0, 0.5, 5, 0.5));
                        // Same layout as the Access branch above; keep both branches in step when
                        // changing positions.
                        if (fmeatype == "P")
                            t.Text = "Item :";
                        else
                            t.Text = "System/Sub-System/Component : ";
                        db.Components.Add(t);

                        // The SystemName value is placed at 0.3 for Process and at 1.7 otherwise,
                        // matching the Access branch.
                        if (fmeatype == "P")
                        {
                            t = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));
                            t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["SystemName"].ToString());
                            t.Font = new Font("Verdana", 8, FontStyle.Underline);
                            db.Components.Add(t);
                        }
                        else
                        {
                            t = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));
                            t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["SystemName"].ToString());
                            t.Font = new Font("Verdana", 8, FontStyle.Underline);
                            db.Components.Add(t);
                        }


                        // Model Year
                        t = new StiText(new RectangleD(0, 0.7, 5, 0.5));
                        t.Text = "Model Year(s)/Program(s) :";
                        db.Components.Add(t);
                        t = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
                        // ModelYearProgram goes through the same text conversion as in the Access
                        // branch.
                        t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["ModelYearProgram"].ToString());
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // Core Team
                        t = new StiText(new RectangleD(0, 0.9, 5, 0.5));
                        t.Text = "Core Team :";
                        db.Components.Add(t);
                        // The core-team value box is 30 wide here as well, so long team lists are
                        // laid out the same on both backends.
                        t = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
                        t.Text = cTeam.ToString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // ProcessResponsibility
                        t = new StiText(new RectangleD(4, 0.5, 5, 0.5));
                        if (fmeatype == "P")
                            t.Text = "Process Responsibility :";
                        else
                            t.Text = "Design Responsibility :";

                        db.Components.Add(t);
                        t = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
                        // The responsibility value is the trimmed owners list s.
                        t.Text = s.ToString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // Advanced Date
                        t = new StiText(new RectangleD(4, 0.7, 5, 0.5));
                        t.Text = "Key Date :";
                        db.Components.Add(t);
                        DateTime aDate = Convert.ToDateTime(selectedFmea.GetDateTime(6).ToShortDateString());
                        t = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
                        t.Text = aDate.ToShortDateString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // FMEA No
                        t = new StiText(new RectangleD(7, 0.5, 5, 0.5));
                        t.Text = "FMEA Number :";
                        db.Components.Add(t);
                        t = new StiText(new RectangleD(7.8, 0.5, 5, 0.5));
                        t.Text = ReplaceUnderscore_SingleQuotes(selectedFmea["FmeaNo"].ToString());
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // Prepared By - User Entry
                        t = new StiText(new RectangleD(7, 0.7, 5, 0.5));
                        t.Text = "Prepared By :";
                        db.Components.Add(t);
                        t = new StiText(new RectangleD(7.8, 0.7, 5, 0.5));
                        // PreparedBy is printed raw on this backend too.
                        t.Text = selectedFmea["PreparedBy"].ToString();
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        db.Components.Add(t);

                        // FMEA Date Original - User Entry
                        t = new StiText(new RectangleD(7, 0.9, 5, .5));
                        t.Text = "FMEA Date(orig.) :";
                        db.Components.Add(t);
                        // Same column ordinals 6 and 5 as the Access branch, and the same
                        // exception on a null date.
                        DateTime origDate = Convert.ToDateTime(selectedFmea.GetDateTime(5).ToShortDateString());
                        // The original date value starts at x 8, the same as in the Access branch.
                        t = new StiText(new RectangleD(8, 0.9, 5, 0.5));
                        t.Font = new Font("Verdana", 8, FontStyle.Underline);
                        t.Text = origDate.ToShortDateString();
                        db.Components.Add(t);
                    }
                    selectedFmea.Close();

                }


                // Write Items and Process to Report
                int id1 = 0;
                
                
                    // This is the counting pass. It only sizes the table; the cells are filled
                    // later in a second pass over the same items.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Row count starts at 1 for the header row and grows by one per item. The
                        // total must be final before the table is created below, because it
                        // becomes RowCount.
                        Cntrow = 1;

                        // readItemDetails(id) returns the study's items; this loop uses only the
                        // ItemID column.
                        OleDbDataReader items = con.readItemDetails(id);
                        while (items.Read())
                        {
                            // Convert.ToInt32 throws on a null ItemID, which ends the whole build
                            // through the catch.
                            id1 = Convert.ToInt32(items["ItemID"]);

                            // For example, three items raise Cntrow from 1 to 4 in this loop.
                            Cntrow++;
                            // FindItemInner runs while the Access item reader is still open.
                            FindItemInner(id1);

                        }
                        items.Close();
                        // The Access connection is closed after the counting pass; the second pass
                        // reopens it through readItemDetails.
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        Cntrow = 1;

                        SqlDataReader items = sqlcon.readItemDetails(id);
                        // The DataTable holds every item row in memory, so FindItemInner can use
                        // sqlcon while the loop runs.
                        DataTable dt = new DataTable();
                        // The SQL rows are buffered in a DataTable, so the reader has already been
                        // fully read before FindItemInner runs for each item.
                        dt.Load(items);
                        foreach (DataRow item in dt.Rows)
                        {
                            // The ItemID is read from the buffered row instead of from the reader.
                            id1 = Convert.ToInt32(item["ItemID"]);

                            Cntrow++;

                            FindItemInner(id1);
                        }
                        items.Close();
                        // The SQL connection is closed once all items have been counted.
                        sqlcon.CloseConnection();
                    }
               

                // RowCount and ColumnCount must be set before CreateCell, which builds the cells
                // from them. 21 columns matches the 21 header cells set below.
                stitable = new Stimulsoft.Report.Components.Table.StiTable(new RectangleD(0, 1, page.Width, page.GridSize * 12));
                stitable.Name = "FMEA Listing";
                stitable.ColumnCount = 21;
                // RowCount is the value Cntrow holds after the counting pass, with one row kept
                // for the header.
                stitable.RowCount = Cntrow;
                stitable.HeaderRowsCount = 1;
                // The header row is repeated on each printed page. HeaderPrintIfEmpty prints it
                // even when the study has no items.
                stitable.HeaderPrintOnAllPages = true;
                stitable.HeaderPrintIfEmpty = true;

                // The table is added to the page before its cells are created and addressed by
                // index.
                page.Components.Add(stitable);
                // Cells are taken from Components by a running index. The first 21 entries are
                // treated as the header row, so this relies on cells being listed row by row.
                stitable.CreateCell();

                // No preset table style is applied, so the grey header colour comes only from the
                // brushes set on each header cell.
                stitable.TableStyle = StiTableStyle.None;
                // dataindex is a shared field. After the header block it is 21, the first data
                // cell, and setdatacell continues from there.
                dataindex = 0;
                // If fmeatype is neither "P" nor "D", both header blocks are skipped and dataindex
                // stays 0. The first data cell is then written into the header row's first cell.
                if (fmeatype == "P")
                {
                    // Each header cell's Left is the previous Left plus its width. For example, 0
                    // + 0.8 = 0.8, 0.8 + 0.5 = 1.3, 1.3 + 0.7 = 2.0, and so on up to 9.9 + 0.5 =
                    // 10.4. Changing one width means shifting every Left after it.
                    StiTableCell t1 = stitable.Components[dataindex] as StiTableCell;
                    // 1
                    setheader(t1, "Process StepID/\r\nProcess Name", 0.8);
                    // Only header cells get the LightGray brush; data cells are styled by
                    // setdatacell.
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 2
                    setheader(t1, "Function", 0.5);
                    // 0.8 is the width of the first cell, which starts at 0.
                    t1.Left = 0.8;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 3
                    setheader(t1, "Requirement", 0.7);
                    t1.Left = 1.3;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 4
                    setheader(t1, "Potential\r\nFailure\r\nMode" , 0.6);
                    // 2 = 1.3 + 0.7, the end of the Requirement column.
                    t1.Left = 2;
                   t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 5
                    setheader(t1, "Potential\r\nEffect(s)\r\nof Failure", 0.6);
                    t1.Left = 2.6;
                     t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 6
                    setheader(t1, "Severity", 0.2);
                    // The 0.2-wide rating columns are rotated 90 degrees so their titles fit
                    // vertically.
                    t1.TextOptions.Angle = 90F;
                    // 3.2 = 2.6 + 0.6, the end of the effects column.
                    t1.Left = 3.2;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 7
                    setheader(t1, "Classification", 0.4);
                    t1.TextOptions.Angle = 90F;
                    // Classification is 0.4 wide, wider than the 0.2 rating columns, but it is
                    // also rotated 90 degrees.
                    t1.Left = 3.4;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 8
                    setheader(t1, "Potential\r\nCause(s)\r\n of Failure", 0.6);
                    t1.Left = 3.8;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 9
                    setheader(t1, "Controls\r\nPrevention", 0.6);
                    t1.Left = 4.4;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 10
                    setheader(t1, "Occurrence", 0.2);
                    t1.TextOptions.Angle = 90F;
                    // 5 = 4.4 + 0.6, just after the prevention controls column.
                    t1.Left = 5;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 11
                    setheader(t1, "Controls\r\nDetection", 0.6);
                    t1.Left = 5.2;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 12
                    setheader(t1, "Detection", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 5.8;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 13
                    setheader(t1, "RPN", 0.5);
                    // 6 = 5.8 + 0.2, just after the rotated Detection column.
                    t1.Left = 6;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 14
                    setheader(t1, "Recommended\r\nAction", 0.8);
                    t1.Left = 6.5;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 15
                    setheader(t1, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
                    // 7.3 = 6.5 + 0.8, the end of the Recommended Action column.
                    t1.Left = 7.3;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 16
                    setheader(t1, "Action Taken &\r\nCompletion\r\nDate", 0.8);
                    t1.Left = 8.1;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 17
                    setheader(t1, "Severity", 0.2);
                    t1.TextOptions.Angle = 90F;
                    // A second Severity, Occurrence and Detection group follows the action
                    // columns, with the same 0.2 width and 90-degree rotation as the first group.
                    t1.Left = 8.9;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 18
                    setheader(t1, "Occurrence", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 9.1;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 19
                    setheader(t1, "Detection", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 9.3;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 20
                    setheader(t1, "RPN", 0.4);
                    // 9.5 = 9.3 + 0.2. This RPN is 0.4 wide, narrower than the first RPN column's
                    // 0.5.
                    t1.Left = 9.5;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    // The 21st column, Status, has no number comment like the others but is still
                    // counted in ColumnCount.
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    setheader(t1, "Status", 0.5);
                    t1.Left = 9.9;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    // After the 21st header cell, dataindex is 21, the first cell of the first
                    // data row.
                    dataindex++;
                }
                else if (fmeatype == "D")
                {
                    // This uses the same widths and offsets as the Process headers; only the first
                    // caption differs.
                    StiTableCell t1 = stitable.Components[dataindex] as StiTableCell;
                    // 1
                    setheader(t1, "Item\r\nDescription", 0.8);

                    // The first cell keeps the Left that CreateCell gave it. Only cells 2 to 21
                    // get an explicit Left, as in the Process block.
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 2
                    setheader(t1, "Function", 0.5);
                    // From here on, the positions and widths match the Process block one for one.
                    t1.Left = 0.8;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 3
                    setheader(t1, "Requirement", 0.7);
                    t1.Left = 1.3;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 4
                    setheader(t1, "Potential\r\nFailure\r\nMode", 0.6);
                    t1.Left = 2;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 5
                    setheader(t1, "Potential\r\nEffect(s)\r\nof Failure", 0.6);
                    t1.Left = 2.6;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 6
                    setheader(t1, "Severity", 0.2);
                    // The first group of rating columns is rotated in the same way as in the
                    // Process layout.
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 3.2;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 7
                    setheader(t1, "Classification", 0.4);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 3.4;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 8
                    setheader(t1, "Potential\r\nCause(s)\r\n of Failure", 0.6);
                    t1.Left = 3.8;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 9
                    setheader(t1, "Controls\r\nPrevention", 0.6);
                    t1.Left = 4.4;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 10
                    setheader(t1, "Occurrence", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 5;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 11
                    setheader(t1, "Controls\r\nDetection", 0.6);
                    t1.Left = 5.2;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 12
                    setheader(t1, "Detection", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 5.8;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 13
                    setheader(t1, "RPN", 0.5);
                    t1.Left = 6;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 14
                    setheader(t1, "Recommended\r\nAction", 0.8);
                    t1.Left = 6.5;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 15
                    setheader(t1, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
                    t1.Left = 7.3;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 16
                    setheader(t1, "Action Taken &\r\nCompletion\r\nDate", 0.8);
                    t1.Left = 8.1;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 17
                    setheader(t1, "Severity", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 8.9;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 18
                    setheader(t1, "Occurrence", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 9.1;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 19
                    setheader(t1, "Detection", 0.2);
                    t1.TextOptions.Angle = 90F;
                    t1.Left = 9.3;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // 20
                    setheader(t1, "RPN", 0.4);
                    t1.Left = 9.5;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    dataindex++;
                    t1 = stitable.Components[dataindex] as StiTableCell;
                    // Status is the last caption, at 9.9 with width 0.5.
                    setheader(t1, "Status", 0.5);
                    t1.Left = 9.9;
                    t1.Brush = new StiSolidBrush(Color.LightGray);
                    // This leaves dataindex at 21, the same as after the Process block.
                    dataindex++;
                }

                // Both connections are closed here whichever database is selected.
                con.CloseConnection();
                sqlcon.CloseConnection();
                                
                    // inneritemid carries each item's ID into FindInnerItem; dataindex carries on
                    // from the header block.
                    int inneritemid = 0;
                    // This is the fill pass. The items are queried again, so the order must match
                    // the counting pass for the row count to match the cells used.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // This second pass over the items fills the data cells. The first pass
                        // above only counted rows, so both passes must return the items in the
                        // same order.
                        OleDbDataReader mitems = con.readItemDetails(id);
                        while (mitems.Read())
                        {
                            // As in the counting pass, a null ItemID throws and aborts the report.
                            inneritemid = Convert.ToInt32(mitems["ItemID"]);
                            // Only Process studies look at ProcessStepID. Design studies and
                            // studies with an empty type always use the plain description at width
                            // 1.
                            if (fmeatype == "P")
                            {
                                // An item with no process step ID gets a 1-wide first cell. One
                                // with a step ID shows "ID - description" at width 0.8.
                                if (mitems["ProcessStepID"].ToString() == "")
                                {
                                    // dataindex is passed by value, so any move to the next cell
                                    // has to happen inside setdatacell on the shared field.
                                    setdatacell(dataCell, mitems["ItemDescription"].ToString(), 1, 0, dataindex);
                                    // itemorprocessname is a field kept for FindInnerItem, which
                                    // runs next for the same item.
                                    itemorprocessname = mitems["ItemDescription"].ToString();
                                }
                                else
                                {
                                    // For example, step "10" with description "Weld" gives the
                                    // cell text "10 - Weld" at width 0.8.
                                    setdatacell(dataCell, mitems["ProcessStepID"].ToString() + " - " + mitems["ItemDescription"].ToString(), 0.8, 0, dataindex);
                                    itemorprocessname = mitems["ProcessStepID"].ToString() + " - " + mitems["ItemDescription"].ToString();
                                }
                            }
                            else
                            {
                                setdatacell(dataCell, mitems["ItemDescription"].ToString(), 1, 0, dataindex);
                                itemorprocessname = mitems["ItemDescription"].ToString();
                            }

                            // FindInnerItem runs once per item, after the item's first cell and
                            // itemorprocessname have been set for it.
                            FindInnerItem(inneritemid);
                        }
                        mitems.Close();
                        // The Access connection is closed once every item has been written.
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database =="SqlDB")
                    {
                        // The SQL fill pass mirrors the Access one, using the same columns and the
                        // same widths.
                        SqlDataReader mitems = sqlcon.readItemDetails(id);
                        DataTable mdt = new DataTable();
                        // As in the counting pass, the rows are buffered before FindInnerItem
                        // runs.
                        mdt.Load(mitems);
                        // The rows are walked in the order they were loaded, which must match the
                        // SQL counting pass.
                        foreach (DataRow mitem in mdt.Rows)
                        {
                            inneritemid = Convert.ToInt32(mitem["ItemID"]);
                            if (fmeatype == "P")
                            {
                                if (mitem["ProcessStepID"].ToString() == "")
                                {
                                    setdatacell(dataCell, mitem["ItemDescription"].ToString(), 1, 0, dataindex);
                                    itemorprocessname = mitem["ItemDescription"].ToString();
                                }
                                else
                                {
                                    // A non-empty step ID gives "ID - description" at width 0.8,
                                    // as in the Access branch.
                                    setdatacell(dataCell, mitem["ProcessStepID"].ToString() + " - " + mitem["ItemDescription"].ToString(), 0.8, 0, dataindex);
                                    itemorprocessname = mitem["ProcessStepID"].ToString() + " - " + mitem["ItemDescription"].ToString();
                                }
                            }
                            else
                            {
                                setdatacell(dataCell, mitem["ItemDescription"].ToString(), 1, 0, dataindex);
                                itemorprocessname = mitem["ItemDescription"].ToString();
                            }

                            FindInnerItem(inneritemid);
                        }
                        mitems.Close();
                        // The SQL connection is closed after the last item is written.
                        sqlcon.CloseConnection();
                    }
                

                // Page Orientation
                report.Pages[0].Orientation = StiPageOrientation.Landscape;

                // The footer key depends on the type. "D" reads "FMEA Design", and every other
                // value, including an empty one, reads "FMEA Process".
                if (fmeatype == "D")
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        #region access db
                        // readFooters returns the rows for the given key; DocumentNo, RevisionNo
                        // and RevDate are used from the first row.
                        OleDbDataReader footer = con.readFooters("FMEA Design");
                        // Footer text comes from the first footer row only. If there is no row, no
                        // footers are added.
                        if (footer.Read())
                        {
                            // Every footer is added to the same page field. The page index is part
                            // of each name so names stay distinct across iterations.
                            for (int i = 0; i < report.Pages.Count; i++)
                            {
                                // page is report.Pages[0], which was set to Landscape just above,
                                // so this check always passes here.
                                if (page.Orientation == StiPageOrientation.Landscape)
                                {
                                    // The three footers sit at y 7.8 with x 0.1, 3.2 and 6.5, each
                                    // 3 wide: left, center and right.
                                    RectangleD footerRectangle = new RectangleD(0.1, 7.8, 3, 0.2);
                                    // Each footer box is 3 wide and 0.2 high at y 7.8, and its
                                    // text is centred vertically.
                                    StiText tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                    // The left box shows DocumentNo, the centre box RevisionNo and
                                    // the right box RevDate.
                                    tFooter.Text = footer["DocumentNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(3.2, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                    tFooter.Text = footer["RevisionNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(6.5, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                    // RevDate is printed with plain ToString, not with the short
                                    // date format used for the heading dates.
                                    tFooter.Text = footer["RevDate"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(tFooter);
                                }
                            }
                        }
                        // The footer reader is closed whether or not a footer row was found.
                        footer.Close();
                        #endregion
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        #region sql db
                        // Same footer layout as the Access branch, read with the "FMEA Design"
                        // key.
                        SqlDataReader footer = sqlcon.readFooters("FMEA Design");
                        // With no footer row for the key, the page gets no footers and the report
                        // still opens.
                        if (footer.Read())
                        {
                            for (int i = 0; i < report.Pages.Count; i++)
                            {
                                if (page.Orientation == StiPageOrientation.Landscape)
                                {
                                    RectangleD footerRectangle = new RectangleD(0.1, 7.8, 3, 0.2);
                                    StiText tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                    // The footer component names start with Left, Center and
                                    // Right, followed by the page name and index, as in the Access
                                    // branch.
                                    tFooter.Text = footer["DocumentNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(3.2, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                    tFooter.Text = footer["RevisionNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(6.5, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                    tFooter.Text = footer["RevDate"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(tFooter);
                                }
                            }
                        }
                        // The SQL footer reader is closed after the single row has been used.
                        footer.Close();
                        #endregion
                    }
                }
                else
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        #region access db
                        // Process studies, and any study whose type is not "D", use the "FMEA
                        // Process" footer key.
                        OleDbDataReader footer = con.readFooters("FMEA Process");
                        // Only the first row of the Process footer query is used; any further rows
                        // are ignored.
                        if (footer.Read())
                        {
                            for (int i = 0; i < report.Pages.Count; i++)
                            {
                                if (page.Orientation == StiPageOrientation.Landscape)
                                {
                                    RectangleD footerRectangle = new RectangleD(0.1, 7.8, 3, 0.2);
                                    StiText tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                    // The same three footer fields are used for Process studies.
                                    tFooter.Text = footer["DocumentNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(3.2, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                    tFooter.Text = footer["RevisionNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(6.5, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                    tFooter.Text = footer["RevDate"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(tFooter);
                                }
                            }
                        }
                        // The reader is closed whether or not a Process footer row existed.
                        footer.Close();
                        #endregion
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        #region sql db
                        // Same footer layout as the Access branch, read with the "FMEA Process"
                        // key.
                        SqlDataReader footer = sqlcon.readFooters("FMEA Process");
                        // If the footer key has no row, the Process report opens without footers
                        // on this backend as well.
                        if (footer.Read())
                        {
                            for (int i = 0; i < report.Pages.Count; i++)
                            {
                                if (page.Orientation == StiPageOrientation.Landscape)
                                {
                                    RectangleD footerRectangle = new RectangleD(0.1, 7.8, 3, 0.2);
                                    StiText tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                    // The box positions match the other three footer blocks: x
                                    // 0.1, 3.2 and 6.5 at y 7.8.
                                    tFooter.Text = footer["DocumentNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Left;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(3.2, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                    tFooter.Text = footer["RevisionNo"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Center;
                                    page.Components.Add(tFooter);

                                    footerRectangle = new RectangleD(6.5, 7.8, 3, 0.2);
                                    tFooter = new StiText(footerRectangle);
                                    tFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                    tFooter.Text = footer["RevDate"].ToString();
                                    tFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                    tFooter.VertAlignment = StiVertAlignment.Center;
                                    tFooter.HorAlignment = StiTextHorAlignment.Right;
                                    page.Components.Add(tFooter);
                                }
                            }
                        }
                        // This closes the last footer reader. After this the report is complete
                        // and only the viewer remains.
                        footer.Close();
                        #endregion
                    }

                }
                
                    // call the rpt viewer
                    Cursor = Cursors.Default;
                    // A new viewer form is created for every report, so each click opens its own
                    // dialog.
                    frmstimulsoftReport frmStimulsoft = new frmstimulsoftReport();
                    frmStimulsoft.stiViewerControl1.Refresh();
                    // reportname on the viewer form receives the name built from the FMEA number
                    // and type.
                    frmStimulsoft.reportname = report.ReportName;
                    // Interpretation mode runs the report without compiling its script code.
                    report.CalculationMode = StiCalculationMode.Interpretation;
                    // The viewer control must be assigned before Show, so that the rendered report
                    // goes into this form's control.
                    report.ViewerControl = frmStimulsoft.stiViewerControl1;
                    // The report renders into the viewer control assigned above; ShowDialog then
                    // blocks until the viewer form is closed.
                    report.Show(false);
                    // Focus goes to the viewer control before the dialog opens.
                    frmStimulsoft.stiViewerControl1.Focus();
                    frmStimulsoft.ShowDialog();
                
            }
            catch (Exception ex)
            {
                // The cursor is reset here because the failing step may have thrown before the
                // normal reset above the viewer code.
                Cursor = Cursors.Default;
                // Any failure in the build shows only the exception message, and no report is
                // opened.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

    }
}
