/*
 * Edits a single control plan in a FlexCell grid. The fixed top rows hold the title, the plan type
 * check boxes, the header fields and the column captions, and the data rows sit below them. Load
 * builds that layout and, when the settings ask for it, fills a stored plan from whichever back
 * end Properties.Settings.Default.Database names, checks the owner privilege and records an edit
 * lock. Save, Save As and Save and Close write the header record, the data rows and the core team
 * back, and the close handlers release the lock this form took. Other handlers manage rows, import
 * process steps from a PFMEA and build a Stimulsoft report from the grid's current text. The
 * static name and core team arrays and the flag fields tie these handlers together, so the order
 * Load, edit, save, close decides what gets written and unlocked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Threading;
using System.Globalization;
using FlexCell;
using SqlModule;
using AccessModule;


using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;


namespace FMEAWindows
{
    public partial class frmControlPlan : Form
    {
        /// <summary>
        /// Editor for one control plan. Tag holds the plan id once the plan exists in the database,
        /// and null means it has never been saved. opennewflag is true from that point on and makes
        /// Save update the plan instead of inserting a new one. flagclosed is true whenever this
        /// form does not own the plan's edit lock, either because it opened read-only or because it
        /// is already closing. The close paths remove the lock only while flagclosed is false. Each
        /// database step is chosen by Properties.Settings.Default.Database, "AccessDB" or "SqlDB";
        /// any other value skips that step.
        /// </summary>
        AccessDB con;
        /// <summary>
        /// The SQL helper is created for every instance, whichever back end is selected, while con
        /// is created only in the constructor. Each database step then calls whichever of the two
        /// the Database setting picks.
        /// </summary>
        SqlDBModule sqlcon = new SqlDBModule();
        /// <summary>
        /// These statics are shared by every open instance of the form. controlplan_num names the
        /// plan Load opens, Diagramname supplies the name for Save As, and userid and role are the
        /// index-aligned core team arrays that the save paths write back.
        /// </summary>
        public static string controlplan_num="";
        public static string Diagramname = "";
        /// <summary>
        /// userid holds user ids as strings, as Load builds them from the split of "5_9" style
        /// text. Save parses each one with int.Parse, so an entry that is not a whole number
        /// throws. It does so only after the master record and the data rows have already been
        /// written.
        /// </summary>
        public static string[] userid =null;
        /// <summary>
        /// Every save path reads role[count] for each index of userid, so role must have at least
        /// as many entries as userid. A shorter or null role array makes the team insert throw
        /// part-way, after the old team entries were deleted.
        /// </summary>
        public static string[] role= null;
        /// <summary>
        /// Only Load, for a requested stored plan, and a successful first Save set this to true. It
        /// switches Save between its insert and update branches, and it guards the lock removal in
        /// Close without saving, Save and Close, and FormClosing.
        /// </summary>
        public bool opennewflag = false;
        /// <summary>
        /// True only while Save and Close is running: btn_SaveandClose_Click sets it before calling
        /// Save and clears it again afterwards, whether or not the save succeeded.
        /// </summary>
        public bool flag = false;
        /// <summary>
        /// Every refusal or exception inside Save writes this as true, and Save never clears it.
        /// Save and Close and the close prompt clear it just before calling Save and read it right
        /// after, so an old value from a plain Save cannot cancel a later close.
        /// </summary>
        public bool flagsaveandclose = false;
        public bool flagclosed = false;
        public bool flagforduplicateid = false;
        public bool flagforinterface = false;
        /// <summary>
        /// Filled only when Load finds a lock entry for this plan. The update branch of Save shows
        /// this text instead of saving while lockedCP is true, so the user sees who holds the plan
        /// and since when.
        /// </summary>
        public string message = "";
        /// <summary>
        /// Set by Load's lock check when an entry for this plan exists, and cleared by Save As once
        /// this form has locked its copy. While it is true, the update branch of Save refuses at
        /// once, before any name or privilege check.
        /// </summary>
        public bool lockedCP = false;
        
        /// <summary>
        /// Kept from the constructor. It is passed on to the core team editor and the PFMEA import
        /// dialog, and the report uses it to choose between the INI logo path and the logo folder.
        /// </summary>
        public bool IscloudLogin;
        /// <summary>
        /// The report's data table. setdatacell reads cells from it by index, so the report must
        /// assign it and call CreateCell before the first setdatacell call.
        /// </summary>
        public StiTable stitable;
        public StiReport report;
        /// <summary>
        /// Pointed by the report at the first page of the report it is building. The data band, the
        /// table and the footer texts are all added to this page.
        /// </summary>
        public StiPage page;
        /// <summary>
        /// One INI file shared by all instances, found next to the executable. The report reads the
        /// company logo path from it when the login is not a cloud login and the back end is
        /// Access.
        /// </summary>
        public static Ini.IniFile ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
        public string companyLogo="";
        public string PartProcessNumber = "";
        public string ProcessNameOperationDescription = "";
        public string MachineDeviceJIGToolsForMFG = "";
        public string Characteristics = "";
        public string No = "";
        public string Product = "";
        public string Process = "";
        public string SpecialCharClass = "";
        public string Methods = "";
        public string ProductSpecificationTolerance = "";
        public string EvaluationMeasurementTechnique = "";
        public string Sample = "";
        public string Freq = "";
        public string ControlMethods = "";
        public string ReactionPlan = "";
        /// <summary>
        /// Index into stitable.Components of the next cell to fill. The report resets it to 0 and
        /// advances it once per header cell. setdatacell then advances it once per data cell, 14
        /// per table row.
        /// </summary>
        public int dataindex = 0;
        /// <summary>
        /// Passed to every setdatacell call. setdatacell looks up its own cell by index, so this
        /// field keeps the empty cell it was created with.
        /// </summary>
        public StiTableCell dataCell = new StiTableCell();
        /// <summary>
        /// Starts false and is set by any click on the grid, whether or not a value changes.
        /// FormClosing asks about saving only when it is true.
        /// </summary>
        public bool change_flag = false;
        /// <summary>
        /// Copies of the header cell texts as they stand at the end of Load, after any stored plan
        /// has been filled in. For a new plan they are all empty strings, and Load takes the plant
        /// approval text from (9,7).
        /// </summary>
        public string control_planNo = null,partNo_chnglevel=null,partName_desc=null,orgnization_plant=null,key_contact=null,core_team=null,orgination_plantApprovalDate=null,organizationcode=null,date_orig=null
            ,date_rev =null,customer_engApprovalDate=null,cust_qual_app=null,other_app=null;
        /// <summary>
        /// IsCloud picks the AccessDB constructor. The report also uses it to decide where the
        /// company logo is looked up.
        /// </summary>
        public frmControlPlan(bool IsCloud)
        {
            // Creates the designer controls, including grid_controlplan and cb_priviledge, which
            // Load later lays out and fills.
            InitializeComponent();
            
            IscloudLogin = IsCloud;
            // A local install uses the parameterless AccessDB constructor, and a cloud login
            // passes the flag on. The inner test repeats the outer one, so exactly one of the two
            // constructors runs for either value of IsCloud.
            if(!IscloudLogin)
                  con = new AccessDB();
            else
                  if(IscloudLogin)
                      con = new AccessDB(IscloudLogin);
        }

        /// <summary>
        /// Builds the fixed layout. Row 0 is hidden, rows 1–2 hold the title, rows 3–4 the type
        /// check boxes and their labels, rows 5–12 the header fields as label and value pairs, and
        /// rows 13–15 the column captions. Data starts at row 16. When asked to, Load then fills a
        /// stored plan, checks privilege and takes the edit lock.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            flagforinterface = true;
            // The core team statics start empty; an opened plan fills them below.
            userid = null;
            role = null;
            // The grid starts with 17 rows and 14 columns. Column 0 is a narrow margin 20 wide and
            // columns 1–13 hold content. Rows 1–15 form the fixed header, and row 16 is the first,
            // blank data row.
            grid_controlplan.Rows = 17;
            grid_controlplan.Cols = 14;

            grid_controlplan.Row(0).Visible = false;
            this.grid_controlplan.Column(0).Width = 20;

            // Wrapping is set on every cell that exists now. Rows added later by loading,
            // inserting or EnterRow get it only when Load's fill loop or LeaveCell sets it on
            // them.
            for (int i = 0; i < grid_controlplan.Rows; i++)
            {
                for (int j = 0; j < grid_controlplan.Cols; j++)
                {
                    grid_controlplan.Cell(i, j).WrapText = true;
                }
            }
            // AutoFit runs before any caption text is set, so it sizes the still-empty rows. Row
            // 15 is then given a fixed height of 25.
            for (int row = 0; row < grid_controlplan.Rows; row++)
            {
                grid_controlplan.Row(row).AutoFit();
            }
            grid_controlplan.Row(15).Height = 25;
            // Each SetCap call also sets its column's width, so columns 1–13 end up 60, 110, 80,
            // 35, 70, 70, 60, 110, 90, 50, 50, 80 and 120 wide. Group captions such as
            // Characteristics set only text, so their columns take their width from the SetCap on
            // the row below.
            SetCap(13, 1, 60, "Part/  Process Number");
            SetCap(13, 2, 110, "Process Name/ Operation Description");
            SetCap(13, 3, 80, "Machine, Device,JIG Tools For MFG");
            grid_controlplan.Cell(13, 4).Text = "Characteristics";
            grid_controlplan.Cell(13, 4).Alignment = AlignmentEnum.MiddleCenter;
            SetCap(14, 4, 35, "No.");
            SetCap(14, 5, 70, "Product");
            SetCap(14, 6, 70, "Process");
            SetCap(13, 7, 60, "Special Char Class");
            grid_controlplan.Cell(13, 8).Text = "Methods";
            grid_controlplan.Cell(13, 8).Alignment = AlignmentEnum.MiddleCenter;
            SetCap(14, 8, 110, "Product/Process    Specification/ Tolerance");
            SetCap(14, 9, 90, "Evaluation/   Measurement Technique");
            // Sample is a group caption over columns 10 and 11 on row 14. Its Size and Freq.
            // captions therefore sit on row 15, one row lower than the other sub-captions.
            grid_controlplan.Cell(14, 10).Text = "Sample";
            grid_controlplan.Cell(14, 10).Alignment = AlignmentEnum.MiddleCenter;
            SetCap(15, 10, 50, "Size");
            SetCap(15, 11, 50, "Freq.");
            SetCap(14, 12, 80, "Control Methods");
            SetCap(13, 13, 120, "Reaction Plan");

            // Rows 1–2 are split into three merged blocks: columns 1–3, the title block 4–10, and
            // 11–13. The title text and style are set on (1,4), the top-left cell of its merge,
            // because a merged range shows the text of that cell.
            grid_controlplan.Range(1, 1, 2, 3).Merge();
            grid_controlplan.Range(1, 4, 2, 10).Merge();
            grid_controlplan.Range(1, 11, 2, 13).Merge();
            grid_controlplan.Cell(1, 4).Text = "Control Plan";
            grid_controlplan.Cell(1, 4).FontBold = true;
            grid_controlplan.Cell(1, 4).FontSize = 16;
            grid_controlplan.Cell(1, 4).Alignment = AlignmentEnum.MiddleCenter;
            grid_controlplan.Cell(1, 4).Locked = true;

            // Columns 3 and 4 are merged in rows 3 and 4, so the Production box and its label span
            // two columns. The box is still addressed as (3,3) and its label as (4,3).
            grid_controlplan.Range(3, 3, 3, 4).Merge();
            grid_controlplan.Range(4, 3, 4, 4).Merge();
            // The three plan type boxes sit in columns 1–3 of row 3, and a checked box reads "1".
            // Save, Save As and the report each pair a checked box with the label in the same
            // column of row 4.
            grid_controlplan.Cell(3, 1).CellType = CellTypeEnum.CheckBox;
            grid_controlplan.Cell(3, 2).CellType = CellTypeEnum.CheckBox;
            grid_controlplan.Cell(3, 3).CellType = CellTypeEnum.CheckBox;

            grid_controlplan.Cell(4, 1).Text = "Prototype";
            grid_controlplan.Cell(4, 1).BackColor = Color.LightGray;
            grid_controlplan.Cell(4, 1).Alignment = AlignmentEnum.MiddleCenter;
            grid_controlplan.Cell(4, 1).ForeColor = Color.Black;
            grid_controlplan.Cell(4, 1).Locked = true;

            grid_controlplan.Cell(4, 2).Text = "Pre-Launch";
            grid_controlplan.Cell(4, 2).BackColor = Color.LightGray;
            grid_controlplan.Cell(4, 2).Alignment = AlignmentEnum.MiddleCenter;
            grid_controlplan.Cell(4, 2).ForeColor = Color.Black;
            grid_controlplan.Cell(4, 2).Locked = true;

            grid_controlplan.Cell(4, 3).Text = "Production";
            grid_controlplan.Cell(4, 3).BackColor = Color.LightGray;
            grid_controlplan.Cell(4, 3).Alignment = AlignmentEnum.MiddleCenter;
            grid_controlplan.Cell(4, 3).ForeColor = Color.Black;
            grid_controlplan.Cell(4, 3).Locked = true;

            // Everything to the right of the type labels, rows 3–4 and columns 5–13, is one merged
            // block. Its top-left cell (3,5) is locked further down, so the block takes no input.
            grid_controlplan.Range(3, 5, 4, 13).Merge();

            // Caption rows 13–15 are painted gray to match the header labels. Data rows are not
            // included, so rows inserted below keep their own colors.
            grid_controlplan.Range(13, 1, 15, 13).BackColor = Color.LightGray;
            // Keeps the header block and caption rows in view while the data rows scroll.
            grid_controlplan.FrozenRows = 15;

            // Each header field spans two rows: a gray, locked label merged over two columns and a
            // value cell merged beside it. Values are read from the top-left cells of their
            // merges: (5,3), (5,7), (7,3), (7,7), (9,3), (11,3) and (11,7).
            grid_controlplan.Range(5, 1, 6, 2).Merge();
            grid_controlplan.Range(5, 3, 6, 4).Merge();
            grid_controlplan.Cell(5, 1).Text = "Control Plan Number / Name :";
            grid_controlplan.Cell(5, 1).BackColor = Color.LightGray;
            grid_controlplan.Cell(5, 1).Locked = true;
            grid_controlplan.Cell(5, 1).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(5, 5, 6, 6).Merge();
            grid_controlplan.Range(5, 7, 6, 9).Merge();
            grid_controlplan.Cell(5, 5).Text = "Key Contact / Phone :";
            grid_controlplan.Cell(5, 5).BackColor = Color.LightGray;
            grid_controlplan.Cell(5, 5).Locked = true;
            grid_controlplan.Cell(5, 5).Alignment = AlignmentEnum.BottomLeft;

            // The date label spans columns 10–12 on a single row, and its value is the single cell
            // (5,13). Rows 5 and 6 therefore each carry one date, unlike the two-row fields to
            // their left.
            grid_controlplan.Range(5, 10, 5, 12).Merge();
            grid_controlplan.Range(5, 13, 5, 13).Merge();
            // Date values live in (5,13), (6,13), (7,13), (9,9), (9,13) and (11,13). Load fills
            // these cells and Save reads the same ones.
            grid_controlplan.Cell(5, 13).CellType = CellTypeEnum.Calendar;
            grid_controlplan.Cell(5, 10).Text = "Date (orig.) :";
            grid_controlplan.Cell(5, 10).BackColor = Color.LightGray;
            grid_controlplan.Cell(5, 10).Locked = true;
            grid_controlplan.Cell(5, 10).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(6, 10, 6, 12).Merge();
            grid_controlplan.Range(6, 13, 6, 13).Merge();
            grid_controlplan.Cell(6, 10).Text = "Date (Rev.) :";
            grid_controlplan.Cell(6, 10).BackColor = Color.LightGray;
            grid_controlplan.Cell(6, 13).CellType = CellTypeEnum.Calendar;
            grid_controlplan.Cell(6, 10).Locked = true;
            grid_controlplan.Cell(6, 10).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(7, 1, 8, 2).Merge();
            grid_controlplan.Range(7, 3, 8, 4).Merge();
            grid_controlplan.Cell(7, 1).Text = "Part Number / Latest Change Level :";
            grid_controlplan.Cell(7, 1).BackColor = Color.LightGray;
            grid_controlplan.Cell(7, 1).Locked = true;
            grid_controlplan.Cell(7, 1).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(7, 5, 8, 6).Merge();
            grid_controlplan.Range(7, 7, 8, 9).Merge();
            // The core team value (7,7) is a button cell. Clicking it raises ButtonClick, which
            // opens the core team editor and writes the chosen display names back into this cell.
            grid_controlplan.Cell(7, 7).CellType = CellTypeEnum.Button;
            grid_controlplan.Cell(7, 5).Text = "Core Team :";
            grid_controlplan.Cell(7, 5).BackColor = Color.LightGray;
            grid_controlplan.Cell(7, 5).Locked = true;
            grid_controlplan.Cell(7, 5).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(7, 10, 8, 12).Merge();
            grid_controlplan.Range(7, 13, 8, 13).Merge();
            grid_controlplan.Cell(7, 10).Text = "Customer Engineering Approval / Date (if Req'd.) :";
            grid_controlplan.Cell(7, 10).BackColor = Color.LightGray;
            grid_controlplan.Cell(7, 13).CellType = CellTypeEnum.Calendar;
            grid_controlplan.Cell(7, 10).Locked = true;
            grid_controlplan.Cell(7, 10).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(9, 1, 10, 2).Merge();
            grid_controlplan.Range(9, 3, 10, 4).Merge();
            grid_controlplan.Cell(9, 1).Text = "Part Name / Description :";
            grid_controlplan.Cell(9, 1).BackColor = Color.LightGray;
            grid_controlplan.Cell(9, 1).Locked = true;
            grid_controlplan.Cell(9, 1).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(9, 5, 10, 6).Merge();
            grid_controlplan.Range(9, 7, 10, 9).Merge();
            grid_controlplan.Cell(9, 5).Text = "Orgination / Plant Approval / Date :";
            grid_controlplan.Cell(9, 5).BackColor = Color.LightGray;
            // The plant approval value is merged over (9,7) to (10,9), but the calendar type,
            // Load's stored date and Save's date1 all use (9,9), a cell inside that merge.
            grid_controlplan.Cell(9, 9).CellType = CellTypeEnum.Calendar;
            grid_controlplan.Cell(9, 5).Locked = true;
            grid_controlplan.Cell(9, 5).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(9, 10, 10, 12).Merge();
            grid_controlplan.Range(9, 13, 10, 13).Merge();
            grid_controlplan.Cell(9, 10).Text = "Customer Quality Approval / Date (if Req'd.) :";
            grid_controlplan.Cell(9, 10).BackColor = Color.LightGray;
            grid_controlplan.Cell(9, 13).CellType = CellTypeEnum.Calendar;
            grid_controlplan.Cell(9, 10).Locked = true;
            grid_controlplan.Cell(9, 10).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(11, 1, 12, 2).Merge();
            grid_controlplan.Range(11, 3, 12, 4).Merge();
            grid_controlplan.Cell(11, 1).Text = "Orignization / Plant :";
            grid_controlplan.Cell(11, 1).BackColor = Color.LightGray;
            grid_controlplan.Cell(11, 1).Locked = true;
            grid_controlplan.Cell(11, 1).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(11, 5, 12, 6).Merge();
            grid_controlplan.Range(11, 7, 12, 9).Merge();
            grid_controlplan.Cell(11, 5).Text = "Organization Code :";
            grid_controlplan.Cell(11, 5).BackColor = Color.LightGray;
            grid_controlplan.Cell(11, 5).Locked = true;
            grid_controlplan.Cell(11, 5).Alignment = AlignmentEnum.BottomLeft;

            grid_controlplan.Range(11, 10, 12, 12).Merge();
            grid_controlplan.Range(11, 13, 12, 13).Merge();
            grid_controlplan.Cell(11, 10).Text = "Other Approval / Date (if Req'd.) :";
            grid_controlplan.Cell(11, 10).BackColor = Color.LightGray;
            grid_controlplan.Cell(11, 13).CellType = CellTypeEnum.Calendar;
            grid_controlplan.Cell(11, 10).Locked = true;
            grid_controlplan.Cell(11, 10).Alignment = AlignmentEnum.BottomLeft;

            // Caption merges: columns 0–3 each span rows 13–15, and Characteristics spans columns
            // 4–6 on row 13. No., Product and Process are each merged over rows 14–15 below it.
            for (int col = 0; col <= 3; col++)
            {
                grid_controlplan.Range(13, col, 15, col).Merge();
            }
            grid_controlplan.Range(13, 4, 13, 6).Merge();
            for (int col = 4; col <= 6; col++)
            {
                grid_controlplan.Range(14, col, 15, col).Merge();
            }
            grid_controlplan.Range(13, 7, 15, 7).Merge();


            // Methods spans columns 8–12 on row 13. Below it, columns 8, 9 and 12 each span rows
            // 14–15, while Sample spans 10–11 on row 14 only, which leaves Size and Freq. on row
            // 15.
            grid_controlplan.Range(13, 8, 13, 12).Merge();
            grid_controlplan.Range(14, 8, 15, 8).Merge();
            grid_controlplan.Range(14, 9, 15, 9).Merge();
            grid_controlplan.Range(14, 10, 14, 11).Merge();
            grid_controlplan.Range(14, 12, 15, 12).Merge();

            grid_controlplan.Range(13, 13, 15, 13).Merge();

            // Labels, title and captions are locked, so only value cells take input.
            grid_controlplan.Range(13, 1, 15, 13).Locked = true;
            // The title rows are locked across all 13 content columns, including the side blocks
            // that hold no text, so no title cell takes input.
            grid_controlplan.Range(1, 1, 2, 13).Locked = true;
            grid_controlplan.Cell(3, 5).Locked = true;

            // Settings cnt == 1 asks for the stored plan named by controlplan_num to be opened. It
            // is reset here and again after Load, so the next form opens empty unless it is asked
            // again.
            if (Properties.Settings.Default.cnt == 1)
            {
                // opennewflag is set before anything is read. The form therefore treats the plan
                // as stored, and Save updates rather than inserts, even if the reads below find no
                // record.
                opennewflag = true;
                Properties.Settings.Default.cnt = 0;
                // The plan name is shown with any stored "__" turned back into a quote. The
                // lookups below turn it back the other way before querying.
                grid_controlplan.Cell(5, 3).Text = ReplaceUnderscore_SingleQuotes(controlplan_num.ToString());
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Read_CPMaster finds the plan by its stored name. If more than one record
                    // comes back, each overwrites the header cells and the privilege combo, so the
                    // last record read wins.
                    OleDbDataReader dr = con.Read_CPMaster(ReplaceSingleQuotes_Underscore (controlplan_num));
                    // 1 Feb 1900 is the placeholder the save code writes, as "2/1/1900", for an
                    // empty date. Dates equal to it are left blank here, so the placeholder in
                    // Save and this value must change together.
                    DateTime value = new DateTime(1900, 2, 1);
                    while (dr.Read())
                    {
                        // CPType holds the label text from row 4: "Prototype", "Pre-Launch" or
                        // "Production". Renaming a label in row 4 changes what Save stores and
                        // what this matching finds.
                        if (dr["CPType"].ToString() == "Prototype") grid_controlplan.Cell(3, 1).Text = "1";
                        if (dr["CPType"].ToString() == "Pre-Launch") grid_controlplan.Cell(3, 2).Text = "1";
                        if (dr["CPType"].ToString() == "Production") grid_controlplan.Cell(3, 3).Text = "1";
                        grid_controlplan.Cell(7, 3).Text = ReplaceUnderscore_SingleQuotes(dr["PartNumber"].ToString());
                        grid_controlplan.Cell(7, 3).WrapText = true;
                        grid_controlplan.Cell(9, 3).Text = ReplaceUnderscore_SingleQuotes(dr["PartName"].ToString());
                        grid_controlplan.Cell(9, 3).WrapText = true;
                        grid_controlplan.Cell(11, 3).Text = ReplaceUnderscore_SingleQuotes(dr["Organization"].ToString());
                        grid_controlplan.Cell(11, 3).WrapText = true;
                        grid_controlplan.Cell(11, 7).Text = ReplaceUnderscore_SingleQuotes(dr["OrgCode"].ToString());
                        grid_controlplan.Cell(11, 7).WrapText = true;
                        grid_controlplan.Cell(5, 7).Text = ReplaceUnderscore_SingleQuotes(dr["KeyContact"].ToString());
                        grid_controlplan.Cell(5, 7).WrapText = true;
                        // Access values are parsed and compared as DateTime values, so the
                        // placeholder is recognised whatever text form the driver returns. A value
                        // that cannot be parsed throws, and Load stops at that point.
                        if(value != Convert.ToDateTime(dr["OrgApprovalDate"].ToString()))
                            grid_controlplan.Cell(9, 9).Text = (Convert.ToDateTime(dr["OrgApprovalDate"].ToString())).ToShortDateString();
                        if (value != Convert.ToDateTime(dr["OriginalDate"].ToString()))
                            grid_controlplan.Cell(5, 13).Text = (Convert.ToDateTime(dr["OriginalDate"].ToString())).ToShortDateString();
                        if (value != Convert.ToDateTime(dr["RevisionDate"].ToString()))
                            grid_controlplan.Cell(6, 13).Text = (Convert.ToDateTime(dr["RevisionDate"].ToString())).ToShortDateString();
                        if (value != Convert.ToDateTime(dr["EnggApprovalDate"].ToString()))
                            grid_controlplan.Cell(7, 13).Text = (Convert.ToDateTime(dr["EnggApprovalDate"].ToString())).ToShortDateString();
                        if (value != Convert.ToDateTime(dr["QualityApprovalDate"].ToString()))
                            grid_controlplan.Cell(9, 13).Text = (Convert.ToDateTime(dr["QualityApprovalDate"].ToString())).ToShortDateString();
                        if (value != Convert.ToDateTime(dr["OtherApprovalDate"].ToString()))
                            grid_controlplan.Cell(11, 13).Text = (Convert.ToDateTime(dr["OtherApprovalDate"].ToString())).ToShortDateString();
                        // Priviledge is stored as the combo index: 0 is "Owner can edit" and 1 is
                        // "All can edit".
                        cb_priviledge.SelectedIndex = Convert.ToInt32(dr["Priviledge"].ToString());

                    }
                    dr.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL branch reads the same columns into the same cells as the Access
                    // branch. It differs only in how it recognises the date placeholder, as the
                    // comment further down notes.
                    System.Data.SqlClient.SqlDataReader dr = sqlcon.Read_CPMaster(ReplaceSingleQuotes_Underscore(controlplan_num));
                    DateTime value = new DateTime(1900, 2, 1);
                    while (dr.Read())
                    {
                        if (dr["CPType"].ToString() == "Prototype") grid_controlplan.Cell(3, 1).Text = "1";
                        if (dr["CPType"].ToString() == "Pre-Launch") grid_controlplan.Cell(3, 2).Text = "1";
                        if (dr["CPType"].ToString() == "Production") grid_controlplan.Cell(3, 3).Text = "1";
                        grid_controlplan.Cell(7, 3).Text = ReplaceUnderscore_SingleQuotes(dr["PartNumber"].ToString());
                        grid_controlplan.Cell(7, 3).WrapText = true;
                        grid_controlplan.Cell(9, 3).Text = ReplaceUnderscore_SingleQuotes(dr["PartName"].ToString());
                        grid_controlplan.Cell(9, 3).WrapText = true;
                        grid_controlplan.Cell(11, 3).Text = ReplaceUnderscore_SingleQuotes(dr["Organization"].ToString());
                        grid_controlplan.Cell(11, 3).WrapText = true;
                        grid_controlplan.Cell(11, 7).Text = ReplaceUnderscore_SingleQuotes(dr["OrgCode"].ToString());
                        grid_controlplan.Cell(11, 7).WrapText = true;
                        grid_controlplan.Cell(5, 7).Text = ReplaceUnderscore_SingleQuotes(dr["KeyContact"].ToString());
                        grid_controlplan.Cell(5, 7).WrapText = true;
                        // Compares formatted text rather than DateTime values. The placeholder is
                        // recognised only when both sides format the same way under the current
                        // culture.
                        if (value.ToString() != dr["OrgApprovalDate"].ToString())
                            grid_controlplan.Cell(9, 9).Text = (Convert.ToDateTime(dr["OrgApprovalDate"].ToString())).ToShortDateString();
                        if (value.ToString() != dr["OriginalDate"].ToString())
                            grid_controlplan.Cell(5, 13).Text = (Convert.ToDateTime(dr["OriginalDate"].ToString())).ToShortDateString();
                        if (value.ToString() != dr["RevisionDate"].ToString())
                            grid_controlplan.Cell(6, 13).Text = (Convert.ToDateTime(dr["RevisionDate"].ToString())).ToShortDateString();
                        if (value.ToString() != dr["EnggApprovalDate"].ToString())
                            grid_controlplan.Cell(7, 13).Text = (Convert.ToDateTime(dr["EnggApprovalDate"].ToString())).ToShortDateString();
                        if (value.ToString() != dr["QualityApprovalDate"].ToString())
                            grid_controlplan.Cell(9, 13).Text = (Convert.ToDateTime(dr["QualityApprovalDate"].ToString())).ToShortDateString();
                        if (value.ToString() != dr["OtherApprovalDate"].ToString())
                            grid_controlplan.Cell(11, 13).Text = (Convert.ToDateTime(dr["OtherApprovalDate"].ToString())).ToShortDateString();
                        cb_priviledge.SelectedIndex = Convert.ToInt32(dr["Priviledge"].ToString());

                    }
                    dr.Close();
                }

                // Readers are forward-only, so the rows are counted first to size the grid and
                // then read again to fill it.
                int id = 0;
                int cnt = 1;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // getCPID turns the stored name into the plan id. That id keys the data row
                    // reads, the owner and privilege check, and the lock entries below.
                    id = con.getCPID(ReplaceSingleQuotes_Underscore(controlplan_num));
                    OleDbDataReader OLEdr = con.Read_CPData(id);
                    while (OLEdr.Read())
                        cnt++;
                    OLEdr.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    id = sqlcon.getCPID(ReplaceSingleQuotes_Underscore(controlplan_num));
                    System.Data.SqlClient.SqlDataReader SQLdr = sqlcon.Read_CPData(id);
                    while (SQLdr.Read())
                        cnt++;
                    SQLdr.Close();
                }
                // Sizes the grid for the stored rows. Rows 0–15 are the header block and captions,
                // data starts at row 16, and one blank row is kept at the end. cnt starts at 1 and
                // gains one per stored row, so Rows = records + 17. Example: 3 records give cnt =
                // 4 and Rows = 20. Data fills rows 16–18 and row 19 stays blank.
                grid_controlplan.Rows = cnt + 2 + 14;

                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The second pass reads the same rows in the same order and fills one grid row
                    // per record. With n records it fills rows 16 to 15 + n, the rows the resize
                    // above made room for.
                    OleDbDataReader dr1 = con.Read_CPData(id);
                    // Data rows start at 16, directly below the caption rows 13–15.
                    int cnt1 = 16;
                    while (dr1.Read())
                    {
                        // Columns 1–13 receive PartProcNo, ProcOperDesc, Machine, ChartNo,
                        // CharProduct, CharProcess, SplCharClass, SpecTolerance, MeasTechnique,
                        // SampleSize, SampleFrequency, ControlMethod and ReactionPlan in that
                        // order. Save passes cells 1–13 back in the same order.
                        grid_controlplan.Cell(cnt1, 1).Text = ReplaceUnderscore_SingleQuotes(dr1["PartProcNo"].ToString());
                        grid_controlplan.Cell(cnt1, 1).WrapText = true;
                        grid_controlplan.Cell(cnt1, 2).Text = ReplaceUnderscore_SingleQuotes(dr1["ProcOperDesc"].ToString());
                        grid_controlplan.Cell(cnt1, 2).WrapText = true;
                        grid_controlplan.Cell(cnt1, 3).Text = ReplaceUnderscore_SingleQuotes(dr1["Machine"].ToString());
                        grid_controlplan.Cell(cnt1, 3).WrapText = true;
                        grid_controlplan.Cell(cnt1, 4).Text = ReplaceUnderscore_SingleQuotes(dr1["ChartNo"].ToString());
                        grid_controlplan.Cell(cnt1, 4).WrapText = true;
                        grid_controlplan.Cell(cnt1, 5).Text = ReplaceUnderscore_SingleQuotes(dr1["CharProduct"].ToString());
                        grid_controlplan.Cell(cnt1, 5).WrapText = true;
                        grid_controlplan.Cell(cnt1, 6).Text = ReplaceUnderscore_SingleQuotes(dr1["CharProcess"].ToString());
                        grid_controlplan.Cell(cnt1, 6).WrapText = true;
                        grid_controlplan.Cell(cnt1, 7).Text = ReplaceUnderscore_SingleQuotes(dr1["SplCharClass"].ToString());
                        grid_controlplan.Cell(cnt1, 7).WrapText = true;
                        grid_controlplan.Cell(cnt1, 8).Text = ReplaceUnderscore_SingleQuotes(dr1["SpecTolerance"].ToString());
                        grid_controlplan.Cell(cnt1, 8).WrapText = true;
                        grid_controlplan.Cell(cnt1, 9).Text = ReplaceUnderscore_SingleQuotes(dr1["MeasTechnique"].ToString());
                        grid_controlplan.Cell(cnt1, 9).WrapText = true;
                        grid_controlplan.Cell(cnt1, 10).Text = ReplaceUnderscore_SingleQuotes(dr1["SampleSize"].ToString());
                        grid_controlplan.Cell(cnt1, 10).WrapText = true;
                        grid_controlplan.Cell(cnt1, 11).Text = ReplaceUnderscore_SingleQuotes(dr1["SampleFrequency"].ToString());
                        grid_controlplan.Cell(cnt1, 11).WrapText = true;
                        grid_controlplan.Cell(cnt1, 12).Text = ReplaceUnderscore_SingleQuotes(dr1["ControlMethod"].ToString());
                        grid_controlplan.Cell(cnt1, 12).WrapText = true;
                        grid_controlplan.Cell(cnt1, 13).Text = ReplaceUnderscore_SingleQuotes(dr1["ReactionPlan"].ToString());
                        grid_controlplan.Cell(cnt1, 13).WrapText = true;
                        // Each filled row is refit after its cells are set, so wrapped text in any
                        // of its 13 columns is fully visible.
                        grid_controlplan.Row(cnt1).AutoFit();
                        cnt1++;
                    }
                    dr1.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlDataReader dr1 = sqlcon.Read_CPData(id);
                    int cnt1 = 16;
                    while (dr1.Read())
                    {
                        grid_controlplan.Cell(cnt1, 1).Text = ReplaceUnderscore_SingleQuotes(dr1["PartProcNo"].ToString());
                        grid_controlplan.Cell(cnt1, 1).WrapText = true;
                        grid_controlplan.Cell(cnt1, 2).Text = ReplaceUnderscore_SingleQuotes(dr1["ProcOperDesc"].ToString());
                        grid_controlplan.Cell(cnt1, 2).WrapText = true;
                        grid_controlplan.Cell(cnt1, 3).Text = ReplaceUnderscore_SingleQuotes(dr1["Machine"].ToString());
                        grid_controlplan.Cell(cnt1, 3).WrapText = true;
                        grid_controlplan.Cell(cnt1, 4).Text = ReplaceUnderscore_SingleQuotes(dr1["ChartNo"].ToString());
                        grid_controlplan.Cell(cnt1, 4).WrapText = true;
                        grid_controlplan.Cell(cnt1, 5).Text = ReplaceUnderscore_SingleQuotes(dr1["CharProduct"].ToString());
                        grid_controlplan.Cell(cnt1, 5).WrapText = true;
                        grid_controlplan.Cell(cnt1, 6).Text = ReplaceUnderscore_SingleQuotes(dr1["CharProcess"].ToString());
                        grid_controlplan.Cell(cnt1, 6).WrapText = true;
                        grid_controlplan.Cell(cnt1, 7).Text = ReplaceUnderscore_SingleQuotes(dr1["SplCharClass"].ToString());
                        grid_controlplan.Cell(cnt1, 7).WrapText = true;
                        grid_controlplan.Cell(cnt1, 8).Text = ReplaceUnderscore_SingleQuotes(dr1["SpecTolerance"].ToString());
                        grid_controlplan.Cell(cnt1, 8).WrapText = true;
                        grid_controlplan.Cell(cnt1, 9).Text = ReplaceUnderscore_SingleQuotes(dr1["MeasTechnique"].ToString());
                        grid_controlplan.Cell(cnt1, 9).WrapText = true;
                        grid_controlplan.Cell(cnt1, 10).Text = ReplaceUnderscore_SingleQuotes(dr1["SampleSize"].ToString());
                        grid_controlplan.Cell(cnt1, 10).WrapText = true;
                        grid_controlplan.Cell(cnt1, 11).Text = ReplaceUnderscore_SingleQuotes(dr1["SampleFrequency"].ToString());
                        grid_controlplan.Cell(cnt1, 11).WrapText = true;
                        grid_controlplan.Cell(cnt1, 12).Text = ReplaceUnderscore_SingleQuotes(dr1["ControlMethod"].ToString());
                        grid_controlplan.Cell(cnt1, 12).WrapText = true;
                        grid_controlplan.Cell(cnt1, 13).Text = ReplaceUnderscore_SingleQuotes(dr1["ReactionPlan"].ToString());
                        grid_controlplan.Cell(cnt1, 13).WrapText = true;
                        grid_controlplan.Row(cnt1).AutoFit();
                        cnt1++;
                    }
                    dr1.Close();
                }

                
                // After filling, the rows are re-ordered by column 1. Grid order then follows
                // Part/Process Number rather than the stored row order.
                this.grid_controlplan.AllowUserSort = true;
                this.grid_controlplan.Column(1).Sort(SortEnum.Ascending);

                StringBuilder ids = new StringBuilder();
                StringBuilder roles = new StringBuilder();
                StringBuilder fullnames = new StringBuilder();
                // Needs the plan id in Tag. ids collects display names for cell (7,7). roles
                // collects user ids and fullnames collects the Role column. These become the
                // static userid and role arrays, paired by index, which Save writes back.
                if (this.Tag != null)
                {
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The team is read by the id held in Tag, which Load never sets, rather
                        // than by the id found from the name above. For a plan opened this way,
                        // Tag must already hold that id.
                        OleDbDataReader dr = con.readCoreTeamCP(Convert.ToInt32(this.Tag));
                        while (dr.Read())
                        {
                            ids.Append(ReplaceUnderscore_SingleQuotes(dr["DisplayName"].ToString()) + ", ");
                            // The user id is found from the display name, so two users sharing a
                            // display name resolve to the same id.
                            int uid = con.readUserID(ReplaceSingleQuotes_Underscore(dr["DisplayName"].ToString()));
                            // uid goes into the builder named roles and the Role column into
                            // fullnames. After the split, userid therefore holds ids and role
                            // holds role names, although the builder names suggest the opposite.
                            roles.Append(uid.ToString() + "_");
                            fullnames.Append(dr["Role"].ToString() + "_");
                        }
                        dr.Close();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        System.Data.SqlClient.SqlDataReader dr = sqlcon.readCoreTeamCP(Convert.ToInt32(this.Tag));
                        // The core team rows are buffered into a DataTable first. The readUserID
                        // call for each row therefore runs only after the team reader has been
                        // read to the end.
                        DataTable dtResult = new DataTable();
                        dtResult.Load(dr);
                        foreach (DataRow DR in dtResult.Rows)
                        {
                            ids.Append(ReplaceUnderscore_SingleQuotes(DR["DisplayName"].ToString()) + ", ");
                            int uid = sqlcon.readUserID(ReplaceSingleQuotes_Underscore(DR["DisplayName"].ToString()));
                            roles.Append(uid.ToString() + "_");
                            fullnames.Append(DR["Role"].ToString() + "_");
                        }
                        dr.Close();
                        sqlcon.CloseConnection();
                    }
                    if (ids.Length > 0)
                    {
                        // Drops the trailing ", " left by the loop.
                        ids.Remove(ids.Length - 2, 2);
                    }
                    if (roles.Length > 0)
                    {
                        // Drops the trailing '_' before splitting. Example: ids 5 and 9 give
                        // "5_9_", then "5_9", then ["5", "9"]. Role values must not contain '_',
                        // or they split into extra entries and no longer line up with userid.
                        roles.Remove(roles.Length - 1, 1);
                        userid = roles.ToString().Split('_');
                    }
                    if (fullnames.Length > 0)
                    {
                        fullnames.Remove(fullnames.Length - 1, 1);
                        role = fullnames.ToString().Split('_');
                    }
                    // With no team members, (7,7) is set to an empty string and userid and role
                    // stay null. Save then leaves the stored team untouched instead of clearing
                    // it.
                    grid_controlplan.Cell(7, 7).Text = ids.ToString();
                    grid_controlplan.Cell(7, 7).WrapText = true;
                }
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The owner and privilege are read by the plan's stored name, which getCPName
                    // returns for the id.
                    OleDbDataReader dr = con.Read_CPMaster(con.getCPName(id));
                    // Only the first record is read. Its Priviledge and UserID decide whether this
                    // user may edit the plan and change who may edit it.
                    if (dr.Read())
                    {
                        // The local userid declared here hides the static array of the same name.
                        // The static array keeps the core team ids loaded above.
                        int pr = -1;
                        int userid = 0;
                        pr = Convert.ToInt32(dr["Priviledge"].ToString());
                        userid = Convert.ToInt32(dr["UserID"].ToString());
                        // Only the owner, the UserID stored with the plan, may change the
                        // privilege. Anyone else with "Owner can edit" (index 0) gets the plan
                        // read-only. Setting flagclosed stops the lock below from being taken and
                        // keeps the close handlers from removing someone else's lock.
                        // cb_priviledge was set from this same record's Priviledge column above,
                        // so SelectedIndex equals pr.
                        if (userid != Properties.Settings.Default.UserID)
                        {
                            if (cb_priviledge.SelectedIndex == 0)
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(con.getCPName(Convert.ToInt32(this.Tag)));
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(con.getCPName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Control Plan", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                this.flagclosed = true;
                            }
                            else
                            {
                                // With "All can edit", another user keeps editing rights and goes
                                // on to take the lock below, but the privilege box stays disabled
                                // for them.
                                cb_priviledge.Enabled = false;
                                this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(con.getCPName(Convert.ToInt32(this.Tag)));
                            }
                        }
                        else
                        {
                            // The owner opens the plan with the privilege box enabled and can
                            // switch it between "Owner can edit" and "All can edit".
                            this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(con.getCPName(Convert.ToInt32(this.Tag)));
                            cb_priviledge.Enabled = true;
                        }
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL branch buffers the master rows and applies the same owner test to
                    // each one. A name that matches several records repeats the test, and possibly
                    // the read-only message, once per record.
                    System.Data.SqlClient.SqlDataReader dr = sqlcon.Read_CPMaster(sqlcon.getCPName(id));
                    DataTable dtResult = new DataTable();
                    dtResult.Load(dr);
                    foreach (DataRow DR in dtResult.Rows)
                    {
                        int pr = -1;
                        int userid = 0;
                        pr = Convert.ToInt32(DR["Priviledge"].ToString());
                        userid = Convert.ToInt32(DR["UserID"].ToString());
                        if (userid != Properties.Settings.Default.UserID)
                        {
                            if (cb_priviledge.SelectedIndex == 0)
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(Convert.ToInt32(this.Tag)));
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Control Plan", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                this.flagclosed = true;
                            }
                            else
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(Convert.ToInt32(this.Tag)));
                            }
                        }
                        else
                        {
                            this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(Convert.ToInt32(this.Tag)));
                            cb_priviledge.Enabled = true;
                        }
                    }
                    dr.Close();

                }


                    // headerID 3 is passed with every lock insert and delete in this form. A lock
                    // entry is found by plan id together with this value, so every call must use
                    // the same number.
                    int headerID = 3;
                    // A form that opened read-only for lack of privilege skips locking, so it
                    // never creates or removes a lock entry.
                    if (!flagclosed)
                    {
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Two readers run the same query. The first only tests whether any
                            // entry exists under headerID; the second walks the entries.
                            OleDbDataReader dr = con.Read_Alllock(headerID, id);
                            OleDbDataReader dr1 = con.Read_Alllock(headerID, id);
                            if (dr.Read())
                            {
                                // lockcnt becomes 1 as soon as an entry for a different plan is
                                // read, and the insert after the loop depends only on it. Example:
                                // entries for plans 7 and 12 while opening plan 9 give lockcnt 1,
                                // and a new entry for plan 9 is written.
                                int lockcnt = 0;
                                while (dr1.Read())
                                {
                                    int toolid = Convert.ToInt32(dr1["ToolID"].ToString());
                                    // The stored time is parsed under the thread's current
                                    // culture. An entry whose text cannot be parsed throws, and
                                    // Load stops there.
                                    DateTime value = Convert.ToDateTime(dr1["ToolDateTime"].ToString());
                                    int userid = Convert.ToInt32(dr1["ToolUserID"].ToString());
                                    string name = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));

                                    // Any entry whose ToolID is this plan marks it as being
                                    // edited, even one written by the current user. ToolUserID is
                                    // used only for the name and time in the message.
                                    if (toolid == id)
                                    {
                                        flagclosed = true;
                                        lockedCP = true;
                                        MessageBox.Show("This Control Plan '" + ReplaceUnderscore_SingleQuotes(con.getCPName(id)) + "' is being edited by '" + name.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        // The text kept in message is shown again when a save is
                                        // refused, because lockedCP is set.
                                        message = "Read only - Control Plan being edited by " + name.ToString() + " Since " + value.ToShortDateString() + " " + value.ToShortTimeString() + ".";
                                        break;
                                    }
                                    else if (toolid != id)
                                    {
                                        lockcnt = 1;
                                    }
                                }

                                if (lockcnt == 1)
                                {
                                    // The timestamp text comes from now.ToString() in whatever
                                    // culture the thread has at this moment. The en-US switch runs
                                    // only at the end of Load, so the machine's format applies
                                    // unless an earlier Load on this thread already switched it.
                                    DateTime now = DateTime.Now;
                                    // The Windows login name is stored with the entry, next to the
                                    // application user id taken from the settings.
                                    String name = System.Environment.UserName;
                                    OleDbCommand cmd_Alllock = con.InsertLockentry(id, headerID, Properties.Settings.Default.UserID, now.ToString(), name);
                                    cmd_Alllock.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                // No lock entries at all under headerID, so this form takes the
                                // lock for the plan.
                                DateTime now = DateTime.Now;
                                String name = System.Environment.UserName;
                                OleDbCommand cmd_Alllock = con.InsertLockentry(id, headerID, Properties.Settings.Default.UserID, now.ToString(), name);
                                cmd_Alllock.ExecuteNonQuery();
                            }
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB") 
                        {
                            // The SQL branch buffers both result sets into DataTables before
                            // testing them. After that, its logic matches the Access branch step
                            // for step.
                            System.Data.SqlClient.SqlDataReader dr = sqlcon.Read_Alllock(headerID, id);
                            System.Data.DataTable dtResult = new DataTable();
                            dtResult.Load(dr);
                            System.Data.SqlClient.SqlDataReader dr1 = sqlcon.Read_Alllock(headerID, id);
                            System.Data.DataTable dtResult1 = new DataTable();
                            dtResult1.Load(dr1);
                            if (dtResult.Rows.Count>0)
                            {
                                int lockcnt = 0;                                
                                foreach (DataRow DR in dtResult1.Rows)
                                {
                                    int toolid = Convert.ToInt32(DR["ToolID"].ToString());
                                    DateTime value = Convert.ToDateTime(DR["ToolDateTime"].ToString());
                                    int userid = Convert.ToInt32(DR["ToolUserID"].ToString());
                                    string name = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));

                                    if (toolid == id)
                                    {
                                        flagclosed = true;
                                        lockedCP = true;
                                        MessageBox.Show("This Control Plan '" + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(id)) + "' is being edited by '" + name.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        message = "Read only - Control Plan being edited by " + name.ToString() + " Since " + value.ToShortDateString() + " " + value.ToShortTimeString() + ".";
                                        break;
                                    }
                                    else if (toolid != id)
                                    {
                                        lockcnt = 1;
                                    }
                                }

                                if (lockcnt == 1)
                                {
                                    DateTime now = DateTime.Now;
                                    String name = System.Environment.UserName;
                                    System.Data.SqlClient.SqlCommand cmd_Alllock = sqlcon.InsertLockentry(id, headerID, Properties.Settings.Default.UserID, now.ToString(), name);
                                    cmd_Alllock.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                DateTime now = DateTime.Now;
                                String name = System.Environment.UserName;
                                System.Data.SqlClient.SqlCommand cmd_Alllock = sqlcon.InsertLockentry(id, headerID, Properties.Settings.Default.UserID, now.ToString(), name);
                                cmd_Alllock.ExecuteNonQuery();
                            }
                        }
                    }

            }
            // The request is cleared on every Load, including when no stored plan was requested. A
            // later form therefore opens empty unless cnt is set to 1 again.
            Properties.Settings.Default.cnt = 0;
            flagforinterface = false;

            // Demo mode turns off all three save paths: Save, Save As, and Save and Close.
            if (Properties.Settings.Default.DemoMode)
            {
                btn_SaveCP.Enabled = false;
                btn_SaveAs.Enabled = false;
                btn_SaveandClose.Enabled = false;
            }
            control_planNo = grid_controlplan.Cell(5, 3).Text;
            partNo_chnglevel = grid_controlplan.Cell(7, 3).Text;
            partName_desc = grid_controlplan.Cell(9, 3).Text;
            orgnization_plant = grid_controlplan.Cell(11, 3).Text;
            key_contact = grid_controlplan.Cell(5, 7).Text;
            core_team= grid_controlplan.Cell(7, 7).Text;
            orgination_plantApprovalDate =grid_controlplan.Cell(9, 7).Text;
            organizationcode = grid_controlplan.Cell(11, 7).Text;
            date_orig= grid_controlplan.Cell(5, 13).Text;
            date_rev = grid_controlplan.Cell(6, 13).Text;
            customer_engApprovalDate =grid_controlplan.Cell(7, 13).Text;
            cust_qual_app = grid_controlplan.Cell(9, 13).Text;
            other_app = grid_controlplan.Cell(11, 13).Text;
            // From here on, every date parse and format on this thread uses month-first en-US
            // order. That covers the "2/1/1900" placeholder, ToShortDateString in the grid and the
            // lock timestamps from now.ToString(). It takes effect at the end of Load, after the
            // stored dates above have been read.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            
        }
        /// <summary>
        /// Sets the column width as well as the caption, so each column's width comes from the
        /// SetCap call that names it.
        /// </summary>
        private void SetCap(int rowIndex, int colIndex, short colWidth, string colText)
        {
            // Width is set on the whole column. If two SetCap calls ever named the same column,
            // the later call would decide its width.
            grid_controlplan.Column(colIndex).Width = colWidth;
            grid_controlplan.Cell(rowIndex, colIndex).Text = colText;
            grid_controlplan.Cell(rowIndex, colIndex).Alignment = AlignmentEnum.MiddleCenter;
            grid_controlplan.Cell(rowIndex, colIndex).WrapText = true;
        }

        /// <summary>
        /// Inserts only below the caption block. The menu itself appears only from row 16, so
        /// caption rows never shift.
        /// </summary>
        private void insertRowAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // ActiveCell is null when no cell has been selected. In that case nothing is
                // inserted and only the hint is shown.
                if (grid_controlplan.ActiveCell == null)
                {
                    MessageBox.Show("Select atleast one cell.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    int rowindex = grid_controlplan.ActiveCell.Row;
                    if (rowindex > 14)
                    {
                        // InsertRow puts the new row at the active row's index, so the active row
                        // and everything below it move down by one. The new row is then given
                        // height 18 and painted white in columns 1–13.
                        grid_controlplan.InsertRow(rowindex, 1);
                        grid_controlplan.Row(rowindex).Height = 18;
                        grid_controlplan.Range(rowindex, 1, rowindex, 13).BackColor = Color.White;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts one row directly beneath the active data row. Unlike the insert-above handler,
        /// it does not set the new row's background color.
        /// </summary>
        private void insertRowBelowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (grid_controlplan.ActiveCell == null)
                {
                    MessageBox.Show("Please select Atleast One Cell.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    int rowindex = grid_controlplan.ActiveCell.Row;
                    if (rowindex > 14)
                    {
                        // Moving the index down by one puts the new row beneath the active row.
                        // When the active row is the spare last row, the new row becomes the last
                        // row instead.
                        rowindex++;
                        grid_controlplan.InsertRow(rowindex, 1);
                        grid_controlplan.Row(rowindex).Height = 18;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A right-click selects columns 1–13 of the clicked row, so cut, copy, paste and delete
        /// act on the whole row. The menu opens only on data rows, 16 and up.
        /// </summary>
        private void grid_controlplan_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // HitTest maps the click position to a cell, and SetFocus makes that cell
                    // active. The row test below therefore checks the clicked row rather than the
                    // previous selection.
                    FlexCell.Cell mycell = grid_controlplan.HitTest(e.X, e.Y);
                    grid_controlplan.Cell(mycell.Row, mycell.Col).SetFocus();
                    grid_controlplan.Range(mycell.Row, 1, mycell.Row, 13).SelectCells();
                    
                    if( grid_controlplan.ActiveCell.Row>15)
                    contextMenuStrip1.Show(grid_controlplan, e.X, e.Y);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the grid in one of two ways. With opennewflag false, it inserts a new plan owned
        /// by the current user together with its data rows and core team, stores the new id in Tag
        /// and locks the plan. With opennewflag true, it checks the lock, the name and the owner
        /// privilege, then updates the master record and replaces the rows and the team. Every
        /// refusal and every exception sets flagsaveandclose, which Save and Close and the close
        /// prompt read.
        /// </summary>
        private void btn_SaveCP_Click(object sender, EventArgs e)
        {
            try
            {
                string cptype = "";
                int chkcnt = 0;
                // Exactly one of the three type boxes must be checked. cptype takes the row-4
                // label of the checked column, and that label is the stored CPType.
                for (int col = 1; col <= 3; col++)
                {
                    if (grid_controlplan.Cell(3, col).Text == "1")
                    {
                        cptype = grid_controlplan.Cell(4, col).Text;
                        chkcnt++;
                    }
                }
                if (chkcnt > 1 || chkcnt == 0)
                {
                    MessageBox.Show("Select either Prototype or Pre-Launch or Production.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Setting flagsaveandclose here stops Save and Close and the close prompt from
                    // closing the form or releasing its lock.
                    flagsaveandclose = true;
                    return;
                }

                // Quotes are turned into "__" before storing. The plan number in (5,3) and the
                // part number in (7,3) are mandatory.
                string Cplanno = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(5, 3).Text);
                // The part number is escaped before the empty test. A value made only of spaces is
                // not empty, so it passes the mandatory check.
                string Cpartno = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(7, 3).Text);

                if (Cplanno != "" && Cpartno != "")
                {

                    string Cpartname = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(9, 3).Text);
                    string Corgplant = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(11, 3).Text);
                    string orgcode = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(11, 7).Text);
                    string keycont = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(5, 7).Text);
                    // Dates are passed on as the cell text, without being parsed here, so the
                    // database layer receives whatever the calendar cell shows.
                    string date1 = grid_controlplan.Cell(9, 9).Text;
                    // An empty date is stored as "2/1/1900". Read month-first, that is 1 Feb 1900,
                    // which Load shows as a blank cell. The same rule applies to all six dates
                    // below.
                    if (date1 == string.Empty) date1 = "2/1/1900";
                    string date2 = grid_controlplan.Cell(5, 13).Text;
                    if (date2 == string.Empty) date2 = "2/1/1900";
                    string date3 = grid_controlplan.Cell(6, 13).Text;
                    if (date3 == string.Empty) date3 = "2/1/1900";
                    string date4 = grid_controlplan.Cell(7, 13).Text;
                    if (date4 == string.Empty) date4 = "2/1/1900";
                    string date5 = grid_controlplan.Cell(9, 13).Text;
                    if (date5 == string.Empty) date5 = "2/1/1900";
                    string date6 = grid_controlplan.Cell(11, 13).Text;
                    if (date6 == string.Empty) date6 = "2/1/1900";
                    // opennewflag false means this plan has not been stored yet, so the insert
                    // branch runs.
                    if (!opennewflag)
                    {
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The name must be unique among stored plans. A match clears the name
                            // cell and stops the save. flagsaveandclose tells Save and Close to
                            // keep the form open.
                            OleDbDataReader dr = con.Read_CPMaster(ReplaceSingleQuotes_Underscore(Cplanno.Trim()));
                            // Any stored record with this name refuses the save. Cplanno already
                            // holds "__" in place of quotes, so the second replace changes
                            // nothing. The lookup uses the trimmed name while the insert below
                            // stores Cplanno untrimmed.
                            while (dr.Read())
                            {
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                grid_controlplan.Cell(5, 3).Text = "";
                                grid_controlplan.Cell(5, 3).SetFocus();
                                flagsaveandclose = true;
                                return;
                            }
                            dr.Close();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlDataReader dr = sqlcon.Read_CPMaster(ReplaceSingleQuotes_Underscore(Cplanno.Trim()));
                            while (dr.Read())
                            {
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                grid_controlplan.Cell(5, 3).Text = "";
                                grid_controlplan.Cell(5, 3).SetFocus();
                                flagsaveandclose = true;
                                sqlcon.CloseConnection();
                                return;
                            }
                            dr.Close();
                            sqlcon.CloseConnection();
                        }
                        // The current user is stored as the new plan's owner.
                        int id = Properties.Settings.Default.UserID;
                        // fid2 ends up as the id that the data rows, the core team entries and the
                        // new lock are all written under.
                        int fid = 0;
                        int fid2 = 0;
                        if (Properties.Settings.Default.Database == "AccessDB")
                            fid = con.getMaxCPID();
                        else if (Properties.Settings.Default.Database == "SqlDB")
                            fid = sqlcon.getMaxCPID();
                        // fid is the max id plus one, taken before the insert, and fid1 is the max
                        // read after it. Both branches leave fid2 equal to fid1, so the new plan
                        // is taken to hold the highest id. Example: max 41 before and 42 after
                        // gives fid2 = 42.
                        fid++;
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The master record carries the owner id, the type label, the escaped
                            // texts, the six date strings and the privilege index from the combo.
                            // No id is taken from this call; the id is read back through
                            // getMaxCPID afterwards.
                            con.InsertMasterDataCP(Cplanno,cptype, Cpartno, Cpartname, Corgplant, orgcode, keycont, date1, date2, date3, date4, date5, date6, id, cb_priviledge.SelectedIndex);
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            sqlcon.InsertMasterDataCP(Cplanno, cptype, Cpartno, Cpartname, Corgplant, orgcode, keycont, date1, date2, date3, date4, date5, date6, id, cb_priviledge.SelectedIndex);
                            sqlcon.CloseConnection();
                        }
                        int fid1 = 0;
                        if (Properties.Settings.Default.Database == "AccessDB")
                            fid1 = con.getMaxCPID();
                        else if (Properties.Settings.Default.Database == "SqlDB")
                            fid1 = sqlcon.getMaxCPID();
                        if (fid != fid1) fid2 = fid1; else fid2 = fid;
                        int rowid = 1;
                        // Stops before the last row, which is the spare blank row kept at the
                        // bottom by EnterRow.
                        for (int row = 16; row < grid_controlplan.Rows - 1; row++)
                        {
                            // A row is saved unless all 13 columns are empty. rowid still advances
                            // over skipped rows, so stored row numbers keep the grid positions.
                            // Example: with a blank row at 17, rows 16 and 18 are stored as 1 and
                            // 3.
                            if (!(grid_controlplan.Cell(row, 1).Text == string.Empty && grid_controlplan.Cell(row, 2).Text == string.Empty && grid_controlplan.Cell(row, 3).Text == string.Empty
                                && grid_controlplan.Cell(row, 4).Text == string.Empty && grid_controlplan.Cell(row, 5).Text == string.Empty && grid_controlplan.Cell(row, 6).Text == string.Empty
                                && grid_controlplan.Cell(row, 7).Text == string.Empty && grid_controlplan.Cell(row, 8).Text == string.Empty && grid_controlplan.Cell(row, 9).Text == string.Empty
                                && grid_controlplan.Cell(row, 10).Text == string.Empty && grid_controlplan.Cell(row, 11).Text == string.Empty
                                && grid_controlplan.Cell(row, 12).Text == string.Empty) || !(grid_controlplan.Cell(row, 13).Text == string.Empty))
                            {
                                // Each back end has its own insert. With any other Database value,
                                // nothing is written for the row, but rowid still advances below.
                                if (Properties.Settings.Default.Database == "AccessDB")
                                {
                                    // Cells 1–13 are escaped and passed in column order, with
                                    // rowid last.
                                    OleDbCommand cmd = con.InsertDataControlPlan(fid2,
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 1).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 2).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 3).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 4).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 5).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 6).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 7).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 8).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 9).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 10).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 11).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 12).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 13).Text), rowid);
                                    cmd.ExecuteNonQuery();
                                    // The connection is closed after every single insert. Each row
                                    // is therefore written on its own, and a failure part-way
                                    // leaves the earlier rows stored.
                                    con.CloseConnection();
                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {
                                    System.Data.SqlClient.SqlCommand cmd = sqlcon.InsertDataControlPlan(fid2,
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 1).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 2).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 3).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 4).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 5).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 6).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 7).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 8).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 9).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 10).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 11).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 12).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 13).Text), rowid);
                                    cmd.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                            }
                            rowid++;
                        }
                        // The new id goes into Tag and opennewflag becomes true, so the next save
                        // updates this plan instead of inserting another.
                        this.Tag = fid2;
                        // For a new plan, the team is first cleared under the new id. Then one
                        // entry is inserted per userid element, with the role at the same index.
                        if (userid != null)
                        {
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand cmd2 = con.deleteCoreTeamCP(fid2);
                                cmd2.ExecuteNonQuery();
                                con.CloseConnection();
                                for (int count = 0; count < userid.Length; count++)
                                {
                                    // int.Parse throws on an entry that is not a whole number. The
                                    // catch then reports it, after the plan and its rows are
                                    // already stored.
                                    OleDbCommand cmd1 = con.insertCoreTeamCP(fid2, int.Parse(userid[count]), role[count]);
                                    cmd1.ExecuteNonQuery();
                                    con.CloseConnection();
                                }

                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                System.Data.SqlClient.SqlCommand cmd2 = sqlcon.deleteCoreTeamCP(fid2);
                                cmd2.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                for (int count = 0; count < userid.Length; count++)
                                {
                                    System.Data.SqlClient.SqlCommand cmd1 = sqlcon.insertCoreTeamCP(fid2, int.Parse(userid[count]), role[count].ToString());
                                    cmd1.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                            }
                        }
                        
                        
                        // flag is set by Save and Close to suppress the success message.
                        if(!flag)  MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The title uses the name exactly as typed in (5,3), quotes included, not
                        // the escaped stored form.
                        this.Text = "Control Plan - " + grid_controlplan.Cell(5, 3).Text;
                        // Tag changes from the int assigned above to its string form. Every later
                        // reader goes through Convert.ToInt32 or ToString, which accept both.
                        this.Tag = fid2.ToString();
                        opennewflag = true;
                        // The new plan is locked for this form at once, as Load does for an
                        // existing plan. The close paths remove this lock later.
                        int headerID = 3;
                        DateTime now = DateTime.Now;
                        String name = System.Environment.UserName;
                        // The lock entry uses the same header value, user id and login name as
                        // Load's lock insert. The close buttons and FormClosing can therefore
                        // remove it by this plan's id and 3. When flag is false, this runs only
                        // after the success message is dismissed.
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand cmd = con.InsertLockentry(Convert.ToInt32(this.Tag), headerID, Properties.Settings.Default.UserID, now.ToString(), name);
                            cmd.ExecuteNonQuery();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlCommand cmd = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), headerID, Properties.Settings.Default.UserID, now.ToString(), name);
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                    }
                    else if (opennewflag)
                    {
                        // Tag must hold the plan id here, either as set outside Load for an opened
                        // plan or as left by a first Save.
                        int toolid = Convert.ToInt32(this.Tag);
                        // A plan opened while another user's lock existed cannot be saved.
                        if (lockedCP)
                        {
                            MessageBox.Show(message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            flagsaveandclose = true;
                            return;
                        }
                        // A name that another stored plan has is refused, as for a new plan.
                        IDataReader named = Properties.Settings.Default.Database == "AccessDB" ? (IDataReader)con.Read_CPMaster(ReplaceSingleQuotes_Underscore(Cplanno.Trim())) : sqlcon.Read_CPMaster(ReplaceSingleQuotes_Underscore(Cplanno.Trim()));
                        while (named.Read())
                        {
                            // A record with the same name but this plan's own CPID is allowed, so
                            // saving again without renaming passes.
                            if (Convert.ToInt32(named["CPID"]) != toolid)
                            {
                                named.Close();
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                flagsaveandclose = true;
                                return;
                            }
                        }
                        named.Close();
                        // With "Owner can edit", only the owner stored with the plan may save.
                        // With "All can edit", the check is skipped.
                        if (cb_priviledge.SelectedIndex == 0)
                        {
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // The owner and the stored privilege are read back by the name
                                // that getCPName returns for this id, not by the name now in the
                                // grid.
                                OleDbDataReader dr = con.Read_CPMaster(con.getCPName(toolid));
                                if (dr.Read())
                                {
                                    int pr = -1;
                                    int userid = 0;
                                    pr = Convert.ToInt32(dr["Priviledge"].ToString());
                                    userid = Convert.ToInt32(dr["UserID"].ToString());
                                    // Refusal needs the combo at index 0, tested above, the stored
                                    // privilege pr at 0, and a stored owner different from the
                                    // current user, all at once.
                                    if (pr == 0)
                                    {
                                        if (userid != Properties.Settings.Default.UserID)
                                        {
                                            MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(con.getCPName(toolid)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            flagsaveandclose = true;
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                System.Data.SqlClient.SqlDataReader dr = sqlcon.Read_CPMaster(sqlcon.getCPName(toolid));
                                DataTable dtResult = new DataTable();
                                dtResult.Load(dr);
                                foreach (DataRow DR in dtResult.Rows)
                                {
                                    int pr = -1;
                                    int userid = 0;
                                    pr = Convert.ToInt32(DR["Priviledge"].ToString());
                                    userid = Convert.ToInt32(DR["UserID"].ToString());
                                    if (pr == 0)
                                    {
                                        if (userid != Properties.Settings.Default.UserID)
                                        {
                                            MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(toolid)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            flagsaveandclose = true;
                                            return;
                                        }
                                    }
                                }
                                dr.Close();
                                sqlcon.CloseConnection();
                            }
                        }
                        
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            // The master record is updated in place under toolid, including name,
                            // type, dates and privilege index. No owner is passed, so the stored
                            // owner stays as it was.
                            OleDbCommand cmd = con.updateMasterCP(toolid, Cplanno,cptype, Cpartno, Cpartname, Corgplant, orgcode, keycont, date1, date2, date3, date4, date5, date6, cb_priviledge.SelectedIndex);
                            cmd.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlCommand cmd = sqlcon.updateMasterCP(toolid, Cplanno, cptype, Cpartno, Cpartname, Corgplant, orgcode, keycont, date1, date2, date3, date4, date5, date6, cb_priviledge.SelectedIndex);
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }

                        // Rows are replaced as a whole. All stored rows for the plan are deleted,
                        // then every non-blank grid row is inserted with a fresh rowid, so rows
                        // removed from the grid also disappear from the database. The delete must
                        // come first or the rows would be stored twice.
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand cmd = con.deleteDataCP(toolid);
                            cmd.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlCommand cmd = sqlcon.deleteDataCP(toolid);
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }

                        // rowid restarts at 1 because all rows for the plan were just deleted. The
                        // new numbering follows the current grid positions.
                        int rowid = 1;
                        for (int row = 16; row < grid_controlplan.Rows - 1; row++)
                        {
                            if (!(grid_controlplan.Cell(row, 1).Text == string.Empty && grid_controlplan.Cell(row, 2).Text == string.Empty && grid_controlplan.Cell(row, 3).Text == string.Empty
                                && grid_controlplan.Cell(row, 4).Text == string.Empty && grid_controlplan.Cell(row, 5).Text == string.Empty && grid_controlplan.Cell(row, 6).Text == string.Empty
                                && grid_controlplan.Cell(row, 7).Text == string.Empty && grid_controlplan.Cell(row, 8).Text == string.Empty && grid_controlplan.Cell(row, 9).Text == string.Empty
                                && grid_controlplan.Cell(row, 10).Text == string.Empty && grid_controlplan.Cell(row, 11).Text == string.Empty
                                && grid_controlplan.Cell(row, 12).Text == string.Empty) || !(grid_controlplan.Cell(row, 13).Text == string.Empty))
                            {
                                if (Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand cmd = con.InsertDataControlPlan(toolid, ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 1).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 2).Text),
                                     ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 3).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 4).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 5).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 6).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 7).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 8).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 9).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 10).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 11).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 12).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 13).Text), rowid);
                                    cmd.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {
                                    System.Data.SqlClient.SqlCommand cmd = sqlcon.InsertDataControlPlan(toolid, ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 1).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 2).Text),
                                     ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 3).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 4).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 5).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 6).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 7).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 8).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 9).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 10).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 11).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 12).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 13).Text), rowid);
                                    cmd.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                            }
                            rowid++;
                        }

                        // The core team is replaced only when userid has been loaded or assigned.
                        // With userid null, the stored team is left unchanged.
                        if (userid != null)
                        {
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand cmd2 = con.deleteCoreTeamCP(toolid);
                                cmd2.ExecuteNonQuery();
                                con.CloseConnection();
                                for (int count = 0; count < userid.Length; count++)
                                {
                                    OleDbCommand cmd1 = con.insertCoreTeamCP(toolid, int.Parse(userid[count]), role[count]);
                                    cmd1.ExecuteNonQuery();
                                    con.CloseConnection();
                                }

                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                System.Data.SqlClient.SqlCommand cmd2 = sqlcon.deleteCoreTeamCP(toolid);
                                cmd2.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                                for (int count = 0; count < userid.Length; count++)
                                {
                                    System.Data.SqlClient.SqlCommand cmd1 = sqlcon.insertCoreTeamCP(toolid, int.Parse(userid[count]), role[count]);
                                    cmd1.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                            }
                        }

                        

                        
                        // The title shows the stored name read back by id, with quotes restored.
                        if (Properties.Settings.Default.Database == "AccessDB")
                            this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(con.getCPName(Convert.ToInt32(this.Tag)));
                        else if (Properties.Settings.Default.Database == "SqlDB")
                            this.Text = "Control Plan - " + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(Convert.ToInt32(this.Tag)));
                        if (!flag) MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);


                    }
                }
                else
                {
                    // Reached when the plan number or the part number is empty after escaping.
                    flagsaveandclose = true;
                    MessageBox.Show("Control Plan Number and Part Number are mandatory field.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exc)
            {
                // Nothing here rolls back writes that ran before the exception. flagsaveandclose
                // keeps Save and Close and the close prompt from closing the form.
                flagsaveandclose = true;
                MessageBox.Show(exc.Message, "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// (7,7) is the only button cell, so this always opens the core team editor, passing the
        /// plan id when there is one. On OK, each entry of the static userid array is looked up,
        /// and the display names are joined with ", " into (7,7).
        /// </summary>
        private void grid_controlplan_ButtonClick(object Sender, FlexCell.Grid.ButtonClickEventArgs e)
        {
            try
            {
                // The editor gets the cloud flag and, for a stored plan, its id. It is shown
                // modally, and only an OK result changes (7,7).
                frmAssignCoreTeam frm = new frmAssignCoreTeam(IscloudLogin);
                // CPcoreteam is set to true before the dialog opens, and nothing in this form
                // resets it.
                Properties.Settings.Default.CPcoreteam = true;
                if (this.Tag != null)
                    frm.CPid = int.Parse(this.Tag.ToString());
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    StringBuilder str = new StringBuilder();
                    // After OK, each entry of the static userid array is looked up by id. If
                    // userid is null at this point, the loop throws and the catch shows the
                    // message.
                    for (int cnt = 0; cnt < userid.Length; cnt++)
                    {
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader dr = con.searchUsers(Convert.ToInt32(userid[cnt]));
                            // Every matching user row adds its display name followed by ", ". The
                            // separator after the last name is removed below.
                            while (dr.Read())
                                  str.Append(ReplaceUnderscore_SingleQuotes(dr["DisplayName"].ToString()) + ", ");
                            dr.Close();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlDataReader dr = sqlcon.searchUsers(Convert.ToInt32(userid[cnt]));
                            while (dr.Read())
                                  str.Append(ReplaceUnderscore_SingleQuotes(dr["DisplayName"].ToString()) + ", ");
                            dr.Close();
                        }
                    }
                    if (str.Length > 0)
                    {
                        str.Remove(str.Length - 2, 2);
                    }
                    // Only names go into the cell. The ids and roles stay in the static arrays,
                    // which the next save writes.
                    grid_controlplan.Cell(7, 7).Text = str.ToString();
                    
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a landscape Stimulsoft report from the grid's current text, not from stored data.
        /// The report holds a title, the logo, the header fields, a 14-column table with one row
        /// per non-blank grid row, and footers from the stored footer record. It is shown modally
        /// in frmstimulsoftReport.
        /// </summary>
        private void btn_report_Click(object sender, EventArgs e)
        {
            // id is looked up by the name now in (5,3). If the Database setting is neither value,
            // id stays -1, neither name branch runs, and the report keeps its default name.
            int id = -1;
            if (Properties.Settings.Default.Database == "AccessDB")
                id = con.getCPID(ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(5, 3).Text));
            else if (Properties.Settings.Default.Database == "SqlDB")
                id = sqlcon.getCPID(ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(5, 3).Text));
            // This local report is the one that is built and shown, and page is pointed at its
            // first page.
            StiReport report = new StiReport();

            page = report.Pages[0];

            // The id comes from this plan's number in (5,3). An id of 0 (not saved) gives the generic title.
            if (id != 0)
            {
                if (Properties.Settings.Default.Database == "AccessDB")
                    report.ReportName = "Control Plan : " + ReplaceUnderscore_SingleQuotes(con.getCPName(id)) + " Report";
                else if (Properties.Settings.Default.Database == "SqlDB")
                    report.ReportName = "Control Plan : " + ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(id)) + " Report";
            }
            else
            {
                report.ReportName = "Control Plan Report";
            }

            // The data band at the top of the page holds the title, the logo and the header texts,
            // and it prints on every page.
            RectangleD rectangle = new RectangleD(0, 0, 10, 0.2);
            StiDataBand DataBand = new StiDataBand(rectangle);
            DataBand.DataSourceName = "Control Plan Report";
            DataBand.Name = "DataBand";
            DataBand.PrintOnAllPages = true;
            page.Components.Add(DataBand);

            // The title spans the band's full width of 10 and is centered in bold 10-point type.
            StiText rptname = new StiText(new RectangleD(0, 0, 10, 0.5));
            rptname.Text = report.ReportName;
            rptname.HorAlignment = StiTextHorAlignment.Center;
            rptname.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            DataBand.Components.Add(rptname);

            // For Access the logo comes from a file, and for SQL from a stored byte array.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                string companylogo2 = "";
                Image Imgnew;
                if (!IscloudLogin)
                {
                    // A local Access install takes the logo path from the companyLogoPath key in
                    // the Info section of the INI file.
                    companylogo2 = ini.IniReadValue("Info", "companyLogoPath");
                }
                else if (IscloudLogin)
                {
                    // Cloud mode takes the first file found in the "Company Logo" folder, trying
                    // jpg, png, bmp, gif and then ico. If none exists, companylogo2 stays the
                    // folder path. File.Exists returns false for a directory, so no logo is added.
                    companylogo2 = Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                    string[] extensions = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                    // Extensions are tried in the listed order. The first extension with any
                    // matching file wins, and within it the first name Directory.GetFiles returns.
                    foreach (string extention in extensions)
                    {
                        // A missing folder yields an empty list, so companylogo2 can end the loop
                        // still holding the folder path.
                        string[] fileNames = Directory.Exists(companylogo2) ? Directory.GetFiles(companylogo2, extention) : new string[0];
                        if (fileNames.Length != 0)
                        {
                            companylogo2 = fileNames[0];
                            break;
                        }
                    }
                }
                // An empty path, or one that names no file, adds no logo.
                if (companylogo2 != "")
                {
                    if (File.Exists(companylogo2) == true)
                    {
                        // The using disposes the image loaded from the file, which releases the
                        // file, whatever Imgnew is reassigned to inside. The report keeps the
                        // image that FixedSize returned.
                        using (Imgnew = Image.FromFile(companylogo2))
                        {
                            // The logo box sits at the band's top-left corner, 3 wide and 0.5
                            // high.
                            StiImage imageP = new StiImage(new RectangleD(0, 0, 3, 0.5));
                            imageP.Left = 0;
                            imageP.Top = 0;
                            double h = Imgnew.Height;
                            double w = Imgnew.Width;
                            Class_Image_Resize_AspectRatio iresize = new Class_Image_Resize_AspectRatio();
                            // FixedSize scales the image to fit a 200 by 50 box, and the StiImage
                            // shows that result.
                            Imgnew = iresize.FixedSize(Imgnew, 200, 50, false);
                            imageP.Image = Imgnew;
                            DataBand.Components.Add(imageP);

                        }
                    }
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                Image Img1;
                System.Data.SqlClient.SqlDataReader rdr = sqlcon.read_LogoDetails("companylogo");
                // The fldvalue of the logo record is cast to a byte array. A database null makes
                // the cast throw, and this handler has no catch.
                if (rdr.Read())
                {

                    System.IO.Stream strm;
                        byte[] companylogo1 = (byte[])rdr["fldvalue"];
                        strm = new System.IO.MemoryStream(companylogo1);
                    // An empty byte array gives an empty stream, and no logo is added.
                    if (strm.Length != 0)
                    {
                        Img1 = Image.FromStream(strm);
                        StiImage imageP = new StiImage(new RectangleD(0, 0, 3, 0.5));
                        imageP.Left = 0;
                        imageP.Top = 0;
                        double h = Img1.Height;
                        double w = Img1.Width;
                        // Only a stored logo larger than 200 × 50 is resized. The file-based logo
                        // always goes through FixedSize.
                        if (w > 200 || h > 50)
                        {
                            Class_Image_Resize_AspectRatio iresize = new Class_Image_Resize_AspectRatio();
                            Img1 = iresize.FixedSize(Img1, 200, 50, false);
                        }
                        imageP.Image = Img1;
                        DataBand.Components.Add(imageP);

                    }
                }
                rdr.Close();
                rdr.Dispose();
            }
            // StiConfig settings are global and Save keeps them, so these exports stay disabled
            // for every report afterwards, not only this one.
            StiConfig.Load();
            // Purpose : To disable text,csv export
            Stimulsoft.Base.Services.StiServiceContainer sd = StiConfig.Services.GetServices(typeof(Stimulsoft.Report.Export.StiExportService));
            // Seven export services are turned off: text, ODS, ODT, CSV, DBF, DIF and SYLK. All
            // other services keep their current state.
            foreach (Stimulsoft.Base.Services.StiService i in sd)
            {
                if (i is Stimulsoft.Report.Export.StiTxtExportService)
                    i.ServiceEnabled = false;
                if (i is Stimulsoft.Report.Export.StiOdsExportService)
                    i.ServiceEnabled = false;
                if (i is Stimulsoft.Report.Export.StiOdtExportService)
                    i.ServiceEnabled = false;
                if (i is Stimulsoft.Report.Export.StiCsvExportService)
                    i.ServiceEnabled = false;
                if (i is Stimulsoft.Report.Export.StiDbfExportService)
                    i.ServiceEnabled = false;
                if (i is Stimulsoft.Report.Export.StiDifExportService)
                    i.ServiceEnabled = false;
                if (i is Stimulsoft.Report.Export.StiSylkExportService)
                    i.ServiceEnabled = false;
            }
            StiConfig.Save();
            // End of Purpose
            if (!Properties.Settings.Default.Licensed)
            {
                // Without a license, the first page gets a 50-point Arial watermark at 45 degrees.
                report.Pages[0].Watermark.Font = new Font("Arial", 50);
                report.Pages[0].Watermark.Angle = 45;
                report.Pages[0].Watermark.Text = "FMEA Executive" + "\n" + "Example Software Ltd" + "\n" + "Demo Copy";
            }
            // Each header item is a new StiText; only the rptname variable is reused. Labels sit
            // at x 0, 3 and 7, and their values at 1.1, 4 and 8.6.
            rptname = new StiText(new RectangleD(0, 0.5, 5, 0.5));
            rptname.Text = "Control Plan Type : ";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(1.1, 0.5, 5, 0.5));
            // This local flag hides the field of the same name. It only records whether any type
            // box was checked.
            bool flag = false;
            // If several type boxes are checked, the last one wins. With none checked, the type is
            // left blank.
            for (int col = 1; col <= 3; col++)
            {
                if (grid_controlplan.Cell(3, col).Text == "1")
                {
                    rptname.Text = grid_controlplan.Cell(4, col).Text;
                    flag = true;
                }
            }
            if (!flag) rptname.Text = "";
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);


            rptname = new StiText(new RectangleD(0, 0.7, 5, 1));
            rptname.Text = "Control Plan\nNumber/Name :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(1.1, 0.83, 5, 0.5));
            // Grid text already shows quotes, so this replace changes only text that contains a
            // literal "__".
            rptname.Text = ReplaceUnderscore_SingleQuotes(grid_controlplan.Cell(5, 3).Text);
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(0, 1, 5, 0.5));
            rptname.Text = "Part Number\nLatest Change Level : ";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(1.1, 1.13, 5, 0.5));
            rptname.Text = ReplaceUnderscore_SingleQuotes(grid_controlplan.Cell(7, 3).Text);
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(0, 1.3, 5, 0.5));
            rptname.Text = "Part Name/\nDescription :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(1.1, 1.43, 5, 0.5));
            rptname.Text = ReplaceUnderscore_SingleQuotes(grid_controlplan.Cell(9, 3).Text);
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(0, 1.6, 5, 0.5));
            rptname.Text = "Organization/Plant :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(1.1, 1.6, 5, 0.5));
            rptname.Text = ReplaceUnderscore_SingleQuotes(grid_controlplan.Cell(11, 3).Text);
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);
            DateTime value = new DateTime(1900, 2, 1);

            rptname = new StiText(new RectangleD(3, 0.5, 5, 0.5));
            rptname.Text = "Key Contact\nPhone : ";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(4, 0.6, 5, 0.5));
            rptname.Text = ReplaceUnderscore_SingleQuotes(grid_controlplan.Cell(5, 7).Text);
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(3, 0.8, 5, 0.5));
            rptname.Text = "Core Team :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(4, 0.8, 5, 0.5));
            // The core team and the dates are printed exactly as the grid shows them, with no
            // replace.
            rptname.Text = grid_controlplan.Cell(7, 7).Text;
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(3, 1.2, 5, 0.5));
            rptname.Text = "Organization\nPlant Approval\nDate :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(4, 1.43, 5, 0.5));
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            rptname.Text = grid_controlplan.Cell(9, 9).Text;
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(3, 1.6, 5, 0.5));
            rptname.Text = "Organization Code : ";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(4, 1.6, 5, 0.5));
            rptname.Text = ReplaceUnderscore_SingleQuotes(grid_controlplan.Cell(11, 7).Text);
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            DataBand.Components.Add(rptname);
            rptname = new StiText(new RectangleD(7, 0.5, 5, 0.5));
            rptname.Text = "Date (Orig.) :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(8.6, 0.5, 5, 0.5));
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            rptname.Text = grid_controlplan.Cell(5, 13).Text;
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(7, 0.7, 5, 0.5));
            rptname.Text = "Date (Rev.) :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(8.6, 0.7, 5, 0.5));
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            rptname.Text = grid_controlplan.Cell(6, 13).Text;
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(7, 0.9, 5, 0.5));
            rptname.Text = "Customer Engineering\nApproval/Date (if Req'd.) :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(8.6, 1.03, 5, 0.5));
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            rptname.Text = grid_controlplan.Cell(7, 13).Text;
            DataBand.Components.Add(rptname);
            rptname = new StiText(new RectangleD(7, 1.2, 5, 0.5));
            rptname.Text = "Customer Quality\nApproval/Date (if Req'd.) :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(8.6, 1.33, 5, 0.5));
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            rptname.Text = grid_controlplan.Cell(9, 13).Text;
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(7, 1.5, 5, 0.5));
            rptname.Text = "Other Approval/\nDate (if Req'd.) :";
            DataBand.Components.Add(rptname);

            rptname = new StiText(new RectangleD(8.6, 1.63, 5, 0.5));
            rptname.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Underline);
            rptname.Text = grid_controlplan.Cell(11, 13).Text;
            DataBand.Components.Add(rptname);

            // The table starts with a header row and one data row. Each printed grid row first
            // adds a row, so cells are filled one row ahead, and the spare row is removed after
            // the loop.
            stitable = new StiTable(new RectangleD(0, 1, page.Width, page.GridSize * 12));
            stitable.Name = "CP table";
            stitable.ColumnCount = 14;
            stitable.RowCount = 2;
            // One header row with HeaderPrintOnAllPages repeats the caption row on every page the
            // table runs onto.
            stitable.HeaderRowsCount = 1;
            stitable.HeaderPrintOnAllPages = true;
            page.Components.Add(stitable);
            // CreateCell builds the cells for the current 2 rows by 14 columns. It must run before
            // any cell is looked up by index.
            stitable.CreateCell();
            stitable.TableStyle = StiTableStyle.None;
            // dataindex is reset because the field keeps its value from any earlier report built
            // by this form.
            dataindex = 0;

            // Cells are indexed row by row: 0–13 are the header, then 14 more per data row.
            // dataindex is the running index, and setdatacell advances it.
            StiTableCell headerCell = stitable.Components[dataindex] as StiTableCell;
            // Left edges are the running sum of widths: 0, 0.5, 1.3, 2.3, 3.2, 3.5, 4.1, 4.7, 5.6,
            // 6.6, 7.4, 7.8, 8.2 and 9, giving a total width of 10.2. The data cells below repeat
            // the same width and left pairs, so a change here must be mirrored there.
            setheader(headerCell, "Sr.No.", 0.5);
            // Only header cells get the gray brush; data cells keep the table's default.
            headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Part/\nProcess Number", 0.8);
            headerCell.Left = .5;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Process Name/\nOperation Description", 1.0);
            headerCell.Left = 1.3;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Machine, Device,\nJIG Tools For\nMFG", 0.9);
            headerCell.Left = 2.3;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "No.", 0.3);
            headerCell.Left = 3.2;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Product", 0.6);
            headerCell.Left = 3.5;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Process", 0.6);
            headerCell.Left = 4.1;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Special Char\nClass", 0.9);
            headerCell.Left = 4.7;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Product/Process\nSpecification/\nTolerance", 1);
            headerCell.Left = 5.6;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Evaluation/\nMeasurement\nTechnique", 0.8);
            headerCell.Left = 6.6;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Size", 0.4);
            headerCell.Left = 7.4;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Freq.", 0.4);
            headerCell.Left = 7.8;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Control Methods", 0.8);
            headerCell.Left = 8.2;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            headerCell = stitable.Components[dataindex] as StiTableCell;
            setheader(headerCell, "Reaction Plan", 1.2);
            headerCell.Left = 9;
                                         headerCell.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.LightGray);
            dataindex++;

            // cnt counts printed rows only, so Sr.No. runs 1, 2, 3 even when blank grid rows are
            // skipped.
            int cnt = 1;
            // Uses the same row range and blank-row rule as Save, so the report lists exactly the
            // rows a save would store.
            for (int row = 16; row < grid_controlplan.Rows - 1; row++)
            {
                if (!(grid_controlplan.Cell(row, 1).Text == string.Empty && grid_controlplan.Cell(row, 2).Text == string.Empty && grid_controlplan.Cell(row, 3).Text == string.Empty
                    && grid_controlplan.Cell(row, 4).Text == string.Empty && grid_controlplan.Cell(row, 5).Text == string.Empty && grid_controlplan.Cell(row, 6).Text == string.Empty
                    && grid_controlplan.Cell(row, 7).Text == string.Empty && grid_controlplan.Cell(row, 8).Text == string.Empty && grid_controlplan.Cell(row, 9).Text == string.Empty
                    && grid_controlplan.Cell(row, 10).Text == string.Empty && grid_controlplan.Cell(row, 11).Text == string.Empty
                    && grid_controlplan.Cell(row, 12).Text == string.Empty) || !(grid_controlplan.Cell(row, 13).Text == string.Empty))
                {
                    // Example: two printed rows take RowCount from 2 to 3 to 4 and fill cells
                    // 14–41. The decrement after the loop leaves 3 rows, the header and two data
                    // rows. With nothing printed, the table keeps only its header.
                    stitable.RowCount = stitable.RowCount + 1;
                    // Table column 0 gets the running serial number, and grid columns 1–13 map to
                    // table columns 1–13.
                    setdatacell(dataCell, cnt.ToString(), .5, 0.0, dataindex);

                    // Each setdatacell call fills the next cell and advances dataindex, so the 14
                    // calls per row must stay in column order.
                    if (grid_controlplan.Cell(row, 1).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 1).Text, .8, 0.5, dataindex);
                    else setdatacell(dataCell, "", .8, 0.5, dataindex);

                    if (grid_controlplan.Cell(row, 2).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 2).Text, 1.0, 1.3, dataindex);
                     else setdatacell(dataCell, "", 1.0, 1.3, dataindex);

                    if (grid_controlplan.Cell(row, 3).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 3).Text, .9, 2.3, dataindex);
                    else setdatacell(dataCell, "", .9, 2.3, dataindex);

                    if (grid_controlplan.Cell(row, 4).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 4).Text, .3, 3.2, dataindex);
                    else setdatacell(dataCell, "", .3, 3.2, dataindex);

                    if (grid_controlplan.Cell(row, 5).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 5).Text, .6, 3.5, dataindex);
                    else setdatacell(dataCell, "", .6, 3.5, dataindex);

                    if (grid_controlplan.Cell(row, 6).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 6).Text, .6, 4.1, dataindex);
                    else setdatacell(dataCell, "", .6, 4.1, dataindex);

                    if (grid_controlplan.Cell(row, 7).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 7).Text, .9, 4.7, dataindex);
                    else setdatacell(dataCell, "", .9, 4.7, dataindex);

                    if (grid_controlplan.Cell(row, 8).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 8).Text, 1.0, 5.6, dataindex);
                    else setdatacell(dataCell, "", 1.0, 5.6, dataindex);

                    if (grid_controlplan.Cell(row, 9).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 9).Text, .8, 6.6, dataindex);
                    else setdatacell(dataCell, "", .8, 6.6, dataindex);

                    if (grid_controlplan.Cell(row, 10).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 10).Text, .4, 7.4, dataindex);
                    else setdatacell(dataCell, "", .4, 7.4, dataindex);

                    if (grid_controlplan.Cell(row, 11).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 11).Text, .4, 7.8, dataindex);
                    else setdatacell(dataCell, "", .4, 7.8, dataindex);

                    if (grid_controlplan.Cell(row, 12).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 12).Text, .8, 8.2, dataindex);
                    else setdatacell(dataCell, "", .8, 8.2, dataindex);

                    if (grid_controlplan.Cell(row, 13).Text != string.Empty)
                        setdatacell(dataCell, grid_controlplan.Cell(row, 13).Text, 1.2, 9, dataindex);
                    else setdatacell(dataCell, "", 1.2, 9, dataindex);


                    cnt++;
                }
            }
            stitable.RowCount = stitable.RowCount - 1;

            // Landscape is set before the footer loop, which adds footers only to a landscape
            // page.
            report.Pages[0].Orientation = StiPageOrientation.Landscape;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Footer text comes from the first footer record for "Control Plan (CP)". With no
                // record, the report has no footer.
                OleDbDataReader dr = con.readFooters("Control Plan (CP)");
                if (dr.Read())
                {
                    // Each pass adds its three texts to page, the report's first page, whatever i
                    // is. The index in each name keeps names distinct between passes.
                    for (int i = 0; i < report.Pages.Count; i++)
                    {
                        // Orientation is set to landscape just above, so this condition always
                        // holds. The footers sit 7.8 down the page. Each name includes the page
                        // name and index so component names stay unique.
                        if (page.Orientation == StiPageOrientation.Landscape)
                        {
                            // The document number sits on the left at x 0.1, the revision number
                            // is centered from 3.2, and the revision date is right-aligned from
                            // 6.5. Each box is 3 wide and 0.2 high.
                            RectangleD rect = new RectangleD(0.1, 7.8, 3, 0.2);
                            StiText style1 = new StiText(rect);
                            style1.Name = "LeftFooter" + report.Pages[i].Name + i;
                            style1.Text = dr["DocumentNo"].ToString();
                            style1.Font = new Font("Verdana", 8, FontStyle.Regular);
                            style1.VertAlignment = StiVertAlignment.Center;
                            style1.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(style1);
                            rect = new RectangleD(3.2, 7.8, 3, 0.2);
                            style1 = new StiText(rect);
                            style1.Name = "CenterFooter" + report.Pages[i].Name + i;
                            style1.Text = dr["RevisionNo"].ToString();
                            style1.Font = new Font("Verdana", 8, FontStyle.Regular);
                            style1.VertAlignment = StiVertAlignment.Center;
                            style1.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(style1);
                            rect = new RectangleD(6.5, 7.8, 3, 0.2);
                            style1 = new StiText(rect);
                            style1.Name = "RightFooter" + report.Pages[i].Name + i;
                            style1.Text = dr["RevDate"].ToString();
                            style1.Font = new Font("Verdana", 8, FontStyle.Regular);
                            style1.VertAlignment = StiVertAlignment.Center;
                            style1.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(style1);
                        }
                    }
                }
                dr.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader dr = sqlcon.readFooters("Control Plan (CP)");
                if (dr.Read())
                {
                    for (int i = 0; i < report.Pages.Count; i++)
                    {
                        // Same footer layout as the Access branch, filled from the first SQL
                        // footer record.
                        if (page.Orientation == StiPageOrientation.Landscape)
                        {
                            RectangleD rect = new RectangleD(0.1, 7.8, 3, 0.2);
                            StiText style1 = new StiText(rect);
                            style1.Name = "LeftFooter" + report.Pages[i].Name + i;
                            style1.Text = dr["DocumentNo"].ToString();
                            style1.Font = new Font("Verdana", 8, FontStyle.Regular);
                            style1.VertAlignment = StiVertAlignment.Center;
                            style1.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(style1);
                            rect = new RectangleD(3.2, 7.8, 3, 0.2);
                            style1 = new StiText(rect);
                            style1.Name = "CenterFooter" + report.Pages[i].Name + i;
                            style1.Text = dr["RevisionNo"].ToString();
                            style1.Font = new Font("Verdana", 8, FontStyle.Regular);
                            style1.VertAlignment = StiVertAlignment.Center;
                            style1.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(style1);
                            rect = new RectangleD(6.5, 7.8, 3, 0.2);
                            style1 = new StiText(rect);
                            style1.Name = "RightFooter" + report.Pages[i].Name + i;
                            style1.Text = dr["RevDate"].ToString();
                            style1.Font = new Font("Verdana", 8, FontStyle.Regular);
                            style1.VertAlignment = StiVertAlignment.Center;
                            style1.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(style1);
                        }
                    }
                }
                dr.Close();
            }

            frmstimulsoftReport viwereport = new frmstimulsoftReport();
            viwereport.stiViewerControl1.Refresh();
            // The viewer form gets the report name, and its viewer control is refreshed before the
            // report is attached to it.
            viwereport.reportname = report.ReportName;
            // The report is rendered into the viewer control of frmstimulsoftReport, which is then
            // shown modally.
            report.CalculationMode = StiCalculationMode.Compilation;
            // With the calculation mode set to compilation and the viewer control attached, Show
            // renders into that control. ShowDialog then blocks until the viewer is closed.
            report.ViewerControl = viwereport.stiViewerControl1;
            report.Show(false);
            viwereport.stiViewerControl1.Focus();
            viwereport.ShowDialog();



        }
        /// <summary>
        /// Removes the lock only if this form holds it. flagclosed then makes FormClosing skip the
        /// save prompt.
        /// </summary>
        private void btn_Closewithoutsaving_Click(object sender, EventArgs e)
        {
            // A plan that was never saved has no lock entry, so only a stored plan is unlocked.
            // Tag must hold its id whenever opennewflag is true.
            if (!flagclosed && opennewflag)
            {
                int headerID = 3;
                int id = Convert.ToInt32(this.Tag.ToString());
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbCommand cmd_Alllock = con.deletelock(id, headerID);
                    cmd_Alllock.ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlCommand cmd_Alllock = sqlcon.deletelock(id, headerID);
                    cmd_Alllock.ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
            }
            // flagclosed is set in every case, so FormClosing, raised by Close, neither prompts
            // nor deletes the lock a second time.
            flagclosed = true;
            Close();
        }

        /// <summary>
        /// The lock is removed after a successful save, which covers a new plan whose lock the save
        /// itself just inserted. flagclosed is then set so FormClosing does not ask again, and flag
        /// suppresses the success message.
        /// </summary>
        private void btn_SaveandClose_Click(object sender, EventArgs e)
        {
            flag = true;
            flagsaveandclose = false;
            btn_SaveCP_Click(sender, e);            
            // Save sets flagsaveandclose when a check fails (a plain Save too, so it is cleared
            // first). The form then stays open with its lock, and flag is cleared for the next attempt.
            if (!flagsaveandclose && opennewflag)
            {
                int headerID = 3;
                // Tag holds the saved id by now, for a new plan as well as an existing one.
                int id = Convert.ToInt32(this.Tag.ToString());
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbCommand cmd_Alllock = con.deletelock(id, headerID);
                    cmd_Alllock.ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlCommand cmd_Alllock = sqlcon.deletelock(id, headerID);
                    cmd_Alllock.ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
            }
            if(!flagsaveandclose)
            {
                flagclosed = true;
                Close();
            }
            flag = false;

        }

        /// <summary>
        /// A plan that was never saved (Tag null) is simply saved. Otherwise the grid is stored as
        /// a new plan owned by the current user, under the name chosen in frmCaption. The original
        /// stays as it was last saved, and this form moves its lock to the copy.
        /// </summary>
        private void btn_SaveAs_Click(object sender, EventArgs e)
        {
            if (this.Tag == null)
            {
                btn_SaveCP_Click(sender, e);
            }
            else
            {
                // fid is the plan as last loaded or saved, and its stored name seeds the suggested
                // copy name.
                int fid = Convert.ToInt32(this.Tag);

                // The name dialog is prepared before the type check but shown only when exactly
                // one type box is checked.
                frmCaption frm = new frmCaption();
                frm.label1.Text = "Control Plan \nName";
                frm.Text = "Control Plan";
                string cptype = "";
                int chkcnt = 0;
                for (int col = 1; col <= 3; col++)
                {
                    if (grid_controlplan.Cell(3, col).Text == "1")
                    {
                        cptype = grid_controlplan.Cell(4, col).Text;
                        chkcnt++;
                    }
                }
                // A wrong type selection only shows a message. No flag is set, since no close path
                // in this form calls Save As.
                if (chkcnt > 1 || chkcnt == 0)
                {
                    MessageBox.Show("Select either Prototype or Pre-Launch or Production.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    string name = "";
                    if (Properties.Settings.Default.Database == "AccessDB")
                        name = con.getCPName(fid);
                    else if (Properties.Settings.Default.Database == "SqlDB")
                        name = sqlcon.getCPName(fid);
                    frm.txt_name.Text = "Copy of " + ReplaceUnderscore_SingleQuotes(name);
                    frm.ShowDialog();
                    // Properties.Settings.Default.flag is read as confirmation from the name
                    // dialog. It is cleared at once so it cannot carry over to a later Save As.
                    if (Properties.Settings.Default.flag)
                    {
                        Properties.Settings.Default.flag = false;
                        // The new name comes from the static Diagramname, not from the grid.
                        string Cplanno = ReplaceSingleQuotes_Underscore(Diagramname);
                        string Cpartno = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(7, 3).Text);
                        string Cpartname = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(9, 3).Text);
                        string Corgplant = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(11, 3).Text);
                        string orgcode = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(11, 7).Text);
                        string keycont = ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(5, 7).Text);
                        string date1 = grid_controlplan.Cell(9, 9).Text;
                        if (date1 == string.Empty) date1 = "2/1/1900";
                        string date2 = grid_controlplan.Cell(5, 13).Text;
                        if (date2 == string.Empty) date2 = "2/1/1900";
                        string date3 = grid_controlplan.Cell(6, 13).Text;
                        if (date3 == string.Empty) date3 = "2/1/1900";
                        string date4 = grid_controlplan.Cell(7, 13).Text;
                        if (date4 == string.Empty) date4 = "2/1/1900";
                        string date5 = grid_controlplan.Cell(9, 13).Text;
                        if (date5 == string.Empty) date5 = "2/1/1900";
                        string date6 = grid_controlplan.Cell(11, 13).Text;
                        if (date6 == string.Empty) date6 = "2/1/1900";
                        // Any stored plan with the new name refuses the copy, and nothing has been
                        // written at that point.
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader dr = con.Read_CPMaster(ReplaceSingleQuotes_Underscore(Cplanno.Trim()));
                            while (dr.Read())
                            {
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            dr.Close();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlDataReader dr = sqlcon.Read_CPMaster(ReplaceSingleQuotes_Underscore(Cplanno.Trim()));
                            while (dr.Read())
                            {
                                MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            dr.Close();
                        }

                        // The copy is owned by the current user, whoever owned the original, and
                        // keeps the privilege index shown in the combo.
                        int id = Properties.Settings.Default.UserID;
                        int fid2 = 0;
                        int fid1 = 0;
                        if (Properties.Settings.Default.Database == "AccessDB")
                            fid1 = con.getMaxCPID();
                        else if(Properties.Settings.Default.Database == "SqlDB")
                            fid1 = sqlcon.getMaxCPID();
                        // Same max-id pattern as Save: fid1 is the max plus one before the insert
                        // and fid22 the max afterwards. Both branches of the test below leave fid2
                        // equal to fid22. Example: a max of 50 before and 51 after gives fid2 =
                        // 51.
                        fid1++;
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            con.InsertMasterDataCP(Cplanno,cptype, Cpartno, Cpartname, Corgplant, orgcode, keycont, date1, date2, date3, date4, date5, date6, id, cb_priviledge.SelectedIndex);
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            sqlcon.InsertMasterDataCP(Cplanno,cptype, Cpartno, Cpartname, Corgplant, orgcode, keycont, date1, date2, date3, date4, date5, date6, id, cb_priviledge.SelectedIndex);
                            sqlcon.CloseConnection();
                        }
                        int fid22 = 0;
                        if (Properties.Settings.Default.Database == "AccessDB")
                            fid22 = con.getMaxCPID();
                        else if (Properties.Settings.Default.Database == "SqlDB")
                            fid22 = sqlcon.getMaxCPID();
                        if (fid1 != fid22) fid2 = fid22; else fid2 = fid1;
                        int rowid = 1;
                        // Rows are written under the copy's id with the same blank-row rule and
                        // rowid numbering as Save.
                        for (int row = 16; row < grid_controlplan.Rows - 1; row++)
                        {
                            if (!(grid_controlplan.Cell(row, 1).Text == string.Empty && grid_controlplan.Cell(row, 2).Text == string.Empty && grid_controlplan.Cell(row, 3).Text == string.Empty
                                && grid_controlplan.Cell(row, 4).Text == string.Empty && grid_controlplan.Cell(row, 5).Text == string.Empty && grid_controlplan.Cell(row, 6).Text == string.Empty
                                && grid_controlplan.Cell(row, 7).Text == string.Empty && grid_controlplan.Cell(row, 8).Text == string.Empty && grid_controlplan.Cell(row, 9).Text == string.Empty
                                && grid_controlplan.Cell(row, 10).Text == string.Empty && grid_controlplan.Cell(row, 11).Text == string.Empty
                                && grid_controlplan.Cell(row, 12).Text == string.Empty) || !(grid_controlplan.Cell(row, 13).Text == string.Empty))
                            {
                                if (Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand cmd = con.InsertDataControlPlan(fid2,
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 1).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 2).Text),
                                     ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 3).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 4).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 5).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 6).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 7).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 8).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 9).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 10).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 11).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 12).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 13).Text), rowid);
                                    cmd.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {
                                    System.Data.SqlClient.SqlCommand cmd = sqlcon.InsertDataControlPlan(fid2,
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 1).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 2).Text),
                                    ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 3).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 4).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 5).Text),
                                   ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 6).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 7).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 8).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 9).Text),
                                   ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 10).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 11).Text), ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 12).Text),
                                   ReplaceSingleQuotes_Underscore(grid_controlplan.Cell(row, 13).Text), rowid);
                                    cmd.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                            }
                            rowid++;
                        }
                        // The copy's core team is cleared first, then filled from userid when that
                        // array is set.
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand cmd2 = con.deleteCoreTeamCP(fid2);
                            cmd2.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlCommand cmd2 = sqlcon.deleteCoreTeamCP(fid2);
                            cmd2.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        // With userid null, the copy keeps the empty team left by the delete
                        // above.
                        if (userid != null)
                        {
                            for (int count = 0; count < userid.Length; count++)
                            {
                                if (Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand cmd1 = con.insertCoreTeamCP(fid2, int.Parse(userid[count]), role[count]);
                                    cmd1.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                {
                                    System.Data.SqlClient.SqlCommand cmd1 = sqlcon.insertCoreTeamCP(fid2, int.Parse(userid[count]), role[count]);
                                    cmd1.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                            }
                        }
                        int headerID = 3;
                        // Removes the original plan's lock only if this form held it.
                        if (!flagclosed)
                        {
                            // Tag still holds the original id here; it is switched to the copy a
                            // few lines below.
                            int id1 = Convert.ToInt32(this.Tag.ToString());
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbCommand cmd_Alllock = con.deletelock(id1, headerID);
                                cmd_Alllock.ExecuteNonQuery();
                                con.CloseConnection();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                System.Data.SqlClient.SqlCommand cmd_Alllock = sqlcon.deletelock(id1, headerID);
                                cmd_Alllock.ExecuteNonQuery();
                                sqlcon.CloseConnection();
                            }
                        }
                        // The grid and the title take the new name as entered, unescaped.
                        grid_controlplan.Cell(5, 3).Text = Diagramname;
                        this.Text = "Control Plan - " + Diagramname;
                        // From here the form edits the copy: Tag and the title point at the new
                        // id, and the new plan is locked.
                        this.Tag = fid2.ToString();
                        DateTime now = DateTime.Now;
                        String cuser = System.Environment.UserName;
                        if (Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbCommand cmd = con.InsertLockentry(fid2, headerID, Properties.Settings.Default.UserID, now.ToString(), cuser);
                            cmd.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (Properties.Settings.Default.Database == "SqlDB")
                        {
                            System.Data.SqlClient.SqlCommand cmd = sqlcon.InsertLockentry(fid2, headerID, Properties.Settings.Default.UserID, now.ToString(), cuser);
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        // The form now owns the copy's lock. The close paths will remove it, and
                        // Save no longer refuses the copy as locked, even if the original was
                        // opened read-only.
                        flagclosed = false;
                        lockedCP = false;
                    }
                }

            }
        }

        private void grid_controlplan_LeaveCell(object Sender, FlexCell.Grid.LeaveCellEventArgs e)
        {
           // Leaving a cell turns on wrapping for it and refits its row, so edited text stays
           // visible in rows added after Load as well.
           grid_controlplan.Cell(e.Row, e.Col).WrapText = true;
           grid_controlplan.Row(e.Row).AutoFit();
                
        }
        /// <summary>
        /// A quote is stored as "__" and turned back when displayed. The reverse replaces any "__",
        /// so text typed with a double underscore reads back as a quote. Example: "O'Ring" is
        /// stored as "O__Ring".
        /// </summary>
        public  string ReplaceSingleQuotes_Underscore(string value)
        {
          // value must not be null, because Replace is called on it directly.
          return  value.Replace("'", "__");
        }
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            return value.Replace("__", "'");
        }

        private void copyRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These four menu commands act on the current selection, which a right-click sets to
            // columns 1–13 of the clicked row.
            grid_controlplan.Selection.CopyData();
        }

        private void pasteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_controlplan.Selection.PasteData();
        }

        private void cutRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            grid_controlplan.Selection.CutData();
        }

        private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the selected rows from the grid only. The stored rows change at the next
            // save.
            grid_controlplan.Selection.DeleteByRow();
        }

        /// <summary>
        /// Entering the last row appends another, so the grid always ends in a blank row, and the
        /// save and report loops stop before it. Example: with Rows = 20, entering row 19 makes
        /// Rows = 21. When flagforduplicateid is set, one entry is ignored; the flag is cleared
        /// after every entry either way.
        /// </summary>
        private void grid_controlplan_EnterRow(object Sender, FlexCell.Grid.EnterRowEventArgs e)
        {
            if (!flagforduplicateid)
            {
                int rowCount = e.Row;
                rowCount++;
                if (rowCount == grid_controlplan.Rows)
                {
                    grid_controlplan.Rows = e.Row + 2;
                }
            }
            flagforduplicateid = false;
        }
        /// <summary>
        /// Yes saves and then removes the lock. No removes the lock without saving. Cancel keeps
        /// the form open and the lock in place.
        /// </summary>
        private void chk_change(int toolid, int typeid, object sender, FormClosingEventArgs e)
        {

            // toolid and typeid come from FormClosing: the plan id in Tag and the lock header
            // value 3.
            DialogResult result3 = MessageBox.Show("Do you want to save the changes?", "Control Plan", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            switch (result3)
            {
                case DialogResult.Yes:
                    // Cleared first, so a refusal left over from an earlier plain Save does not
                    // cancel this close.
                    flagsaveandclose = false;
                    // Save runs with flag false, so its success message appears before the form
                    // closes.
                    btn_SaveCP_Click(sender, e);
                    // A save that stopped keeps the form open with its lock and the edits.
                    if (flagsaveandclose) { e.Cancel = true; break; }
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd_Alllock = con.deletelock(toolid, typeid);
                        cmd_Alllock.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        System.Data.SqlClient.SqlCommand cmd_Alllock = sqlcon.deletelock(toolid, typeid);
                        cmd_Alllock.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    break;
                case DialogResult.No:
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd_Alllock = con.deletelock(toolid, typeid);
                        cmd_Alllock.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        System.Data.SqlClient.SqlCommand cmd_Alllock = sqlcon.deletelock(toolid, typeid);
                        cmd_Alllock.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }
        /// <summary>
        /// Asks to save only when this form holds the lock and the grid has been clicked since
        /// loading. change_flag is set by any click, not only by edits.
        /// </summary>
        private void frmControlPlan_FormClosing(object sender, FormClosingEventArgs e)
        {
               
            // The close buttons set flagclosed before calling Close. This block therefore runs
            // only when the form is closed another way, such as the window's close box, and only
            // for a stored plan whose lock this form holds.
            if ((!flagclosed) && opennewflag)
            {
                int headerID = 3;
                int id = Convert.ToInt32(this.Tag.ToString());
                string name = grid_controlplan.Cell(5, 3).Text;

                if (change_flag)
                {
                   

                    chk_change(id, headerID, sender, e);
                }
                // Not clicked: the lock is released without asking.
                else if (Properties.Settings.Default.Database == "AccessDB")
                    con.deletelock(id, headerID).ExecuteNonQuery();
                else if (Properties.Settings.Default.Database == "SqlDB")
                    sqlcon.deletelock(id, headerID).ExecuteNonQuery();
                
            }
           
        }

        /// <summary>
        /// The plan must be saved first, since the link to a PFMEA is stored by plan id. A plan
        /// that is already linked lists only its linked PFMEAs; otherwise every "P" header is
        /// listed.
        /// </summary>
        private void tsim_importfrompfmea_Click(object sender, EventArgs e)
        {
            // Set when the plan has no id yet; the import dialog is then never shown.
            bool flagtagempty= false;
            // The import dialog is filled before it is shown. A plan with a linkage lists its
            // linked PFMEAs; otherwise every header of type "P" is listed.
            frmPFCImport frm = new frmPFCImport(IscloudLogin);
            frm.importname = "PFMEA";
            frm.label1.Text = "List of Process FMEA :";
            frm.Text = "Import from Process FMEA";
            int scnt = 0;
            if (this.Tag != null)
            {
                int cpid = Convert.ToInt32(this.Tag.ToString());
                int linkagecnt = 0;
                if (Properties.Settings.Default.Database == "AccessDB")
                    linkagecnt = con.getCPLinkage(cpid);
                else if (Properties.Settings.Default.Database == "SqlDB")
                    linkagecnt = sqlcon.getCPLinkage(cpid);
                if (linkagecnt > 0)
                {
                    if(Properties.Settings.Default.Database=="AccessDB")
                    {
                        OleDbDataReader OlEdr = con.Read_CPLinkage(cpid);
                        frm.dgvFMEA.Rows.Clear();
                        while (OlEdr.Read())
                        {
                            // Each linkage record names an FMEA id, and that id's "P" header rows
                            // are added to the list.
                            int fid = Convert.ToInt32(OlEdr["FMEAID"].ToString());
                            OleDbDataReader dr2 = con.readD_PHeaderDetailsR("P", fid);
                            scnt = 0;
                            while (dr2.Read())
                            {
                                frm.dgvFMEA.Rows.Add();
                                frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeano"].Value = dr2["FmeaNo"];
                                frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeadesc"].Value = ReplaceUnderscore_SingleQuotes (dr2["FmeaDescription"].ToString());
                                // KeyDate is formatted with ToShortDateString under the thread
                                // culture, which the end of Load sets to en-US.
                                frm.dgvFMEA.Rows[scnt].Cells["dgv_keydate"].Value = (Convert.ToDateTime(dr2["KeyDate"])).ToShortDateString();
                                // Each list row carries the FmeaID of its record in its Tag.
                                frm.dgvFMEA.Rows[scnt].Tag = dr2["FmeaID"];
                                scnt++;
                            }
                        }
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        System.Data.SqlClient.SqlDataReader SQLdr = sqlcon.Read_CPLinkage(cpid);
                        DataTable dtResult = new DataTable();
                        dtResult.Load(SQLdr);
                        frm.dgvFMEA.Rows.Clear();
                        foreach (DataRow DR in dtResult.Rows)
                        {
                            int fid = Convert.ToInt32(DR["FMEAID"].ToString());
                            System.Data.SqlClient.SqlDataReader dr2 = sqlcon.readD_PHeaderDetailsR("P", fid);
                            DataTable dtResult1 = new DataTable();
                            dtResult1.Load(dr2);
                            scnt = 0;
                            foreach (DataRow DR1 in dtResult1.Rows)
                            {
                                frm.dgvFMEA.Rows.Add();
                                frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeano"].Value = DR1["FmeaNo"];
                                frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeadesc"].Value = ReplaceUnderscore_SingleQuotes(DR1["FmeaDescription"].ToString());
                                frm.dgvFMEA.Rows[scnt].Cells["dgv_keydate"].Value = (Convert.ToDateTime(DR1["KeyDate"])).ToShortDateString();
                                frm.dgvFMEA.Rows[scnt].Tag = DR1["FmeaID"];
                                scnt++;
                            }
                            dr2.Close();
                        }
                        SQLdr.Close();
                        sqlcon.CloseConnection();
                    }
                }
                else
                {            
                frm.dgvFMEA.Rows.Clear();
                scnt = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader dr2 = con.readD_PHeaderDetails("P");
                        while (dr2.Read())
                        {
                            frm.dgvFMEA.Rows.Add();
                            frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeano"].Value = dr2["FmeaNo"];
                            frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeadesc"].Value = ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString());
                            frm.dgvFMEA.Rows[scnt].Cells["dgv_keydate"].Value = (Convert.ToDateTime(dr2["KeyDate"])).ToShortDateString();
                            frm.dgvFMEA.Rows[scnt].Tag = dr2["FmeaID"];
                            scnt++;
                        }
                        con.CloseConnection();
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        System.Data.SqlClient.SqlDataReader dr2 = sqlcon.readD_PHeaderDetails("P");
                        while (dr2.Read())
                        {
                            frm.dgvFMEA.Rows.Add();
                            frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeano"].Value = dr2["FmeaNo"];
                            frm.dgvFMEA.Rows[scnt].Cells["dgv_fmeadesc"].Value = ReplaceUnderscore_SingleQuotes(dr2["FmeaDescription"].ToString());
                            frm.dgvFMEA.Rows[scnt].Cells["dgv_keydate"].Value = (Convert.ToDateTime(dr2["KeyDate"])).ToShortDateString();
                            frm.dgvFMEA.Rows[scnt].Tag = dr2["FmeaID"];
                            scnt++;
                        }
                        sqlcon.CloseConnection();
                    }
                }
            }
            else
            {
                flagtagempty = true;
                MessageBox.Show("This control plan needs to be saved before importing\n'Process step id' and 'Process step description' from PFMEA.", "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                
            }
            if (!flagtagempty)
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Convert.ToInt32 turns a checked Boolean into 1 and a null value into 0, so
                    // unchecked or untouched rows are skipped.
                    for (int z = 0; z < frm.dgvpfcdata.Rows.Count; z++)
                    {
                        if (Convert.ToInt32(frm.dgvpfcdata.Rows[z].Cells["dgv_chk"].Value) == 1)
                        {
                            // Each checked step is inserted below the active cell, and focus moves
                            // to the new row. The next step then lands beneath it, so the chosen
                            // order is kept. Only the step id and description columns are filled.
                            int rowindex = grid_controlplan.ActiveCell.Row;
                            rowindex++;
                            grid_controlplan.InsertRow(rowindex, 1);
                            grid_controlplan.Cell(rowindex, 1).Text = frm.dgvpfcdata.Rows[z].Cells["dgv_processstepid"].Value.ToString().Trim();
                            grid_controlplan.Cell(rowindex, 2).Text = frm.dgvpfcdata.Rows[z].Cells["dgv_processdesc"].Value.ToString().Trim();
                            grid_controlplan.Row(rowindex).Height = 18;
                            grid_controlplan.Cell(rowindex, 1).SetFocus();
                        }
                    }
                    // The linkage count is read again after the import, and the check below uses
                    // this fresh count.
                    int linkagecnt1 = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
                        linkagecnt1 = con.getCPLinkage(Convert.ToInt32(this.Tag));
                    else if (Properties.Settings.Default.Database == "SqlDB")
                        linkagecnt1 = sqlcon.getCPLinkage(Convert.ToInt32(this.Tag));
                    // The link is written only when the plan has none yet, so the plan stays tied
                    // to the first PFMEA it imported from.
                    if (linkagecnt1 == 0)
                    {
                        // Unlike the other steps, this else has no SqlDB test, so any Database
                        // value other than AccessDB takes the SQL path here.
                        if(Properties.Settings.Default.Database=="AccessDB")
                        {
                            // frm.linkfmeaid comes from the import dialog and becomes the plan's
                            // one stored PFMEA link.
                            OleDbCommand cmd3 = con.Insert_CPLinkage(Convert.ToInt32(this.Tag), frm.linkfmeaid);
                            cmd3.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else
                        {
                            System.Data.SqlClient.SqlCommand cmd3 = sqlcon.Insert_CPLinkage(Convert.ToInt32(this.Tag), frm.linkfmeaid);
                            cmd3.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }

                    }
                }
            }
               

            
        }

        private void cb_merge_CheckStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The Apps key opens the same row menu at the active cell, again only on data rows.
        /// </summary>
        private void grid_controlplan_KeyDown(object Sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps)
            {
                // The menu opens at the top-left corner of the active cell's bounds.
                Rectangle rec = grid_controlplan.ActiveCell.Bounds;
                if(grid_controlplan.ActiveCell.Row>15)
                contextMenuStrip1.Show(grid_controlplan, rec.X, rec.Y);
            }
        }
        /// <summary>
        /// Every header cell is 0.65 high, and the caller sets each cell's left edge.
        /// </summary>
        private void setheader( StiTableCell headerCell,string headertext,double cellwidth)
        {
            headerCell.Text.Value = headertext;
            headerCell.Height = 0.65;
            headerCell.HorAlignment = StiTextHorAlignment.Center;
            headerCell.VertAlignment = StiVertAlignment.Center;
            headerCell.Width = cellwidth;
            // Header text is Microsoft Sans Serif 7, smaller than the Verdana 9 of the data cells.
            headerCell.Font = new Font("Microsoft Sans Serif", 7);
        }
        /// <summary>
        /// Fills the cell at data_index in stitable and advances dataindex. The dataCell argument
        /// is replaced by that lookup. RowCount must already cover data_index.
        /// </summary>
        public void setdatacell(StiTableCell dataCell, string datacelltext,  double width,double left, int data_index)
        {
            dataCell = stitable.Components[data_index] as StiTableCell;
            dataCell.Text.Value = datacelltext;
            dataCell.VertAlignment = StiVertAlignment.Center;
            dataCell.HorAlignment = StiTextHorAlignment.Center;
            dataCell.Font = new Font("Verdana", 9);
            // CanGrow with WordWrap lets a cell grow taller for long text instead of clipping it.
            dataCell.CanGrow = true;
            dataCell.WordWrap = true;
            // Width and left come from the caller and must match the header cell of the same
            // column.
            dataCell.Width = width;
            dataCell.Left = left;
            dataindex++;
        }

        private void grid_controlplan_Click(object Sender, EventArgs e)
        {
            change_flag = true;
        }
    }
    
}
