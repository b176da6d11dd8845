/*
 * Edits a fault tree drawn as pairs of nodes, an output box linked to a gate or event symbol, and
 * computes failure probabilities over that tree. It also builds a two-page report and stores the
 * serialized diagram in an Access or SQL Server database, chosen by Settings.Database. Handlers
 * recognise node kinds only through ToolTip strings, and they keep gate markers, "ans"
 * placeholders and probabilities in node Tags, which both probability calculations read. The
 * stored record id lives in this.Tag. The flags opennewflag, flagclosed, lockedFTA,
 * flagsaveandclose and flag carry state between Load, Save, Save As, Cancel, Save & Close and
 * FormClosing. When an existing tree is opened, Load must run with this.Tag already set, and the
 * lock row it may insert is deleted later by one of the closing paths.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Export;
using AccessModule;
using SqlModule;
using System.Management;
using System.IO;

namespace FMEAWindows
{
    public partial class frmFTA : Form
    {
    
        /// <summary>
        /// Holds the name read back after the caption dialog in Save and Save As. It is cleared
        /// when that name is already taken.
        /// </summary>
        public static string Diagramname = "";
        /// <summary>
        /// Name of the tree to open when Settings.cnt is 1.
        /// </summary>
        public static string FTAName = "";
        /// <summary>
        /// Reused as a cursor over the report table's cells. The export handler points it at each
        /// cell in turn by component index and then sets that cell's text, size, alignment and
        /// style before moving on.
        /// </summary>
        public StiTableCell dataCell;     
        /// <summary>
        /// The picture of the armed tool. Each tool button sets it, and the next diagram click or
        /// insert menu item draws it on the symbol node it creates.
        /// </summary>
        Image img;
        /// <summary>
        /// The last symbol node placed by a click on the diagram; each placing click overwrites it.
        /// </summary>
        ShapeNode node;
        /// <summary>
        /// While true, a click on the empty diagram selects instead of placing a new element.
        /// </summary>
        bool DontDraw = true;
        Diagram diag = new Diagram();

        /// <summary>
        /// Names the element the next click places: "primarybasicevent", "secondaryBasicevent",
        /// "andgate" or "orgate". It is compared case-sensitively.
        /// </summary>
        string BtnName = "";
        /// <summary>
        /// Passed as the creator argument when Save or Save As inserts a new record.
        /// </summary>
        public static int creator;
        public static int priviledge;

        public StiReport report;
        public StiPage page;
        public StiTable stitable;

        public string AppPath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Static, so every instance of the form reads the same INI file from the application
        /// folder. Export reads the company logo path from its Info section when the login is not a
        /// cloud login.
        /// </summary>
        public static Ini.IniFile ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
        /// <summary>
        /// The Access module used whenever Settings.Database is "AccessDB". The constructor decides
        /// which of its two constructors builds it.
        /// </summary>
        AccessDB con;
        /// <summary>
        /// Copied from the constructor argument. Export also uses it to choose between the INI logo
        /// path and the cloud logo folder.
        /// </summary>
        public bool IscloudLogin;

        /// <summary>
        /// True once the tree exists in the database and this.Tag holds its id. It decides between
        /// insert and update, and whether a lock must be released.
        /// </summary>
        public bool opennewflag = false;
        /// <summary>
        /// Set by Save &amp; Close to suppress the "saved" message.
        /// </summary>
        public bool flag = false;
        /// <summary>
        /// Set when a save stops (name taken, no privilege, or dialog cancelled), so Save &amp;
        /// Close keeps the form open.
        /// </summary>
        public bool flagsaveandclose = false;
        /// <summary>
        /// True when this form holds no lock to release: after a read-only open, or after Cancel or
        /// Save &amp; Close released the lock. FormClosing then skips the save prompt.
        /// </summary>
        public bool flagclosed = false;
        /// <summary>
        /// Filled by Load when another lock row holds this tree, with the editor's display name and
        /// the lock time. Save shows this text instead of writing anything.
        /// </summary>
        public string message = "";
        /// <summary>
        /// Set when another lock row holds this tree. Save then only repeats the lock message.
        /// </summary>
        public bool lockedFTA = false;
        /// <summary>
        /// Set by any click on the view. FormClosing asks about saving only when it is true.
        /// </summary>
        public bool changeFlag = false;
        public int dataindex = 0;

        /// <summary>
        /// Created with every form, even when the Access module is in use, so the SQL branches need
        /// no further setup.
        /// </summary>
        SqlDBModule sqlcon = new SqlDBModule();

        /// <summary>
        /// IsCloud selects the AccessDB constructor. The SQL module is always created, and
        /// Settings.Database decides which of the two each operation uses.
        /// </summary>
        public frmFTA(bool IsCloud)
        {
            // Designer controls such as cb_priviledge, diagram1 and treeLayout1 must exist before
            // Load reads records into them.
            InitializeComponent();
            // Only the values false and true are tested, so one of the two AccessDB constructors
            // always runs and con is assigned before Load.
            IscloudLogin = IsCloud;
            if (IscloudLogin == false)
                con = new AccessDB();
            else if (IscloudLogin == true)
                con = new AccessModule.AccessDB(IscloudLogin);  

        }

        /// <summary>
        /// Runs the existing-tree setup only when Settings.cnt is 1: it loads the diagram, decides
        /// read-only from owner and privilege, and takes the edit lock. this.Tag must already hold
        /// the tree id here, because it is converted with Convert.ToInt32.
        /// </summary>
        private void frmFTA_Load(object sender, EventArgs e)
        {
            // The caller sets cnt to 1, together with FTAName and this.Tag, to open a stored tree.
            // With cnt at 0 the form starts empty, and only the demo and culture steps at the end
            // of Load run.
            if (FMEAWindows.Properties.Settings.Default.cnt == 1)
            {
                // Marks the tree as stored. From here on Save updates instead of inserting, and
                // Cancel, Save & Close and FormClosing delete a lock for this.Tag.
                opennewflag = true;
                // cnt is cleared at once, so the next form opened starts as a new, unsaved tree
                // unless cnt is set to 1 again.
                FMEAWindows.Properties.Settings.Default.cnt = 0;

                // Module id 1 is the value this form passes to every fault tree lookup, insert,
                // update and lock call that takes a module id.
                int modid = 1;
                // toolid is the stored id for the name, and the lock rows below are matched
                // against it. If Database holds neither known value, it stays 0.
                int toolid = 0;
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    toolid = con.getFEBID(ReplaceSingleQuotes_Underscore(FTAName), modid);
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    toolid = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(FTAName), modid);
               

                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    // Names are stored with quotes replaced, so the lookup key goes through the
                    // same replacement.
                    OleDbDataReader dr1 = con.Read_FEBData(ReplaceSingleQuotes_Underscore(FTAName), modid);
                    // Every returned row is loaded in turn, so with several rows the last one
                    // decides the diagram and the privilege. With no row, the diagram stays empty
                    // and the combo keeps its designer selection.
                    while (dr1.Read())
                    {
                        // Restores the nodes and links that Save or Save As stored with
                        // SaveToString.
                        diagram1.LoadFromString(dr1["Data"].ToString());
                        // Fits the diagram bounds to the loaded items with a margin of 6.
                        diagram1.ResizeToFitItems(6, true);
                        // SelectedIndex 0 is "Owner can edit" and 1 is "All can edit", matching
                        // the order of the combo items.
                        cb_priviledge.SelectedIndex = Convert.ToInt32(dr1["priviledge"].ToString());
                    }
                    // Closed before the second read below opens the connection again.
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // The same first read as in the Access branch, through the SQL module and a
                    // SqlDataReader.
                    SqlDataReader dr1 = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(FTAName), modid);
                    while (dr1.Read())
                    {
                        diagram1.LoadFromString(dr1["Data"].ToString());
                        diagram1.ResizeToFitItems(6, true);
                        cb_priviledge.SelectedIndex = Convert.ToInt32(dr1["priviledge"].ToString());
                    }
                    // Closed here so the second SQL read starts on a fresh connection.
                    sqlcon.CloseConnection();
                }

                // The second read reaches the record through the id in this.Tag instead of
                // FTAName: getFEBName turns the id into a name, and Read_FEBData then reads by
                // that name with module id 1. Convert.ToInt32 turns a null Tag into 0.
                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                    OleDbDataReader dr = con.Read_FEBData(con.getFEBName(Convert.ToInt32(this.Tag)), 1);

                    // Only the first returned row is examined for ownership.
                    if (dr.Read())
                    {
                        // priv is parsed, but the test below uses cb_priviledge.SelectedIndex,
                        // which the first read took from the same column.
                        int priv = -1;
                        int id = 0;
                        priv = Convert.ToInt32(dr["Priviledge"].ToString());
                        id = Convert.ToInt32(dr["UserID"].ToString());
                        // Only the owner keeps the privilege combo enabled. A non-owner under
                        // "Owner can edit" opens read-only with flagclosed set, which skips lock
                        // taking below and lock release on close.
                        if (id != FMEAWindows.Properties.Settings.Default.UserID)
                        {
                            // A non-owner of an owner-only tree gets the "[Read-Only]." title
                            // suffix and a message. flagclosed is set so that no lock is taken and
                            // none is released on close.
                            if (cb_priviledge.SelectedIndex == 0)
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Fault Tree Analysis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                flagclosed = true;
                            }
                            else
                            {
                                // Under "All can edit", a non-owner can edit and save. The
                                // privilege cannot be changed, because the combo is disabled.
                                cb_priviledge.Enabled = false;
                                this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag)));
                            }

                        }
                        else
                        {
                            // The owner sees the plain title and keeps the privilege combo
                            // enabled.
                            this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(con.getFEBName(Convert.ToInt32(this.Tag)));
                            cb_priviledge.Enabled = true;
                        }
                    }

                    // Module id passed to the lock read and the lock insert below.
                    int Modid = 1;
                    // Only a form that is still editable takes part in locking. The privilege
                    // read-only open above skips all lock work.
                    if (flagclosed == false)
                    {

                        // Lock rows are read for this module. Any row carrying this tree's id
                        // blocks editing, even one left by the same user. The form then opens
                        // read-only with lockedFTA set, so Save only shows the lock message.
                        OleDbDataReader lock_dr = con.Read_Alllock(Modid, toolid);
                        // Loading the reader into a DataTable reads every lock row at once, so
                        // Rows.Count can be tested before the loop and the reader can be closed
                        // afterwards.
                        DataTable lock_dt = new DataTable();
                        lock_dt.Load(lock_dr);

                        if (lock_dt.Rows.Count > 0)
                        {
                            int tmp = 0;
                            foreach (DataRow dr_locktab in lock_dt.Rows)
                            {
                                // ToolDateTime is stored as text written by DateTime.ToString
                                // under the culture in force when the lock was written. This form
                                // sets en-US only at the end of Load, so the parse here uses
                                // whatever culture the thread had before.
                                int i = Convert.ToInt32(dr_locktab["ToolID"].ToString());
                                DateTime time = Convert.ToDateTime(dr_locktab["ToolDateTime"].ToString());
                                int userid = Convert.ToInt32(dr_locktab["ToolUserID"].ToString());
                                // The lock holder's display name is looked up for every row,
                                // including rows for other trees, and quotes are restored for
                                // display.
                                string displayname = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));

                                // A row whose ToolID equals this tree's id means the tree is held,
                                // whichever user holds it.
                                if (i == toolid)
                                {
                                    flagclosed = true;
                                    lockedFTA = true;
                                    MessageBox.Show("This Fault Tree Analysis '" + ReplaceUnderscore_SingleQuotes(con.getFEBName(toolid)) + "' is being edited by '" + displayname.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); ;
                                    // Kept for Save, which repeats it. The date and time come from
                                    // the lock row, in the short formats of the current culture.
                                    message = "Read only - Fault Tree Analysis  being edited by " + displayname.ToString() + " Since " + time.ToShortDateString() + " " + time.ToShortTimeString() + ".";
                                    // The scan stops at the first matching row.
                                    break;
                                }
                                else
                                {
                                    if (i != toolid)
                                    {

                                        // Rows for other trees do not block. tmp records that a
                                        // lock must still be inserted for this tree.
                                        tmp = 1;

                                    }
                                }
                            }

                            // The reader is closed after its rows were copied into lock_dt.
                            lock_dr.Close();

                            if (tmp == 1)
                            {

                                DateTime dt = DateTime.Now;
                                string username = Environment.UserName;
                                // The lock row stores the user id, the current time as text and
                                // the Windows user name. deletelock on close, Cancel or Save &
                                // Close removes it again.
                                OleDbCommand lock_cmd = con.InsertLockentry(toolid, Modid, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), username);
                                // Runs the insert on the command object the module returns.
                                lock_cmd.ExecuteNonQuery();

                            }
                        }
                        else
                        {
                            // With no lock rows at all for this module and id, the tree is free
                            // and this form takes the lock.
                            DateTime dt = DateTime.Now;
                            string username = Environment.UserName;
                            OleDbCommand lock_cmd = con.InsertLockentry(toolid, Modid, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), username);
                            lock_cmd.ExecuteNonQuery();
                        }
                    }
                    // One close covers the record read, the lock read and any lock insert above.
                    con.CloseConnection();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    // The same owner, privilege and lock rules apply as in the Access branch
                    // above.
                    SqlDataReader dr = sqlcon.Read_FEBData(sqlcon.getFEBName(Convert.ToInt32(this.Tag)), 1);
                    // Unlike the Access branch, every returned record row is examined, so the last
                    // row decides the title and the combo state.
                    DataTable dt = new DataTable();
                    dt.Load(dr);

                    foreach (DataRow Dr in dt.Rows)
                    {
                        int priv = -1;
                        int id = 0;
                        priv = Convert.ToInt32(Dr["Priviledge"].ToString());
                        id = Convert.ToInt32(Dr["UserID"].ToString());
                        if (id != FMEAWindows.Properties.Settings.Default.UserID)
                        {
                            if (cb_priviledge.SelectedIndex == 0)
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
                                MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "Fault Tree Analysis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                flagclosed = true;
                            }
                            else
                            {
                                cb_priviledge.Enabled = false;
                                this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag)));
                            }
                        }
                        else
                        {
                            this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(Convert.ToInt32(this.Tag)));
                            cb_priviledge.Enabled = true;
                        }
                    }

                    // The record reader is closed after its rows were copied into dt.
                    dr.Close();

                    int Modid = 1;
                    if (flagclosed == false)
                    {

                        // The same lock read as in the Access branch, through the SQL module.
                        SqlDataReader lock_dr = sqlcon.Read_Alllock(Modid, toolid);
                        DataTable lock_dt = new DataTable();
                        lock_dt.Load(lock_dr);

                        if (lock_dt.Rows.Count > 0)
                        {
                            int tmp = 0;
                            foreach (DataRow dr_locktab in lock_dt.Rows)
                            {
                                int i = Convert.ToInt32(dr_locktab["ToolID"].ToString());
                                DateTime time = Convert.ToDateTime(dr_locktab["ToolDateTime"].ToString());
                                int userid = Convert.ToInt32(dr_locktab["ToolUserID"].ToString());
                                string displayname = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));

                                if (i == toolid)
                                {
                                    flagclosed = true;
                                    lockedFTA = true;
                                    MessageBox.Show("This Fault Tree Analysis '" + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(toolid)) + "' is being edited by '" + displayname.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); ;
                                    message = "Read only - Fault Tree Analysis  being edited by " + displayname.ToString() + " Since " + time.ToShortDateString() + " " + time.ToShortTimeString() + ".";
                                    break;
                                }
                                else
                                {
                                    if (i != toolid)
                                    {
                                        tmp = 1;
                                    }
                                }
                            }

                            if (tmp == 1)
                            {

                                DateTime fdt = DateTime.Now;
                                string username = Environment.UserName;
                                SqlCommand lock_cmd = sqlcon.InsertLockentry(toolid, Modid, FMEAWindows.Properties.Settings.Default.UserID, fdt.ToString(), username);
                                lock_cmd.ExecuteNonQuery();
                                // The connection is closed right after the insert; the closes
                                // further down run as well.
                                sqlcon.CloseConnection();
                            }
                        }
                        else
                        {
                            // With no lock rows at all, this form takes the lock.
                            DateTime fdt = DateTime.Now;
                            string username = Environment.UserName;
                            SqlCommand lock_cmd = sqlcon.InsertLockentry(toolid, Modid, FMEAWindows.Properties.Settings.Default.UserID, fdt.ToString(), username);
                            lock_cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        // lock_dr is closed only after the inserts; its rows were already copied
                        // into lock_dt.
                        lock_dr.Close();

                    }
                    // Final close for the SQL branch, reached whether or not a lock was taken.
                    sqlcon.CloseConnection();
                }
            }

            // cnt is cleared on every load, including loads of new trees.
            FMEAWindows.Properties.Settings.Default.cnt = 0;

            // Demo mode removes every way to write the tree to the database from this form.
            if (FMEAWindows.Properties.Settings.Default.DemoMode == true)
            {
                // Save, Save As and Save & Close are all disabled, so Cancel and the window's own
                // close button are the ways out.
                btn_SaveFTA.Enabled = false;
                btn_SaveAs.Enabled = false;
                btn_Close.Enabled = false;
            }

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US"); 
        }

        /// <summary>
        /// Returns to select mode. Escape and the context menu's Select Arrow end here too.
        /// </summary>
        private void btn_cursorarrow_Click(object sender, EventArgs e)
        {
            // With DontDraw true, diagram1_Clicked_1 does nothing, so clicks on empty space only
            // select.
            DontDraw = true;
            // The pointer goes back to the default arrow, replacing the icon cursor set by a tool
            // button.
            diagramView1.PointerCursor = Cursors.Default;
            diagramView1.DrawLinkCursor = Cursors.Hand;

            // The highlighted back colour marks the active tool, and the other four buttons are
            // reset.
            btn_cursorarrow.BackColor = SystemColors.GradientInactiveCaption;
            btn_primarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_secondarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_andgate.BackColor = SystemColors.ControlLightLight;
            btn_orgate.BackColor = SystemColors.ControlLightLight;

        }

        /// <summary>
        /// Arms the primary event tool. The cursor shows the icon at 20 x 20, and the next click on
        /// the empty diagram places a box-and-symbol pair. The highlighted button shows the active
        /// tool.
        /// </summary>
        private void btn_primarybasicevent_Click(object sender, EventArgs e)
        {
            // The same image later becomes node.Image on the placed symbol.
            img = Properties.Resources.primary_basic_event;
            // DefaultShape is set for the whole diagram. The click handler still sets each output
            // box to Rectangle itself.
            diagram1.DefaultShape = Shapes.Rectangle;

            // The image is scaled to 20 x 20 first, because the cursor is built from the bitmap's
            // icon handle.
            Bitmap x = new Bitmap(img, new Size(20, 20));
            Cursor c = new Cursor(x.GetHicon());
            diagramView1.PointerCursor = c;
            // Arms placement: the next click on empty diagram space creates a pair of this kind.
            DontDraw = false;
            // The click handler compares this exact text.
            BtnName = "primarybasicevent";
            btn_cursorarrow.BackColor = SystemColors.ControlLightLight;
            btn_primarybasicevent.BackColor = SystemColors.GradientInactiveCaption;
            btn_secondarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_andgate.BackColor = SystemColors.ControlLightLight;
            btn_orgate.BackColor = SystemColors.ControlLightLight;

        }

        /// <summary>
        /// Arms the secondary event tool, which draws its symbol as a rounded rectangle.
        /// </summary>
        private void btn_secondarybasicevent_Click(object sender, EventArgs e)
        {
            // Secondary events use their own image and a rounded default shape.
            img = Properties.Resources.secondary_basic_event;
            diagram1.DefaultShape = Shapes.RoundRect;
            Bitmap x = new Bitmap(img, new Size(20, 20));
            Cursor c = new Cursor(x.GetHicon());
            diagramView1.PointerCursor = c;
            DontDraw = false;
            // Note the capital B: the click handler tests for "secondaryBasicevent" with exactly
            // this casing.
            BtnName = "secondaryBasicevent";
            btn_cursorarrow.BackColor = SystemColors.ControlLightLight;
            btn_primarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_secondarybasicevent.BackColor = SystemColors.GradientInactiveCaption;
            btn_andgate.BackColor = SystemColors.ControlLightLight;
            btn_orgate.BackColor = SystemColors.ControlLightLight;

        }

        private void btn_secondaryevent_Click(object sender, EventArgs e)
        {

        }

        private void btn_outputevent_Click(object sender, EventArgs e)
        {

        }

        private void btn_andgate_Click(object sender, EventArgs e)
        {
            // The AND gate image is drawn on the gate node.
            img = Properties.Resources.And_Gate;
            diagram1.DefaultShape = Shapes.Rectangle;
            // AllowLinksRepeat applies to the whole diagram and stays false after another tool is
            // chosen, which blocks a second link between the same two nodes.
            diagram1.AllowLinksRepeat = false;

            Bitmap x = new Bitmap(img, new Size(20, 20));
            Cursor c = new Cursor(x.GetHicon());
            diagramView1.PointerCursor = c;
            DontDraw = false;
            // "andgate" makes the click handler tag the gate "*" and its box "ans".
            BtnName = "andgate";
            btn_cursorarrow.BackColor = SystemColors.ControlLightLight;
            btn_primarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_secondarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_andgate.BackColor = SystemColors.GradientInactiveCaption;
            btn_orgate.BackColor = SystemColors.ControlLightLight;
        }

        private void btn_orgate_Click(object sender, EventArgs e)
        {

            img = Properties.Resources.Or_Gate;
            // The OR tool sets the Or shape as the diagram default, unlike the other tools.
            diagram1.DefaultShape = Shapes.Or;
            Bitmap x = new Bitmap(img, new Size(20, 20));
            Cursor c = new Cursor(x.GetHicon());
            diagramView1.PointerCursor = c;
            DontDraw = false;
            // "orgate" makes the click handler tag the gate "+" and its box "ans".
            BtnName = "orgate";
            btn_cursorarrow.BackColor = SystemColors.ControlLightLight;
            btn_primarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_secondarybasicevent.BackColor = SystemColors.ControlLightLight;
            btn_andgate.BackColor = SystemColors.ControlLightLight;
            btn_orgate.BackColor = SystemColors.GradientInactiveCaption;
        }

        /// <summary>
        /// Every element is placed as a pair: a rectangular output box above the symbol, joined by
        /// a link from box to symbol. The box carries the name and receives the parent link; the
        /// symbol carries its type in ToolTip and its gate marker in Tag. Other handlers identify
        /// nodes only by these ToolTip strings, so the texts must stay as they are.
        /// </summary>
        private void diagram1_Clicked_1(object sender, DiagramEventArgs e)
        {

            // Only an armed tool places elements. In select mode, the click is left to the
            // diagram's normal selection.
            if (DontDraw == false)
            {
                // The secondary event has its own geometry; every other tool shares the branch
                // below.
                if (BtnName == "secondaryBasicevent")
                {
                    // The secondary symbol is 15 wide, the others 11. Example: a click at y = 50
                    // puts the symbol top at 45 and the box from 37 to 44, leaving a gap of 1.
                    node = diagram1.Factory.CreateShapeNode(e.MousePosition.X - 8, e.MousePosition.Y - 5, 15, 8.85f);
                    // Transparent hides the node's own shape, so only its image shows.
                    node.Transparent = true;
                    node.Image = img;
                    // The ShapeNode constructed here is replaced by the factory result on the next
                    // line.
                    ShapeNode node1 = new ShapeNode();
                    node1 = diagram1.Factory.CreateShapeNode(e.MousePosition.X - 8, e.MousePosition.Y - 13, 15, 7);
                    node1.Shape = Shapes.Rectangle;
                    // Users cannot draw a link into the box. Its parent link is added in code, by
                    // LinkCreated or by the insert menu items.
                    node1.AllowIncomingLinks = false;
                    // The link runs from box to symbol. Calculate, calculate and the export all
                    // walk OutgoingLinks, and this direction is what lets them reach a symbol from
                    // its box.
                    DiagramLink l = new DiagramLink(diagram1, node1, node);
                    diagram1.Links.Add(l);

                    // NoFontFallback keeps symbol text from being drawn in substitute fonts.
                    StringFormat format = new StringFormat(StringFormatFlags.NoFontFallback);
                    node.TextFormat = format;
                    // Equal minimum and maximum fix the symbol at 14 x 11, so it cannot be
                    // resized.
                    node.Constraints.MaxHeight = 11f;
                    node.Constraints.MaxWidth = 14f;
                    node.Constraints.MinHeight = 11f;
                    node.Constraints.MinWidth = 14f;

                    // Event symbols are leaves, so no links in or out may be drawn on them.
                    node.AllowIncomingLinks = false;
                    node.ImageAlign = MindFusion.Drawing.ImageAlign.Center;
                    // This ToolTip is how every other handler recognises a secondary event symbol.
                    node.ToolTip = "Secondary Basic Event";
                    node.AllowOutgoingLinks = false;
                    // "Output Event1" marks a box over an event symbol; gate boxes use "Output
                    // Event". Both calculations and the export branch on this difference.
                    node1.ToolTip = "Output Event1";
                    // Both nodes are added to the diagram before the layout runs.
                    diagram1.Nodes.Add(node);
                    diagram1.Nodes.Add(node1);
                    treeLayout1.KeepRootPosition = true;
                    treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
                    treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
                    // TopToBottom overrides the BottomToTop set in the designer. Every re-layout
                    // in this form sets the same four values and keeps the root where it is.
                    treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
                    treeLayout1.Arrange(diagram1);
                }
                else
                {
                    // Example: a click at x = 100, y = 50 creates the symbol from 93 to 104 across
                    // and 45 to 53.7 down, and the box from 94 to 109 across and 37 to 44 down.
                    node = diagram1.Factory.CreateShapeNode(e.MousePosition.X - 7, e.MousePosition.Y - 5, 11, 8.7f);
                    node.Transparent = true;
                    node.Image = img;
                    // The constructed node is replaced by the factory result on the next line.
                    ShapeNode node1 = new ShapeNode();
                    node1 = diagram1.Factory.CreateShapeNode(e.MousePosition.X - 6, e.MousePosition.Y - 13, 15, 7);
                    node1.Shape = Shapes.Rectangle;
                    // The same rule as in the secondary branch: parent links into a box are added
                    // only in code.
                    node1.AllowIncomingLinks = false;
                    DiagramLink l = new DiagramLink(diagram1, node1, node);
                    diagram1.Links.Add(l);

                    StringFormat format = new StringFormat(StringFormatFlags.NoFontFallback);
                    node.TextFormat = format;
                    // The same fixed 14 x 11 size as the secondary symbol, although it is created
                    // 11 wide.
                    node.Constraints.MaxHeight = 11f;
                    node.Constraints.MaxWidth = 14f;
                    node.Constraints.MinHeight = 11f;
                    node.Constraints.MinWidth = 14f;
                    // The three checks are independent, but exactly one matches here, because
                    // DontDraw is false only after a tool button set BtnName, and the secondary
                    // value was taken above.
                    if (BtnName == "primarybasicevent")
                    {
                        // A primary event is a leaf like the secondary one, but its image is
                        // aligned to the bottom centre.
                        node.AllowIncomingLinks = false;
                        node.ImageAlign = MindFusion.Drawing.ImageAlign.BottomCenter;
                        node.ToolTip = "Primary Basic Event";
                        node.AllowOutgoingLinks = false;
                        node1.ToolTip = "Output Event1";
                    }
                    if (BtnName == "andgate")
                    {
                        // The gate keeps incoming links allowed, so a child box can be dropped
                        // onto it.
                        node.ToolTip = "AND Gate";
                        node.ImageAlign = MindFusion.Drawing.ImageAlign.BottomCenter;
                        // "*" marks AND and "+" marks OR; the output box gets "ans", meaning not
                        // yet calculated. Both calculations read these markers.
                        node.Tag = "*";
                        // Links may not start at a gate. A child attaches by dragging from the
                        // child's box onto the gate.
                        node.AllowOutgoingLinks = false;
                        node1.Tag = "ans";
                        node1.ToolTip = "Output Event";
                    }
                    if (BtnName == "orgate")
                    {
                        node.ToolTip = "OR Gate";
                        node.ImageAlign = MindFusion.Drawing.ImageAlign.BottomCenter;
                        node.Tag = "+";
                        node.AllowOutgoingLinks = false;
                        node1.Tag = "ans";
                        node1.ToolTip = "Output Event";
                    }
                    // The nodes are added after all their properties are set.
                    diagram1.Nodes.Add(node);
                    diagram1.Nodes.Add(node1);
                    // The layout runs after every placement, so the new pair moves from the click
                    // point into its place in the tree.
                    treeLayout1.KeepRootPosition = true;
                    treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
                    treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
                    treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
                    treeLayout1.Arrange(diagram1);
                }
            }
        }

        /// <summary>
        /// On double-click, boxes become editable for names, event symbols open the property form,
        /// and gates stay uneditable.
        /// </summary>
        private void diagram1_NodeDoubleClicked_1(object sender, NodeEventArgs e)
        {
            // Right clicks are handled by NodeClicked, so only left double-clicks are acted on
            // here.
            if (e.MouseButton == MouseButtons.Left)
            {
                // Both box kinds allow in-place editing, which is how a box gets its name.
                if (e.Node.ToolTip == "Output Event1" || e.Node.ToolTip == "Output Event")
                {
                    // Enter accepts the edit and Escape cancels it.
                    diagramView1.AllowInplaceEdit = true;
                    diagramView1.InplaceEditAcceptOnEnter = true;
                    diagramView1.InplaceEditCancelOnEsc = true;


                }
                // Event symbols are not edited in place; their values are set through the property
                // form.
                if (e.Node.ToolTip == "Secondary Basic Event" || e.Node.ToolTip == "Primary Basic Event")
                {
                    diagramView1.AllowInplaceEdit = false;
                    diagramView1.InplaceEditAcceptOnEnter = false;
                    diagramView1.InplaceEditCancelOnEsc = false;

                    frmPropertyForm frm = new frmPropertyForm();
                    // Static fields hand the node and its current Tag to the property form before
                    // it is shown.
                    frmPropertyForm.Snode = (ShapeNode)e.Node;
                    frmPropertyForm.previous_tag = (string)e.Node.Tag;
                    // Setting Visible shows the property form without blocking, so this form stays
                    // usable while it is open.
                    frm.Visible = true;
                    frm.Activate();
                }
                // Gates carry no editable text, so in-place editing is switched off.
                if (e.Node.ToolTip == "AND Gate" || e.Node.ToolTip == "OR Gate")
                {
                    diagramView1.AllowInplaceEdit = false;
                    diagramView1.InplaceEditAcceptOnEnter = false;
                    diagramView1.InplaceEditCancelOnEsc = false;
                }
            }
        }

        /// <summary>
        /// Before a node goes, its neighbours regain their link permissions. The rest of its pair,
        /// and for a gate box also the gate, is then removed so that no half pair stays behind.
        /// </summary>
        private void diagram1_NodeDeleting_1(object sender, NodeValidationEventArgs e)
        {
            // These new collections are replaced by the node's live link sets on the next lines.
            DiagramLinkCollection Outgoinglinks1 = new DiagramLinkCollection();
            DiagramLinkCollection Incominglinks1 = new DiagramLinkCollection();

            // The links are captured before any removal below changes the diagram.
            Outgoinglinks1 = e.Node.GetAllOutgoingLinks();
            Incominglinks1 = e.Node.GetAllIncomingLinks();
            // A child box cut from its parent may be dragged to a new parent again.
            foreach (DiagramLink dl in Outgoinglinks1)
                dl.Destination.AllowOutgoingLinks = true;

            // Each node linking into the deleted one, such as a parent gate or the box above a
            // symbol, may accept incoming links again.
            foreach (DiagramLink dl in Incominglinks1)
                dl.Origin.AllowIncomingLinks = true;


            // Deleting a gate's output box also removes the gate and frees the gate's child boxes.
            if (e.Node.ToolTip == "Output Event")
            {
                // A gate box has one outgoing link, and it leads to the box's gate.
                foreach (DiagramLink dl in Outgoinglinks1)
                {

                    // node2 is the gate owned by the deleted box.
                    DiagramNode node2 = dl.Destination;

                    DiagramLinkCollection Inlink1 = new DiagramLinkCollection();

                    Inlink1 = node2.GetAllOutgoingLinks();
                    // The gate's outgoing links lead to its child boxes, which may start a link
                    // again so they can be dragged to a new parent.
                    foreach (DiagramLink dl1 in Inlink1)
                    {

                        dl1.Destination.AllowOutgoingLinks = true;
                    }
                    // The gate goes with its box, while the gate's child pairs stay in the
                    // diagram.
                    diagram1.Nodes.Remove(node2);
                }

            }

            // Deleting an event box also removes its symbol.
            if (e.Node.ToolTip == "Output Event1")
            {
                // An event box links only to its symbol, which is removed with it.
                foreach (DiagramLink dl in Outgoinglinks1)
                {
                    DiagramNode node1 = dl.Destination;
                    diagram1.Nodes.Remove(node1);
                }

            }

            // Deleting a gate also removes its output box.
            if (e.Node.ToolTip == "AND Gate" || e.Node.ToolTip == "OR Gate")
            {
                // A gate's incoming link comes from its own box, and that box is removed with the
                // gate. The gate's child boxes only regained their permissions above.
                foreach (DiagramLink dl in Incominglinks1)
                {
                    DiagramNode node2 = dl.Origin;
                    diagram1.Nodes.Remove(node2);
                }
            }
            // Deleting an event symbol also removes its box.
            if (e.Node.ToolTip == "Secondary Basic Event" || e.Node.ToolTip == "Primary Basic Event")
            {
                // The symbol's box is the origin of its incoming link.
                foreach (DiagramLink dl in Incominglinks1)
                {
                    DiagramNode node3 = dl.Origin;
                    diagram1.Nodes.Remove(node3);
                }
                // Symbols are created with outgoing links disallowed; this loop removes the
                // destination of any outgoing link that exists anyway.
                foreach (DiagramLink dl in Outgoinglinks1)
                {
                    DiagramNode node3 = dl.Destination;
                    diagram1.Nodes.Remove(node3);
                }
            }

            // Shrinks the diagram to the remaining items with a margin of 5.
            diagram1.ResizeToFitItems(5);

        }

        /// <summary>
        /// Re-lays out the tree after any deletion, so removed pairs leave no gaps.
        /// </summary>
        private void diagram1_NodeDeleted(object sender, NodeEventArgs e)
        {
            // Runs once per deleted node, so deleting a pair lays the tree out after each removal.
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.Arrange(diagram1);
        }

        private void diagram1_NodeTextEdited_1(object sender, EditNodeTextEventArgs e)
        {

            // Bounds are saved before ResizeToFitText. If fitting makes the box lower than 7, it
            // falls back to 15 x 7 at the old top-left.
            ShapeNode node = (e.Node as ShapeNode);
            // Only Left and Top are kept from the old bounds. The 15 x 7 size is the size new
            // boxes are created with.
            RectangleF rect = new RectangleF(node.Bounds.Left, node.Bounds.Top, 15, 7);
            // KeepLocation grows or shrinks the box around its text without moving its top-left
            // corner.
            node.ResizeToFitText(MindFusion.Diagramming.FitSize.KeepLocation);

            // Example: a one-word name that fits in a height of 5 is reset to 15 x 7, so short
            // names keep the standard box size. A fit of height 7 or more keeps the fitted bounds,
            // whatever their width.
            if (node.Bounds.Height < 7)
                node.Bounds = rect;
            // The tree is laid out again because the box size may have changed.
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);
        }

        /// <summary>
        /// Selecting any node re-runs the layout before the buttons are updated.
        /// </summary>
        private void diagram1_NodeSelected_1(object sender, NodeEventArgs e)
        {
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.Arrange(diagram1);

            // Calculate is enabled for boxes and event symbols and disabled for gates, whose
            // result is read from their output box.
            if (e.Node.ToolTip == "Output Event1" || e.Node.ToolTip == "Output Event")
            {
                // Selecting a box enables in-place editing of its name.
                diagramView1.AllowInplaceEdit = true;
                diagramView1.InplaceEditAcceptOnEnter = true;
                diagramView1.InplaceEditCancelOnEsc = true;
                // Calculate can start from either kind of box.
                btn_calculate.Enabled = true;

            }

            if (e.Node.ToolTip == "AND Gate" || e.Node.ToolTip == "OR Gate")
            {
                diagramView1.AllowInplaceEdit = false;
                diagramView1.InplaceEditAcceptOnEnter = false;
                diagramView1.InplaceEditCancelOnEsc = false;
                btn_calculate.Enabled = false;

            }

            if (e.Node.ToolTip == "Secondary Basic Event" || e.Node.ToolTip == "Primary Basic Event")
            {
                diagramView1.AllowInplaceEdit = false;
                diagramView1.InplaceEditAcceptOnEnter = false;
                diagramView1.InplaceEditCancelOnEsc = false;
                // Calculate on an event symbol reports the symbol's own text, as handled in
                // btn_calculate_Click.
                btn_calculate.Enabled = true;

            }
        }

        /// <summary>
        /// After a node is moved or resized, the layout pulls it back into place. KeepRootPosition
        /// is not set here, so it keeps the value that earlier handlers or the designer left.
        /// </summary>
        private void diagram1_NodeModified_1(object sender, NodeEventArgs e)
        {

            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.Arrange(diagram1);
            // The diagram bounds then shrink to the items with a margin of 5.
            diagram1.ResizeToFitItems(5);

        }

        /// <summary>
        /// The drawn link is replaced by one in the opposite direction, so outgoing links always
        /// point from the parent gate down to the child box. The user drags from the child box to
        /// the gate.
        /// </summary>
        private void diagram1_LinkCreated_1(object sender, LinkEventArgs e)
        {
            // l2 ends up as the link the user drew; the DiagramLink created on the line above is
            // discarded.
            DiagramLink l2 = new DiagramLink(diagram1);
            l2 = e.Link;
            // The drawn link is removed first. In the gate-to-gate case nothing replaces it.
            diagram1.Links.Remove(l2);

            ShapeNode s = new ShapeNode();
            ShapeNode t = new ShapeNode();
            // s is the node the drag ended on, and t is the node it started from.
            s = (ShapeNode)e.Link.Destination;
            t = (ShapeNode)e.Link.Origin;

            // A drag that starts at a gate is refused when it ends on another gate and is reversed
            // for any other target.
            if (t.ToolTip == "AND Gate" || t.ToolTip == "OR Gate")
            {
                // Gate to gate: the message is shown, and because the drawn link was already
                // removed, no link remains.
                if (s.ToolTip == "OR Gate" || s.ToolTip == "AND Gate")
                {
                    MessageBox.Show("Gate to Gate Connection not Allowed.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The new link runs from s, the drop target, to t. A gate that a child box was
                    // dragged onto therefore becomes the origin of the link.
                    DiagramLink l1 = new DiagramLink(diagram1, s, t);
                    diagram1.Links.Add(l1);
                    // The dragged-from node cannot start another link, so a child box gets only
                    // one parent.
                    t.AllowOutgoingLinks = false;
                    // A gate box that received a link accepts no further incoming links.
                    if (s.ToolTip == "Output Event")
                    {
                        s.AllowIncomingLinks = false;
                    }
                }
            }
            else
            {
                // Drags that start at a box take this path and get the same reversed link.
                DiagramLink l1 = new DiagramLink(diagram1, s, t);
                diagram1.Links.Add(l1);
                t.AllowOutgoingLinks = false;
                if (s.ToolTip == "Output Event")
                {
                    s.AllowIncomingLinks = false;
                }
            }
        }

        /// <summary>
        /// s is the link's origin. Removing a box-to-symbol link removes the whole pair, while
        /// removing a parent link frees both ends for new links.
        /// </summary>
        private void diagram1_LinkDeleting(object sender, LinkValidationEventArgs e)
        {
            // The constructed nodes are replaced by the link's end points below.
            ShapeNode s = new ShapeNode();
            ShapeNode t = new ShapeNode();
            s = (ShapeNode)e.Origin;
            t = (ShapeNode)e.Destination;

            // A link that starts at a box is its box-to-symbol or box-to-gate link, and removing
            // it alone would split a pair.
            if (s.ToolTip == "Output Event1" || s.ToolTip == "Output Event")
            {
                // The box goes first. The children of t, the box's symbol or gate, may then link
                // to a new parent before t itself is removed.
                diagram1.Nodes.Remove(s);
                foreach (DiagramLink dl in t.OutgoingLinks)
                {
                    dl.Destination.AllowOutgoingLinks = true;
                }
                diagram1.Nodes.Remove(t);
            }
            else
            {
                // For a parent link, s is the gate and t the child box. The gate accepts a new
                // child again, and the box may be dragged to another parent.
                s.AllowIncomingLinks = true;
                t.AllowOutgoingLinks = true;
            }
        }

        private void diagram1_LinkClicked(object sender, LinkEventArgs e)
        {

            // A clicked link gets no in-place text editing.
            diagramView1.AllowInplaceEdit = false;
            diagramView1.InplaceEditAcceptOnEnter = false;
            diagramView1.InplaceEditCancelOnEsc = false;

        }

        private void tagToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void btn_layout_Click(object sender, EventArgs e)
        {
            // Applies the same layout settings as every other re-layout in this form, on demand.
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void btn_calculate_Click(object sender, EventArgs e)
        {
            // Shows the failure probability up to the selected node. Boxes and event symbols are
            // answered directly, and gate output boxes are resolved from the probabilities in the
            // event boxes below them.
            if (diagram1.ActiveItem != null)
            {
                // Only shape nodes are handled. An active link falls through without any message.
                Type itemType = diagram1.ActiveItem.GetType();
                if (itemType.Name == "ShapeNode")
                {
                    // ret marks that one of the single-node cases below has already answered.
                    int ret = 0;
                    if (diagram1.ActiveItem == null)
                        MessageBox.Show("Please select atleast one node.", "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                    {

                        // sn is the selected node, and every case below starts from it.
                        ShapeNode sn = diagram1.ActiveItem as ShapeNode;
                        if (diagram1.Nodes.Count == 0)
                        {
                            MessageBox.Show("No diagram present.", "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }
                        else
                        {
                            // A selected node with no outgoing links is an event symbol. Its own
                            // text is the answer, and the tree walk is skipped.
                            if (sn.OutgoingLinks.Count == 0)
                            {
                                // Empty text counts as no probability; any other text is reported
                                // exactly as it stands.
                                if (sn.Text == "")
                                {
                                    MessageBox.Show("Please set the probability.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    ret = 1;
                                }
                                else
                                {
                                    MessageBox.Show("probability of a selected node is " + sn.Text + ".", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    ret = 1;
                                }
                            }
                            // A single outgoing link that ends at a leaf means a box over one
                            // event symbol or over a gate with no children. Both cases are
                            // answered or rejected here without the walk.
                            if (sn.OutgoingLinks.Count == 1)
                            {
                                foreach (DiagramLink lnk in sn.OutgoingLinks)
                                {
                                    // The linked node has no children: it is an event symbol or a
                                    // gate with nothing under it.
                                    if (lnk.Destination.OutgoingLinks.Count == 0)
                                    {
                                        // A symbol whose Tag is null is reported as having no
                                        // probability set.
                                        if (lnk.Destination.Tag == null)
                                        {
                                            MessageBox.Show("Please set the Probabilty.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            ret = 1;

                                        }
                                        else
                                        {
                                            ShapeNode temp = lnk.Destination as ShapeNode;

                                            // Gates carry "*" or "+" in Tag, so they reach this
                                            // test and are rejected for having no children.
                                            if (temp.ToolTip == "AND Gate" || temp.ToolTip == "OR Gate")
                                            {
                                                ret = 1;
                                                MessageBox.Show("Every Gate should have atleast one downstream connection.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                                            }
                                            else
                                            {
                                                // For an event box over a symbol, the answer is the
                                                // symbol's Text.
                                                MessageBox.Show("Probability of a selected node is " + temp.Text + ".", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                ret = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            // ret == 1 means a message was already shown for one of the
                            // single-node cases above.
                            if (ret == 1)
                            { }

                            else
                            {
                                if (diagram1.ActiveItem == null)
                                    MessageBox.Show("Please Select the Node upto which the probabilty should be calculated.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                else
                                {

                                    // nulllink becomes 1 when an event box in the walk has a null
                                    // Tag.
                                    int nulllink = 0;
                                    Stack stk = new Stack();
                                    Stack lstk = new Stack();
                                    ArrayList lst = new ArrayList();
                                    Stack recurse = new Stack();
                                    // The walk starts at the selected node, which therefore
                                    // becomes lst[0].
                                    recurse.Push(diagram1.ActiveItem as ShapeNode);


                                    // This is a depth-first walk from the selected node that
                                    // collects output boxes and gates into lst in top-down order.
                                    // A node reached over several links is pushed several times,
                                    // and the Contains check keeps lst free of duplicates. Event
                                    // symbols have no outgoing links and are never added, so event
                                    // values are read from the boxes above them.
                                    while (recurse.Count > 0)
                                    {
                                        // Nodes are popped depth-first, and lst keeps the order in
                                        // which they are first visited.
                                        ShapeNode tobesent = recurse.Pop() as ShapeNode;
                                        if (!lst.Contains(tobesent))
                                        {
                                            lst.Add(tobesent);
                                        }
                                        foreach (DiagramLink dl in tobesent.OutgoingLinks)
                                        {
                                            // Event boxes are added when they are reached, because
                                            // they carry the event values.
                                            if (dl.Destination.ToolTip == "Output Event1")
                                            {
                                                if (!lst.Contains(dl.Destination))
                                                    lst.Add(dl.Destination);
                                            }

                                            // Only destinations with children of their own are
                                            // pushed for further walking.
                                            if (dl.Destination.OutgoingLinks.Count > 0)
                                            {
                                                foreach (DiagramLink dl1 in dl.Destination.OutgoingLinks)
                                                {
                                                    recurse.Push(dl.Destination);
                                                }
                                            }
                                            else
                                            {
                                                if (dl.Destination.ToolTip == "Secondary Basic Event" || dl.Destination.ToolTip == "Primary Basic Event")
                                                {
                                                    if (!lst.Contains(dl.Destination))
                                                    {
                                                    }

                                                }
                                            }

                                        }
                                    }

                                    // Builds the token stacks from lst and checks that every event
                                    // box in it has a value.
                                    for (int k = 0; k < lst.Count; k++)
                                    {
                                        ShapeNode obj = (ShapeNode)lst[k];

                                        // Gate markers and box tags are pushed in lst order.
                                        if (obj.ToolTip == "AND Gate")
                                        {
                                            stk.Push(obj.Tag);
                                            lstk.Push(obj.Tag);
                                        }
                                        if (obj.ToolTip == "OR Gate")
                                        {
                                            stk.Push(obj.Tag);
                                            lstk.Push(obj.Tag);
                                        }
                                        if (obj.ToolTip == "Output Event")
                                        {
                                            stk.Push(obj.Tag);
                                            lstk.Push(obj.Tag);

                                        }

                                        // An event box with a null Tag has no probability to read.
                                        // One such box blocks the whole calculation.
                                        if (obj.ToolTip == "Output Event1")
                                        {
                                            if (obj.Tag == null)
                                            {
                                                nulllink = 1;
                                            }
                                            stk.Push(obj.Tag);
                                            lstk.Push(obj.Tag);

                                        }
                                        if (obj.ToolTip == "Secondary Basic Event")
                                        {
                                            if (obj.Tag == null)
                                            {
                                                nulllink = 1;

                                            }
                                            else
                                            {
                                                stk.Push(obj.Tag);
                                                lstk.Push(obj.Tag);

                                            }
                                        }
                                        if (obj.ToolTip == "Secondary Event")
                                        {
                                            if (obj.Tag == null)
                                            {
                                                nulllink = 1;

                                            }
                                            else
                                            {
                                                stk.Push(obj.Tag);
                                                lstk.Push(obj.Tag);

                                            }
                                        }
                                        if (obj.ToolTip == "Primary Basic Event")
                                        {
                                            if (obj.Tag == null)
                                            {
                                                nulllink = 1;

                                            }
                                            else
                                            {
                                                stk.Push(obj.Tag);
                                                lstk.Push(obj.Tag);

                                            }
                                        }
                                    }

                                    // One missing event value stops the calculation with a
                                    // message, and all Tags stay as they were.
                                    if (nulllink == 1)
                                    {
                                        MessageBox.Show("Primary and Secondary events must be assigned a probability of failure.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        // condn1 records that a childless gate was found, and
                                        // cnt_flag ends the pass loop once it reaches 1.
                                        bool condn1 = false;
                                        int cnt_flag = 0;

                                        // Gates are evaluated bottom-up by repeated passes over
                                        // lst. In each pass, a gate writes its result into its own
                                        // output box once every child box holds a number. The loop
                                        // ends when the first output box in lst holds a number, or
                                        // when a gate without children is found. Example: a top
                                        // box over an OR gate whose two event boxes hold 0.1 and
                                        // 0.2 resolves in one pass to 0.28.
                                        while (cnt_flag < 1)
                                        {
                                            // Example over two levels: the top box holds an AND
                                            // over an event box of 0.5 and an OR box, and the OR
                                            // has events of 0.1 and 0.2. In pass one the AND still
                                            // sees the OR box as "ans" and waits, while the OR
                                            // writes 0.28. In pass two the AND writes 0.5 * 0.28 =
                                            // 0.14 into the top box.
                                            for (int k = 0; k < lst.Count; k++)
                                            {
                                                // Every node in lst is examined in each pass, but
                                                // only gates write results.
                                                ShapeNode obj = (ShapeNode)lst[k];
                                                ArrayList inc_lst = new ArrayList();
                                                bool condn = false;
                                                // a1 ends as the number of the node's outgoing
                                                // links, which for a gate is one per child.
                                                int a1 = 0;
                                                foreach (DiagramLink dl in obj.OutgoingLinks)
                                                {
                                                    a1 = obj.OutgoingLinks.Count;

                                                    // A child box counts only when its Tag parses as a
                                                    // number, so a box still holding "ans" does not
                                                    // count yet.
                                                    if (dl.Destination.ToolTip == "Output Event1" || dl.Destination.ToolTip == "Output Event")
                                                    {

                                                        if (IsDouble(dl.Destination.Tag.ToString()))
                                                        {
                                                            inc_lst.Add(dl.Destination.Tag);
                                                            condn = true;
                                                        }

                                                    }

                                                    // Children that have children of their own, boxes
                                                    // with a symbol or a gate below them, get the
                                                    // unresolved check below.
                                                    if (dl.Destination.OutgoingLinks.Count > 0)
                                                    {
                                                        foreach (DiagramLink t in dl.Destination.OutgoingLinks)
                                                        {
                                                            if (dl.Destination.ToolTip != "Output Event1" || dl.Destination.ToolTip != "Output Event")
                                                            {
                                                                // A child box that still holds a gate marker or
                                                                // "ans" empties inc_lst, so this gate waits until
                                                                // that child is resolved in a later pass.
                                                                if (!IsDouble(dl.Destination.Tag.ToString()))
                                                                {
                                                                    inc_lst.Clear();
                                                                    condn = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A gate reached as a destination without children
                                                        // ends the calculation; the break leaves this node's
                                                        // link loop.
                                                        if (dl.Destination.ToolTip == "AND Gate" || dl.Destination.ToolTip == "OR Gate")
                                                        {
                                                            // A gate with no children can never resolve. condn1
                                                            // ends the pass loop with a message instead of
                                                            // looping on.
                                                            if (dl.Destination.OutgoingLinks.Count == 0)
                                                            {
                                                                if (!condn1)
                                                                    condn1 = true;
                                                                break;
                                                            }

                                                        }
                                                    }
                                                }
                                                // condn is true only if some child contributed a
                                                // number and no later unresolved child cleared the
                                                // list.
                                                if (condn)
                                                {
                                                    if (obj.ToolTip == "AND Gate")
                                                    {
                                                        // The gate resolves only when every outgoing link
                                                        // delivered a numeric box. One unresolved child
                                                        // leaves the gate for a later pass.
                                                        if (inc_lst.Count == a1)
                                                        {
                                                            double val = 0;
                                                            double valans = 0;

                                                            // AND is the product of the child probabilities,
                                                            // taken as a sum of logs and then Exp. For 0.1 and
                                                            // 0.2 the result is 0.02. A child of 0 gives Log =
                                                            // -Infinity and Exp returns 0, so a zero still
                                                            // carries through to the product.
                                                            for (int p = 0; p < inc_lst.Count; p++)
                                                            {
                                                                // Each child's Tag is converted under the en-US
                                                                // culture set in Load.
                                                                double lop = Convert.ToDouble(inc_lst[p]);
                                                                val = val + Convert.ToDouble(Math.Log(lop));

                                                            }

                                                            // Exp of the summed logs gives the product.
                                                            valans = Math.Exp(val);

                                                            // lst lists each gate directly after its own output
                                                            // box. The walk pushes the gate right after adding
                                                            // the box, and the stack pops it next, so lst[k - 1]
                                                            // is the box that receives the result. NodeSelected
                                                            // disables Calculate (button and menu item) for gates,
                                                            // so a selected gate does not start the walk and k
                                                            // is at least 1 here.
                                                            ShapeNode pas1 = (ShapeNode)lst[k - 1];
                                                            // The gate box now holds a double in Tag; the reset
                                                            // loop below puts "ans" back afterwards.
                                                            pas1.Tag = valans;
                                                            // Removing and re-inserting the same node at k - 1
                                                            // leaves lst unchanged.
                                                            lst.RemoveAt(k - 1);
                                                            lst.Insert(k - 1, pas1);
                                                        }
                                                    }

                                                    if (obj.ToolTip == "OR Gate")
                                                    {
                                                        // Like AND, OR waits until every child has delivered
                                                        // a number.
                                                        if (inc_lst.Count == a1)
                                                        {
                                                            double logval;
                                                            double sum = 0;
                                                            double expsum;
                                                            double or_prob = 0;
                                                            double total_sum = 0;

                                                            // OR is 1 minus the product of the complements. For
                                                            // 0.1 and 0.2 the result is 1 - 0.9 * 0.8 = 0.28. A
                                                            // child of exactly 1 makes Log(0) = -Infinity, Exp
                                                            // gives 0, and the OR result is 1.
                                                            for (int t = 0; t < inc_lst.Count; t++)
                                                            {
                                                                // Each child contributes log(1 - p) to the sum.
                                                                sum = 1;
                                                                double coe = Convert.ToDouble(inc_lst[t]);
                                                                sum = sum - coe;

                                                                logval = Math.Log(sum);

                                                                total_sum = total_sum + Convert.ToDouble(logval);
                                                            }

                                                            // Exp of the summed logs is the probability that no
                                                            // child fails.
                                                            expsum = Math.Exp(total_sum);

                                                            or_prob = 1 - expsum;

                                                            // The result goes into the gate's own box, which is
                                                            // the entry just before the gate in lst.
                                                            ShapeNode pas = (ShapeNode)lst[k - 1];
                                                            pas.Tag = or_prob;
                                                            lst.RemoveAt(k - 1);
                                                            lst.Insert(k - 1, pas);


                                                        }
                                                    }
                                                }
                                            }
                                            // A childless gate shows its message once and ends the
                                            // loop.
                                            if (condn1 == true)
                                            {
                                                MessageBox.Show("Every Gate should have atleast one downstream connection.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                cnt_flag = cnt_flag + 1;
                                            }

                                            bool flag1 = false;

                                            // flag1 becomes true only when the first output box
                                            // met in lst already holds a number. Meeting an "ans"
                                            // box first stops the scan with flag1 still false.
                                            for (int m = 0; m < lst.Count; m++)
                                            {
                                                ShapeNode obj = (ShapeNode)lst[m];
                                                if (obj.ToolTip == "Output Event")
                                                {
                                                    if (obj.Tag.ToString().Equals("ans"))
                                                        break;
                                                    else
                                                        flag1 = true;
                                                }
                                            }

                                            if (flag1 == true)
                                            {

                                                // lst[0] is the selected node, so the value reported
                                                // is the selected box's resolved Tag.
                                                ShapeNode top1 = (ShapeNode)lst[0];
                                                double z = Convert.ToDouble(top1.Tag);
                                                // F8 fixes eight decimals, so 0.28 shows as
                                                // "0.28000000".
                                                string a = z.ToString("F8");
                                                // Example message for 0.28: "probability of a fault
                                                // tree upto selected node is  0.28000000.".
                                                MessageBox.Show("probability of a fault tree upto selected node is  " + a.ToString() + ".", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                cnt_flag = cnt_flag + 1;
                                            }
                                        }

                                        // Gate output boxes get their "ans" marker back. The next
                                        // Calculate and the report's calculate() then see them as
                                        // unresolved instead of reusing this run's numbers.
                                        for (int n = 0; n < lst.Count; n++)
                                        {
                                            // Event box Tags are left as they are; only gate boxes
                                            // are reset.
                                            ShapeNode p = (ShapeNode)lst[n];

                                            if (p.ToolTip == "Output Event")
                                            {
                                                p.Tag = "ans";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
                MessageBox.Show("Select Atleast one Node.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Returns false for null or empty text. Otherwise it parses with the current culture, so
        /// "0.25" is true under en-US.
        /// </summary>
        public bool IsDouble(string text)
        {
            // TryParse uses the default number styles, so signs, exponents and thousands
            // separators are accepted as well: "1e-3" and "1,000" both return true under en-US.
            double double1 = 0.0;
            bool bln = false;

            // Null text returns false instead of being passed on.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // double1 receives the parsed value, but only the success flag is returned.
            bln = double.TryParse(text, out double1);

            return bln;
        }

        /// <summary>
        /// Returns the probability of the subtree under node, rounded to four decimals; the report
        /// uses it for gate output boxes. Tags are read in reverse lst order, so the leaves come
        /// before the gate that owns them. Example: box "ans", OR "+", boxes "0.1" and "0.2" are
        /// popped as 0.2, 0.1, "+", "ans", which gives 0.28.
        /// </summary>
        public double calculate(ShapeNode node)
        {
            // ans stays 0 when an event value is missing, when the final stack depth is not 1, or
            // when an exception is caught.
            double ans = 0;
            try
            {
                int nulllink = 0;
                Stack stk = new Stack();
                Stack lstk = new Stack();
                ArrayList lst = new ArrayList();
                Stack recurse = new Stack();
                // The walk below matches the one in btn_calculate_Click. It fills lst in
                // first-visit order starting from node, so each gate box comes just before its
                // gate and each gate before its event boxes.
                recurse.Push(node);


                while (recurse.Count > 0)
                {
                    ShapeNode tobesent = recurse.Pop() as ShapeNode;

                    if (!lst.Contains(tobesent))
                    {
                        lst.Add(tobesent);
                    }
                    foreach (DiagramLink dl in tobesent.OutgoingLinks)
                    {

                        if (dl.Destination.ToolTip == "Output Event1")
                        {
                            if (!lst.Contains(dl.Destination))
                                lst.Add(dl.Destination);
                        }

                        if (dl.Destination.OutgoingLinks.Count > 0)
                        {
                            foreach (DiagramLink dl1 in dl.Destination.OutgoingLinks)
                            {
                                recurse.Push(dl.Destination);
                            }
                        }
                        else
                        {
                            if (dl.Destination.ToolTip == "Secondary Basic Event" || dl.Destination.ToolTip == "Primary Basic Event")
                            {
                                if (!lst.Contains(dl.Destination))
                                {
                                }

                            }
                        }

                    }
                }

                // Tags go onto stk in lst order, so popping stk yields them in reverse: event
                // values first, then their gate marker, then the gate's box marker.
                for (int k = 0; k < lst.Count; k++)
                {
                    ShapeNode obj = (ShapeNode)lst[k];


                    // The gate markers "*" and "+" and the box markers go onto the stack
                    // unchanged.
                    if (obj.ToolTip == "AND Gate")
                    {
                        stk.Push(obj.Tag);
                        lstk.Push(obj.Tag);
                    }
                    if (obj.ToolTip == "OR Gate")
                    {
                        stk.Push(obj.Tag);
                        lstk.Push(obj.Tag);
                    }
                    if (obj.ToolTip == "Output Event")
                    {
                        stk.Push(obj.Tag);
                        lstk.Push(obj.Tag);

                    }

                    // Event box Tags are the probabilities combined below, and a null Tag blocks
                    // the calculation.
                    if (obj.ToolTip == "Output Event1")
                    {
                        if (obj.Tag == null)
                        {
                            nulllink = 1;
                        }
                        stk.Push(obj.Tag);
                        lstk.Push(obj.Tag);

                    }
                    // Unlike in btn_calculate_Click, a symbol without a value would be pushed as
                    // "0" here.
                    if (obj.ToolTip == "Secondary Basic Event")
                    {
                        if (obj.Tag == null)
                        {
                            stk.Push("0");
                            lstk.Push("0");
                        }
                        else
                        {
                            stk.Push(obj.Tag);
                            lstk.Push(obj.Tag);
                        }
                    }
                    if (obj.ToolTip == "Secondary Event")
                    {
                        if (obj.Tag == null)
                        {
                            stk.Push("0");
                            lstk.Push("0");
                        }
                        else
                        {
                            stk.Push(obj.Tag);
                            lstk.Push(obj.Tag);
                        }
                    }
                    if (obj.ToolTip == "Primary Basic Event")
                    {
                        if (obj.Tag == null)
                        {
                            stk.Push("0");
                            lstk.Push("0");
                        }
                        else
                        {
                            stk.Push(obj.Tag);
                            lstk.Push(obj.Tag);
                        }
                    }
                }

                // The message is shown once per call, so a report with several gate boxes may show
                // it once for each of them.
                if (nulllink == 1)
                {
                    MessageBox.Show("Please set the probability to basic event.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // q1 collects finished box results for the parent gate, and stack holds the
                    // running gate result.
                    Queue q1 = new Queue();
                    Stack stack = new Stack();

                    // fresultlog accumulates logs for the current group and is reset only when a
                    // box marker closes that group.
                    double fresultlog = 0;
                    double sub2 = 0;
                    double answer3 = 0;

                    // listnum1 holds the numbers popped since the last marker.
                    ArrayList listnum1 = new ArrayList();
                    // Tokens are consumed from the event values upward toward the box that
                    // calculate was called for.
                    while (stk.Count != 0)
                    {
                        // The (string) cast requires every Tag on the stack to be a string. A Tag
                        // stored as a double throws here, and the catch returns 0.
                        string obj = (string)stk.Pop();
                        // "+" and "*" are gate markers and "ans" closes one output box. Any other
                        // token is a probability and collects in listnum1 until the next marker.
                        if (obj == "+" || obj == "*" || obj == "ans")
                        {
                            if (listnum1.Count != 0)
                            {
                                if (obj == "+")
                                {


                                    double logval1;
                                    double expsum;
                                    double sub1;
                                    double fres;
                                    // With an empty result stack the pending numbers are combined
                                    // on their own. Otherwise the previous result is popped and
                                    // folded into the same OR as one more input.
                                    if (stack.Count == 0)
                                    {
                                        // Example: pending 0.2 and 0.1 give logs of 0.8 and 0.9.
                                        // Exp of their sum is 0.72, and the OR result is 0.28.
                                        for (int i = 0; i < listnum1.Count; i++)
                                        {
                                            sub1 = 1;
                                            sub1 = sub1 - (double)listnum1[i];


                                            logval1 = Math.Log(sub1);
                                            fresultlog = fresultlog + Convert.ToDouble(logval1);
                                        }
                                        expsum = Math.Exp(fresultlog);
                                        fres = 1 - expsum;
                                        // sub2 keeps this group's result for the "ans" that closes
                                        // the box.
                                        sub2 = fres;
                                    
                                        stack.Push(fres);
                                    }
                                    else
                                    {
                                        logval1 = 0;
                                        expsum=0;

                                        double sum=0;
                                        double sub=1;
                                        sub1=1;
                                        double sub3=0;
                                        // The previous result is taken off the stack and folded
                                        // into this OR as one more input.
                                        object popping = stack.Pop();
                                        for (int i = 0; i < listnum1.Count; i++)
                                        {
                                            sum = 1;
                                            sum = sum - (double)listnum1[i];


                                            logval1 = Math.Log(sum);
                                            fresultlog = fresultlog + Convert.ToDouble(logval1);
                                            sub3 = fresultlog;
                                        }
                                        expsum = Math.Exp(sub3);

                                         // sub2 holds the OR of the new group alone, without the
                                         // popped result. Example: a group of 0.5 gives sub2 =
                                         // 0.5.
                                         sub1 = sub1 - expsum;
                                         sub2 = sub1;

                                         // Example continued: with 0.28 popped, sub is 0.72, the
                                         // logs sum to log 0.36, and 1 - 0.36 = 0.64 is pushed.
                                         sub = sub - (double)popping;

                                         logval1 = 0;

                              
                                         logval1 = Math.Log(sub);

                                         fresultlog = fresultlog + Convert.ToDouble(logval1);
                                         expsum = 0;

                                         expsum = Math.Exp(fresultlog);

                                         sub1 = 1;
                                         sub1 = sub1 - expsum;
                                        
                                         stack.Push(sub1);

                                    }

                                } 

                                // AND follows the same rule: the first group gives the plain
                                // product, and later groups multiply in the popped previous
                                // result.
                                if (obj == "*")
                                {
                                    double answer2 = 0;
                                    if (stack.Count == 0)
                                    {
                                        // Example: pending 0.2 and 0.1 give a product of 0.02.
                                        for (int i = 0; i < listnum1.Count; i++)
                                        {
                                            double coeff2 = Convert.ToDouble(listnum1[i]);
                                            fresultlog = fresultlog + Convert.ToDouble(Math.Log(coeff2));
                                        }
                                        answer3 = Math.Exp(fresultlog);

                                        sub2 = answer3;
                                        stack.Push(answer3);

                                    }
                                    else
                                    {
                                        answer3 = 0;
                                        double logval3 = 0;
                                        
                                        double sum3=0;

                                        // The previous result joins the product. Example: a popped
                                        // 0.02 and a group of 0.5 push 0.01.
                                        object popping1 = stack.Pop();

                                        logval3 = Math.Log((double)popping1);

                                        for (int i = 0; i < listnum1.Count; i++)
                                        { 
                                            double coeff2 = Convert.ToDouble(listnum1[i]);
                                            fresultlog = fresultlog + Convert.ToDouble(Math.Log(coeff2));
                                            sum3 = fresultlog;
                                        }
                                        answer2 = Math.Exp(sum3);
                                        // sub2 holds the product of the new group alone.
                                        sub2 = answer2;
                                        logval3 = 0;
                                        
                                        logval3 = Math.Log((double)popping1);

                                        fresultlog = fresultlog + logval3;

                                        answer3 = Math.Exp(fresultlog);
                                        
                                        stack.Push(answer3);

                                    }
                                }

                                if (obj == "ans")
                                {
                                    // A box marker with no pending numbers has nothing to queue.
                                    if (listnum1.Count != 0)
                                    {

                                        // sub2 holds the last gate result computed from leaf
                                        // numbers. It is queued for the parent gate, and the log
                                        // accumulator restarts for the next group.
                                        q1.Enqueue(sub2);
                                        listnum1.Clear();
                                        fresultlog = 0;
                                        sub2 = 0;
                                    }
                                }
                            }
                            else
                            {

                                // A marker with no pending numbers combines results already queued
                                // from child boxes rather than leaf values.
                                if (obj == "+")
                                {
                                    double answer = 0;
                                    double logval2 = 0;
                                    double objval;
                                  
                                    double answer1 = 0;
                                    double Res = 0;

                                    // Two or more queued box results are combined by OR among
                                    // themselves; the value popped from the stack does not enter
                                    // this result. Example: queued 0.28 and 0.02 give 1 - 0.72 *
                                    // 0.98 = 0.2944.
                                    if (q1.Count >= 2)
                                    {

                                        object popping1 = stack.Pop();
                                        while (q1.Count != 0)
                                        {
                                            objval = (double)q1.Dequeue();
                                            double sub = 1;
                                            sub = sub - objval;

                                            logval2 = Math.Log(sub);
                                            answer1 = answer1 + logval2;

                                        }
                                        Res = 1 - Math.Exp(answer1);
                                        stack.Push(Res);
                                    }
                                    else
                                    {
                                        // With a single queued result, the stack top is taken and
                                        // the queue entry is dropped. 1 - Exp(Log(1 - x)) gives x
                                        // back, so the pushed value equals the popped one.
                                        double arg1;
                                        arg1 =(double)stack.Pop();
                                        q1.Dequeue();
                                        double sub = 1;
                                        sub = sub - arg1;
                                        logval2 = Math.Log(sub);
                                        answer = 1 - Math.Exp(logval2);
                                        stack.Push(answer);
                                    }
                                }

                                if (obj == "*")
                                {
                                    double answer = 0;
                                    double logval2 = 0;
                                    double answer1 = 0;

                                    double Res = 0;
                                    double arg1;
                                    // Example: queued 0.28 and 0.02 give a product of 0.0056.
                                    if (q1.Count >= 2)
                                    {
                                        
                                        object popping1 = stack.Pop();
                                        while (q1.Count != 0)
                                        {
                                            double obj1 = (double)q1.Dequeue();
                                             logval2 = Math.Log(obj1);
                                             answer1 = answer1 + logval2;

                                        }
                                        Res = Math.Exp(answer1);
                                        
                                        stack.Push(Res);
                                    }
                                    else
                                    {
                                        // As in the OR case, Exp(Log(x)) gives back the popped
                                        // value itself.
                                        arg1 = (double)stack.Pop();

                                        q1.Dequeue();

                                        logval2 = Math.Log(arg1);

                                        answer = Math.Exp(logval2);
                                        
                                        stack.Push(answer);

                                    }
                                }
                            }
                        }

                        else
                        {

                            // Any other token is taken as a probability. Text that does not parse
                            // throws, and the catch then returns 0.
                            listnum1.Add(Convert.ToDouble(obj));
                        }
                    }
                    // Only a single remaining result is returned. Any other stack depth leaves ans
                    // at 0.
                    if (stack.Count == 1)
                    {
                        // Every stack entry is a double pushed by this method, so the cast holds.
                        ans = (double)stack.Pop();
                        // Rounds to four decimals, so 0.123456 becomes 0.1235.
                        ans = Math.Round(ans, 4);
                        return ans;
                    }
                    return ans;
                }
                return ans;

            }

            catch (Exception)
            {
                // Any failure during the walk or the evaluation yields 0, which the report then
                // prints as the probability.
                return 0;
            }
        }

        private void btn_preview_Click(object sender, EventArgs e)
        {
            // The overview form is owned by this form and shown modally; SetView hands it this
            // form's diagram view.
            frmOverviewForm f = new frmOverviewForm();
            f.Owner = this;
            f.SetView(diagramView1);
            f.ShowDialog();

        }

        /// <summary>
        /// Applies only when this form holds a lock. After a recorded change, Yes saves and
        /// releases the lock, No only releases it, and Cancel keeps the form open; with no change
        /// the lock is released without asking. Cancel and Save &amp; Close set flagclosed first,
        /// so they do not prompt a second time.
        /// </summary>
        public void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {             
            // flagclosed is true after a read-only open or after Cancel or Save & Close dealt with
            // the lock, and then nothing is asked.
            if(flagclosed != true )
            {
                // An unsaved new tree holds no lock, so the form closes without a prompt and its
                // content is not stored.
                if (opennewflag == true)
                {
                    
                    int Modid = 1;
                    // Save and Save As set opennewflag only together with an id in this.Tag. After
                    // Load, it relies on the caller having set Tag.
                    int toolid = Convert.ToInt32(this.Tag.ToString());
                    if (changeFlag)
                    {
                        DialogResult save = MessageBox.Show("Do you want to save the changes?", "Fault Tree Analysis", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                        switch (save)
                        {
                            case DialogResult.Yes:
                                // Cleared so that only this save's outcome is checked. flag stays
                                // false, so the saved message is shown.
                                flagsaveandclose = false;
                                btn_SaveFTA_Click(sender, e);
                                // A save that stopped keeps the form open with its lock and the edits.
                                if (flagsaveandclose) { e.Cancel = true; break; }
                                // The lock is deleted only after the save succeeded.
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand lock_cmd = con.deletelock(toolid, Modid);
                                    lock_cmd.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                {
                                    SqlCommand lock_cmd = sqlcon.deletelock(toolid, Modid);
                                    lock_cmd.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                                break;
                            // No discards the edits and only deletes the lock.
                            case DialogResult.No:
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                {
                                    OleDbCommand lock_cmd = con.deletelock(toolid, Modid);
                                    lock_cmd.ExecuteNonQuery();
                                    con.CloseConnection();
                                }
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                {
                                    SqlCommand lock_cmd = sqlcon.deletelock(toolid, Modid);
                                    lock_cmd.ExecuteNonQuery();
                                    sqlcon.CloseConnection();
                                }
                                break;
                            case DialogResult.Cancel:
                                // Cancel keeps the form open, with its lock and its edits.
                                e.Cancel = true;
                                break;
                        }
                    }
                    // Nothing changed: the lock is released without asking.
                    else if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        con.deletelock(toolid, Modid).ExecuteNonQuery();
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        sqlcon.deletelock(toolid, Modid).ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Builds a two-page report: page 1 holds the title, the logo and a table of every output
        /// box with its probability, and page 2 holds the diagram image in landscape. Nothing
        /// happens for an empty diagram.
        /// </summary>
        private void btn_ExporttoExcel_Click(object sender, EventArgs e)
        {
            // An empty diagram produces no report and no message.
            if (diagram1.Nodes.Count != 0)
            {
            // The local report and page hide the fields of the same names.
            StiReport report = new StiReport(); 

            // A new report starts with one page, which becomes the table page.
            StiPage page = (StiPage)report.Pages[0];

                 // A tree that was never saved has no id, so its title carries no name.
                 if (this.Tag != null)
                 {
                     if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                         report.ReportName = "Fault Tree Analysis : " + con.getFEBName(Convert.ToInt32(this.Tag.ToString())) + " Report";
                     else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                         report.ReportName = "Fault Tree Analysis : " + sqlcon.getFEBName(Convert.ToInt32(this.Tag.ToString())) + " Report";

                 }
                 else
                 report.ReportName = "Fault Tree Analysis Report";

            // The title and the logo go on this band, which is 0.2 high.
            StiDataBand datahead = new StiDataBand();
            datahead.DataSourceName = "FTA Report";
            datahead.Height = 0.2;
            datahead.Name = "DataBand";

            page.Components.Add(datahead);

            // The title box runs from 2 to 7 across and 0.5 down, centred and bold.
            StiText titleText = new StiText(new RectangleD(2, 0, 5, 0.5));
            titleText.Text = report.ReportName;
            titleText.HorAlignment = StiTextHorAlignment.Center;
            titleText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold);

            datahead.Components.Add(titleText);
            // With SqlDB, the logo comes from the database instead of a file path.
            string imgPath = "";
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                    imgPath = "";
                    // Local logins read the logo path from the INI file.
                    if (this.IscloudLogin==false)
                    {
                        // The local logo path comes from the INI file. A missing or empty path
                        // skips the logo.
                        imgPath = ini.IniReadValue("Info", "companyLogoPath");
                    }
                    else if(this.IscloudLogin == true)
                    {
                        // The cloud logo is the first file found in pattern order jpg, png, bmp,
                        // gif, ico. If none is found, imgPath stays the folder, File.Exists is
                        // false and no logo is added.
                        imgPath = System.IO.Path.Combine(AccessModule.AccessDB.GlobalUserPath, "Company Logo");
                        string[] patterns = new[] { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                        foreach (string pattern in patterns)
                        {
                            // A missing folder yields an empty file list instead of an exception.
                            string[] files = System.IO.Directory.Exists(imgPath) ? System.IO.Directory.GetFiles(imgPath, pattern) : new string[0];
                            if (files.Length != 0)
                            {
                                // The first file of the first matching pattern is used.
                                imgPath = files[0];
                                break;
                            }
                        }
                    }
                    if (imgPath != "" && System.IO.File.Exists(imgPath))
                    {
                        Image image;
                        // The using statement disposes the object that Image.FromFile returned,
                        // even though image is reassigned inside it.
                        using (image = Image.FromFile(imgPath))
                        {
                            // The logo component is 3 wide and 0.5 high, at the page's top-left
                            // corner.
                            StiImage lstImage = new StiImage(new RectangleD(0, 0, 3, .5));
                            lstImage.Left = 0;
                            lstImage.Top = 0;

                            double l_Height = image.Height;
                            double l_Width = image.Width;

                            Class_Image_Resize_AspectRatio L_AspectRatio = new Class_Image_Resize_AspectRatio();
                            // Fits the file logo into 200 x 50.
                            image = L_AspectRatio.FixedSize(image, 200, 50, false);

                            // The image returned by FixedSize is what the report shows.
                            lstImage.Image = image;
                            datahead.Components.Add(lstImage);
                        }
                    }
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {

                // The logo is read under the key "companylogo", and its bytes are in the fldvalue
                // column.
                SqlDataReader dr = sqlcon.read_LogoDetails("companylogo");
                if (dr.Read())
                {
                    byte[] img1 = (byte[])dr["fldvalue"];
                    MemoryStream stream = new MemoryStream(img1);

                    // An empty byte array skips the logo.
                    if (stream.Length != 0)
                    {
                        // The stream is left open, because an image read with Image.FromStream can
                        // still need its stream.
                        Image image = Image.FromStream(stream);
                        StiImage lstImage = new StiImage(new RectangleD(0, 0, 3, .5));
                        lstImage.Left = 0;
                        lstImage.Top = 0;

                        double l_Height = image.Height;
                        double l_Width = image.Width;

                        // A database logo is resized only when it is larger than 200 x 50. Smaller
                        // logos keep their size.
                        if (l_Width > 200 || l_Height > 50)
                        {
                            Class_Image_Resize_AspectRatio L_AspectRatio = new Class_Image_Resize_AspectRatio();
                            image = L_AspectRatio.FixedSize(image, 200, 50, false);
                        }

                        lstImage.Image = image;
                        datahead.Components.Add(lstImage);
                    }

                }

                // The reader is closed and disposed whether or not a logo was found.
                dr.Close();
                dr.Dispose();
            }
                

            // The report library's configuration is loaded so that the export services can be
            // changed and saved again below.
            StiConfig.Load();
            StiServiceContainer exportList = StiConfig.Services.GetServices(typeof(StiExportService));

			// Turns off text-like export formats in the viewer. StiConfig.Save keeps this setting
			// beyond this report.
			foreach (StiService service in exportList)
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
               
            // Unlicensed copies get a diagonal watermark on the table page and on the diagram
            // page.
            if (FMEAWindows.Properties.Settings.Default.Licensed == false)
            {
                // Sets a 50-point watermark, turned 45 degrees, on the table page.
                report.Pages[0].Watermark.Font = new Font("Arial", 50);
                report.Pages[0].Watermark.Angle = 45;
                report.Pages[0].Watermark.Text = "FMEA Executive\nExample Corp\nDemo Copy";
            }

            // Marks the first node in the collection as selected while the report is built.
            ShapeNode node1 = (ShapeNode)(diagram1.Nodes[0]) as ShapeNode;
            node1.Selected=true;
            // Both box kinds are counted, one table row each; symbols and gates get no row.
            int no_output = 0;
            ShapeNode node_temp = new ShapeNode();
            // node_temp ends as the last node without incoming links, which is the root when the
            // diagram holds a single tree.
            for (int i = 0; i < diagram1.Nodes.Count; i++)
            {
                 // Every node without incoming links overwrites node_temp, so with several
                 // separate trees only the last one found is listed.
                 if (diagram1.Nodes[i].GetAllIncomingLinks().Count == 0)
                    node_temp = (ShapeNode)diagram1.Nodes[i] as ShapeNode;
          
                if (diagram1.Nodes[i].ToolTip == "Output Event1" || diagram1.Nodes[i].ToolTip == "Output Event")
                    no_output = no_output + 1;
            }
            
            StiTable smpTable = new StiTable();
            smpTable.Name = "Table1";
            smpTable.AutoWidth = StiTableAutoWidth.None;
            // Three columns: serial number, node name and probability.
            smpTable.ColumnCount = 3;
            // The table has one header row plus one row per output box. Cells are numbered row by
            // row, three per row, so data cells start at component index 3.
            smpTable.RowCount = no_output + 1;
            smpTable.HeaderRowsCount = 1;

            smpTable.Width = page.Width;
            // The height is twelve grid steps of the page, whatever the row count.
            smpTable.Height = page.GridSize * 12;

            page.Components.Add(smpTable);

            // Example: four boxes give five rows and fifteen cells, numbered 0 to 14, of which 3
            // to 14 receive data.
            smpTable.CreateCell(); 

            smpTable.TableStyle = StiTableStyle.None;

            // Components 0 to 2 are the header cells.
            dataCell = (StiTableCell)smpTable.Components[0] as StiTableCell;
            dataCell.Text.Value = "Sr. No.";
            dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            
            // Widths of 1, 4.5 and 2.2 at lefts of 0, 1 and 5.5 make the table 7.7 units wide.
            dataCell.Width = 1; 
            dataCell.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
            dataCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 10f, System.Drawing.FontStyle.Bold);

            dataCell = (StiTableCell)smpTable.Components[1] as StiTableCell;
            dataCell.Text.Value = "Node Name";
            dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            
            dataCell.Width = 4.5;
            dataCell.Left = 1;
            dataCell.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
            dataCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 10f, System.Drawing.FontStyle.Bold);

            dataCell = (StiTableCell)smpTable.Components[2] as StiTableCell;
            dataCell.Text.Value = "Probability";
            dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            
            dataCell.Width = 2.2;
            dataCell.Left = 5.5;
            dataCell.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
            dataCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 10f, System.Drawing.FontStyle.Bold);

            // cell_Cnt points at the next data cell and moves on by one for each cell written.
            int cell_Cnt = 3;
         
            ArrayList lst = new ArrayList();
            Stack recurse1 = new Stack();
            // If every node has an incoming link, node_temp is still the empty node created above,
            // and no rows are written.
            recurse1.Push(node_temp);
            // i1 is the serial number shown in the first column.
            int i1 = 1;
            // Walks down from the root. A box has exactly one outgoing link, so each box reached
            // writes exactly one row.
            while (recurse1.Count > 0)
            {
             
            // Nodes are popped depth-first, so the children pushed last are listed first.
            ShapeNode tobesent = recurse1.Pop() as ShapeNode;
            // Rows are written inside this loop, once per outgoing link of the popped node.
            foreach (DiagramLink dl in  tobesent.OutgoingLinks)
            {
                // An event box gets a row with its name and the text of its symbol.
                if(tobesent.ToolTip =="Output Event1")
                {
                    //OutPut Event
                    ShapeNode pnode=tobesent;
                    // The box's first outgoing link leads to its symbol.
                    DiagramLink ulink=tobesent.OutgoingLinks[0];
                    ShapeNode cnode=ulink.Destination as ShapeNode ;

                    //Sr. No.
                    dataCell = (StiTableCell)smpTable.Components[cell_Cnt] as StiTableCell;
                    dataCell.Text.Value = i1.ToString();
                    dataCell.Width = 1;
                    dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    dataCell.CanGrow = true;
                    dataCell.WordWrap = true;
                    cell_Cnt++;

                    dataCell = (StiTableCell)smpTable.Components[cell_Cnt] as StiTableCell;
                    // Line breaks are removed so multi-line names fit in one cell.
                    dataCell.Text.Value = pnode.Text.Replace("\n","");
                    dataCell.Width = 4.5;
                    dataCell.Left = 1;
                    dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                     dataCell.CanGrow = true;
                     dataCell.WordWrap = true;
                    cell_Cnt++;

                    // Both branches fill the probability cell the same way, with the symbol's
                    // Text.
                    if (cnode.ToolTip == "Primary Basic Event")
                    {
                        dataCell = (StiTableCell)smpTable.Components[cell_Cnt] as StiTableCell;
                        dataCell.Text.Value = cnode.Text;
                        dataCell.Width = 2.2;
                        dataCell.Left = 5.5;
                        dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                        dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        cell_Cnt++;
                    }
                    else
                    {
                        dataCell = (StiTableCell)smpTable.Components[cell_Cnt] as StiTableCell;
                        dataCell.Text.Value = cnode.Text;
                        dataCell.Width = 2.2;
                        dataCell.Left = 5.5;
                        dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                        dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                        dataCell.CanGrow = true;
                        dataCell.WordWrap = true;
                        cell_Cnt++;
                    } 
                 i1++;
                }
                
                // A gate box gets a row with its name and its computed value.
                if (tobesent.ToolTip == "Output Event")
                {
                   ShapeNode Opnode= tobesent;
                   // Gate output boxes show the computed probability, rounded to four decimals, or
                   // 0 when the calculation fails.
                   double res= calculate(Opnode);

                   //Sr. No.

                    dataCell = (StiTableCell)smpTable.Components[cell_Cnt] as StiTableCell;
                    dataCell.Text.Value = i1.ToString();
                    dataCell.Width = 1;
                    dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    dataCell.CanGrow = true;
                    dataCell.WordWrap = true;
                    cell_Cnt++;

                    dataCell = (StiTableCell)smpTable.Components[cell_Cnt] as StiTableCell;
                    dataCell.Text.Value = Opnode.Text.Replace("\n", "");
                    dataCell.Width = 4.5;
                    dataCell.Left = 1;
                    dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    dataCell.CanGrow = true;
                    dataCell.WordWrap = true;
                    cell_Cnt++;

                    dataCell = (StiTableCell)smpTable.Components[cell_Cnt] as StiTableCell;
                    // res.ToString uses the en-US culture set in Load, so a result of 0.28 prints
                    // as "0.28".
                    dataCell.Text.Value = res.ToString();
                    dataCell.Width = 2.2;
                    dataCell.Left = 5.5;
                    dataCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    dataCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    dataCell.CanGrow = true;
                    dataCell.WordWrap = true;
                    cell_Cnt++;


                    i1++;
                }

                // Every destination is pushed, symbols and gates included. A symbol writes no row
                // and has no links to follow, so its branch ends there.
                recurse1.Push(dl.Destination);
            }
        }
            
            
           //To add FTA diagram in reports   
            StiPage page1 = new StiPage(report);
            report.Pages.Add(page1);
            page1.Name = "FTAdiagram";

            if (FMEAWindows.Properties.Settings.Default.Licensed == false)
            {
                // The same watermark as on the table page, reached by the page's name.
                report.Pages[page1.Name].Watermark.Font = new Font("Arial", 50);
                report.Pages[page1.Name].Watermark.Angle = 45;
                report.Pages[page1.Name].Watermark.Text = "FMEA Executive\nExample Corp\nDemo Copy"; 
            }

            // The picture sits at the page's top-left and is 200 by 200 units.
            StiImage image1 = new StiImage();
            image1.Left = 0;
            image1.Top = 0;
            image1.Width = 200;
            image1.Height = 200;
        
            // The snapshot shows the grid as points, and the grid goes back to lines afterwards.
            diagram1.GridStyle = GridStyle.Points;

            // CreateImage renders the diagram into a bitmap for the report.
            image1.Image = diagram1.CreateImage();
            diagram1.GridStyle = GridStyle.Lines;

            // Pages[1] is page1, added above.
            report.Pages[1].Orientation = StiPageOrientation.Landscape;

            report.Pages[1].Components.Add(image1);


            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {

                // The footer texts are read for the module title "Fault Tree Analysis (FTA)".
                OleDbDataReader dr1 = con.readFooters("Fault Tree Analysis (FTA)");

                if (dr1.Read())
                {

                    // The loop runs once per report page, but the orientation tested and the page
                    // that receives the footer texts are both the first page, page.
                    for (int m = 0; m < report.Pages.Count; m++)
                    {
                        if (page.Orientation == StiPageOrientation.Portrait)
                        {
                            StiText rptText; RectangleD loc;

                            // Portrait footers sit at 10.3 down, in three boxes 2.3 wide that
                            // start at 0.1, 2.7 and 5.3.
                            loc = new RectangleD(.1, 10.3, 2.3, .2);
                            rptText = new StiText(loc);
                            // Component names include the page name and index so that they stay
                            // distinct.
                            rptText.Name = "LeftFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text = dr1["DocumentNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(rptText);

                            loc = new RectangleD(2.7, 10.3, 2.3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "CenterFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text = dr1["RevisionNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(rptText);

                            loc = new RectangleD(5.3, 10.3, 2.3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "RightFooter" + report.Pages[m].Name + m.ToString();

                            rptText.Text = dr1["RevDate"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(rptText);

                        }
                        else if (page.Orientation == StiPageOrientation.Landscape)
                        {
                            StiText rptText; RectangleD loc;

                            // Landscape footers sit at 7.8 down, in three boxes 3 wide that start
                            // at 0.1, 3.2 and 6.5.
                            loc = new RectangleD(.1, 7.8, 3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "LeftFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text =dr1["DocumentNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(rptText);

                            loc = new RectangleD(3.2, 7.8, 3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "CenterFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text = dr1["RevisionNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(rptText);

                            loc = new RectangleD(6.5, 7.8, 3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "RightFooter" + report.Pages[m].Name + m.ToString();

                            rptText.Text = dr1["RevDate"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(rptText);
                        }
                    }

                }
                // Closed whether or not a footer row was found.
                dr1.Close();

            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {

                // The same footers, through the SQL module.
                SqlDataReader dr1 = sqlcon.readFooters("Fault Tree Analysis (FTA)");

                if (dr1.Read())
                {

                    for (int m = 0; m < report.Pages.Count; m++)
                    {
                        if (page.Orientation == StiPageOrientation.Portrait)
                        {
                            StiText rptText; RectangleD loc;

                            loc = new RectangleD(.1, 10.3, 2.3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "LeftFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text = dr1["DocumentNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(rptText);

                            loc = new RectangleD(2.7, 10.3, 2.3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "CenterFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text = dr1["RevisionNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(rptText);

                            loc = new RectangleD(5.3, 10.3, 2.3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "RightFooter" + report.Pages[m].Name + m.ToString();

                            rptText.Text = dr1["RevDate"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(rptText);

                        }
                        else if (page.Orientation == StiPageOrientation.Landscape)
                        {
                            StiText rptText; RectangleD loc;

                            loc = new RectangleD(.1, 7.8, 3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "LeftFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text = dr1["DocumentNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Left;
                            page.Components.Add(rptText);

                            loc = new RectangleD(3.2, 7.8, 3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "CenterFooter" + report.Pages[m].Name + m.ToString();
                            rptText.Text = dr1["RevisionNo"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Center;
                            page.Components.Add(rptText);

                            loc = new RectangleD(6.5, 7.8, 3, .2);
                            rptText = new StiText(loc);
                            rptText.Name = "RightFooter" + report.Pages[m].Name + m.ToString();

                            rptText.Text = dr1["RevDate"].ToString();
                            rptText.Font = new Font("Verdana", 8, FontStyle.Regular);
                            rptText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            rptText.HorAlignment = StiTextHorAlignment.Right;
                            page.Components.Add(rptText);
                        }
                    }

                }
                dr1.Close();

            }

            // The viewer form that receives the rendered report.
            frmstimulsoftReport frmnew = new frmstimulsoftReport();

            frmnew.stiViewerControl1.Refresh();

            // The viewer form gets the report name.
            frmnew.reportname = report.ReportName;

            // Compilation mode is set before the report is shown.
            report.CalculationMode = StiCalculationMode.Compilation;

            // The report is attached to the viewer form's control before Show renders it, and
            // ShowDialog then displays that form modally.
            report.ViewerControl = frmnew.stiViewerControl1;
            report.Show(false);
            frmnew.stiViewerControl1.Focus();
            frmnew.ShowDialog();
            }
       }

        /// <summary>
        /// Scales by the smaller of the two ratios to keep the aspect ratio. Example: 400 x 50 into
        /// 200 x 50 gives ratios 0.5 and 1, so the image becomes 200 x 25.
        /// </summary>
        public void Resizeimage(Image imgToResize, Size size)
        {
            // The source size in pixels.
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            // nPercentW and nPercentH are the scale factors that would fit the width and the
            // height on their own.
            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            // The cast to int truncates. Example: 400 x 50 at a factor of 0.5 gives 200 x 25.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            // A bitmap of the scaled size is drawn into with bicubic interpolation.
            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
        
        }

        /// <summary>
        /// A tree not yet in the database is inserted under a new name and locked; an existing one
        /// is updated after the lock and privilege checks.
        /// </summary>
        private void btn_SaveFTA_Click(object sender, EventArgs e)
        {
            // The module id for every call in this save.
            int Modid = 1;

            // A tree not yet stored needs a name from the caption dialog first.
            if (opennewflag == false)
            {
                frmCaption frmnew = new frmCaption();
                frmnew.label1.Text="FTA Name :";
                frmnew.Text = "Fault Tree Analysis";
             
                // The dialog is modal, so Settings.flag and Diagramname hold their final values
                // once it returns.
                frmnew.ShowDialog();

                // Settings.flag is true only when the caption dialog was confirmed, and it is
                // reset at once. Diagramname is read after the dialog and is not set in this
                // method.
                if (FMEAWindows.Properties.Settings.Default.flag == true)
                {
                    // Cleared at once, so a later dialog starts unconfirmed.
                    FMEAWindows.Properties.Settings.Default.flag = false;

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The candidate name is looked up in its stored, quote-replaced form.
                        OleDbDataReader dr = con.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), Modid);
                        // Any row returned means the name is taken, and the method returns before
                        // writing.
                        while (dr.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flagsaveandclose = true;
                            Diagramname = "";
                            return;
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader dr = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), Modid);
                        while (dr.Read())
                        {
                            MessageBox.Show("Already name exist.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            flagsaveandclose = true;
                            Diagramname = "";
                            return;
                        }
                        dr.Close();
                    } 
                 
                    // Serializes the whole diagram into the text that Load later passes to
                    // LoadFromString.
                    string data = diagram1.SaveToString();
                   
                    int UserId = FMEAWindows.Properties.Settings.Default.UserID;
                   
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The new record gets the escaped name, the creator, the combo's privilege
                        // index and the current user as owner.
                        OleDbCommand cmd = con.InsertMasterDataFEBDiagram(Modid, ReplaceSingleQuotes_Underscore(Diagramname), data, creator, cb_priviledge.SelectedIndex, UserId);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                        // flag is true only during Save & Close, which saves without a message.
                        if (flag == false) 
                            MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               
                        // The title shows the name with its quotes restored.
                        this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                        // The new record's id is taken as the maximum id after the insert.
                        this.Tag = con.getMaxFEBID();
                        // From here on the form edits a stored tree: Save updates, and the close
                        // paths delete the lock.
                        opennewflag = true;

                        // The module id for the lock row.
                        int MID = 1;
                        DateTime dt = DateTime.Now;
                        string username = Environment.UserName;
                        // The new tree is locked by its creator right away, so the close buttons
                        // have a lock to release.
                        OleDbCommand lock_cmd = con.InsertLockentry(Convert.ToInt32(this.Tag), MID, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), username);
                        lock_cmd.ExecuteNonQuery();
                        // A first save ends here; the update path below is for trees that were
                        // already stored.
                        return;
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmd = sqlcon.InsertMasterDataFEBDiagram(Modid, ReplaceSingleQuotes_Underscore(Diagramname), data, creator, cb_priviledge.SelectedIndex, UserId);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        if (flag == false) 
                            MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                        // The same maximum-id lookup as in the Access branch.
                        this.Tag = sqlcon.getMaxFEBID();
                        opennewflag = true;

                        int MID = 1;
                        DateTime dt = DateTime.Now;
                        string username = Environment.UserName;
                        SqlCommand lock_cmd = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), MID, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), username);
                        lock_cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                        return;
                    }
                }
                else
                    flagsaveandclose = true;
            }

            // A stored tree, including one opened by Load, is updated in place.
            if (opennewflag == true)
            {
                // The record id, taken from this.Tag.
                int toolid = Convert.ToInt32(this.Tag);

                // When the tree is locked by someone else, nothing is written.
                if (lockedFTA == true)
                {
                    // The message built in Load names the current editor.
                    MessageBox.Show(message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    flagsaveandclose = true;
                }
                else
                {
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The owner and privilege are read again from the database instead of
                        // being taken from the combo.
                        OleDbDataReader dr = con.Read_FEBData(con.getFEBName(toolid), 1);

                        // Only the first returned row is checked.
                        if (dr.Read())
                        {
                            int priv = -1;
                            int id = 0;
                            priv = Convert.ToInt32(dr["Priviledge"].ToString());
                            id = Convert.ToInt32(dr["UserID"].ToString());
                            // Privilege 0 is "Owner can edit", so a non-owner is refused.
                            if (priv == 0)
                            {
                                if (id != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(con.getFEBName(toolid)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    flagsaveandclose = true;
                                    return;
                                }
                            }
                        }
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader dr = sqlcon.Read_FEBData(sqlcon.getFEBName(toolid), 1);
                        // Every returned row is checked.
                        DataTable dt = new DataTable();
                        dt.Load(dr);

                        foreach (DataRow Dr in dt.Rows)
                        {
                            int priv = -1;
                            int id = 0;
                            priv = Convert.ToInt32(Dr["Priviledge"].ToString());
                            id = Convert.ToInt32(Dr["UserID"].ToString());
                            if (priv == 0)
                            {
                                if (id != FMEAWindows.Properties.Settings.Default.UserID)
                                {
                                    MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(sqlcon.getFEBName(toolid)) + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    flagsaveandclose = true;
                                    return;
                                }
                            }
                        }

                        dr.Close();
                    }

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        // The content is read by id to get the stored name.
                        OleDbDataReader dr = con.Read_FEBContent(toolid);
                        while (dr.Read())
                        {
                            // The stored name is read back so that the update keeps it. Only the
                            // diagram and the privilege change.
                            Diagramname = dr["Name"].ToString();
                        }

                        // Settings.flag is cleared on the update path as well.
                        FMEAWindows.Properties.Settings.Default.flag = false;

                        // The current diagram is serialized for the update.
                        string data = diagram1.SaveToString();                       

                        // The update also writes the combo's current privilege, which only the
                        // owner has enabled.
                        OleDbCommand cmd = con.UpdateMasterFEB(toolid, Modid, Diagramname, data, cb_priviledge.SelectedIndex);

                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlDataReader dr = sqlcon.Read_FEBContent(toolid);
                        while (dr.Read())
                        {
                            Diagramname = dr["Name"].ToString();
                        }
                        dr.Close();

                        FMEAWindows.Properties.Settings.Default.flag = false;

                        string data = diagram1.SaveToString();

                        SqlCommand cmd = sqlcon.UpdateMasterFEB(toolid, Modid, Diagramname, data, cb_priviledge.SelectedIndex);

                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                    // Silent during Save & Close.
                    if(flag == false)
                        MessageBox.Show("Data saved successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    // The title is refreshed from the stored name.
                    this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                }
            }
        }

        private void btn_layout_MouseHover(object sender, EventArgs e)
        {
        }

        private void btn_preview_MouseHover(object sender, EventArgs e)
        {
        }

        private void btn_calculate_MouseHover(object sender, EventArgs e)
        {
        }

        private void btn_ExporttoExcel_MouseHover(object sender, EventArgs e)
        {
        }

        private void btn_SaveFTA_MouseHover(object sender, EventArgs e)
        {
        }

        private void btn_Cancel_MouseHover(object sender, EventArgs e)
        {
        }

        private void btn_Close_MouseHover(object sender, EventArgs e)
        {
        }

        private void btn_layout_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btn_preview_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btn_calculate_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btn_ExporttoExcel_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btn_SaveFTA_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btn_Cancel_MouseLeave(object sender, EventArgs e)
        {
        }

        private void btn_Close_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes without saving. The lock is released only when this form holds one for a saved
        /// tree.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            if (flagclosed != true)
            {
                if (opennewflag == true)
                {
                    int Modid = 1;
                    // The lock is deleted by tree id and module id 1.
                    int toolid = Convert.ToInt32(this.Tag.ToString());

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                    OleDbCommand lock_cmd = con.deletelock(toolid, Modid);
                    lock_cmd.ExecuteNonQuery();
                    con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand lock_cmd = sqlcon.deletelock(toolid, Modid);
                        lock_cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
            }
            // Set before Close, so FormClosing neither prompts nor deletes the lock a second time.
            flagclosed = true;
            this.Close();
          }

        /// <summary>
        /// Saves silently, releases the lock after a successful save, and closes.
        /// The form stays open with its lock when the save stopped.
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Makes the save below silent; a refusal left by a plain Save is cleared.
            flag = true;
            flagsaveandclose = false;
            btn_SaveFTA_Click(sender, e);
            
            // The release also covers a tree that was new before this click, whose lock Save has
            // just inserted.
            if (flagsaveandclose == false)
            {
                // A refused save, as for a tree held by another user or a non-owner save under
                // "Owner can edit", sets flagsaveandclose, so this release does not run.
                if (opennewflag == true)
                {
                    int Modid = 1;
                    // The id that Save wrote into this.Tag, or the one Load was opened with.
                    int toolid = Convert.ToInt32(this.Tag.ToString());

                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                    OleDbCommand lock_cmd = con.deletelock(toolid, Modid);
                    lock_cmd.ExecuteNonQuery();
                    con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand lock_cmd = sqlcon.deletelock(toolid, Modid);
                        lock_cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }
            }
            if (flagsaveandclose == false)
            {
                // Blocks the save prompt in FormClosing.
                flagclosed = true;
                // Only a completed save closes the form.
                this.Close();
            }
            // Reset so that the next attempt starts clean.
            flag = false;
        }

        /// <summary>
        /// Without an id this is a plain first save. Otherwise the diagram is inserted as a new
        /// record, the old lock is released, and the form switches to the copy and locks it.
        /// </summary>
        private void btn_SaveAs_Click(object sender, EventArgs e)
        {
            // A tree without an id is saved through the normal first-save path.
            if (this.Tag == null)
            {
                //add the new record mode
                btn_SaveFTA_Click(sender, e);
                return;
            }

            // The id of the record being copied.
            int Toolid = Convert.ToInt32(this.Tag);

            frmCaption frmnew = new frmCaption();
            frmnew.label1.Text = "FTA Name :";
            frmnew.Text = "Fault Tree Analysis";

            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr = con.Read_FEBContent(Toolid);
                while (dr.Read())
                {
                    string str = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                    // The name field is prefilled with "Copy of " plus the current name, for
                    // example "Copy of Pump".
                    frmnew.txt_name.Text = "Copy of " + str;
                    // The creator field is prefilled from the stored record.
                    frmnew.txt_creator.Text = dr["Creater"].ToString();
                }
            }
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader dr = sqlcon.Read_FEBContent(Toolid);
                while (dr.Read())
                {
                    string str = ReplaceUnderscore_SingleQuotes(dr["Name"].ToString());
                    frmnew.txt_name.Text = "Copy of " + str;
                    frmnew.txt_creator.Text = dr["Creater"].ToString();
                }
                dr.Close();
            }

            // The dialog is modal; its confirmation arrives through Settings.flag and the name
            // through Diagramname.
            frmnew.ShowDialog();

            // A cancelled dialog leaves the form, its record and its lock unchanged.
            if (FMEAWindows.Properties.Settings.Default.flag == true)
            {
                FMEAWindows.Properties.Settings.Default.flag = false;

                int Modid = 1;

                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                // An existing name stops Save As before anything is written.
                OleDbDataReader dr = con.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), Modid);
                while (dr.Read())
                {
                    MessageBox.Show("Already name exist.", "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Diagramname = "";
                    return;
                }
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {
                    SqlDataReader dr = sqlcon.Read_FEBData(ReplaceSingleQuotes_Underscore(Diagramname), Modid);
                    while (dr.Read())
                    {
                        MessageBox.Show("Already name exist.", "FMEA Exceutive", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Diagramname = "";
                        return;
                    }
                    dr.Close();
                }

                string data = diagram1.SaveToString();

                int UserId = FMEAWindows.Properties.Settings.Default.UserID;

                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                {
                // The copy is inserted with the current diagram and privilege and is owned by the
                // current user.
                OleDbCommand cmd = con.InsertMasterDataFEBDiagram(Modid, ReplaceSingleQuotes_Underscore(Diagramname), data, creator, cb_priviledge.SelectedIndex, UserId);
                cmd.ExecuteNonQuery();

                con.CloseConnection();

                int MID = 1;

                // The lock on the old record is released only while this form holds it.
                if (flagclosed != true)
                {
                    // The lock on the original record is deleted.
                    int toolid = Convert.ToInt32(this.Tag.ToString());

                    OleDbCommand lock_cmd = con.deletelock(toolid, MID);
                    lock_cmd.ExecuteNonQuery();
                    con.CloseConnection();
                }

                this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                //Get the max(id) after inserting the record 

                this.Tag = Convert.ToString(con.getMaxFEBID());

                DateTime dt = DateTime.Now;
                string username = Environment.UserName;
                // The copy is locked for this user right away.
                OleDbCommand lock_cmd1 = con.InsertLockentry(Convert.ToInt32(this.Tag), MID, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), username);
                lock_cmd1.ExecuteNonQuery();
                }
                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                {

                    SqlCommand cmd = sqlcon.InsertMasterDataFEBDiagram(Modid, ReplaceSingleQuotes_Underscore(Diagramname), data, creator, cb_priviledge.SelectedIndex, UserId);
                    cmd.ExecuteNonQuery();

                    sqlcon.CloseConnection();

                    int MID = 1;
                    // The same guard as in the Access branch.
                    if (flagclosed == false)
                    {
                    
                            int toolid = Convert.ToInt32(this.Tag.ToString());

                            SqlCommand lock_cmd = sqlcon.deletelock(toolid, MID);
                            lock_cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                    }

                    this.Text = "Fault Tree Analysis - " + ReplaceUnderscore_SingleQuotes(Diagramname);
                    
                    // this.Tag now holds the new record id as a string; later code converts it
                    // with Convert.ToInt32.
                    this.Tag = Convert.ToString(sqlcon.getMaxFEBID());

                    DateTime dt = DateTime.Now;
                    string username = Environment.UserName;
                    SqlCommand lock_cmd1 = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), MID, FMEAWindows.Properties.Settings.Default.UserID, dt.ToString(), username);
                    lock_cmd1.ExecuteNonQuery();
                    sqlcon.CloseConnection();
            }
            // The form now holds the copy's lock, so closing prompts and releases it as usual.
            flagclosed = false;
            // Any read-only state from the original record no longer applies to the copy.
            lockedFTA = false;
            
        }
        }

        /// <summary>
        /// Ctrl+A selects every node, and Escape returns to select mode.
        /// </summary>
        private void diagramView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A marks every node as selected; links are not touched.
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                DiagramNodeCollection collNodes = diagram1.Nodes;
                foreach (DiagramNode node in collNodes)
                {
                    node.Selected = true;
                }
            }
            // Escape leaves the armed tool.
            if (e.KeyCode == Keys.Escape)
                btn_cursorarrow_Click(sender, e); 
        }

        /// <summary>
        /// Opens the right-click menu. Insert items are hidden for event boxes and symbols, since
        /// events take no children. A box always has exactly one outgoing link, to its own symbol.
        /// </summary>
        private void diagram1_NodeClicked(object sender, NodeEventArgs e)
        {
            // Left clicks are left to the diagram; only right clicks open the menu.
            if (e.MouseButton == MouseButtons.Right)
            {
                // All insert items are made visible first and then hidden below for event nodes.
                toolStripSeparator1.Visible = true;
                insertANDGateToolStripMenuItem.Visible = true;
                insertORGateToolStripMenuItem.Visible = true;
                insertPrimaryBasicEventToolStripMenuItem.Visible = true;
                insertSecondaryBasicEventToolStripMenuItem.Visible = true;

                // The clicked node is marked as selected before the menu opens.
                e.Node.Selected = true;
                // DocToClient turns diagram coordinates into view pixels for the menu position.
                Point pt = diagramView1.DocToClient(e.MousePosition);
                if (e.Node.ToolTip == "Output Event1" || e.Node.ToolTip == "Output Event")
                {
                    ShapeNode node = (e.Node as ShapeNode);
                    // The box's first outgoing link leads to its gate or symbol, and that node's
                    // kind decides the menu.
                    ShapeNode node1 = (node.OutgoingLinks[0].Destination as ShapeNode);
                    switch (node1.ToolTip)
                    {


                        // Under a gate box, the full menu with the insert items is shown.
                        case "AND Gate":
                            cm_rightpan.Show(diagramView1, pt);
                            break;
                        case "OR Gate":
                            cm_rightpan.Show(diagramView1, pt);
                            break;
                        // Under an event box, the insert items and their separator are hidden.
                        case "Secondary Basic Event":
                            toolStripSeparator1.Visible = false;
                            insertANDGateToolStripMenuItem.Visible = false;
                            insertORGateToolStripMenuItem.Visible = false;
                            insertPrimaryBasicEventToolStripMenuItem.Visible = false;
                            insertSecondaryBasicEventToolStripMenuItem.Visible = false;
                            cm_rightpan.Show(diagramView1, pt);
                            break;
                        case "Primary Basic Event":
                            toolStripSeparator1.Visible = false;
                            insertANDGateToolStripMenuItem.Visible = false;
                            insertORGateToolStripMenuItem.Visible = false;
                            insertPrimaryBasicEventToolStripMenuItem.Visible = false;
                            insertSecondaryBasicEventToolStripMenuItem.Visible = false;
                            cm_rightpan.Show(diagramView1, pt);
                            break;
                    }
                
                }
                else
                {
                    // Gates and symbols that are clicked directly use their own ToolTip.
                    ShapeNode node = (e.Node as ShapeNode);
                  

                    switch (node.ToolTip)
                    {
                        
                        
                        case "AND Gate":
                            cm_rightpan.Show(diagramView1,pt);
                          
                            break;
                        case "OR Gate":
                            cm_rightpan.Show(diagramView1, pt);
                          
                            break;
                        case "Secondary Basic Event":
                            toolStripSeparator1.Visible = false;
                            insertANDGateToolStripMenuItem.Visible = false;
                            insertORGateToolStripMenuItem.Visible = false;
                            insertPrimaryBasicEventToolStripMenuItem.Visible = false;
                            insertSecondaryBasicEventToolStripMenuItem.Visible = false;
                            cm_rightpan.Show(diagramView1, pt);
                           
                            break;
                        case "Primary Basic Event":
                            toolStripSeparator1.Visible = false;
                            insertANDGateToolStripMenuItem.Visible = false;
                            insertORGateToolStripMenuItem.Visible = false;
                            insertPrimaryBasicEventToolStripMenuItem.Visible = false;
                            insertSecondaryBasicEventToolStripMenuItem.Visible = false;
                            cm_rightpan.Show(diagramView1, pt);
                           
                            break;
                    }
                }
            }

        }

        private void selectArrowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does the same as the arrow button.
            btn_cursorarrow_Click(sender, e);
        }

        private void layoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does the same as the layout button.
            btn_layout_Click(sender, e);
        }

        private void previewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does the same as the preview button.
            btn_preview_Click(sender, e);
        }

        private void calculateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Follows the button, which NodeSelected disables for gates.
            if (btn_calculate.Enabled)
                btn_calculate_Click(sender, e);
        }

        /// <summary>
        /// Adds an AND pair under the selected gate, or under the gate of a selected gate output
        /// box. ActiveItem must be a ShapeNode. The pair starts at a fixed spot, and the layout
        /// then moves it.
        /// </summary>
        private void insertANDGateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets img and the tool state; the method returns to select mode at the end.
            btn_andgate_Click(sender, e);
            // The gate is created at a fixed point, and the layout below moves it into place.
            ShapeNode node = diagram1.Factory.CreateShapeNode(120, 120, 11, 8.7f);
            node.Transparent = true;
            node.Image = img;
            ShapeNode node1 = new ShapeNode();
            // The box sits 8 units above the gate and one unit further left.
            node1 = diagram1.Factory.CreateShapeNode(119, 112, 15, 7);
            node1.Shape = Shapes.Rectangle;
            node1.AllowIncomingLinks = false;
            // A box-to-gate link, as for a pair placed by a click.
            DiagramLink l = new DiagramLink(diagram1, node1, node);
            diagram1.Links.Add(l);

            StringFormat format = new StringFormat(StringFormatFlags.NoFontFallback);
            node.TextFormat = format;
            node.Constraints.MaxHeight = 11f;
            node.Constraints.MaxWidth = 14f;
            node.Constraints.MinHeight = 11f;
            node.Constraints.MinWidth = 14f;
            node.ToolTip = "AND Gate";
            node.ImageAlign = MindFusion.Drawing.ImageAlign.BottomCenter;
            // The same markers as a click-placed AND gate, which both calculations read.
            node.Tag = "*";
            node.AllowOutgoingLinks = false;
            node1.Tag = "ans";
            node1.ToolTip = "Output Event";

            // The parent comes from diagram1.ActiveItem.
            ShapeNode temp = diagram1.ActiveItem as ShapeNode;
            if (temp.ToolTip == "Output Event")
            {
                // A selected gate box hands the new child to its gate.
                ShapeNode nd = temp.OutgoingLinks[0].Destination as ShapeNode;
                // The link runs from the gate to the new box, the same direction LinkCreated
                // produces.
                DiagramLink l1 = new DiagramLink(diagram1, nd,node1);
                diagram1.Links.Add(l1);
            }
            else
            {
                // A selected gate becomes the parent directly. Event nodes do not reach this from
                // the menu, because the insert items are hidden for them.
                DiagramLink l1 = new DiagramLink(diagram1, diagram1.ActiveItem as DiagramNode, node1);
                diagram1.Links.Add(l1);
            }
               
            diagram1.Nodes.Add(node);
            diagram1.Nodes.Add(node1);
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);


            // The selection is cleared, so only the new box stays selected.
            DiagramNodeCollection collNodes = diagram1.Nodes;
            foreach (DiagramNode n in collNodes)
            {
                n.Selected = false;
            }
            // The new box is left selected so the next insert can chain under it.
            node1.Selected = true; 
            // The tool state set at the start is cleared again.
            btn_cursorarrow_Click(sender, e);        

        }

        private void insertORGateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Arms the OR tool to load its image, then builds the pair in the same way as the AND
            // insert.
            btn_orgate_Click(sender, e);
            ShapeNode node = diagram1.Factory.CreateShapeNode(120, 120, 11, 8.7f);
            node.Transparent = true;
            node.Image = img;
            ShapeNode node1 = new ShapeNode();
            node1 = diagram1.Factory.CreateShapeNode(119, 112, 15, 7);
            node1.Shape = Shapes.Rectangle;
            node1.AllowIncomingLinks = false;
            DiagramLink l = new DiagramLink(diagram1, node1, node);
            diagram1.Links.Add(l);

            StringFormat format = new StringFormat(StringFormatFlags.NoFontFallback);
            node.TextFormat = format;
            node.Constraints.MaxHeight = 11f;
            node.Constraints.MaxWidth = 14f;
            node.Constraints.MinHeight = 11f;
            node.Constraints.MinWidth = 14f;
            node.ToolTip = "OR Gate";
            node.ImageAlign = MindFusion.Drawing.ImageAlign.BottomCenter;
            // "+" is the marker both calculations use for OR.
            node.Tag = "+";
            node.AllowOutgoingLinks = false;
            node1.Tag = "ans";
            node1.ToolTip = "Output Event";

            ShapeNode temp = diagram1.ActiveItem as ShapeNode;
            // The same parent rule as in the AND insert.
            if (temp.ToolTip == "Output Event")
            {
                ShapeNode nd = temp.OutgoingLinks[0].Destination as ShapeNode;
                DiagramLink l1 = new DiagramLink(diagram1, nd, node1);
                diagram1.Links.Add(l1);
            }
            else
            {
                DiagramLink l1 = new DiagramLink(diagram1, diagram1.ActiveItem as DiagramNode, node1);
                diagram1.Links.Add(l1);
            }

            diagram1.Nodes.Add(node);
            diagram1.Nodes.Add(node1);
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);

            DiagramNodeCollection collNodes = diagram1.Nodes;
            foreach (DiagramNode n in collNodes)
            {
                n.Selected = false;
            }
            node1.Selected = true; 
            btn_cursorarrow_Click(sender, e);     
        }

        private void insertPrimaryBasicEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Loads the primary event image through the tool button.
            btn_primarybasicevent_Click(sender, e);
            ShapeNode node = diagram1.Factory.CreateShapeNode(120, 120, 11, 8.7f);
            node.Transparent = true;
            node.Image = img;
            ShapeNode node1 = new ShapeNode();
            node1 = diagram1.Factory.CreateShapeNode(119, 112, 15, 7);
            node1.Shape = Shapes.Rectangle;
            node1.AllowIncomingLinks = false;
            DiagramLink l = new DiagramLink(diagram1, node1, node);
            diagram1.Links.Add(l);

            StringFormat format = new StringFormat(StringFormatFlags.NoFontFallback);
            node.TextFormat = format;
            node.Constraints.MaxHeight = 11f;
            node.Constraints.MaxWidth = 14f;
            node.Constraints.MinHeight = 11f;
            node.Constraints.MinWidth = 14f;
            // Event symbols are leaves, with no links in or out.
            node.AllowIncomingLinks = false;
            node.ImageAlign = MindFusion.Drawing.ImageAlign.BottomCenter;
            node.ToolTip = "Primary Basic Event";
            node.AllowOutgoingLinks = false;
            // "Output Event1" marks this box as an event box for the calculations and the report.
            node1.ToolTip = "Output Event1";

            ShapeNode temp = diagram1.ActiveItem as ShapeNode;
            if (temp.ToolTip == "Output Event")
            {
                ShapeNode nd = temp.OutgoingLinks[0].Destination as ShapeNode;
                DiagramLink l1 = new DiagramLink(diagram1, nd, node1);
                diagram1.Links.Add(l1);
            }
            else
            {
                DiagramLink l1 = new DiagramLink(diagram1, diagram1.ActiveItem as DiagramNode, node1);
                diagram1.Links.Add(l1);
            }
               
            diagram1.Nodes.Add(node);
            diagram1.Nodes.Add(node1);
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);

            DiagramNodeCollection collNodes = diagram1.Nodes;
            foreach (DiagramNode n in collNodes)
            {
                n.Selected = false;
            }
            node1.Selected = true;
            btn_cursorarrow_Click(sender, e);  
        }

        private void insertSecondaryBasicEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Loads the secondary event image through the tool button.
            btn_secondarybasicevent_Click(sender, e);
            // The secondary symbol is 15 wide, like one placed by a click.
            ShapeNode node = diagram1.Factory.CreateShapeNode(120, 120, 15, 8.85f);
            node.Transparent = true;
            node.Image = img;
            ShapeNode node1 = new ShapeNode();
            // Its box starts at x = 120 rather than 119, so it lines up with the wider symbol.
            node1 = diagram1.Factory.CreateShapeNode(120, 112, 15, 7);
            node1.Shape = Shapes.Rectangle;
            node1.AllowIncomingLinks = false;
            DiagramLink l = new DiagramLink(diagram1, node1, node);
             diagram1.Links.Add(l);

            StringFormat format = new StringFormat(StringFormatFlags.NoFontFallback);
            node.TextFormat = format;
            node.Constraints.MaxHeight = 11f;
            node.Constraints.MaxWidth = 14f;
            node.Constraints.MinHeight = 11f;
            node.Constraints.MinWidth = 14f;
            node.AllowIncomingLinks = false;
            // Centre alignment, as for a secondary symbol placed by a click.
            node.ImageAlign = MindFusion.Drawing.ImageAlign.Center;
            node.ToolTip = "Secondary Basic Event";
            node.AllowOutgoingLinks = false;
            node1.ToolTip = "Output Event1";

            ShapeNode temp = diagram1.ActiveItem as ShapeNode;
            if (temp.ToolTip == "Output Event")
            {
                ShapeNode nd = temp.OutgoingLinks[0].Destination as ShapeNode;
                DiagramLink l1 = new DiagramLink(diagram1, nd, node1);
                diagram1.Links.Add(l1);
            }
            else
            {
                DiagramLink l1 = new DiagramLink(diagram1, diagram1.ActiveItem as DiagramNode, node1);
                diagram1.Links.Add(l1);
            }
               
            diagram1.Nodes.Add(node);
            diagram1.Nodes.Add(node1);
            treeLayout1.Direction = MindFusion.Diagramming.Layout.TreeLayoutDirections.TopToBottom;
            treeLayout1.KeepRootPosition = true;
            treeLayout1.Type = MindFusion.Diagramming.Layout.TreeLayoutType.Cascading;
            treeLayout1.LinkStyle = MindFusion.Diagramming.Layout.TreeLayoutLinkType.Cascading;
            treeLayout1.Arrange(diagram1);

            DiagramNodeCollection collNodes = diagram1.Nodes;
            foreach (DiagramNode n in collNodes)
            {
                n.Selected = false;
            }
            node1.Selected = true;
            btn_cursorarrow_Click(sender, e);  
        }
        /// <summary>
        /// Method for Calling Escape keypress event 
        /// </summary>
        private void frmFTA_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape at form level does the same as in the diagram view.
            if (e.KeyCode == Keys.Escape)
                btn_cursorarrow_Click(sender, e);
        }

        /// <summary>
        /// Quotes are stored as double underscores, so "Pump's" becomes "Pump__s".
        /// </summary>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            // Applied to names before they are looked up or inserted.
            return value = value.Replace("'", "__");
        }

        /// <summary>
        /// Reverses the stored form. Any name that really contains "__" is also shown with a quote.
        /// </summary>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            // Used for titles and messages.
            return value = value.Replace("__", "'");
        }

        /// <summary>
        /// Only clicks on the view count as changes for the save prompt.
        /// </summary>
        private void diagramView1_Click(object sender, EventArgs e)
        {    changeFlag = true;  
        }
    }
}
