using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using System.Globalization;
using System.Threading;
using Stimulsoft.Report.Components.Table;
using System.Runtime.InteropServices;
using Ini;
using System.Data.SqlClient;

namespace FMEAWindows
{
    public partial class frmPFC : Form
    {
        /// <summary>
        /// Chosen by the constructor argument; it picks which AccessDB constructor is used and, in
        /// the report, whether the company logo comes from the ini path or from the first image in
        /// the user's "Company Logo" folder.
        /// </summary>
        public bool IscloudLogin;
        /// <summary>
        /// Access data module, created in the constructor; every branch taken when
        /// Settings.Database is "AccessDB" goes through it.
        /// </summary>
        private AccessModule.AccessDB con;
        /// <summary>
        /// SQL Server data module, created with the form; every branch taken when Settings.Database
        /// is "SqlDB" goes through it, and most of those calls are followed by CloseConnection.
        /// </summary>
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        /// <summary>
        /// Base directory of the running application.
        /// </summary>
        public string AppPath = AppDomain.CurrentDomain.BaseDirectory;
        CultureInfo obj = new CultureInfo("en-US");
        /// <summary>
        /// Name of the chart Form1_Load opens when Settings.cnt is 1, held with its quotes as
        /// typed; this class reads it but never assigns it, so it must be set before the form
        /// loads.
        /// </summary>
        public static string PFC_name = "";
        /// <summary>
        /// Name for the copy made by Save As, read after the frmCaption dialog closes; this class
        /// reads it but never assigns it.
        /// </summary>
        public static string Diagramname = "";
        /// <summary>
        /// True once the form shows a chart that exists in the database, either loaded in
        /// Form1_Load or saved the first time. It chooses the update path over the insert path in
        /// btn_SavePFC_Click and gates every lock release on close.
        /// </summary>
        public bool openewflag = false;
        /// <summary>
        /// When true, btn_SavePFC_Click skips its "Data saved successfully." message; Save and
        /// Close sets it around its own call to the save handler.
        /// </summary>
        public bool flags = false;
        /// <summary>
        /// Set true by btn_SavePFC_Click whenever it stops without saving (empty name, name taken,
        /// locked, no privilege). Callers clear it before the call and test it after, so a refused
        /// save keeps the form open.
        /// </summary>
        public bool flagsaveandclose = false;
        /// <summary>
        /// True when the form holds no lock it must release or when the close is already being
        /// handled: set for read-only opens, locked charts, and by the close buttons. FormClosing
        /// only prompts while it is false.
        /// </summary>
        public bool flagclosed = false;
        /// <summary>
        /// Raised by grid_PFC_LeaveCell when a duplicate process number is cleared, and consumed by
        /// grid_PFC_EnterRow, which resets it and puts focus back on column 1 instead of growing
        /// the grid.
        /// </summary>
        public bool flagforduplicateid = false;
        public string companyLogo = "";
        /// <summary>
        /// Read-only notice built on load when another lock on the chart is found, naming its
        /// holder and the lock time; btn_SavePFC_Click shows it when a save is refused for that
        /// reason.
        /// </summary>
        public string message = "";
        /// <summary>
        /// True when Form1_Load found an existing lock on this chart; the update path of
        /// btn_SavePFC_Click refuses to save while it is set, and Save As clears it once the form
        /// moves to the copy.
        /// </summary>
        public bool lockedpfc = false;
        /// <summary>
        /// Settings file FMEAEx6.ini in the application folder; the report reads the
        /// companyLogoPath key of its Info section for a local Access login.
        /// </summary>
        public static IniFile ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");

        //report variables
        public StiReport report;
        /// <summary>
        /// First page of the report built by btn_report_Click; the data band, table and footers are
        /// all added to it.
        /// </summary>
        public StiPage page;
        /// <summary>
        /// Running position in the report table's Components list: header cells take 0 to 5, then
        /// each grid row takes the next six, so it must advance exactly once per cell written.
        /// </summary>
        public int dataindex = 0;
        public StiTableCell dataCell = new StiTableCell();

        //change validation variable
        public ArrayList chkArr_Pno = new ArrayList();
        /// <summary>
        /// Snapshot arrays filled at the end of Form1_Load with one entry per grid row from row 2
        /// to the last row, the spare blank row included; FormClosing compares the grid against
        /// them by position.
        /// </summary>
        public ArrayList chkArr_srcVariation = new ArrayList();
        public ArrayList chkArr_ProcessDesc = new ArrayList();
        public ArrayList chkArr_symbol = new ArrayList();
        public ArrayList chkArr_deliverables = new ArrayList();

        /// <summary>
        /// Header values as they stood after loading; FormClosing compares each with the current
        /// control text, and any difference leads straight to the save prompt.
        /// </summary>
        public string chkPfcName = null;
        public string chkIdno = null;
        public string chkProdDesc = null;
        public string chkdate = null;
        public string chkdept = null;
        public string chkprivilege = null;

        /// <summary>
        /// IsCloud decides which AccessDB constructor runs; the SQL module is created by its field
        /// initializer in either case, and Settings.Database later picks which module each
        /// operation uses.
        /// </summary>
        public frmPFC(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else if (IscloudLogin)
                con = new AccessModule.AccessDB(IscloudLogin);
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            // Row 0 is hidden, row 1 holds the column titles, and data starts at row 2; column 0
            // is a narrow margin, and columns 1 to 5 are number, variation, description, symbol
            // and deliverables.
            grid_PFC.Rows = 3;
            grid_PFC.Cols = 6;
            grid_PFC.Row(0).Visible = false;
            for (int i = 0; i < grid_PFC.Rows; i++)
            {
                for (int j = 0; j < grid_PFC.Cols; j++)
                {
                    grid_PFC.Cell(i, j).WrapText = true;
                }
            }
            for (int i = 0; i < grid_PFC.Rows; i++)
            {
                grid_PFC.Row(i).AutoFit();
            }
            // Widths of 20, 50, 192, 192, 24 and 192 pixels; the 24-pixel symbol column fits the
            // 16 by 16 images, and ExtendLastCol stretches the deliverables column to the grid's
            // right edge.
            grid_PFC.Column(0).Width = 20;
            grid_PFC.Column(1).Width = 50;
            grid_PFC.Column(2).Width = 192;
            grid_PFC.Column(3).Width = 192;
            grid_PFC.Column(4).Width = 24;
            grid_PFC.Column(5).Width = 192;

            grid_PFC.ExtendLastCol = true;
            grid_PFC.Cell(1, 1).Text = "Process Number";
            grid_PFC.Cell(1, 2).Text = "Sources of Variation (Experience-based)";
            grid_PFC.Cell(1, 3).Text = "Process Step Description";
            grid_PFC.Cell(1, 4).Text = "Symbol";
            grid_PFC.Cell(1, 5).Text = "              Deliverables               (Results of this step)";

            // Locking the title cells keeps the column headings from being edited; the
            // inserted-row handler later unlocks a new row 2 explicitly.
            grid_PFC.Cell(1, 1).Locked = true;
            grid_PFC.Cell(1, 2).Locked = true;
            grid_PFC.Cell(1, 3).Locked = true;
            grid_PFC.Cell(1, 4).Locked = true;
            grid_PFC.Cell(1, 5).Locked = true;

            grid_PFC.Cell(1, 1).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 2).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 5).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(1).Height = 40;

            grid_PFC.Range(1, 1, 1, 5).BackColor = Color.LightGray;
            grid_PFC.FrozenRows = 1;
            grid_PFC.Range(1, 1, 1, 5).FontBold = true;

            // The keys given here are the values read back from Cell.ImageKey; the save handlers
            // map operation, inspection, storage, delay, combined and transport to codes 1 to 6,
            // and any other key, "white" included, to 7.
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.operation_16by16, "operation");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.inspection_16by16, "inspection");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.delay_16by16, "delay");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.combined_16by16, "combined");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.storage_16by16, "storage");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.transport_16by16, "transport");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.whitepfc, "white");

            // A new chart starts with one data row; its symbol cell gets the blank "white" image,
            // the placeholder every empty symbol cell carries.
            grid_PFC.Cell(2, 4).SetImage("white");

            // Settings.cnt equal to 1 asks this form to open the stored chart named by PFC_name;
            // it is reset at once so a later form starts blank unless the value is set again.
            if (FMEAWindows.Properties.Settings.Default.cnt == 1)
            {
                FMEAWindows.Properties.Settings.Default.cnt = 0;
                openewflag = true;
                // The name is displayed with double underscores turned back into quotes, while
                // every lookup below uses the underscore form.
                txt_PFCName.Text = ReplaceUnderscore_SingleQuotes(PFC_name);
                int x = 0;
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // The master row supplies the header fields; a stored Priviledge of 0 selects
                    // "Owner can edit" (index 0), and any other number selects "All can edit"
                    // (index 1).
                    OleDbDataReader dr = con.Read_PFCMaster(ReplaceSingleQuotes_Underscore(PFC_name));
                    while (dr.Read())
                    {
                        txt_Department.Text = ReplaceUnderscore_SingleQuotes(dr["Department"].ToString());
                        txt_ProductDescription.Text = ReplaceUnderscore_SingleQuotes(dr["ProductDesc"].ToString());
                        txt_idnumber.Text = ReplaceUnderscore_SingleQuotes(dr["PFCDispID"].ToString());
                        dtp_Date.Value = Convert.ToDateTime(dr["PFCDate"]);
                        x = Convert.ToInt32(dr["Priviledge"].ToString());
                        if (x == 0)
                            cb_priviledge.SelectedIndex = 0;
                        else
                            cb_priviledge.SelectedIndex = 1;
                    }
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // Same header read as the Access branch; here the reader and connection are
                    // closed afterwards, before the row data is read.
                    SqlDataReader dr = sqlcon.Read_PFCMaster(ReplaceSingleQuotes_Underscore(PFC_name));
                    while (dr.Read())
                    {
                        txt_Department.Text = ReplaceUnderscore_SingleQuotes(dr["Department"].ToString());
                        txt_ProductDescription.Text = ReplaceUnderscore_SingleQuotes(dr["ProductDesc"].ToString());
                        txt_idnumber.Text = ReplaceUnderscore_SingleQuotes(dr["PFCDispID"].ToString());
                        dtp_Date.Value = Convert.ToDateTime(dr["PFCDate"]);
                        x = Convert.ToInt32(dr["Priviledge"].ToString());
                        if (x == 0)
                            cb_priviledge.SelectedIndex = 0;
                        else
                            cb_priviledge.SelectedIndex = 1;
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
                // pfcid is the stored chart's id, used for the row data and for the lock checks
                // further down.
                int pfcid = 0;
                int cnt;
                int i = 2;
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    pfcid = con.getPFID(ReplaceSingleQuotes_Underscore(PFC_name));
                    OleDbDataReader dr1 = con.Read_PFCData(pfcid);
                    // cnt starts at 1 and gains one per stored row, so the grid gets rows plus
                    // three: hidden row 0, title row 1, the data rows from 2, and one spare blank
                    // row. With 4 stored rows, cnt is 5 and Rows is 7; data fills rows 2 to 5 and
                    // row 6 stays spare.
                    cnt = 1;
                    while (dr1.Read()) cnt = cnt + 1;
                    grid_PFC.Rows = cnt + 2;
                    // The counting reader has been read to its end, so the rows are read again
                    // with a second reader to fill the cells.
                    OleDbDataReader dr3 = con.Read_PFCData(pfcid);
                    i = 2;
                    while (dr3.Read())
                    {
                        grid_PFC.Cell(i, 1).Text = ReplaceUnderscore_SingleQuotes(dr3["ProcessNum"].ToString());
                        grid_PFC.Cell(i, 2).Text = ReplaceUnderscore_SingleQuotes(dr3["SrcVariation"].ToString());
                        grid_PFC.Cell(i, 2).WrapText = true;
                        grid_PFC.Cell(i, 3).Text = ReplaceUnderscore_SingleQuotes(dr3["ProcessStepName"].ToString());
                        grid_PFC.Cell(i, 3).WrapText = true;
                        // Symbol codes 1 to 7 map back to the image keys that the save handlers
                        // produce; rows with an image are set to 24 pixels high to fit it, and any
                        // other code leaves the symbol cell without an image.
                        switch (dr3["SymbolCode"].ToString())
                        {
                            case "1":
                                grid_PFC.Cell(i, 4).SetImage("operation");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "2":
                                grid_PFC.Cell(i, 4).SetImage("inspection");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "3":
                                grid_PFC.Cell(i, 4).SetImage("storage");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "4":
                                grid_PFC.Cell(i, 4).SetImage("delay");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "5":
                                grid_PFC.Cell(i, 4).SetImage("combined");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "6":
                                grid_PFC.Cell(i, 4).SetImage("transport");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "7":
                                grid_PFC.Cell(i, 4).SetImage("white");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                        }
                        grid_PFC.Cell(i, 5).Text = ReplaceUnderscore_SingleQuotes(dr3["Deliveralble"].ToString());
                        grid_PFC.Cell(i, 5).WrapText = true;
                        // Rows whose variation, description or deliverable text runs past 40
                        // characters are auto-fitted so the wrapped text shows; shorter rows keep
                        // their height.
                        if ((grid_PFC.Cell(i, 5).Text.Length > 40) || (grid_PFC.Cell(i, 2).Text.Length > 40) || (grid_PFC.Cell(i, 3).Text.Length > 40))
                            grid_PFC.Row(i).AutoFit();
                        // After the last stored row, i points at the spare row, which the line
                        // after both branches gives the white placeholder.
                        i = i + 1;
                    }
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    pfcid = sqlcon.getPFID(ReplaceSingleQuotes_Underscore(PFC_name));
                    // Counting and filling mirror the Access branch, with each reader closed and
                    // the connection shut between the two passes.
                    SqlDataReader dr1 = sqlcon.Read_PFCData(pfcid);
                    cnt = 1;
                    while (dr1.Read()) cnt = cnt + 1;
                    dr1.Close();
                    sqlcon.CloseConnection();
                    grid_PFC.Rows = cnt + 2;
                    SqlDataReader dr3 = sqlcon.Read_PFCData(pfcid);
                    i = 2;
                    while (dr3.Read())
                    {
                        grid_PFC.Cell(i, 1).Text = ReplaceUnderscore_SingleQuotes(dr3["ProcessNum"].ToString());
                        grid_PFC.Cell(i, 2).Text = ReplaceUnderscore_SingleQuotes(dr3["SrcVariation"].ToString());
                        grid_PFC.Cell(i, 2).WrapText = true;
                        grid_PFC.Cell(i, 3).Text = ReplaceUnderscore_SingleQuotes(dr3["ProcessStepName"].ToString());
                        grid_PFC.Cell(i, 3).WrapText = true;
                        switch (dr3["SymbolCode"].ToString())
                        {
                            case "1":
                                grid_PFC.Cell(i, 4).SetImage("operation");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "2":
                                grid_PFC.Cell(i, 4).SetImage("inspection");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "3":
                                grid_PFC.Cell(i, 4).SetImage("storage");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "4":
                                grid_PFC.Cell(i, 4).SetImage("delay");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "5":
                                grid_PFC.Cell(i, 4).SetImage("combined");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "6":
                                grid_PFC.Cell(i, 4).SetImage("transport");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                            case "7":
                                grid_PFC.Cell(i, 4).SetImage("white");
                                grid_PFC.Cell(i, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                                grid_PFC.Row(i).Height = 24;
                                break;
                        }
                        grid_PFC.Cell(i, 5).Text = ReplaceUnderscore_SingleQuotes(dr3["Deliveralble"].ToString());
                        grid_PFC.Cell(i, 5).WrapText = true;
                        if ((grid_PFC.Cell(i, 5).Text.Length > 40) || (grid_PFC.Cell(i, 2).Text.Length > 40) || (grid_PFC.Cell(i, 3).Text.Length > 40))
                            grid_PFC.Row(i).AutoFit();
                        i = i + 1;
                    }
                    dr3.Close();
                    sqlcon.CloseConnection();
                }
                // The spare row after the data gets the white placeholder so every row below the
                // titles carries an image key.
                grid_PFC.Cell(i, 4).SetImage("white");

                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // The chart is looked up again through this.Tag, so Tag must already hold the
                    // chart's id. When the stored owner is another user and the privilege box
                    // shows "Owner can edit", the chart opens read-only and flagclosed stops it
                    // from taking a lock; when it shows "All can edit", the user may edit but
                    // cannot change the privilege.
                    OleDbDataReader dr_priv = con.Read_PFCMaster(con.getPFCName(Convert.ToInt32(this.Tag)));
                    if (dr_priv.Read())
                    {
                        int priviledge = -1;
                        int dbuserid = 0;
                        priviledge = Convert.ToInt32(dr_priv["Priviledge"].ToString());
                        dbuserid = Convert.ToInt32(dr_priv["UserID"].ToString());
                        if (dbuserid != FMEAWindows.Properties.Settings.Default.UserID)
                        {
                            if (cb_priviledge.SelectedIndex == 0)
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Process Flow Chart - [ " + ReplaceUnderscore_SingleQuotes(con.getPFCName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(con.getPFCName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Process Flow Chart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                flagclosed = true;
                            }
                            else
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Process Flow Chart - " + ReplaceUnderscore_SingleQuotes(con.getPFCName(Convert.ToInt32(this.Tag)));
                            }
                        }
                        else
                        {
                            // The owner keeps the privilege box enabled and may change who can
                            // edit.
                            this.Text = "Process Flow Chart - " + ReplaceUnderscore_SingleQuotes(con.getPFCName(Convert.ToInt32(this.Tag)));
                            cb_priviledge.Enabled = true;
                        }
                    }
                }
                if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // The privilege rows are loaded into a DataTable so the reader and connection
                    // can be closed after the same owner and privilege test as the Access branch.
                    SqlDataReader drPriv = sqlcon.Read_PFCMaster(sqlcon.getPFCName(Convert.ToInt32(this.Tag)));
                    DataTable dt = new DataTable();
                    dt.Load(drPriv);
                    foreach (DataRow row in dt.Rows)
                    {
                        int priviledge = -1;
                        int dbuserid = 0;
                        priviledge = Convert.ToInt32(row["Priviledge"].ToString());
                        dbuserid = Convert.ToInt32(row["UserID"].ToString());
                        if (dbuserid != FMEAWindows.Properties.Settings.Default.UserID)
                        {
                            if (cb_priviledge.SelectedIndex == 0)
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Process Flow Chart - [ " + ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Process Flow Chart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                flagclosed = true;
                            }
                            else
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Process Flow Chart - " + ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(Convert.ToInt32(this.Tag)));
                            }
                        }
                        else
                        {
                            this.Text = "Process Flow Chart - " + ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(Convert.ToInt32(this.Tag)));
                            cb_priviledge.Enabled = true;
                        }
                    }
                    drPriv.Close();
                    sqlcon.CloseConnection();
                }
                // Every lock call in this form passes type 4 together with the chart id, so the
                // lock rows here are matched by that pair.
                int typeid = 4;
                // Read-only opens skip locking entirely, so they never create a lock row that
                // later code would have to delete.
                if (!flagclosed)
                {
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // Two readers run the same query: dr4 only tests whether any lock row
                        // comes back, and dr5 walks the rows.
                        OleDbDataReader dr4 = con.Read_Alllock(typeid, pfcid);
                        OleDbDataReader dr5 = con.Read_Alllock(typeid, pfcid);
                        if (dr4.Read())
                        {
                            int avail = 0;
                            while (dr5.Read())
                            {
                                int toolid = Convert.ToInt32(dr5["ToolID"].ToString());
                                DateTime tooldnt = Convert.ToDateTime(dr5["ToolDateTime"].ToString());
                                int userid = Convert.ToInt32(dr5["ToolUserID"].ToString());
                                string name = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
                                // A lock row whose ToolID equals this chart marks it as being
                                // edited: the form goes read-only, no lock is added, and the
                                // holder's name and lock time are kept in message. If rows come
                                // back for other charts only, avail becomes 1 and a lock is
                                // inserted; for example, with locks on charts 3 and 8 and pfcid 5,
                                // chart 5 gets a new lock.
                                if (toolid == pfcid)
                                {
                                    flagclosed = true;
                                    lockedpfc = true;
                                    MessageBox.Show("This Process Flow Chart '" + ReplaceUnderscore_SingleQuotes(con.getPFCName(pfcid)) + "' is being edited by '" + name.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    message = "Read only - Process Flow Chart being edited by " + name.ToString() + " Since " + tooldnt.ToShortDateString() + " " + tooldnt.ToShortTimeString();
                                    break;
                                }
                                else if (toolid != pfcid)
                                {
                                    avail = 1;
                                }
                            }
                            if (avail == 1)
                            {
                                DateTime dt = DateTime.Now;
                                string user = System.Environment.UserName;
                                // The lock row records the chart id, type 4, the signed-in user
                                // id, the current time as text and the Windows user name.
                                OleDbCommand myCmd = con.InsertLockentry(pfcid, typeid, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), user);
                                myCmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // No lock rows at all, so this form takes the lock straight away.
                            DateTime dt = DateTime.Now;
                            string user = System.Environment.UserName;
                            OleDbCommand myCmd = con.InsertLockentry(pfcid, typeid, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), user);
                            myCmd.ExecuteNonQuery();
                        }
                    }
                    if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // Both lock queries are loaded into DataTables; dt1 only supplies the row
                        // count and dt2 is walked with the same rules as the Access branch.
                        SqlDataReader sqlLock = sqlcon.Read_Alllock(typeid, pfcid);
                        DataTable dt1 = new DataTable();
                        dt1.Load(sqlLock);

                        SqlDataReader sqlLock1 = sqlcon.Read_Alllock(typeid, pfcid);
                        DataTable dt2 = new DataTable();
                        dt2.Load(sqlLock1);

                        if (dt1.Rows.Count > 0)
                        {
                            int avail = 0;
                            foreach (DataRow row in dt2.Rows)
                            {
                                int toolid = Convert.ToInt32(row["ToolID"].ToString());
                                DateTime tooldnt = Convert.ToDateTime(row["ToolDateTime"].ToString());
                                int userid = Convert.ToInt32(row["ToolUserID"].ToString());
                                string name = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
                                if (toolid == pfcid)
                                {
                                    flagclosed = true;
                                    lockedpfc = true;
                                    MessageBox.Show("This Process Flow Chart '" + ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(pfcid)) + "' is being edited by '" + name.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    message = "Read only - Process Flow Chart being edited by " + name.ToString() + " Since " + tooldnt.ToShortDateString() + " " + tooldnt.ToShortTimeString();
                                    break;
                                }
                                else if (toolid != pfcid)
                                {
                                    avail = 1;
                                }
                            }
                            sqlLock1.Close();
                            if (avail == 1)
                            {
                                DateTime dt = DateTime.Now;
                                string user = System.Environment.UserName;
                                SqlCommand sqlCmd = sqlcon.InsertLockentry(pfcid, typeid, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), user);
                                sqlCmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            DateTime dt = DateTime.Now;
                            string user = System.Environment.UserName;
                            SqlCommand sqlCmd = sqlcon.InsertLockentry(pfcid, typeid, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), user);
                            sqlCmd.ExecuteNonQuery();
                        }
                        sqlLock.Close();
                        sqlcon.CloseConnection();
                    }
                }//if
            }//if settin.cnt
            // Cleared on every load, whether or not a chart was opened.
            FMEAWindows.Properties.Settings.Default.cnt = 0;

            // Demo mode leaves the form viewable but turns off all three buttons that write to the
            // database.
            if (FMEAWindows.Properties.Settings.Default.DemoMode)
            {
                btn_SavePFC.Enabled = false;
                btn_SaveAs.Enabled = false;
                btn_SaveandClose.Enabled = false;
            }

            // Snapshots are taken after every field and cell is filled, so FormClosing sees a
            // change only for edits made by the user. chkdate holds the formatted picker text, not
            // the DateTime value.
            chkPfcName = txt_PFCName.Text;
            chkIdno = txt_idnumber.Text;
            chkProdDesc = txt_ProductDescription.Text;
            chkdate = dtp_Date.Text;
            chkdept = txt_Department.Text;
            chkprivilege = cb_priviledge.Text;

            //array
            int i1 = 2;
            // Each column from 1 to 5 is read over rows 2 to the last row, the spare row included;
            // for a grid of 7 rows each array gets five entries. The symbol column stores the
            // image key, not the text.
            for (int j = 1; j < grid_PFC.Cols; j++)
            {
                i1 = 2;
                while (i1 < grid_PFC.Rows)
                {
                    if (j == 1)
                    {
                        chkArr_Pno.Add(grid_PFC.Cell(i1, j).Text);

                    }
                    if (j == 2)
                    {
                        chkArr_srcVariation.Add(grid_PFC.Cell(i1, j).Text);

                    }
                    if (j == 3)
                    {
                        chkArr_ProcessDesc.Add(grid_PFC.Cell(i1, j).Text);

                    }
                    if (j == 4)
                    {
                        chkArr_symbol.Add(grid_PFC.Cell(i1, j).ImageKey);

                    }
                    if (j == 5)
                    {
                        chkArr_deliverables.Add(grid_PFC.Cell(i1, j).Text);

                    }
                    i1++;
                }
            }
            // The thread culture is set to en-US after loading, so the DateTime.ToString calls in
            // the save and lock code afterwards format dates the en-US way.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }
        /// <summary>
        /// Each single quote becomes two underscores before text goes to the database; "Line's end"
        /// is stored as "Line__s end". value must not be null.
        /// </summary>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            return value.Replace("'", "__");
        }
        /// <summary>
        /// Reverses the replacement for display, so "Line__s end" is shown as "Line's end".
        /// </summary>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            return value.Replace("__", "'");
        }

        /// <summary>
        /// Leaving a text cell in columns 2, 3 or 5 turns on wrapping and auto-fits the row once
        /// the text passes 40 characters.
        /// </summary>
        private void grid_PFC_LeaveCell(object Sender, FlexCell.Grid.LeaveCellEventArgs e)
        {
            if (e.Col == 2 || e.Col == 5 || e.Col == 3)
            {
                grid_PFC.Cell(e.Row, e.Col).WrapText = true;
                if (grid_PFC.Cell(e.Row, e.Col).Text.Length > 40)
                    grid_PFC.Row(e.Row).AutoFit();
            }
            if (e.Col == 1)
            {
                // Process numbers are compared case-insensitively with every other non-empty cell
                // of column 1, hidden and title rows included. If row 2 holds "P1" and "p1" is
                // typed in row 3, a warning is shown, row 3's number is cleared,
                // flagforduplicateid is set for grid_PFC_EnterRow, and focus returns to the
                // cleared cell.
                int k = e.Row;
                for (int i = 0; i < grid_PFC.Rows; i++)
                {
                    if (i != k)
                    {
                        if (grid_PFC.Cell(i, 1).Text != "")
                        {
                            if ((grid_PFC.Cell(i, 1).Text.ToLower() == (grid_PFC.Cell(k, 1).Text.ToLower())))
                            {
                                MessageBox.Show("Duplicate process id (" + grid_PFC.Cell(k, 1).Text + ") found.", "FMEA Executive",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                grid_PFC.Cell(k, 1).Text = "";
                                flagforduplicateid = true;
                                grid_PFC.Cell(k, 1).SetFocus();
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each symbol menu item writes its image key into column 4 of the active row, centres it
        /// and sets the row to 24 pixels so the 16-pixel image fits; the key is what the save
        /// handlers turn into a symbol code.
        /// </summary>
        private void operationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).SetImage("operation");

            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(grid_PFC.ActiveCell.Row).Height = 24;
        }

        private void inspectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).SetImage("inspection");

            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(grid_PFC.ActiveCell.Row).Height = 24;
        }

        private void storageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).SetImage("storage");

            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(grid_PFC.ActiveCell.Row).Height = 24;
        }

        private void delayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).SetImage("delay");

            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(grid_PFC.ActiveCell.Row).Height = 24;
        }

        private void combinedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).SetImage("combined");

            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(grid_PFC.ActiveCell.Row).Height = 24;
        }

        private void transportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).SetImage("transport");

            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(grid_PFC.ActiveCell.Row).Height = 24;
        }

        /// <summary>
        /// Removing a symbol puts back the blank "white" image, which saves as code 7, and returns
        /// the row to the standard 18-pixel height.
        /// </summary>
        private void removeImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Cell(grid_PFC.ActiveCell.Row, 4).SetImage("white");
            grid_PFC.Row(grid_PFC.ActiveCell.Row).Height = 18;
        }

        private void btn_SavePFC_Click(object sender, EventArgs e)
        {
            // The PFC name is the one required field; a blank name stops the save and sets
            // flagsaveandclose so callers keep the form open.
            if (txt_PFCName.Text.Equals(string.Empty))
            {
                MessageBox.Show("* Fields is Mandatory.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                flagsaveandclose = true;
            }
            else
            {
                int empty = 0;
                // Header values are converted to the underscore form once here and passed on to
                // the insert and update calls.
                string pfcnm = ReplaceSingleQuotes_Underscore(txt_PFCName.Text);
                string dept = ReplaceSingleQuotes_Underscore(txt_Department.Text);
                string prod = ReplaceSingleQuotes_Underscore(txt_ProductDescription.Text);
                // The date goes to the database as text in the current thread culture, which
                // Form1_Load sets to en-US.
                string pfcdt = dtp_Date.Value.ToString();
                string pfcdispid = ReplaceSingleQuotes_Underscore(txt_idnumber.Text);
                int privilege = cb_priviledge.SelectedIndex;
                for (int i = 2; i < grid_PFC.Rows; i++)
                {
                    if (grid_PFC.Cell(i, 1).Text != string.Empty && grid_PFC.Cell(i, 2).Text != string.Empty && grid_PFC.Cell(i, 3).Text != string.Empty && grid_PFC.Cell(i, 4).Text != string.Empty)
                    {
                        string pno = grid_PFC.Cell(i, 1).Text;
                        string srcvar = grid_PFC.Cell(i, 2).Text;
                        string deli = grid_PFC.Cell(i, 5).Text;
                        string exdta = grid_PFC.Cell(i, 4).ImageKey;
                        string procdesc = grid_PFC.Cell(i, 3).Text;
                    }
                }
                if (empty == 0)
                {
                    // A chart not yet stored is inserted as new; a stored one follows the update
                    // path below.
                    if (openewflag == false)
                    {
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Any master row with the same trimmed name stops the insert: the name
                            // box is cleared and focused, and flagsaveandclose is set.
                            OleDbDataReader read_pfc = con.Read_PFCMaster(ReplaceSingleQuotes_Underscore(txt_PFCName.Text.Trim()));
                            while (read_pfc.Read())
                            {
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                txt_PFCName.Text = "";
                                txt_PFCName.Focus();
                                flagsaveandclose = true;
                                return;
                            }
                        }
                        if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader read_pfc = sqlcon.Read_PFCMaster(ReplaceSingleQuotes_Underscore(txt_PFCName.Text.Trim()));
                            while (read_pfc.Read())
                            {
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                txt_PFCName.Text = "";
                                txt_PFCName.Focus();
                                flagsaveandclose = true;
                                return;
                            }
                            read_pfc.Close();
                        }

                        // The signed-in user becomes the owner of the new chart; the ownership
                        // checks on later opens and saves compare against this id.
                        int userid = FMEAWindows.Properties.Settings.Default.UserID;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Running the replacement again leaves pfcnm unchanged, since it no
                            // longer holds any quotes.
                            con.InsertMasterDataPFC(ReplaceSingleQuotes_Underscore(pfcnm), dept, prod, privilege, pfcdt, userid, pfcdispid);
                            con.CloseConnection();
                        }
                        if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            sqlcon.InsertMasterDataPFC(ReplaceSingleQuotes_Underscore(pfcnm), dept, prod, privilege, pfcdt, userid, pfcdispid);
                            sqlcon.CloseConnection();
                        }
                        // The new chart's id is taken as the largest chart id after the insert,
                        // and every grid row is written under it.
                        int maxid = 0;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            maxid = con.getMaxPFCID();
                        if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            maxid = sqlcon.getMaxPFCID();
                        int cnt = 1;
                        // Rows 2 to Rows-2 are written, leaving out the last row, which is the
                        // spare blank row; with 7 grid rows, rows 2 to 5 are saved. cnt numbers
                        // them 1, 2, 3 in grid order, and empty rows in that range are still
                        // written.
                        for (int i = 2; i < grid_PFC.Rows - 1; i++)
                        {
                            string processnum = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 1).Text);
                            string sourcevariation = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 2).Text);
                            string deliverables = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 5).Text);
                            string exdata = grid_PFC.Cell(i, 4).ImageKey;
                            string processdescription = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 3).Text);
                            int exsymbol = 0;
                            // Image keys map to codes 1 to 6; "white" or a cell without an image
                            // falls to 7, which Form1_Load turns back into the white placeholder.
                            switch (exdata)
                            {
                                case "operation":
                                    exsymbol = 1;
                                    break;
                                case "inspection":
                                    exsymbol = 2;
                                    break;
                                case "storage":
                                    exsymbol = 3;
                                    break;
                                case "delay":
                                    exsymbol = 4;
                                    break;
                                case "combined":
                                    exsymbol = 5;
                                    break;
                                case "transport":
                                    exsymbol = 6;
                                    break;
                                default:
                                    exsymbol = 7;
                                    break;
                            }
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand newdata = con.InsertDataProcessFlowChart(maxid, processnum, sourcevariation, exsymbol, deliverables, cnt, processdescription);
                                newdata.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand newdata = sqlcon.InsertDataProcessFlowChart(maxid, processnum, sourcevariation, exsymbol, deliverables, cnt, processdescription);
                                newdata.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                            cnt = cnt + 1;
                        }
                        // flags is true during Save and Close, which hides this message.
                        if (flags == false)
                            MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.Text = "Process Flow Chart - " + txt_PFCName.Text;
                        // From here the form acts on the stored chart: Tag holds its id,
                        // openewflag switches later saves to the update path, and the lock
                        // inserted below belongs to this form, to be released on close.
                        this.Tag = maxid.ToString();
                        openewflag = true;
                        int typeid = 4;
                        DateTime Todaydt = DateTime.Now;
                        string user = System.Environment.UserName;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand newCmd = con.InsertLockentry(Convert.ToInt32(this.Tag), typeid, FMEAWindows.Properties.Settings.Default.UserID, Todaydt.ToString(), user);
                            newCmd.ExecuteNonQuery();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand newCmd = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), typeid, FMEAWindows.Properties.Settings.Default.UserID, Todaydt.ToString(), user);
                            newCmd.ExecuteNonQuery();
                        }
                    }
                    else if (openewflag == true)
                    {
                        // Updating needs the id held in Tag since the chart was loaded or first
                        // saved.
                        int pfcid = Convert.ToInt32(this.Tag);
                        // A chart found locked at load time cannot be saved; the message built
                        // then is shown again.
                        if (lockedpfc)
                        {
                            MessageBox.Show(message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            flagsaveandclose = true;
                            return;
                        }
                        // A name that another stored chart has is refused, as for a new chart.
                        IDataReader named = FMEAWindows.Properties.Settings.Default.Database == "AccessDB" ? (IDataReader)con.Read_PFCMaster(ReplaceSingleQuotes_Underscore(txt_PFCName.Text.Trim())) : sqlcon.Read_PFCMaster(ReplaceSingleQuotes_Underscore(txt_PFCName.Text.Trim()));
                        // A row with the same name but another PFCID means the name is taken; a
                        // row carrying this chart's own id is the chart itself and is passed over.
                        // The reader is closed before returning.
                        while (named.Read())
                        {
                            if (Convert.ToInt32(named["PFCID"]) != pfcid)
                            {
                                named.Close();
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                flagsaveandclose = true;
                                return;
                            }
                        }
                        named.Close();
                        // Ownership is checked only while the box shows "Owner can edit": a stored
                        // privilege of 0 owned by someone else refuses the save. With "All can
                        // edit" chosen, any user may save.
                        if (cb_priviledge.SelectedIndex == 0)
                        {
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbDataReader dr_priv = con.Read_PFCMaster(con.getPFCName(pfcid));
                                if (dr_priv.Read())
                                {
                                    int priviledge = -1;
                                    int dbuserid = 0;
                                    priviledge = Convert.ToInt32(dr_priv["Priviledge"].ToString());
                                    dbuserid = Convert.ToInt32(dr_priv["UserID"].ToString());
                                    if (priviledge == 0)
                                    {
                                        if (dbuserid != FMEAWindows.Properties.Settings.Default.UserID)
                                        {
                                            MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(con.getPFCName(pfcid)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            flagsaveandclose = true;
                                            return;
                                        }
                                    }
                                }
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlDataReader drPriv = sqlcon.Read_PFCMaster(sqlcon.getPFCName(pfcid));
                                DataTable dt = new DataTable();
                                dt.Load(drPriv);
                                foreach (DataRow rowdt in dt.Rows)
                                {
                                    int priviledge = -1;
                                    int dbuserid = 0;
                                    priviledge = Convert.ToInt32(rowdt["Priviledge"].ToString());
                                    dbuserid = Convert.ToInt32(rowdt["UserID"].ToString());
                                    if (priviledge == 0)
                                    {
                                        if (dbuserid != FMEAWindows.Properties.Settings.Default.UserID)
                                        {
                                            MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(pfcid)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            flagsaveandclose = true;
                                            return;
                                        }
                                    }
                                }
                                drPriv.Close();
                                sqlcon.CloseConnection();
                            }
                        }
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The master row is updated, then every stored row of the chart is
                            // deleted, and the loop below writes the grid rows again, so row order
                            // and contents always match the grid.
                            OleDbCommand updatemaster = con.updateMasterPFC(pfcid, pfcnm, dept, prod, privilege, pfcdt, pfcdispid);
                            updatemaster.ExecuteNonQuery();
                            con.CloseConnection();
                            OleDbCommand deletepevdata = con.deleteDataPFC(pfcid);
                            deletepevdata.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand updatemaster = sqlcon.updateMasterPFC(pfcid, pfcnm, dept, prod, privilege, pfcdt, pfcdispid);
                            updatemaster.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                            SqlCommand deletepevdata = sqlcon.deleteDataPFC(pfcid);
                            deletepevdata.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        int cnt = 1;
                        // Same row range, numbering and symbol mapping as the insert path, written
                        // under the existing chart id.
                        for (int i = 2; i < grid_PFC.Rows - 1; i++)
                        {
                            string processnum = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 1).Text);
                            string sourcevariation = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 2).Text);
                            string deliverables = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 5).Text);
                            string exdata = grid_PFC.Cell(i, 4).ImageKey;
                            string processdescription = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 3).Text);
                            int exsymbol = 0;
                            switch (exdata)
                            {
                                case "operation":
                                    exsymbol = 1;
                                    break;
                                case "inspection":
                                    exsymbol = 2;
                                    break;
                                case "storage":
                                    exsymbol = 3;
                                    break;
                                case "delay":
                                    exsymbol = 4;
                                    break;
                                case "combined":
                                    exsymbol = 5;
                                    break;
                                case "transport":
                                    exsymbol = 6;
                                    break;
                                default:
                                    exsymbol = 7;
                                    break;
                            }
                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand newdata = con.InsertDataProcessFlowChart(pfcid, processnum, sourcevariation, exsymbol, deliverables, cnt, processdescription);
                                newdata.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            {
                                SqlCommand newdata = sqlcon.InsertDataProcessFlowChart(pfcid, processnum, sourcevariation, exsymbol, deliverables, cnt, processdescription);
                                newdata.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                            cnt = cnt + 1;
                        }
                        // The title is rebuilt from the name now stored for this id.
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                            this.Text = "Process Flow Chart - " + ReplaceUnderscore_SingleQuotes(con.getPFCName(Convert.ToInt32(this.Tag)));
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                            this.Text = "Process Flow Chart - " + ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(Convert.ToInt32(this.Tag)));
                        if (flags == false)
                            MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

        }

        //starting grid_PFC

        private void grid_PFC_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A left click in the symbol column of any row below the titles opens the symbol
                // menu just right of the cell's top-left corner.
                if (e.Button == MouseButtons.Left)
                {
                    if (grid_PFC.ActiveCell.Col == 4 && grid_PFC.ActiveCell.Row != 1)
                    {
                        Rectangle dispRect;
                        dispRect = new Rectangle();
                        dispRect = grid_PFC.ActiveCell.Bounds;
                        FlexCell.Cell lastloc = grid_PFC.HitTest(dispRect.X, dispRect.Y);
                        cms_addimage.Show(grid_PFC, dispRect.X + 10, dispRect.Y);
                    }
                }
                // A right click focuses the cell under the pointer and selects columns 1 to 5 of
                // its row, so the cut, copy, paste and delete items act on that whole row; the
                // symbol column opens the symbol menu instead of the edit menu.
                if (e.Button == MouseButtons.Right)
                {
                    FlexCell.Cell rep = grid_PFC.HitTest(e.X, e.Y);
                    grid_PFC.Cell(rep.Row, rep.Col).SetFocus();
                    grid_PFC.Range(rep.Row, 1, rep.Row, 5).SelectCells();
                    if (grid_PFC.ActiveCell.Col == 4 && grid_PFC.ActiveCell.Row != 1)
                        cms_addimage.Show(grid_PFC, e.X, e.Y);
                    else
                        cms_edit.Show(grid_PFC, e.X, e.Y);
                }

            }
            catch (Exception)
            {

            }
        }

        private void grid_PFC_ControlRemoved(object sender, ControlEventArgs e)
        {
        }

        //ending grid_PFC

        private void btn_SaveandClose_Click(object sender, EventArgs e)
        {

            // flags silences the "saved" message; a refusal left by a plain Save is cleared.
            flags = true;
            // Cleared so a refusal left over from an earlier plain save does not stop this close.
            flagsaveandclose = false;
            btn_SavePFC_Click(sender, e);

            // The lock is released after saving; a chart saved for the first time by the call
            // above has just been given a lock and openewflag. This is skipped when the save was
            // refused.
            if (!flagsaveandclose && openewflag)
            {
                int typeid = 4;
                // Tag holds the chart id, which a first save has just set when the chart was new.
                int toolid = Convert.ToInt32(this.Tag.ToString());
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbCommand Cmd = con.deletelock(toolid, typeid);
                    Cmd.ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlCommand Cmd = sqlcon.deletelock(toolid, typeid);
                    Cmd.ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
            }
            // A refused save keeps the form open with its lock; flags is reset so the next
            // attempt starts clean. flagclosed stops frmPFC_FormClosing from prompting again.
            if (!flagsaveandclose)
            {
                // Setting flagclosed before Close() makes FormClosing pass over the change check
                // and the lock release, both already handled here.
                flagclosed = true;
                Close();
            }
            // Reset on every path, so a later plain save shows its "saved" message again.
            flags = false;
        }

        private void btn_Closewithoutsaving_Click(object sender, EventArgs e)
        {
            // The lock is released only when this form holds one: a stored chart not opened
            // read-only. Edits are discarded, and flagclosed keeps FormClosing from asking to save
            // them.
            if (!flagclosed && openewflag)
            {
                int typeid = 4;
                int toolid = Convert.ToInt32(this.Tag.ToString());
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbCommand Cmd = con.deletelock(toolid, typeid);
                    Cmd.ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlCommand Cmd = sqlcon.deletelock(toolid, typeid);
                    Cmd.ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
            }
            flagclosed = true;
            Close();
        }

        //starting Report
        private void btn_report_Click(object sender, EventArgs e)
        {
            // The report is built in code from the form's current controls and grid, not from
            // stored data: a data band with title, header fields and logo, a table of the grid
            // rows, and footers, shown in a modal viewer.
            report = new StiReport();
            page = (StiPage)report.Pages[0];

            StiDataBand databand = new StiDataBand();
            databand.DataSourceName = "PFCMaster";
            databand.Height = 0.2;
            databand.Name = "DataBand";
            page.Components.Add(databand);

            // The report name doubles as the bold title text at the top of the band.
            report.ReportName = "Process Flow Chart : " + txt_PFCName.Text + " Report";
            StiText text1 = new StiText(new RectangleD(1.8, 0, 5, 0.5));
            text1.Text = report.ReportName;
            text1.HorAlignment = StiTextHorAlignment.Center;
            text1.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
            text1.WordWrap = true;
            databand.Components.Add(text1);

            // Each header field is a plain label followed by the value in underlined text, the
            // values taken from the form's controls as they stand.
            StiText text2 = new StiText(new RectangleD(0.6, 0.4, 5, 0.3));
            text2.Text = "PFC Name: ";
            text2.Font = new Font("Microsoft Sans Serif", 9);
            databand.Components.Add(text2);

            text2 = new StiText(new RectangleD(1.4, 0.4, 5, 0.3));
            text2.Text = txt_PFCName.Text;
            text2.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Underline);
            databand.Components.Add(text2);

            StiText text6 = new StiText(new RectangleD(0.6, 0.6, 5, 0.3));
            text6.Text = "PFC Id : ";
            text6.Font = new Font("Microsoft Sans Serif", 9);
            databand.Components.Add(text6);

            text6 = new StiText(new RectangleD(1.4, 0.6, 5, 0.3));
            text6.Text = txt_idnumber.Text;
            text6.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Underline);
            databand.Components.Add(text6);

            StiText text3 = new StiText(new RectangleD(0.6, 0.8, 5, 0.3));
            text3.Text = "Department : ";
            text3.Font = new Font("Microsoft Sans Serif", 9);
            databand.Components.Add(text3);

            text3 = new StiText(new RectangleD(1.4, 0.8, 5, 0.3));
            text3.Text = txt_Department.Text;
            text3.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Underline);
            databand.Components.Add(text3);

            StiText text4 = new StiText(new RectangleD(4, 0.4, 5, 0.3));
            text4.Text = "Product Description: ";
            text4.Font = new Font("Microsoft Sans Serif", 9);
            databand.Components.Add(text4);

            text4 = new StiText(new RectangleD(5.5, 0.4, 5, 0.3));
            text4.Text = txt_ProductDescription.Text;
            text4.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Underline);
            databand.Components.Add(text4);

            StiText text5 = new StiText(new RectangleD(4, 0.6, 5, 0.3));
            text5.Text = "Date : ";
            text5.Font = new Font("Microsoft Sans Serif", 9);
            databand.Components.Add(text5);

            text5 = new StiText(new RectangleD(5.5, 0.6, 5, 0.3));
            text5.Text = dtp_Date.Value.ToString();
            text5.Font = new Font("Microsoft Sans Serif", 9);
            databand.Components.Add(text5);

            //inserting company logo
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                string st = "";
                if (!IscloudLogin)
                {
                    st = ini.IniReadValue("Info", "companyLogoPath");
                }
                else if (IscloudLogin)
                {
                    st = Path.Combine(AccessModule.AccessDB.GlobalUserPath, "Company Logo");
                    string[] extensions = new[] { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                    foreach (string ext in extensions)
                    {
                        string[] files = Directory.Exists(st) ? Directory.GetFiles(st, ext) : new string[0];
                        if (files.Length != 0)
                        {
                            st = files[0];
                            break;
                        }
                    }
                }
                // When no file was found, st still holds the folder path, so File.Exists fails and
                // the report carries no logo.
                if (st != "")
                {
                    if (File.Exists(st))
                    {
                        System.Drawing.Image img;
                        using (img = System.Drawing.Image.FromFile(st))
                        {
                            StiImage image = new StiImage(new RectangleD(0, 0, 3, 0.5));
                            image.Left = 0;
                            image.Top = 0;
                            double h = img.Height;
                            double w = img.Width;
                            Class_Image_Resize_AspectRatio imgResize = new Class_Image_Resize_AspectRatio();
                            // The image is passed through FixedSize with a 200 by 50 box, whatever
                            // its size.
                            img = imgResize.FixedSize(img, 200, 50, false);
                            image.Image = img;
                            databand.Components.Add(image);
                        }
                    }
                }
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                System.Drawing.Image img;
                // With SQL Server the logo is stored as bytes in the fldvalue column of the
                // "companylogo" row; an empty byte array adds no image.
                SqlDataReader dr = sqlcon.read_LogoDetails("companylogo");
                if (dr.Read())
                {
                    Stream stream;
                    byte[] bytes = (byte[])dr["fldvalue"];
                    stream = new MemoryStream(bytes);
                    if (stream.Length != 0)
                    {
                        img = System.Drawing.Image.FromStream(stream);
                        StiImage image = new StiImage(new RectangleD(0, 0, 3, 0.5));
                        image.Left = 0;
                        image.Top = 0;
                        double h = img.Height;
                        double w = img.Width;
                        // Only a logo wider than 200 or taller than 50 is resized; a 400 by 100
                        // image goes through FixedSize, while a 150 by 40 one is used as it is.
                        if (w > 200 || h > 50)
                        {
                            Class_Image_Resize_AspectRatio imgResize = new Class_Image_Resize_AspectRatio();
                            img = imgResize.FixedSize(img, 200, 50, false);
                        }
                        image.Image = img;
                        databand.Components.Add(image);
                    }
                }
                dr.Close();
                dr.Dispose();
            }

            // Turns off the text, ODS, ODT, CSV, DBF, DIF and SYLK export services in the
            // Stimulsoft configuration and saves that configuration.
            StiConfig.Load();
            StiServiceContainer services = (StiServiceContainer)StiConfig.Services.GetServices(typeof(StiExportService));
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


            // Unlicensed copies get a large diagonal demo watermark on the first page.
            if (!FMEAWindows.Properties.Settings.Default.Licensed)
            {
                report.Pages[0].Watermark.Font = new System.Drawing.Font("Arial", 50);
                report.Pages[0].Watermark.Angle = 45;
                report.Pages[0].Watermark.Text = "FMEA Executive\nExample Software\nDemo Copy";
            }

            // RowCount is Rows-2: one header row plus Rows-3 data rows, matching the loop that
            // skips the spare row. With 7 grid rows the table has 5 rows: a header and grid rows 2
            // to 5.
            StiTable table = new StiTable();
            table.Name = "Table1";
            table.AutoWidth = StiTableAutoWidth.None;
            table.ColumnCount = 6;
            table.RowCount = grid_PFC.Rows - 2;
            table.HeaderRowsCount = 1;
            table.Width = page.Width;
            table.Height = page.GridSize * 12;
            page.Components.Add(table);
            // CreateCell fills table.Components with the cells; the code below takes them in
            // order, six per row with the header first, and sets each cell's width and left edge.
            table.CreateCell();
            table.TableStyle = default(StiTableStyle);
            dataindex = 0;

            StiTableCell headerCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
            // Header widths are 0.5, 1.2, 1.5, 1.5, 0.5 and 1.5, and each Left is the running sum
            // of the widths before it: 0.5, 1.7, 3.2, 4.7 and 5.2.
            setheader(headerCell, "Sr.No.", 0.5);
            headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Process Number", 1.2);
            headerCell.Left = 0.5;
            headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Source of variation\n(Experience Based)", 1.5);
            headerCell.Left = 1.7;
            headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Process Step Description", 1.5);
            headerCell.Left = 3.2;
            headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Symbol", 0.5);
            headerCell.Left = 4.7;
            headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Deliverables\n(Result of this step)", 1.5);
            headerCell.Left = 5.2;
            headerCell.Brush = new StiSolidBrush(Color.LightGray);
            dataindex++;

            // sr is a serial number starting at 1 for the first data row, separate from the user's
            // process number.
            int sr = 1;
            for (int i = 2; i < grid_PFC.Rows - 1; i++)
            {
                dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                // Each data cell repeats the header's width and left edge, so the columns line up;
                // duplicate handling is set to GlobalMerge.
                dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                dataCell.Text.Value = sr.ToString();
                dataCell.VertAlignment = StiVertAlignment.Center;
                dataCell.HorAlignment = StiTextHorAlignment.Center;
                dataCell.Font = new Font("Microsoft Sans Serif", 9);
                dataCell.CanGrow = true;
                dataCell.WordWrap = true;
                dataCell.Width = 0.5;
                dataindex = dataindex + 1;

                dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                dataCell.Text.Value = grid_PFC.Cell(i, 1).Text;
                dataCell.VertAlignment = StiVertAlignment.Center;
                dataCell.HorAlignment = StiTextHorAlignment.Center;
                dataCell.Font = new Font("Microsoft Sans Serif", 9);
                dataCell.CanGrow = true;
                dataCell.WordWrap = true;
                dataCell.Width = 1.2;
                dataCell.Left = 0.5;
                dataindex = dataindex + 1;

                dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                dataCell.Text.Value = grid_PFC.Cell(i, 2).Text;
                dataCell.VertAlignment = StiVertAlignment.Center;
                dataCell.HorAlignment = StiTextHorAlignment.Center;
                dataCell.Font = new Font("Microsoft Sans Serif", 9);
                dataCell.CanGrow = true;
                dataCell.WordWrap = true;
                dataCell.Width = 1.5;
                dataCell.Left = 1.7;
                dataindex = dataindex + 1;

                dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                dataCell.Text.Value = grid_PFC.Cell(i, 3).Text;
                dataCell.VertAlignment = StiVertAlignment.Center;
                dataCell.HorAlignment = StiTextHorAlignment.Center;
                dataCell.Font = new Font("Microsoft Sans Serif", 9);
                dataCell.CanGrow = true;
                dataCell.WordWrap = true;
                dataCell.Width = 1.5;
                dataCell.Left = 3.2;
                dataindex = dataindex + 1;

                // The symbol column shows the symbol's name as text; "white" or a cell without an
                // image prints "None". Every case advances dataindex once, like the other cells.
                switch (grid_PFC.Cell(i, 4).ImageKey)
                {
                    case "operation":
                        dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                        dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                        dataCell.Text.Value = "Operation";
                        dataCell.VertAlignment = StiVertAlignment.Center;
                        dataCell.HorAlignment = StiTextHorAlignment.Center;
                        dataCell.Font = new Font("Microsoft Sans Serif", 9);
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        dataCell.Width = 0.5;
                        dataCell.Left = 4.7;
                        dataindex = dataindex + 1;
                        break;
                    case "inspection":
                        dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                        dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                        dataCell.Text.Value = "Inspection";
                        dataCell.VertAlignment = StiVertAlignment.Center;
                        dataCell.HorAlignment = StiTextHorAlignment.Center;
                        dataCell.Font = new Font("Microsoft Sans Serif", 9);
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        dataCell.Width = 0.5;
                        dataCell.Left = 4.7;
                        dataindex = dataindex + 1;
                        break;
                    case "storage":
                        dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                        dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                        dataCell.Text.Value = "Storage";
                        dataCell.VertAlignment = StiVertAlignment.Center;
                        dataCell.HorAlignment = StiTextHorAlignment.Center;
                        dataCell.Font = new Font("Microsoft Sans Serif", 9);
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        dataCell.Width = 0.5;
                        dataCell.Left = 4.7;
                        dataindex = dataindex + 1;
                        break;
                    case "delay":
                        dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                        dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                        dataCell.Text.Value = "Delay";
                        dataCell.VertAlignment = StiVertAlignment.Center;
                        dataCell.HorAlignment = StiTextHorAlignment.Center;
                        dataCell.Font = new Font("Microsoft Sans Serif", 9);
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        dataCell.Width = 0.5;
                        dataCell.Left = 4.7;
                        dataindex = dataindex + 1;
                        break;
                    case "combined":
                        dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                        dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                        dataCell.Text.Value = "Combined";
                        dataCell.VertAlignment = StiVertAlignment.Center;
                        dataCell.HorAlignment = StiTextHorAlignment.Center;
                        dataCell.Font = new Font("Microsoft Sans Serif", 9);
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        dataCell.Width = 0.5;
                        dataCell.Left = 4.7;
                        dataindex = dataindex + 1;
                        break;
                    case "transport":
                        dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                        dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                        dataCell.Text.Value = "Transport";
                        dataCell.VertAlignment = StiVertAlignment.Center;
                        dataCell.HorAlignment = StiTextHorAlignment.Center;
                        dataCell.Font = new Font("Microsoft Sans Serif", 9);
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        dataCell.Width = 0.5;
                        dataCell.Left = 4.7;
                        dataindex = dataindex + 1;
                        break;
                    default:
                        dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                        dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                        dataCell.Text.Value = "None";
                        dataCell.VertAlignment = StiVertAlignment.Center;
                        dataCell.HorAlignment = StiTextHorAlignment.Center;
                        dataCell.Font = new Font("Microsoft Sans Serif", 9);
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        dataCell.Width = 0.5;
                        dataCell.Left = 4.7;
                        dataindex = dataindex + 1;
                        break;
                }
                dataCell = (StiTableCell)table.Components[dataindex] as StiTableCell;
                dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
                dataCell.Text.Value = grid_PFC.Cell(i, 5).Text;
                dataCell.VertAlignment = StiVertAlignment.Center;
                dataCell.HorAlignment = StiTextHorAlignment.Center;
                dataCell.Font = new Font("Microsoft Sans Serif", 9);
                dataCell.CanGrow = true;
                dataCell.WordWrap = true;
                dataCell.Width = 1.5;
                dataCell.Left = 5.2;
                dataindex = dataindex + 1;
                sr = sr + 1;
            }
            // Footer texts come from the footer row for "Process Flow Chart (PFC)": document
            // number on the left, revision in the centre, revision date on the right. Positions
            // depend on the page orientation, and each name carries the page name and index.
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader readfooter = con.readFooters("Process Flow Chart (PFC)");
                if (readfooter.Read())
                {
                    for (int i = 0; i < report.Pages.Count; i++)
                    {
                        if (page.Orientation == StiPageOrientation.Portrait)
                        {
                            StiText txt_LeftFooter;
                            RectangleD rect_1 = new RectangleD(0.1, 10.3, 2.3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["DocumentNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(2.7, 10.3, 2.3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevisionNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(5.3, 10.3, 2.3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevDate"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(txt_LeftFooter);
                        }
                        else if (page.Orientation == StiPageOrientation.Landscape)
                        {
                            StiText txt_LeftFooter;
                            RectangleD rect_1 = new RectangleD(0.1, 7.8, 3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["DocumentNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(3.2, 7.8, 3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevisionNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(6.5, 7.8, 3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevDate"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(txt_LeftFooter);
                        }
                    }
                }
                readfooter.Close();
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader readfooter = sqlcon.readFooters("Process Flow Chart (PFC)");
                if (readfooter.Read())
                {
                    for (int i = 0; i < report.Pages.Count; i++)
                    {
                        if (page.Orientation == StiPageOrientation.Portrait)
                        {
                            StiText txt_LeftFooter;
                            RectangleD rect_1 = new RectangleD(0.1, 10.3, 2.3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["DocumentNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(2.7, 10.3, 2.3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevisionNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(5.3, 10.3, 2.3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevDate"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(txt_LeftFooter);
                        }
                        else if (page.Orientation == StiPageOrientation.Landscape)
                        {
                            StiText txt_LeftFooter;
                            RectangleD rect_1 = new RectangleD(0.1, 7.8, 3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["DocumentNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(3.2, 7.8, 3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevisionNo"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(txt_LeftFooter);

                            rect_1 = new RectangleD(6.5, 7.8, 3, 0.2);
                            txt_LeftFooter = new StiText(rect_1);
                            txt_LeftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                            txt_LeftFooter.Text = readfooter["RevDate"].ToString();
                            txt_LeftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                            txt_LeftFooter.VertAlignment = StiVertAlignment.Center;
                            txt_LeftFooter.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(txt_LeftFooter);
                        }
                    }
                }
                readfooter.Close();
            }
            // report.Show(false) renders into the viewer control of frmstimulsoftReport, which is
            // then shown as a modal dialog.
            frmstimulsoftReport frm = new frmstimulsoftReport();
            frm.stiViewerControl1.Refresh();
            frm.reportname = report.ReportName;
            report.CalculationMode = StiCalculationMode.Interpretation;
            report.ViewerControl = frm.stiViewerControl1;
            report.Show(false);
            frm.stiViewerControl1.Focus();
            frm.ShowDialog();
        }
        //ending Report

        private void btn_SaveAs_Click(object sender, EventArgs e)
        {
            // With no Tag the chart was never stored, so Save As behaves like a plain save.
            if (this.Tag == null)
            {
                btn_SavePFC_Click(sender, e);
            }
            else
            {
                int pfcid = Convert.ToInt32(this.Tag);
                // The caption dialog is filled with "Copy of" plus the name stored for the current
                // id; the copy goes ahead only when Settings.flag is true after the dialog closes,
                // and the flag is then reset.
                frmCaption cap = new frmCaption();
                cap.label1.Text = "Process Flow\n Chart Name";
                cap.Text = "Process Flow Chart";

                string pfcnm = ReplaceSingleQuotes_Underscore(txt_PFCName.Text);
                string dept = ReplaceSingleQuotes_Underscore(txt_Department.Text);
                string prod = ReplaceSingleQuotes_Underscore(txt_ProductDescription.Text);
                string pfcdt = dtp_Date.Value.ToString();
                string pfcid1 = ReplaceSingleQuotes_Underscore(txt_idnumber.Text);
                int privilege = cb_priviledge.SelectedIndex;

                for (int i = 2; i < grid_PFC.Rows; i++)
                {
                    if (grid_PFC.Cell(i, 1).Text != string.Empty && grid_PFC.Cell(i, 2).Text != string.Empty && grid_PFC.Cell(i, 3).Text != string.Empty && grid_PFC.Cell(i, 4).Text != string.Empty)
                    {
                        string pno = grid_PFC.Cell(i, 1).Text;
                        string srcvar = grid_PFC.Cell(i, 2).Text;
                        string deli = grid_PFC.Cell(i, 5).Text;
                        string exdta = grid_PFC.Cell(i, 4).ImageKey;
                        string procdesc = grid_PFC.Cell(i, 3).Text;
                    }
                }
                string pfcnme = "";
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    pfcnme = ReplaceUnderscore_SingleQuotes(con.getPFCName(pfcid));
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    pfcnme = ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(pfcid));
                cap.txt_name.Text = "Copy of " + pfcnme;
                cap.ShowDialog();
                if (FMEAWindows.Properties.Settings.Default.flag)
                {
                    FMEAWindows.Properties.Settings.Default.flag = false;
                    int userid = FMEAWindows.Properties.Settings.Default.UserID;

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The new name from Diagramname must not match any stored chart; a clash
                        // shows a message and nothing is written.
                        OleDbDataReader read_pfc = con.Read_PFCMaster(ReplaceSingleQuotes_Underscore(Diagramname.Trim()));
                        while (read_pfc.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader read_pfc = sqlcon.Read_PFCMaster(ReplaceSingleQuotes_Underscore(Diagramname.Trim()));
                        while (read_pfc.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        read_pfc.Close();
                    }

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The copy takes the form's current header values with the new name and
                        // belongs to the signed-in user, even when the source chart had another
                        // owner.
                        con.InsertMasterDataPFC(ReplaceSingleQuotes_Underscore(Diagramname), dept, prod, privilege, pfcdt, userid, pfcid1);
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        sqlcon.InsertMasterDataPFC(ReplaceSingleQuotes_Underscore(Diagramname), dept, prod, privilege, pfcdt, userid, pfcid1);
                        sqlcon.CloseConnection();
                    }

                    // The copy's id is the largest chart id after the insert; the grid rows are
                    // written under it with the same range, numbering and symbol codes as a plain
                    // save.
                    int maxid = 0;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        maxid = con.getMaxPFCID();
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        maxid = sqlcon.getMaxPFCID();
                    int cnt = 1;
                    for (int i = 2; i < grid_PFC.Rows - 1; i++)
                    {
                        string processnum = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 1).Text);
                        string sourcevariation = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 2).Text);
                        string deliverables = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 5).Text);
                        string exdata = grid_PFC.Cell(i, 4).ImageKey;
                        string processdescription = ReplaceSingleQuotes_Underscore(grid_PFC.Cell(i, 3).Text);
                        int exsymbol = 0;
                        switch (exdata)
                        {
                            case "operation":
                                exsymbol = 1;
                                break;
                            case "inspection":
                                exsymbol = 2;
                                break;
                            case "storage":
                                exsymbol = 3;
                                break;
                            case "delay":
                                exsymbol = 4;
                                break;
                            case "combined":
                                exsymbol = 5;
                                break;
                            case "transport":
                                exsymbol = 6;
                                break;
                            default:
                                exsymbol = 7;
                                break;
                        }
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand newdata = con.InsertDataProcessFlowChart(maxid, processnum, sourcevariation, exsymbol, deliverables, cnt, processdescription);
                            newdata.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand newdata = sqlcon.InsertDataProcessFlowChart(maxid, processnum, sourcevariation, exsymbol, deliverables, cnt, processdescription);
                            newdata.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        cnt = cnt + 1;
                    }
                    int typeid = 4;
                    //delete old lock
                    if (!flagclosed)
                    {
                        int toolid = Convert.ToInt32(this.Tag.ToString());
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand Cmd = con.deletelock(toolid, typeid);
                            Cmd.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand Cmd = sqlcon.deletelock(toolid, typeid);
                            Cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                    }
                    // The form now shows the copy: name, title and Tag switch to it, and the new
                    // lock below is taken on it.
                    txt_PFCName.Text = Diagramname;
                    this.Text = "Process Flow Chart - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                    this.Tag = maxid.ToString();
                    //inserting new lock

                    DateTime Todaydt = DateTime.Now;
                    string user = System.Environment.UserName;
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand newCmd = con.InsertLockentry(maxid, typeid, FMEAWindows.Properties.Settings.Default.UserID, Todaydt.ToString(), user);
                        newCmd.ExecuteNonQuery();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand newCmd = sqlcon.InsertLockentry(maxid, typeid, FMEAWindows.Properties.Settings.Default.UserID, Todaydt.ToString(), user);
                        newCmd.ExecuteNonQuery();
                    }
                    // The copy is editable and locked by this form, so the read-only and locked
                    // states carried over from the source are cleared.
                    flagclosed = false;
                    lockedpfc = false;
                }
            }
        }

        private void grid_PFC_KeyDown(object Sender, KeyEventArgs e)
        {
            // Keys.Apps is the Windows menu key; on the symbol column of a data row it opens the
            // symbol menu at the active cell.
            if (e.KeyCode == Keys.Apps)
            {
                Rectangle dispRect;
                dispRect = new Rectangle();
                dispRect = grid_PFC.ActiveCell.Bounds;
                FlexCell.Cell lastloc = grid_PFC.HitTest(dispRect.X, dispRect.Y);
                if (grid_PFC.ActiveCell.Col == 4 && grid_PFC.ActiveCell.Row != 1)
                    cms_addimage.Show(grid_PFC, dispRect.X + 10, dispRect.Y);
            }
            // Enter in the deliverables column moves focus to column 1; currrow is decremented and
            // then incremented back, so it is the active row's own first column.
            if (e.KeyCode == Keys.Return)
            {
                int rowcnt = grid_PFC.Rows;
                int curcol = grid_PFC.ActiveCell.Col;
                int currrow = grid_PFC.ActiveCell.Row;
                currrow--;
                if (curcol == 5)
                {
                    currrow = currrow + 1;
                    grid_PFC.Cell(currrow, 1).SetFocus();
                }
            }

        }

        private void grid_PFC_EnterRow(object Sender, FlexCell.Grid.EnterRowEventArgs e)
        {

            // Entering the last row grows the grid by one, keeping a blank spare row at the bottom
            // with the white placeholder; with 7 rows, entering row 6 sets Rows to 8 and gives row
            // 7 the image.
            if (!flagforduplicateid)
            {
                int currow = e.Row;
                currow++;
                if (currow == grid_PFC.Rows)
                {
                    grid_PFC.Rows = e.Row + 2;
                    grid_PFC.Cell(currow, 4).SetImage("white");
                }
            }
            else
            {
                // After a duplicate process number was cleared, the flag is consumed and focus
                // goes to column 1 of the row above the active cell instead of growing the grid.
                flagforduplicateid = false;
                int currow = grid_PFC.ActiveCell.Row;
                currow--;
                grid_PFC.Cell(currow, 1).SetFocus();
            }
        }

        private void insertRowAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The insert items need an active cell and show a message without one.
            if (grid_PFC.ActiveCell == null)
            {
                MessageBox.Show("Select atleast one cell.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                int r = grid_PFC.ActiveCell.Row;
                // A row inserted at position 2, just under the titles, is set to white, unlocked,
                // regular-weight, left-aligned cells, the opposite of the title row's settings;
                // rows inserted elsewhere only get the 18-pixel height.
                if (r == 2)
                {
                    grid_PFC.InsertRow(r, 1);
                    grid_PFC.Row(r).Height = 18;
                    grid_PFC.Range(r, 1, r, 5).BackColor = Color.White;
                    grid_PFC.Range(r, 1, r, 5).Locked = false;
                    grid_PFC.Range(r, 1, r, 5).FontBold = false;
                    grid_PFC.Range(r, 1, r, 5).Alignment = FlexCell.AlignmentEnum.LeftGeneral;
                }
                else
                {
                    grid_PFC.InsertRow(r, 1);
                    grid_PFC.Row(r).Height = 18;
                }
            }
        }

        private void insertRowBelowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid_PFC.ActiveCell == null)
            {
                MessageBox.Show("Select atleast one cell.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The new row goes just under the active row, at the standard 18-pixel height.
                int r = grid_PFC.ActiveCell.Row;
                r++;
                grid_PFC.InsertRow(r, 1);
                grid_PFC.Row(r).Height = 18;
            }
        }

        private void cutRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cut, copy and paste act on the grid's current selection, which a right click sets to
            // columns 1 to 5 of the clicked row.
            grid_PFC.Selection.CutData();
        }

        private void copyRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Selection.CopyData();
        }

        private void pasteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_PFC.Selection.PasteData();
        }

        private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the selected rows; a right click selects a whole row first. A blank spare
            // row is put back at the bottom when the last row left has text, as saving leaves
            // out the last row.
            grid_PFC.Selection.DeleteByRow();
            // Column 4 is left out of the test because a blank row still carries the white image;
            // if any text cell of the last row is filled, one row is added and given the
            // placeholder.
            int last = grid_PFC.Rows - 1;
            if (grid_PFC.Cell(last, 1).Text + grid_PFC.Cell(last, 2).Text + grid_PFC.Cell(last, 3).Text + grid_PFC.Cell(last, 5).Text != "")
            {
                grid_PFC.Rows = last + 2;
                grid_PFC.Cell(last + 1, 4).SetImage("white");
            }
        }

        private void grid_PFC_EditRow(object Sender, FlexCell.Grid.EditRowEventArgs e)
        {

        }

        /// <summary>
        /// Releases a COM object reference, shows any exception in a message box, and always forces
        /// a garbage collection in the finally block.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Unable to release the Object " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        private void chk_change(int toolid, int typeid, object sender, FormClosingEventArgs e)
        {
            // Yes runs the save and releases the lock only when it went through; a stopped save
            // cancels the close and keeps both the lock and the edits. No releases the lock and
            // drops the edits. Cancel keeps the form open with its lock.
            switch (MessageBox.Show("Do you want to save the changes?", "Process Flow Chart", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
            {
                case DialogResult.Yes:
                    flagsaveandclose = false;
                    btn_SavePFC_Click(sender, e);
                    // A save that stopped keeps the form open with its lock and the edits.
                    if (flagsaveandclose) { e.Cancel = true; break; }
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand Cmd = con.deletelock(toolid, typeid);
                        Cmd.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand Cmd = sqlcon.deletelock(toolid, typeid);
                        Cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    break;
                case DialogResult.No:

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand Cmd = con.deletelock(toolid, typeid);
                        Cmd.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand Cmd = sqlcon.deletelock(toolid, typeid);
                        Cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;

                    break;
            }
        }
        /// <summary>
        /// Prompts only when this form holds a lock on a stored chart (openewflag true and
        /// flagclosed false) and something changed. A new chart never saved, a chart opened
        /// read-only or locked, or a close through the buttons closes without a prompt.
        /// </summary>
        private void frmPFC_FormClosing(object sender, FormClosingEventArgs e)
        {
            // toolid is the chart id held in Tag; Tag is set whenever openewflag is true.
            if (!flagclosed && openewflag)
            {
                int typeid = 4;
                int toolid = Convert.ToInt32(this.Tag.ToString());

                // The grid is compared only when every header value still matches its snapshot;
                // any header change goes straight to the save prompt.
                if (chkPfcName.Equals(txt_PFCName.Text) && chkIdno.Equals(txt_idnumber.Text) && chkProdDesc.Equals(txt_ProductDescription.Text) && chkdate.Equals(dtp_Date.Text) && chkdept.Equals(txt_Department.Text) && chkprivilege.Equals(cb_priviledge.Text))
                {
                    int i11 = 2;
                    bool found = false;
                    int pnoTemp = 0;
                    // Each column is compared row by row with its snapshot by position; a current
                    // row beyond the snapshot's length counts as a change. Loaded with 7 rows, the
                    // snapshot has five entries per column, so after the grid grows to 8 rows, row
                    // 7 has no entry and the prompt appears.
                    for (int j = 1; j < grid_PFC.Cols; j++)
                    {
                        i11 = 2;
                        pnoTemp = 0;
                        string tempstr = grid_PFC.Cell(i11, j).Text;
                        while (i11 < grid_PFC.Rows)
                        {
                            if (pnoTemp >= chkArr_Pno.Count)
                            {
                                found = true;
                                break;
                            }

                            if (j == 1)
                            {

                                if (!Convert.ToString(chkArr_Pno[pnoTemp]).Equals(grid_PFC.Cell(i11, j).Text))
                                {
                                    found = true;
                                    break;
                                }

                            }

                            if (j == 2)
                            {

                                if (!Convert.ToString(chkArr_srcVariation[pnoTemp]).Equals(grid_PFC.Cell(i11, j).Text))
                                {
                                    found = true;
                                    break;
                                }

                            }
                            if (j == 3)
                            {

                                if (!Convert.ToString(chkArr_ProcessDesc[pnoTemp]).Equals(grid_PFC.Cell(i11, j).Text))
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (j == 4)
                            {
                                // The symbol column compares image keys, so choosing or removing a
                                // symbol counts as a change even though the cell text is
                                // unchanged.
                                if (!Convert.ToString(chkArr_symbol[pnoTemp]).Equals(grid_PFC.Cell(i11, j).ImageKey))
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (j == 5)
                            {

                                if (!Convert.ToString(chkArr_deliverables[pnoTemp]).Equals(grid_PFC.Cell(i11, j).Text))
                                {
                                    found = true;
                                    break;
                                }

                            }
                            i11++;
                            pnoTemp++;
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                    // A difference leads to the save prompt.
                    if (found)
                    {
                        chk_change(toolid, typeid, sender, e);
                    }
                    // Nothing changed: the lock is released without asking.
                    else if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        con.deletelock(toolid, typeid).ExecuteNonQuery();
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        sqlcon.deletelock(toolid, typeid).ExecuteNonQuery();



                }
                else
                {
                    chk_change(toolid, typeid, sender, e);

                }
            }
        }

        /// <summary>
        /// Sets one report header cell's text, width, 0.65 height, centring and font; the caller
        /// sets its left edge and grey fill afterwards.
        /// </summary>
        private void setheader(StiTableCell headerCell, string headertext, double cellwidth)
        {
            headerCell.Text.Value = headertext;
            headerCell.Height = 0.65;
            headerCell.HorAlignment = StiTextHorAlignment.Center;
            headerCell.VertAlignment = StiVertAlignment.Center;
            headerCell.Width = cellwidth;
            headerCell.Font = new Font("Microsoft Sans Serif", 9);
        }

        private void grid_PFC_Click(object Sender, EventArgs e)
        {
           int i= grid_PFC.ActiveCell.Col;
           int j = grid_PFC.ActiveCell.Row;
        }
    }
}
