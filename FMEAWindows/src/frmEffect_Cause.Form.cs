/*
 * Shows one failure mode's effects, its causes and actions, and its attachments, and lets
 * permitted users edit them. Every read and write goes through con when Settings.Database is
 * "AccessDB" or through sqlcon when it is "SqlDB", and each call is followed by CloseConnection.
 * Load fills the header, and the effect, cause and attachment lists, from Settings.FMID and
 * Settings.FmeaID. Each effect change writes one row and then rebinds effects before causes. A
 * modal dialog loop collects the effect text and a severity drawn from the FMEA's own rating
 * scale. Any exception in an effect handler calls removemasterentry and shows one generic error.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using AccessModule;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    /// <summary>
    /// Effects, causes and actions of one failure mode, with its attachments. The tree screen sets
    /// Settings.FmeaID/FMID, Tag (the FMEA id) and the public fields below before Show.
    /// </summary>
    public partial class frmEffect_Cause : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>True while this screen is open, so check-in of a file goes to the failure mode attachments.</summary>
        public static bool FmAttachDocsflag = false;
        /// <summary>
        /// Header values handed over by the caller; any left empty are read from the database in
        /// Load.
        /// </summary>
        public string FMEAdesc = "";
        public string failurname = "";
        public string itemname = "";
        public string FMEAType = "";
        /// <summary>
        /// Ids of the function, requirement and process step; Load reads their descriptions.
        /// </summary>
        public int funcID, reqID, Processstepid;
        public Label llb_arg;
        /// <summary>
        /// Header strings filled in Load and EffectBindData; Max_Severity stays "" while no effect
        /// has a severity above zero.
        /// </summary>
        string failuremode = "", function = "", requirement = "", itemprocess = "", Max_Severity = "", rpn = "";
        ImageList imglstTree;
        GroupBox gbFailureMode;
        TextBox txtFailureMode;
        ToolStrip tsEffect, tsCause;
        Button btn_addattach, btn_deleteattach, btn_relatedFM;

        public frmEffect_Cause(bool IsCloud)
        {
            // The controls must exist before anything else runs, because Load and the bind methods
            // use them directly.
            InitializeComponent();
            // con is assigned here only when IsCloud is true.
            IscloudLogin = IsCloud;
            if (IscloudLogin)
                con = new AccessDB(IscloudLogin);
        }

        private void frmEffect_Cause_Load(object sender, EventArgs e)
        {
            // Stays true while this screen is open, so a file checked in meanwhile is filed as a
            // failure mode attachment.
            FmAttachDocsflag = true;
            // Not every way in hands over the failure mode, the item and the FMEA type: those left
            // empty are read here.
            int fmid = int.Parse(Settings.Default.FMID), fmeaid = int.Parse(Settings.Default.FmeaID);
            // Stays "" unless the FMEA type was missing and a row was found, so only a fresh read
            // can change FMEAType.
            string type = "";
            if (Settings.Default.Database == "AccessDB")
            {
                function = FirstValue(con.readItemFuncDetails(funcID), "FunctionDescription");
                requirement = FirstValue(con.readFuncReqDetails(reqID), "ReqDescription");
                if (string.IsNullOrEmpty(failurname)) failurname = FirstValue(con.readFailureMode(fmid), "FailureModeDescription");
                if (string.IsNullOrEmpty(itemname)) itemname = FirstValue(con.readFMEAID(Processstepid), "ItemDescription");
                if (string.IsNullOrEmpty(FMEAType)) type = FirstValue(con.readSelectedFMEADetails(fmeaid), "FmeaType");
                // Every lookup closes its own reader in FirstValue, so one CloseConnection after
                // the batch is enough.
                con.CloseConnection();
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                function = FirstValue(sqlcon.readItemFuncDetails(funcID), "FunctionDescription");
                requirement = FirstValue(sqlcon.readFuncReqDetails(reqID), "ReqDescription");
                if (string.IsNullOrEmpty(failurname)) failurname = FirstValue(sqlcon.readFailureMode(fmid), "FailureModeDescription");
                if (string.IsNullOrEmpty(itemname)) itemname = FirstValue(sqlcon.readFMEAID(Processstepid), "ItemDescription");
                if (string.IsNullOrEmpty(FMEAType)) type = FirstValue(sqlcon.readSelectedFMEADetails(fmeaid), "FmeaType");
                sqlcon.CloseConnection();
            }
            // Maps the stored code: "P" gives "Process FMEA", and any other non-empty code, such
            // as "D", gives "Design FMEA".
            if (type != "")
                FMEAType = type == "P" ? "Process FMEA" : "Design FMEA";
            failuremode = failurname;
            itemprocess = itemname;
            txtFailureMode.Text = failurname;
            // Read-only, demo and view-only users get no editing buttons (as in the key handlers).
            bool edit = !(Settings.Default.chkvieworeditclick || Settings.Default.DemoMode || Settings.Default.PriviViewOnly);
            // With DemoMode on, edit is false and all five controls are disabled; View still
            // works.
            tsEffect.Enabled = tsCause.Enabled = btn_addattach.Enabled = btn_deleteattach.Enabled = btn_relatedFM.Enabled = edit;
            // EffectBindData runs first, so Max_Severity is set before the causes are bound.
            EffectBindData();
            CauseBindData();
            FillFMAttach();
        }

        /// <summary>
        /// Returns the named column of the first row only, or "" when the reader has no rows; the
        /// reader is closed in both cases.
        /// </summary>
        private string FirstValue(IDataReader dr, string column)
        {
            string value = "";
            if (dr.Read())
                value = ReplaceUnderscore_SingleQuotes(dr[column].ToString());
            dr.Close();
            return value;
        }

        /// <summary>Fills the effect grid (row Tag = EffectID) and the highest severity.</summary>
        public void EffectBindData()
        {
            // int.Parse throws if Settings.FMID is empty or not a number; callers' catch blocks
            // handle that.
            int fmid = int.Parse(Settings.Default.FMID);
            int max = 0;
            DataTable dt = new DataTable();
            if (Settings.Default.Database == "AccessDB")
            {
                // DataTable.Load consumes the whole reader before the connection is closed on the
                // next line.
                dt.Load(con.readEffect(fmid));
                max = con.getMaxSeverity(fmid);
                con.CloseConnection();
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                dt.Load(sqlcon.readEffect(fmid));
                max = sqlcon.getMaxSeverity(fmid);
                sqlcon.CloseConnection();
            }
            // Rows are rebuilt from scratch, so the selection is lost; the edit handler restores
            // it afterwards.
            dgvEffect.Rows.Clear();
            foreach (DataRow r in dt.Rows)
            {
                int i = dgvEffect.Rows.Add(ReplaceUnderscore_SingleQuotes(r["EffectDescription"].ToString()), r["EffSeverity"]);
                // The EffectID is kept as text in the row Tag; the edit and delete handlers parse
                // it back.
                dgvEffect.Rows[i].Tag = r["EffectID"].ToString();
            }
            // For example, max 7 gives "7", while max 0 (no effects) gives "".
            Max_Severity = max > 0 ? max.ToString() : "";
        }

        /// <summary>Lists the failure mode's attachments: file name, comments, date.</summary>
        public void FillFMAttach()
        {
            int fmeaid = int.Parse(Settings.Default.FmeaID), fmid = int.Parse(Settings.Default.FMID);
            DataTable dt = new DataTable();
            if (Settings.Default.Database == "AccessDB")
            {
                dt.Load(con.readFMAttach(fmeaid, fmid));
                con.CloseConnection();
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                dt.Load(sqlcon.readFMAttach(fmeaid, fmid));
                sqlcon.CloseConnection();
            }
            // Columns are added in the same order as the list headers: file name, narration, then
            // date.
            lvFMAttach.Items.Clear();
            foreach (DataRow r in dt.Rows)
                lvFMAttach.Items.Add(new ListViewItem(new string[] { r["FileName"].ToString(), r["Narration"].ToString(), r["AttachDate"].ToString() }));
        }

        /// <summary>
        /// Failure mode attachments go to the common data pool: the ini path (Access), the
        /// commondatapool row (SqlDB) or the user's folder (cloud). A lone "\" means none is set.
        /// </summary>
        public void setPathValues()
        {
            string pool = "";
            if (Settings.Default.Database == "AccessDB")
                pool = IscloudLogin ? AccessDB.GlobalUserPath : frmAdminSettings.ini.IniReadValue("Info", "datapoolPath");
            else if (Settings.Default.Database == "SqlDB")
            {
                pool = sqlcon.getcommondatapool("commondatapool");
                sqlcon.CloseConnection();
            }
            // A separator is always appended, so a pool of "Pool" becomes "Pool\".
            Settings.Default.FMAttachUploadPath = pool + "\\";
        }

        /// <summary>
        /// Fills the severity list of the effect dialog from the design or process scale of this
        /// FMEA (only ratings marked in use), with "- Select -" first.
        /// </summary>
        private void FillSeverity(ComboBox cmb)
        {
            int fmeaid = int.Parse(Settings.Default.FmeaID);
            string type = "";
            DataTable dt = new DataTable();
            if (Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader dr = con.readSelectedFMEADetails(fmeaid);
                if (dr.Read())
                    type = dr.GetValue(3).ToString();
                dr.Close();
                // Only "D" selects the design scale; any other code, or no row at all, falls back
                // to the process scale.
                dt.Load(type == "D" ? con.readDesignSeverity() : con.readProcessSeverity());
                con.CloseConnection();
            }
            else if (Settings.Default.Database == "SqlDB")
            {
                SqlDataReader dr = sqlcon.readSelectedFMEADetails(fmeaid);
                if (dr.Read())
                    type = dr.GetValue(3).ToString();
                dr.Close();
                dt.Load(type == "D" ? sqlcon.readDesignSeverity() : sqlcon.readProcessSeverity());
                sqlcon.CloseConnection();
            }
            cmb.Items.Clear();
            cmb.Items.Add("- Select -");
            // Ratings are added as ints, so callers can convert SelectedItem straight to a number.
            foreach (DataRow r in dt.Rows)
                if (r["CheckYN"].ToString() == "true")
                    cmb.Items.Add(Convert.ToInt32(r["Rating"]));
            // Index 0 is the placeholder, which ShowEffectDialog treats as no severity chosen.
            cmb.SelectedIndex = 0;
        }

        /// <summary>Shows the effect dialog until both fields are filled; false on cancel.</summary>
        private bool ShowEffectDialog(frmAdd_EditEffect f)
        {
            // The same dialog instance is shown again after an error, so the text already typed is
            // kept.
            while (f.ShowDialog() == DialogResult.OK)
            {
                if (f.txtEffectDesc.Text != "" && f.cmbEffSeverity.SelectedIndex > 0)
                    return true;
                MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Any result other than OK, such as Cancel or closing the window, ends the loop.
            return false;
        }

        private void tsbtnAddEffect_Click(object sender, EventArgs e)
        {
            try
            {
                frmAdd_EditEffect f = new frmAdd_EditEffect(IscloudLogin);
                f.Text = "Add New Effect";
                FillSeverity(f.cmbEffSeverity);
                if (!ShowEffectDialog(f))
                    return;
                int fmid = int.Parse(Settings.Default.FMID);
                string desc = ReplaceSingleQuotes_Underscore(f.txtEffectDesc.Text);
                int sev = Convert.ToInt32(f.cmbEffSeverity.SelectedItem);
                if (Settings.Default.Database == "AccessDB")
                {
                    // RowCount is the current number of effects, because the grid has no new-row
                    // line; with three effects listed it passes 3.
                    con.insertNewEffect(fmid, desc, sev, dgvEffect.RowCount).ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    sqlcon.insertNewEffect(fmid, desc, sev, dgvEffect.RowCount).ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
                // The cause RPNs follow the highest severity, so both grids are rebound.
                EffectBindData();
                CauseBindData();
            }
            catch (Exception)
            {
                // Reached on any failure here, whether it comes from parsing the settings, the
                // dialog or the database.
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsbtnEditEffect_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvEffect.CurrentRow == null)
                {
                    MessageBox.Show("Please select an Effect to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The index is saved before the rebind clears the grid rows.
                int row = dgvEffect.CurrentRow.Index;
                frmAdd_EditEffect f = new frmAdd_EditEffect(IscloudLogin);
                f.Text = "Edit Selected Effect";
                FillSeverity(f.cmbEffSeverity);
                f.txtEffectDesc.Text = Convert.ToString(dgvEffect.CurrentRow.Cells["EffectDescription"].Value);
                // A boxed Int32 is needed so it matches the int items that FillSeverity added.
                f.cmbEffSeverity.SelectedItem = Convert.ToInt32(dgvEffect.CurrentRow.Cells["EffSeverity"].Value);
                if (!ShowEffectDialog(f))
                    return;
                int fmid = int.Parse(Settings.Default.FMID);
                // CurrentRow has not changed while the modal dialog was open, so its Tag is still
                // the edited effect.
                int effectid = int.Parse(dgvEffect.CurrentRow.Tag.ToString());
                string desc = ReplaceSingleQuotes_Underscore(f.txtEffectDesc.Text);
                int sev = Convert.ToInt32(f.cmbEffSeverity.SelectedItem);
                if (Settings.Default.Database == "AccessDB")
                {
                    con.updateEffectDtls(desc, sev, effectid, fmid).ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    sqlcon.updateEffectDtls(desc, sev, effectid, fmid).ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
                EffectBindData();
                CauseBindData();
                // If the grid now has fewer rows, for example after a concurrent delete, no row is
                // reselected.
                if (row < dgvEffect.RowCount)
                    dgvEffect.CurrentCell = dgvEffect.Rows[row].Cells[0];
            }
            catch (Exception)
            {
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsbtnDeleteEffect_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvEffect.CurrentRow == null)
                {
                    MessageBox.Show("Please select an Effect to delete.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Nothing is deleted unless the user answers Yes.
                if (MessageBox.Show("Are you sure you want to delete this Effect?", "FMEA Executive", MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
                    return;
                int fmid = int.Parse(Settings.Default.FMID);
                int effectid = int.Parse(dgvEffect.CurrentRow.Tag.ToString());
                if (Settings.Default.Database == "AccessDB")
                {
                    con.deleteEffect(effectid, fmid).ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    sqlcon.deleteEffect(effectid, fmid).ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }
                EffectBindData();
                CauseBindData();
            }
            catch (Exception)
            {
                removemasterentry();
                MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Relates failure modes of another FMEA to this one, with a narration (frmRelatedFM).</summary>
        private void btn_relatedFM_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once it closes.
            using (frmRelatedFM f = new frmRelatedFM(IscloudLogin))
                f.ShowDialog();
        }

        /// <summary>
        /// Builds a named tool strip button wired to the given click handler.
        /// </summary>
        private static ToolStripButton Tsb(string name, string text, EventHandler click)
        {
            ToolStripButton b = new ToolStripButton(text) { Name = name };
            b.Click += click;
            return b;
        }

        /// <summary>
        /// Builds a named 100-pixel button wired to the given click handler.
        /// </summary>
        private static Button Btn(string name, string text, EventHandler click)
        {
            Button b = new Button { Name = name, Text = text, Width = 100 };
            b.Click += click;
            return b;
        }

        /// <summary>
        /// Every list grid is read-only and selects whole rows, one at a time; edits go only
        /// through the toolbar dialogs.
        /// </summary>
        private static DataGridView Grid(string name)
        {
            return new DataGridView { Name = name, Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        }

        /// <summary>
        /// Controls dock in reverse order of the form's collection, so the failure mode panel takes
        /// the top first, the splitter sits below it, and the tab control fills the rest. The cause
        /// grid columns are declared as name and header pairs, and "&amp;&amp;" shows as a single
        /// ampersand in the tab caption.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.imglstTree = new ImageList(this.components);
            // Images 11 and 12 are the Move Up and Move Down icons of the grid menus.
            this.imglstTree.Images.AddRange(new Image[] { Resources.itemdesc, Resources.processstep, Resources.functiondesc, Resources.requirementdesc,
                Resources.failuremodedesc, Resources.explore, Resources.copybranch, Resources.pastebranch, Resources.editbranch, Resources.deletebranch,
                Resources.addDocument, Resources.white, Resources.white });
            // Failure mode box: its text, the back/search/suggestion buttons and the hidden argument label.
            this.txtFailureMode = new TextBox { Name = "txtFailureMode", ReadOnly = true, Multiline = true, Location = new Point(110, 20), Size = new Size(420, 40), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            this.txtFailureMode.TextChanged += new EventHandler(this.txtFailureMode_TextChanged);
            this.llb_arg = new Label { Name = "llb_arg", Visible = false };
            FlowLayoutPanel flpFailureMode = new FlowLayoutPanel { Location = new Point(10, 66), Size = new Size(460, 32), WrapContents = false };
            this.btn_relatedFM = Btn("btn_relatedFM", "Related FM", this.btn_relatedFM_Click);
            flpFailureMode.Controls.AddRange(new Control[] { Btn("btn_back", "Back", this.btn_back_Click), Btn("btn_DBSearch", "Search", this.btn_DBSearch_Click), Btn("btn_AISuggestion", "AI Suggestion", this.btn_AISuggestion_Click), this.btn_relatedFM });
            this.gbFailureMode = new GroupBox { Name = "gbFailureMode", Text = "Failure Mode", Dock = DockStyle.Fill };
            this.gbFailureMode.Controls.AddRange(new Control[] { new Label { Text = "Failure Mode :", Location = new Point(10, 23), AutoSize = true }, this.txtFailureMode, flpFailureMode, this.llb_arg });
            this.gbFailureMode.Enter += new EventHandler(this.gbFailureMode_Enter);
            // Attachments of the failure mode.
            this.lvFMAttach = new ListView { Name = "lvFMAttach", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            this.lvFMAttach.Columns.Add("File Name", 180);
            this.lvFMAttach.Columns.Add("Comments", 140);
            this.lvFMAttach.Columns.Add("Date", 80);
            this.lvFMAttach.KeyDown += new KeyEventHandler(this.lvFMAttach_KeyDown);
            this.lvFMAttach.MouseClick += new MouseEventHandler(this.lvFMAttach_MouseClick);
            this.lvFMAttach.MouseDoubleClick += new MouseEventHandler(this.lvFMAttach_MouseDoubleClick);
            this.lvFMAttach.DoubleClick += new EventHandler(this.lvFMAttach_DoubleClick);
            this.btn_addattach = Btn("btn_addattach", "Add", this.btn_addattach_Click);
            this.btn_deleteattach = Btn("btn_deleteattach", "Delete", this.btn_deleteattach_Click);
            FlowLayoutPanel flpAttach = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 110, FlowDirection = FlowDirection.TopDown };
            flpAttach.Controls.AddRange(new Control[] { this.btn_addattach, Btn("btn_viewattach", "View", this.btn_viewattach_Click), this.btn_deleteattach });
            GroupBox gbFMAttach = new GroupBox { Text = "Failure Mode Attachments", Dock = DockStyle.Right, Width = 520 };
            gbFMAttach.Controls.AddRange(new Control[] { this.lvFMAttach, flpAttach });
            Panel pnlFailureMode = new Panel { Dock = DockStyle.Top, Height = 120 };
            pnlFailureMode.Controls.AddRange(new Control[] { this.gbFailureMode, gbFMAttach });
            this.csplitFailureMode = new SplitterLib.Controls.CollapsibleSplitter { Name = "csplitFailureMode", Dock = DockStyle.Top };
            this.csplitFailureMode.LocationChanged += new EventHandler(this.csplitFailureMode_LocationChanged);
            // Effects tab.
            this.dgvEffect = Grid("dgvEffect");
            this.dgvEffect.Columns.Add("EffectDescription", "Effect Description");
            this.dgvEffect.Columns.Add("EffSeverity", "Severity");
            this.dgvEffect.Columns["EffectDescription"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvEffect.KeyDown += new KeyEventHandler(this.dgvEffect_KeyDown);
            this.dgvEffect.MouseClick += new MouseEventHandler(this.dgvEffect_MouseClick);
            this.tsEffect = new ToolStrip { Name = "tsEffect" };
            this.tsEffect.Items.AddRange(new ToolStripItem[] { Tsb("tsbtnAddEffect", "Add Effect", this.tsbtnAddEffect_Click), Tsb("tsbtnEditEffect", "Edit Effect", this.tsbtnEditEffect_Click),
                Tsb("tsbtnDeleteEffect", "Delete Effect", this.tsbtnDeleteEffect_Click), new ToolStripSeparator(),
                Tsb("tsb_moveupeffect", "Move Up", this.tsb_moveupeffect_Click), Tsb("tsb_movedowneffect", "Move Down", this.tsb_movedowneffect_Click) });
            this.tpEffect = new TabPage("Effects") { Name = "tpEffect" };
            this.tpEffect.Controls.AddRange(new Control[] { this.dgvEffect, this.tsEffect });
            // Causes and actions tab: column 0 is the +/- button, column 1 the cause description.
            this.dgvCauseAction = Grid("dgvCauseAction");
            this.BtnPlusMinus = new DataGridViewTextBoxColumn { Name = "BtnPlusMinus", HeaderText = "", Width = 25 };
            this.CauseDescription = new DataGridViewTextBoxColumn { Name = "CauseDescription", HeaderText = "Cause", Width = 180 };
            this.dgvCauseAction.Columns.AddRange(new DataGridViewColumn[] { this.BtnPlusMinus, this.CauseDescription });
            string[] cols = { "CCPrevention", "Prevention Controls", "COccurance", "Occ", "CCDetection", "Detection Controls", "CDetection", "Det", "CCRPN", "RPN",
                "RecAction", "Recommended Action", "RespPerson", "Responsibility", "TargetDate", "Target Date", "ActionTaken", "Action Taken", "ActionDate", "Action Date",
                "Severity", "New Sev", "Occurance", "New Occ", "Detection", "New Det", "RPN", "New RPN", "Status", "Status" };
            for (int i = 0; i < cols.Length; i += 2)
                this.dgvCauseAction.Columns.Add(cols[i], cols[i + 1]);
            this.dgvCauseAction.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvCauseAction_CellDoubleClick);
            this.dgvCauseAction.CellContentClick += new DataGridViewCellEventHandler(this.dgvCauseAction_CellContentClick);
            this.dgvCauseAction.KeyDown += new KeyEventHandler(this.dgvCauseAction_KeyDown);
            this.dgvCauseAction.MouseClick += new MouseEventHandler(this.dgvCauseAction_MouseClick);
            this.tsCause = new ToolStrip { Name = "tsCause" };
            this.tsCause.Items.AddRange(new ToolStripItem[] { Tsb("tsbtnAddCause", "Add Cause", this.tsbtnAddCause_Click), Tsb("tsbtnEditCause", "Edit Cause", this.tsbtnEditCause_Click),
                Tsb("tsbtnDeleteCause", "Delete Cause", this.tsbtnDeleteCause_Click), new ToolStripSeparator(),
                Tsb("tsbtnAddAction", "Add Action", this.tsbtnAddAction_Click), Tsb("tsbtnEditAction", "Edit Action", this.tsbtnEditAction_Click),
                Tsb("tsbtnDeleteAction", "Delete Action", this.tsbtnDeleteAction_Click), new ToolStripSeparator(),
                Tsb("tsb_moveupcause", "Move Up", this.tsb_moveupcause_Click), Tsb("tsb_movedowncause", "Move Down", this.tsb_movedowncause_Click), new ToolStripSeparator(),
                Tsb("tsbtnAssignCoreTeam", "Assign Core Team", this.tsbtnAssignCoreTeam_Click), Tsb("tsb_derivecp", "Derive Control Plan", this.tsb_derivecp_Click) });
            this.tpCause = new TabPage("Causes && Actions") { Name = "tpCause" };
            this.tpCause.Controls.AddRange(new Control[] { this.dgvCauseAction, this.tsCause });
            this.tcEffectCause = new TabControl { Name = "tcEffectCause", Dock = DockStyle.Fill };
            this.tcEffectCause.TabPages.AddRange(new TabPage[] { this.tpEffect, this.tpCause });
            this.tcEffectCause.SelectedIndexChanged += new EventHandler(this.tcEffectCause_SelectedIndexChanged);
            // 
            // frmEffect_Cause
            // 
            this.ClientSize = new Size(1000, 640);
            this.Controls.AddRange(new Control[] { this.tcEffectCause, this.csplitFailureMode, pnlFailureMode });
            this.Name = "frmEffect_Cause";
            this.Text = "Effects & Causes";
            this.Load += new EventHandler(this.frmEffect_Cause_Load);
            this.Activated += new EventHandler(this.frmEffect_Cause_Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmEffect_Cause_FormClosing);
            this.KeyDown += new KeyEventHandler(this.frmEffect_Cause_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
