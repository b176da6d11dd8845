/*
 * A modal dialog that shows the failure modes of one analysis, or of every analysis, as a
 * collapsible grid: items, their functions, the requirements of each function and the failure
 * modes of each requirement. On load the analysis list is filled and "All" is selected, which
 * starts the grid load. The grid load reads items and calls FindInnerItem, FindInnerFunction and
 * FindInnerRequirment in a chain to append child rows, then btnsForGrid adds the expand buttons.
 * The click handler and the search hide or show rows. Save inserts a link from the selected
 * failure-mode row with the narration text. Every data step branches on the Database setting
 * between the Access module in con and the SQL module in sqlcon, and each row's level is encoded
 * only by which of its description cells are blank.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using SqlModule;

namespace FMEAWindows
{
    /// <summary>
    /// Summary description for frmRelatedFM.
    /// </summary>
    public class frmRelatedFM : System.Windows.Forms.Form
    {
        /// <summary>
        /// Scratch reference for the button cells made in the handlers. Each use assigns a new cell
        /// before placing it, so the field carries no state from one call to the next.
        /// </summary>
        private DataGridViewButtonCell btn;
        /// <summary>
        /// Access data module, used only when the Database setting is "AccessDB". It is assigned in
        /// the constructor, so any read through it must come after construction.
        /// </summary>
        private AccessModule.AccessDB con;
        /// <summary>
        /// Set from the constructor argument. In this form it is read only in the constructor, to
        /// pick the AccessDB constructor.
        /// </summary>
        public bool IscloudLogin = false;
        #region [ControlConstructor]
        /// <summary>
        /// InitializeComponent subscribes the Load, combo, grid and search handlers, so the grid is
        /// not filled here but only when the form is first shown.
        /// </summary>
        public frmRelatedFM(bool IsCloud)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // con is created on either branch; the flag only picks which AccessDB constructor
            // runs. sqlcon is created by its field initializer regardless of the flag.
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else if (IscloudLogin)
                con = new AccessModule.AccessDB(IscloudLogin);
        }
        #endregion
        private System.Windows.Forms.Label lblNarration;
        private System.Windows.Forms.Label lblSelectFMEA;
        private System.Windows.Forms.ComboBox cmbFMEA;
        /// <summary>
        /// The grid's text cells double as the data model. Later steps read row levels, parents and
        /// children back from cell text and row order, so rows must stay in the order the load
        /// appends them.
        /// </summary>
        public System.Windows.Forms.DataGridView dgvRelatedFM;
        /// <summary>
        /// Holds ids as strings taken from the reader with ToString. cmbFMEA_SelectedIndexChanged
        /// parses them back with int.Parse, so every entry must be a decimal integer.
        /// </summary>
        private ArrayList FmeaID = new ArrayList();
        internal System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.ComboBox cmbSearchIn;
        private System.Windows.Forms.Label lblSearchIn;
        private System.Windows.Forms.Label lblErr;
        /// <summary>
        /// SQL data module, created with the form and used only when the Database setting is
        /// "SqlDB". Both modules exist at once, but each method touches only one.
        /// </summary>
        private SqlDBModule sqlcon = new SqlDBModule();
        /// <summary>
        /// Public, so code outside the form can read or preset the narration. Load clears it, so a
        /// preset made before the form is shown is lost.
        /// </summary>
        public System.Windows.Forms.TextBox txtNarration;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBtnItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBtnFunction;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFunction;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBtnRequirment;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRequirment;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFailureMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClassification;
        private System.Windows.Forms.Button btn_SaveRelFM;
        private System.Windows.Forms.Button btn_cancel;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips its dispose
        /// call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Runs once through the Load event. If the Database setting matches neither "AccessDB" nor
        /// "SqlDB", no reader is opened and only the two fixed entries appear.
        /// </summary>
        private void frmRelatedFM_Load(object sender, System.EventArgs e)
        {
            // FmeaID runs parallel to cmbFMEA.Items, so SelectedIndex indexes both lists. The two
            // entries "- Select -" and "All" get id "0" to keep them aligned, and any insert or
            // removal has to happen in both lists.
            FmeaID.Clear();
            cmbFMEA.Items.Clear();
            cmbFMEA.Items.Add("- Select -");
            cmbFMEA.Items.Add("All");
            FmeaID.Add("0");
            FmeaID.Add("0");
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // The Access module returns an open reader over the analysis headers. The loop
                // adds one combo entry and one id per row, keeping the two lists the same length.
                System.Data.OleDb.OleDbDataReader dr = con.readHeaderDetails();
                while (dr.Read())
                {
                    // Descriptions are stored with each quote written as "__", so they go through
                    // ReplaceUnderscore_SingleQuotes before display. The saved id is not
                    // converted.
                    cmbFMEA.Items.Add(ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString()));
                    FmeaID.Add(dr["FmeaID"].ToString());
                }
                // The reader is closed before the connection, so the module can release both in
                // order.
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader dr = sqlcon.readHeaderDetails();
                while (dr.Read())
                {
                    cmbFMEA.Items.Add(ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString()));
                    FmeaID.Add(dr["FmeaID"].ToString());
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
            // Selecting "All" raises SelectedIndexChanged, which fills the grid, so the form opens
            // showing every item. This must come after both lists are filled.
            cmbFMEA.SelectedItem = cmbFMEA.Items[1];
            // Clears any narration left over, so a new check-in starts with empty text.
            txtNarration.Text = "";
            // Index 3 is "Failure Mode Description" in the designer list.
            cmbSearchIn.SelectedItem = cmbSearchIn.Items[3];
        }

        /// <summary>
        /// Rebuilds the grid as a flattened tree. Rows are appended depth-first: an item, then each
        /// function, its requirements and their failure modes. A row's level is read only from
        /// which description cells are blank, so unused cells at each level are filled with "" and
        /// not left null. Expanding, collapsing, the starting buttons and search all depend on
        /// that. An empty description in the database makes its row look one level deeper.
        /// </summary>
        private void cmbFMEA_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex picks the id at the same position in FmeaID. For "- Select -" and
            // "All", p is 0.
            int p = int.Parse(FmeaID[cmbFMEA.SelectedIndex].ToString());
            // count stays equal to the index of the row just added. This works because the grid
            // was cleared first and rows are only appended.
            int count = 0;
            // Holds the ItemID of the reader row being processed. FindInnerItem receives it, and
            // it becomes the item row's Tag.
            int item;
            // AllowUserToAddRows is false in the designer, so after this the grid holds no
            // placeholder row and Rows.Count equals the number of rows appended below.
            dgvRelatedFM.Rows.Clear();
            // FmeaID entries 0 and 1 both hold "0", so the text check picks out "All", which reads
            // every item. Otherwise the items of analysis p are read.
            if (p == 0 && cmbFMEA.SelectedItem.ToString() == "All")
            {
                // The four blocks in this method (All or one analysis, each for Access or SQL)
                // build identical rows from different readers. A change to the row layout has to
                // be made in all four.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    System.Data.OleDb.OleDbDataReader dr = con.readAllItemDetails();
                    while (dr.Read())
                    {
                        // Convert.ToInt32 accepts the id column whatever numeric type the provider
                        // returns it as.
                        item = Convert.ToInt32(dr["ItemID"]);
                        dgvRelatedFM.Rows.Add();
                        dgvRelatedFM.Rows[count].Cells["colItem"].Value = ReplaceUnderscore_SingleQuotes(dr["ItemDescription"].ToString());
                        dgvRelatedFM.Rows[count].Cells["colFunction"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colClassification"].Value = "";
                        // An item row's Tag is its ItemID. Each child row gets the Id from the
                        // table, which is the id of that row's own level.
                        dgvRelatedFM.Rows[count].Tag = item.ToString();
                        // FindInnerItem runs its own readers for this item while dr is still open
                        // on the item query.
                        DataTable dt = FindInnerItem(item);
                        if (dt.Rows.Count != 0)
                        {
                            // A button cell replaces the text cell only where there are children,
                            // so rows without children show an empty cell and no button. A new
                            // cell is made each time because one cell object can occupy only one
                            // place in a grid.
                            btn = new DataGridViewButtonCell();
                            // All rows start visible, so items open showing "-".
                            btn.Value = "-";
                            frmEffect_Cause.SetCell(dgvRelatedFM.Rows[count], "colBtnItem", btn);
                        }
                        count++;
                        // Child rows come straight from the flattened table. Example: item A has
                        // function F, F has requirement R, and R has failure modes M1 and M2. That
                        // gives row 0 for A, row 1 for F (only the function cell filled), row 2
                        // for R, and rows 3 and 4 for M1 and M2, and count ends at 5.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            dgvRelatedFM.Rows.Add();
                            dgvRelatedFM.Rows[count].Cells["colItem"].Value = "";
                            // DBNull.ToString returns "", so the DBNull cells left in the table
                            // become the blank cells that mark a row's level.
                            dgvRelatedFM.Rows[count].Cells["colFunction"].Value = dt.Rows[i][0].ToString();
                            dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = dt.Rows[i][1].ToString();
                            dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = dt.Rows[i][2].ToString();
                            dgvRelatedFM.Rows[count].Cells["colClassification"].Value = dt.Rows[i][3].ToString();
                            // The Id column holds the id of the row's own level. On a failure-mode
                            // row this is the FailureModeID that btn_SaveRelFM_Click parses.
                            dgvRelatedFM.Rows[count].Tag = dt.Rows[i][4].ToString();
                            count++;
                        }
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlDataReader dr = sqlcon.readAllItemDetails();
                    while (dr.Read())
                    {
                        item = Convert.ToInt32(dr["ItemID"]);
                        dgvRelatedFM.Rows.Add();
                        dgvRelatedFM.Rows[count].Cells["colItem"].Value = ReplaceUnderscore_SingleQuotes(dr["ItemDescription"].ToString());
                        dgvRelatedFM.Rows[count].Cells["colFunction"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colClassification"].Value = "";
                        dgvRelatedFM.Rows[count].Tag = item.ToString();
                        DataTable dt = FindInnerItem(item);
                        if (dt.Rows.Count != 0)
                        {
                            btn = new DataGridViewButtonCell();
                            btn.Value = "-";
                            frmEffect_Cause.SetCell(dgvRelatedFM.Rows[count], "colBtnItem", btn);
                        }
                        count++;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            dgvRelatedFM.Rows.Add();
                            dgvRelatedFM.Rows[count].Cells["colItem"].Value = "";
                            dgvRelatedFM.Rows[count].Cells["colFunction"].Value = dt.Rows[i][0].ToString();
                            dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = dt.Rows[i][1].ToString();
                            dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = dt.Rows[i][2].ToString();
                            dgvRelatedFM.Rows[count].Cells["colClassification"].Value = dt.Rows[i][3].ToString();
                            dgvRelatedFM.Rows[count].Tag = dt.Rows[i][4].ToString();
                            count++;
                        }
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
                // Runs only after every row is appended, because it decides each button by looking
                // at the row that follows.
                btnsForGrid();
                dgvRelatedFM.Visible = true;
                // Cleared before the empty check, so a message from an earlier empty load does not
                // stay after a load that finds rows.
                lblErr.Text = "";
                // With no rows the grid is hidden and the message shown in its place. The label
                // starts as "Err" in the designer and is only overwritten once a selection loads.
                if (!(dgvRelatedFM.Rows.Count > 0))
                {
                    lblErr.Text = "No results found for selected FMEA.";
                    dgvRelatedFM.Visible = false;
                }
            }
            else
            {
                // Any other selection, including "- Select -" (p is 0 but the text differs), reads
                // only the items of analysis p. For "- Select -" that is whatever readItemDetails
                // returns for id 0.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Same row building as the "All" branch. Only the item reader differs.
                    System.Data.OleDb.OleDbDataReader dr = con.readItemDetails(p);
                    while (dr.Read())
                    {
                        item = Convert.ToInt32(dr["ItemID"]);
                        dgvRelatedFM.Rows.Add();
                        dgvRelatedFM.Rows[count].Cells["colItem"].Value = ReplaceUnderscore_SingleQuotes(dr["ItemDescription"].ToString());
                        dgvRelatedFM.Rows[count].Cells["colFunction"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colClassification"].Value = "";
                        dgvRelatedFM.Rows[count].Tag = item.ToString();
                        DataTable dt = FindInnerItem(item);
                        if (dt.Rows.Count != 0)
                        {
                            btn = new DataGridViewButtonCell();
                            btn.Value = "-";
                            frmEffect_Cause.SetCell(dgvRelatedFM.Rows[count], "colBtnItem", btn);
                        }
                        count++;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            dgvRelatedFM.Rows.Add();
                            dgvRelatedFM.Rows[count].Cells["colItem"].Value = "";
                            dgvRelatedFM.Rows[count].Cells["colFunction"].Value = dt.Rows[i][0].ToString();
                            dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = dt.Rows[i][1].ToString();
                            dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = dt.Rows[i][2].ToString();
                            dgvRelatedFM.Rows[count].Cells["colClassification"].Value = dt.Rows[i][3].ToString();
                            dgvRelatedFM.Rows[count].Tag = dt.Rows[i][4].ToString();
                            count++;
                        }
                    }
                    dr.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // SQL form of the same single-analysis read.
                    System.Data.SqlClient.SqlDataReader dr = sqlcon.readItemDetails(p);
                    while (dr.Read())
                    {
                        item = Convert.ToInt32(dr["ItemID"]);
                        dgvRelatedFM.Rows.Add();
                        dgvRelatedFM.Rows[count].Cells["colItem"].Value = ReplaceUnderscore_SingleQuotes(dr["ItemDescription"].ToString());
                        dgvRelatedFM.Rows[count].Cells["colFunction"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = "";
                        dgvRelatedFM.Rows[count].Cells["colClassification"].Value = "";
                        dgvRelatedFM.Rows[count].Tag = item.ToString();
                        DataTable dt = FindInnerItem(item);
                        if (dt.Rows.Count != 0)
                        {
                            btn = new DataGridViewButtonCell();
                            btn.Value = "-";
                            frmEffect_Cause.SetCell(dgvRelatedFM.Rows[count], "colBtnItem", btn);
                        }
                        count++;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            dgvRelatedFM.Rows.Add();
                            dgvRelatedFM.Rows[count].Cells["colItem"].Value = "";
                            dgvRelatedFM.Rows[count].Cells["colFunction"].Value = dt.Rows[i][0].ToString();
                            dgvRelatedFM.Rows[count].Cells["colRequirment"].Value = dt.Rows[i][1].ToString();
                            dgvRelatedFM.Rows[count].Cells["colFailureMode"].Value = dt.Rows[i][2].ToString();
                            dgvRelatedFM.Rows[count].Cells["colClassification"].Value = dt.Rows[i][3].ToString();
                            dgvRelatedFM.Rows[count].Tag = dt.Rows[i][4].ToString();
                            count++;
                        }
                    }
                    dr.Close();
                    sqlcon.CloseConnection();
                }
                // Same button pass and empty-result handling as the "All" branch.
                btnsForGrid();
                dgvRelatedFM.Visible = true;
                lblErr.Text = "";
                if (!(dgvRelatedFM.Rows.Count > 0))
                {
                    lblErr.Text = "No results found for selected FMEA.";
                    dgvRelatedFM.Visible = false;
                }
            }
        }
       
        /// <summary>
        /// Returns one table for the item: each function row followed by its requirement and
        /// failure-mode rows, in that order. Columns 0 to 4 are read by position in
        /// cmbFMEA_SelectedIndexChanged, so their order must not change. Id holds the id of
        /// whatever level the row is.
        /// </summary>
        protected DataTable FindInnerItem(int ItemID)
        {
            // The five columns are all strings. Cells never assigned stay DBNull, and that is what
            // leaves the blank cells in the grid.
            DataTable dtTable = new DataTable();
            dtTable.Columns.Add("FunctionDescription", typeof(string));
            dtTable.Columns.Add("ReqDescription", typeof(string));
            dtTable.Columns.Add("FailureModeDescription", typeof(string));
            dtTable.Columns.Add("Classification", typeof(string));
            dtTable.Columns.Add("Id", typeof(string));

            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // One reader per call for the item's functions. A nested call follows for each
                // function, so the number of queries grows with the number of functions and
                // requirements.
                System.Data.OleDb.OleDbDataReader objDataReader = con.readFuncDetails(ItemID);
                while (objDataReader.Read())
                {
                    // The numeric FunctionID drives the nested query and is also stored as text in
                    // Id.
                    int FunctionID = Convert.ToInt32(objDataReader["FunctionID"]);
                    DataRow dtRow = dtTable.NewRow();
                    dtRow["FunctionDescription"] = ReplaceUnderscore_SingleQuotes(objDataReader["FunctionDescription"].ToString());
                    dtRow["Id"] = FunctionID.ToString();
                    // Assigning null stores DBNull, which ToString turns into "" in the grid. That
                    // blank is what tells a function row apart from requirement and failure-mode
                    // rows.
                    dtRow["ReqDescription"] = null;
                    dtRow["FailureModeDescription"] = null;
                    dtRow["Classification"] = null;
                    dtTable.Rows.Add(dtRow);
                    // Called per function, so each function row is followed directly by its own
                    // requirement and failure-mode rows, keeping depth-first order.
                    DataTable dt = FindInnerFunction(FunctionID);
                    foreach (DataRow row in dt.Rows)
                    {
                        // FunctionDescription is left unset (DBNull), so these rows show a blank
                        // function cell and read as deeper than a function.
                        DataRow dRow = dtTable.NewRow();
                        // Columns are copied by name from the inner table. DBNull values stay
                        // DBNull, so a requirement row keeps blank failure-mode cells.
                        dRow["ReqDescription"] = row["ReqDescription"];
                        dRow["FailureModeDescription"] = row["FailureModeDescription"];
                        dRow["Classification"] = row["Classification"];
                        dRow["Id"] = row["Id"];
                        dtTable.Rows.Add(dRow);
                    }
                }
                // Only the reader is closed here. The caller closes the connection once the whole
                // tree has been read.
                objDataReader.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // SQL form of the function read. The rows built are the same as in the Access
                // branch.
                System.Data.SqlClient.SqlDataReader objDataReader = sqlcon.readFuncDetails(ItemID);
                while (objDataReader.Read())
                {
                    int FunctionID = Convert.ToInt32(objDataReader["FunctionID"]);
                    DataRow dtRow = dtTable.NewRow();
                    dtRow["FunctionDescription"] = ReplaceUnderscore_SingleQuotes(objDataReader["FunctionDescription"].ToString());
                    dtRow["Id"] = FunctionID.ToString();
                    dtRow["ReqDescription"] = null;
                    dtRow["FailureModeDescription"] = null;
                    dtRow["Classification"] = null;
                    dtTable.Rows.Add(dtRow);
                    DataTable dt = FindInnerFunction(FunctionID);
                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow dRow = dtTable.NewRow();
                        dRow["ReqDescription"] = row["ReqDescription"];
                        dRow["FailureModeDescription"] = row["FailureModeDescription"];
                        dRow["Classification"] = row["Classification"];
                        dRow["Id"] = row["Id"];
                        dtTable.Rows.Add(dRow);
                    }
                }
                objDataReader.Close();
            }
            return dtTable;
        }
        /// <summary>
        /// Same shape one level down: each requirement followed by its failure modes. Function
        /// cells are not part of this table, so the caller's rows keep them as DBNull.
        /// </summary>
        protected DataTable FindInnerFunction(int FunctionID)
        {
            // Four columns, one fewer than FindInnerItem, because this level has no function
            // description.
            DataTable dtTable = new DataTable();
            dtTable.Columns.Add("ReqDescription", typeof(string));
            dtTable.Columns.Add("FailureModeDescription", typeof(string));
            dtTable.Columns.Add("Classification", typeof(string));
            dtTable.Columns.Add("Id", typeof(string));

            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Reader over the requirements of one function. It is closed below, and the
                // connection is left open for the caller.
                System.Data.OleDb.OleDbDataReader objDataReader = con.readReqDetails(FunctionID);
                while (objDataReader.Read())
                {
                    // ReqID feeds FindInnerRequirment and is kept as the row's Id.
                    int ReqID = Convert.ToInt32(objDataReader["ReqID"]);
                    DataRow dtRow = dtTable.NewRow();
                    dtRow["ReqDescription"] = ReplaceUnderscore_SingleQuotes(objDataReader["ReqDescription"].ToString());
                    dtRow["Id"] = ReqID.ToString();
                    dtRow["FailureModeDescription"] = null;
                    dtRow["Classification"] = null;
                    dtTable.Rows.Add(dtRow);
                    // Failure modes are appended right after their requirement, so in the grid a
                    // requirement's children are the rows that follow it until a row with a
                    // non-blank item, function or requirement cell.
                    DataTable dt = FindInnerRequirment(ReqID);
                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow dRow = dtTable.NewRow();
                        // Only failure-mode rows fill these two cells here. The requirement cell
                        // stays DBNull and so reads as blank.
                        dRow["FailureModeDescription"] = row["FailureModeDescription"];
                        dRow["Classification"] = row["Classification"];
                        dRow["Id"] = row["Id"];
                        dtTable.Rows.Add(dRow);
                    }
                }
                objDataReader.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // SQL form of the requirement read.
                System.Data.SqlClient.SqlDataReader objDataReader = sqlcon.readReqDetails(FunctionID);
                while (objDataReader.Read())
                {
                    int ReqID = Convert.ToInt32(objDataReader["ReqID"]);
                    DataRow dtRow = dtTable.NewRow();
                    dtRow["ReqDescription"] = ReplaceUnderscore_SingleQuotes(objDataReader["ReqDescription"].ToString());
                    dtRow["Id"] = ReqID.ToString();
                    dtRow["FailureModeDescription"] = null;
                    dtRow["Classification"] = null;
                    dtTable.Rows.Add(dtRow);
                    DataTable dt = FindInnerRequirment(ReqID);
                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow dRow = dtTable.NewRow();
                        dRow["FailureModeDescription"] = row["FailureModeDescription"];
                        dRow["Classification"] = row["Classification"];
                        dRow["Id"] = row["Id"];
                        dtTable.Rows.Add(dRow);
                    }
                }
                objDataReader.Close();
            }
            return dtTable;
        }
        /// <summary>
        /// Leaf level: one row per failure mode of the requirement, with its FailureModeID in Id.
        /// </summary>
        protected DataTable FindInnerRequirment(int ReqID)
        {
            // Leaf table: failure-mode text, classification and FailureModeID. No further queries
            // are made from here.
            DataTable dtTable = new DataTable();
            dtTable.Columns.Add("FailureModeDescription", typeof(string));
            dtTable.Columns.Add("Classification", typeof(string));
            dtTable.Columns.Add("Id", typeof(string));
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Reader over the failure modes of one requirement.
                System.Data.OleDb.OleDbDataReader objDataReader = con.readFMDetails(ReqID);
                while (objDataReader.Read())
                {
                    // The FailureModeID written to Id here ends up in the grid row's Tag.
                    int FailureModeID = Convert.ToInt32(objDataReader["FailureModeID"]);
                    DataRow dtRow = dtTable.NewRow();
                    dtRow["FailureModeDescription"] = ReplaceUnderscore_SingleQuotes(objDataReader["FailureModeDescription"].ToString());
                    dtRow["Id"] = FailureModeID.ToString();
                    // A stored "- Select -" is shown as a blank classification instead of that
                    // text.
                    if (objDataReader["Classification"].ToString() == "- Select -")
                        dtRow["Classification"] = null;
                    else
                        dtRow["Classification"] = objDataReader["Classification"];
                    // A null classification from the database is stored as DBNull and shows as ""
                    // in the grid.
                    dtTable.Rows.Add(dtRow);
                }
                objDataReader.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // SQL form of the failure-mode read.
                System.Data.SqlClient.SqlDataReader objDataReader = sqlcon.readFMDetails(ReqID);
                while (objDataReader.Read())
                {
                    int FailureModeID = Convert.ToInt32(objDataReader["FailureModeID"]);
                    DataRow dtRow = dtTable.NewRow();
                    dtRow["FailureModeDescription"] = ReplaceUnderscore_SingleQuotes(objDataReader["FailureModeDescription"].ToString());
                    dtRow["Id"] = FailureModeID.ToString();
                    if (objDataReader["Classification"].ToString() == "- Select -")
                        dtRow["Classification"] = null;
                    else
                        dtRow["Classification"] = objDataReader["Classification"];
                    dtTable.Rows.Add(dtRow);
                }
                objDataReader.Close();
            }
            return dtTable;
        }

        /// <summary>
        /// CellContentClick fires for a click on any cell's content. Only the three button columns
        /// are handled, and each column has its own block.
        /// </summary>
        private void dgvRelatedFM_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Row index into the full row list, hidden rows included, so the scans below walk
            // hidden rows too.
            int r = e.RowIndex;
            int c = e.ColumnIndex;
            // Columns 0, 2 and 4 are colBtnItem, colBtnFunction and colBtnRequirment in the
            // designer order, so reordering the columns breaks these checks. A null Value means no
            // button was placed in that cell: the row has no children or is not at that level.
            if (c == 0 && dgvRelatedFM.Rows[r].Cells[0].Value != null)
            {
                // "+" means collapsed and "-" means expanded. Expanding an item shows only its
                // function rows. Requirement and failure-mode rows stay hidden, and each function
                // with children gets a fresh "+". Deeper levels therefore reopen collapsed,
                // whatever their earlier state.
                if (dgvRelatedFM.Rows[r].Cells[0].Value.ToString().Equals("+"))
                {
                    dgvRelatedFM.Rows[r].Cells[0].Value = "-";
                    // The scan stops at the next item row, the first one with a non-empty item
                    // description.
                    for (int i = r + 1; i < dgvRelatedFM.Rows.Count; i++)
                    {
                        // Value.ToString is called on every text cell, which relies on the load
                        // having set each one to a string and never left it null.
                        if (!dgvRelatedFM.Rows[i].Cells["colItem"].Value.ToString().Equals(""))
                            break;
                        if (!dgvRelatedFM.Rows[i].Cells["colFunction"].Value.ToString().Equals(""))
                        {
                            dgvRelatedFM.Rows[i].Visible = true;
                            // A function on the last row has no following row and gets no button.
                            if ((i + 1) < dgvRelatedFM.Rows.Count)
                            {
                                // A next row that is neither an item nor a function means this
                                // function has requirement rows beneath it.
                                if ((dgvRelatedFM.Rows[i + 1].Cells["colFunction"].Value.ToString().Equals("")) && (dgvRelatedFM.Rows[i + 1].Cells["colItem"].Value.ToString().Equals("")))
                                {
                                    btn = new DataGridViewButtonCell();
                                    btn.Value = "+";
                                    // Any existing button in this row's function cell is replaced
                                    // by a fresh "+", so earlier expand state at this level is
                                    // dropped.
                                    frmEffect_Cause.SetCell(dgvRelatedFM.Rows[i], "colBtnFunction", btn);
                                }
                            }
                        }
                    }
                    // Makes sure the function columns are shown whenever an item is expanded.
                    dgvRelatedFM.Columns["colFunction"].Visible = true;
                    dgvRelatedFM.Columns["colBtnFunction"].Visible = true;
                }
                else
                {
                    // Collapsing hides every row down to the next item, at all depths, and leaves
                    // the function and requirement buttons untouched.
                    dgvRelatedFM.Rows[r].Cells[0].Value = "+";
                    // Walks the same range as expanding. Since it hides every row at every depth,
                    // a later expand starts again from functions only.
                    for (int i = r + 1; i < dgvRelatedFM.Rows.Count; i++)
                    {
                        if (!dgvRelatedFM.Rows[i].Cells["colItem"].Value.ToString().Equals(""))
                            break;
                        dgvRelatedFM.Rows[i].Visible = false;
                    }
                }
            }
            // Same scheme one level down. The scan stops at the next item or function row, shows
            // only requirement rows, and gives "+" to each requirement that is followed by a
            // failure-mode row.
            if (c == 2 && dgvRelatedFM.Rows[r].Cells[2].Value != null)
            {
                if (dgvRelatedFM.Rows[r].Cells[2].Value.ToString().Equals("+"))
                {
                    // Expanding a function shows only its requirement rows. Failure-mode rows stay
                    // as they were until a requirement is expanded.
                    dgvRelatedFM.Rows[r].Cells[2].Value = "-";
                    for (int i = r + 1; i < dgvRelatedFM.Rows.Count; i++)
                    {
                        // A non-blank item or function cell marks the end of this function's rows.
                        if (!dgvRelatedFM.Rows[i].Cells["colItem"].Value.ToString().Equals("") || !dgvRelatedFM.Rows[i].Cells["colFunction"].Value.ToString().Equals(""))
                            break;
                        if (!dgvRelatedFM.Rows[i].Cells["colRequirment"].Value.ToString().Equals(""))
                        {
                            dgvRelatedFM.Rows[i].Visible = true;
                            if ((i + 1) < dgvRelatedFM.Rows.Count)
                            {
                                // Only failure-mode rows have a non-empty failure-mode cell, so
                                // this tests whether the requirement has children.
                                if (!dgvRelatedFM.Rows[i + 1].Cells["colFailureMode"].Value.ToString().Equals(""))
                                {
                                    btn = new DataGridViewButtonCell();
                                    btn.Value = "+";
                                    // Gives a collapsed "+" to each requirement that has failure
                                    // modes, replacing any button it had.
                                    frmEffect_Cause.SetCell(dgvRelatedFM.Rows[i], "colBtnRequirment", btn);
                                }
                            }
                        }
                    }
                    dgvRelatedFM.Columns["colRequirment"].Visible = true;
                    dgvRelatedFM.Columns["colBtnRequirment"].Visible = true;
                }
                else
                {
                    // Collapsing a function hides its requirement and failure-mode rows. The item
                    // row stays visible.
                    dgvRelatedFM.Rows[r].Cells[2].Value = "+";
                    for (int i = r + 1; i < dgvRelatedFM.Rows.Count; i++)
                    {
                        if (!dgvRelatedFM.Rows[i].Cells["colItem"].Value.ToString().Equals("") || !dgvRelatedFM.Rows[i].Cells["colFunction"].Value.ToString().Equals(""))
                            break;
                        dgvRelatedFM.Rows[i].Visible = false;
                    }
                }
            }
            // At the requirement level the children are the failure modes themselves. They are
            // shown or hidden down to the next item, function or requirement row.
            if (c == 4 && dgvRelatedFM.Rows[r].Cells[4].Value != null)
            {
                if (dgvRelatedFM.Rows[r].Cells[4].Value.ToString().Equals("+"))
                {
                    // Failure-mode rows have blank item, function and requirement cells, so the
                    // first row with any of these filled ends the scan.
                    dgvRelatedFM.Rows[r].Cells[4].Value = "-";
                    for (int i = r + 1; i < dgvRelatedFM.Rows.Count; i++)
                    {
                        if (!dgvRelatedFM.Rows[i].Cells["colItem"].Value.ToString().Equals("") || (!dgvRelatedFM.Rows[i].Cells["colFunction"].Value.ToString().Equals("")) || (!dgvRelatedFM.Rows[i].Cells["colRequirment"].Value.ToString().Equals("")))
                            break;
                        dgvRelatedFM.Rows[i].Visible = true;
                    }
                    // Makes sure the failure-mode and classification columns are shown when
                    // failure modes are expanded.
                    dgvRelatedFM.Columns["colFailureMode"].Visible = true;
                    dgvRelatedFM.Columns["colClassification"].Visible = true;
                }
                else
                {
                    // Hides only the failure modes under this requirement. The requirement row
                    // itself stays visible.
                    dgvRelatedFM.Rows[r].Cells[4].Value = "+";
                    for (int i = r + 1; i < dgvRelatedFM.Rows.Count; i++)
                    {
                        if (!dgvRelatedFM.Rows[i].Cells["colItem"].Value.ToString().Equals("") || (!dgvRelatedFM.Rows[i].Cells["colFunction"].Value.ToString().Equals("")) || (!dgvRelatedFM.Rows[i].Cells["colRequirment"].Value.ToString().Equals("")))
                            break;
                        dgvRelatedFM.Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the starting "-" buttons after a load, while every row is still visible. A function
        /// gets one when the next row is deeper, with blank item and function cells. A requirement
        /// gets one when the next row is a failure mode, with blank item, function and requirement
        /// cells. Rows without children get no button. Value.Equals throws on a null cell, so this
        /// relies on every text cell having been set during the load.
        /// </summary>
        public void btnsForGrid()
        {
            // The last row never gets a button, since no following row can be its child.
            for (int j = 0; j < dgvRelatedFM.Rows.Count; j++)
            {
                // The row after j decides whether j has children. In the five-row example, row 1
                // (F) is followed by row 2 with blank item and function cells, so F gets "-". Row
                // 2 (R) is followed by row 3 with blank item, function and requirement cells, so R
                // gets "-".
                if (j + 1 < dgvRelatedFM.Rows.Count)
                {
                    // A function followed directly by another function or by an item has no
                    // children and gets no button.
                    if (!dgvRelatedFM.Rows[j].Cells["colFunction"].Value.Equals("") && dgvRelatedFM.Rows[j + 1].Cells["colFunction"].Value.Equals("") && dgvRelatedFM.Rows[j + 1].Cells["colItem"].Value.Equals(""))
                    {
                        // A local of the same name is declared here, so this pass does not touch
                        // the btn field.
                        DataGridViewButtonCell btn = new DataGridViewButtonCell();
                        btn.Value = "-";
                        frmEffect_Cause.SetCell(dgvRelatedFM.Rows[j], "colBtnFunction", btn);
                    }
                    // A requirement followed by another requirement has a blank function cell but
                    // a filled requirement cell, so the third test keeps it from getting a button.
                    if (!dgvRelatedFM.Rows[j].Cells["colRequirment"].Value.Equals("") && dgvRelatedFM.Rows[j + 1].Cells["colRequirment"].Value.Equals("") && dgvRelatedFM.Rows[j + 1].Cells["colFunction"].Value.Equals("") && dgvRelatedFM.Rows[j + 1].Cells["colItem"].Value.Equals(""))
                    {
                        DataGridViewButtonCell btn = new DataGridViewButtonCell();
                        btn.Value = "-";
                        frmEffect_Cause.SetCell(dgvRelatedFM.Rows[j], "colBtnRequirment", btn);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the grid from the database before filtering, so each search starts from a fresh
        /// tree and any earlier expand or collapse state is lost. Rows whose chosen column does not
        /// contain the text are hidden. Rows of other levels hold "" there, so only rows of the
        /// searched level stay visible, without their parents. Contains is case-sensitive, and
        /// empty text hides nothing.
        /// </summary>
        private void pbSearch_Click(object sender, System.EventArgs e)
        {
            // The reload below rebuilds all rows with visibility on and buttons on "-". Filtering
            // is then done on that fresh state.
            dgvRelatedFM.Rows.Clear();
            cmbFMEA_SelectedIndexChanged(sender, e);
            // Load selected an entry in cmbSearchIn and the list is DropDownList, so SelectedItem
            // is set whenever the form is open.
            string search_in = cmbSearchIn.SelectedItem.ToString();
            string search_text = txtSearch.Text;
            // These strings must match the cmbSearchIn items in the designer exactly. An unmatched
            // choice leaves the reloaded grid unfiltered.
            if (search_in == "Item Description")
            {
                // Item search example: searching "Pump" keeps only item rows whose description
                // contains "Pump". All child rows are hidden because their item cell is "".
                for (int i = 0; i < dgvRelatedFM.Rows.Count; i++)
                {
                    if (!dgvRelatedFM.Rows[i].Cells["colItem"].Value.ToString().Contains(search_text))
                    {
                        dgvRelatedFM.Rows[i].Visible = false;
                    }
                }
            }
            else if (search_in == "Function Description")
            {
                // Only function rows can match, because all other rows hold "" in the function
                // cell.
                for (int i = 0; i < dgvRelatedFM.Rows.Count; i++)
                {
                    if (!dgvRelatedFM.Rows[i].Cells["colFunction"].Value.ToString().Contains(search_text))
                    {
                        dgvRelatedFM.Rows[i].Visible = false;
                    }
                }
            }
            else if (search_in == "Requirement Description")
            {
                for (int i = 0; i < dgvRelatedFM.Rows.Count; i++)
                {
                    // Only requirement rows can match.
                    if (!dgvRelatedFM.Rows[i].Cells["colRequirment"].Value.ToString().Contains(search_text))
                    {
                        dgvRelatedFM.Rows[i].Visible = false;
                    }
                }
            }
            else if (search_in == "Failure Mode Description")
            {
                for (int i = 0; i < dgvRelatedFM.Rows.Count; i++)
                {
                    // Only failure-mode rows can match, and those rows are the ones Save accepts.
                    if (!dgvRelatedFM.Rows[i].Cells["colFailureMode"].Value.ToString().Contains(search_text))
                    {
                        dgvRelatedFM.Rows[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Lets the search run from the keyboard as well as from the picture box.
        /// </summary>
        private void txtSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter runs the search. Marking the key handled stops the text box from processing it
            // any further.
            if (e.KeyChar == (char)Keys.Return)
            {
                // The key event arguments are passed on as plain EventArgs. The search and the
                // grid reload do not read them.
                pbSearch_Click(sender, e);
                e.Handled = true;
            }
        }

        private void rbtnSaveRelFM_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Filters typed Enter keys only. The multiline narration box can still receive line breaks
        /// by paste.
        /// </summary>
        private void txtNarration_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Dropping Enter keeps typed line breaks out of the narration. Pasted text does not
            // pass through here.
            if (e.KeyChar == (char)Keys.Return)
                e.Handled = true;
        }
        /// <summary>
        /// Each "'" becomes "__", so "it's" becomes "it__s", and the text grows by one character
        /// per quote.
        /// </summary>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            // String.Replace is called directly on the argument, so a null value throws.
            string sFinalValue = value.Replace("'", "__");
            return sFinalValue;
        }
        /// <summary>
        /// Reverses ReplaceSingleQuotes_Underscore for display. Replacement runs left to right
        /// without overlap: "driver__s" becomes "driver's", and "a___b" becomes "a'_b". Any "__" in
        /// the text turns into a quote.
        /// </summary>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            // Called on every description read from the database before display. Like its
            // counterpart, it throws on null.
            string sFinalValue = value.Replace("__", "'");
            return sFinalValue;
        }
        /// <summary>
        /// The current row counts only if its failure-mode cell is non-empty, which holds only for
        /// failure-mode rows. Their Tag then holds the FailureModeID used below.
        /// </summary>
        private void btn_SaveRelFM_Click(object sender, System.EventArgs e)
        {
            // The null check comes first and || stops there, so Cells is never read on a missing
            // row. Item, function and requirement rows all have "" here and are rejected.
            if (dgvRelatedFM.CurrentRow == null || dgvRelatedFM.CurrentRow.Cells["colFailureMode"].Value.ToString() == "")
            {
                MessageBox.Show("Please select a Failure Mode to check-in.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The link is stored against the analysis whose id is held in the FmeaID setting.
            int fmID = int.Parse(Properties.Settings.Default.FmeaID.ToString());
            // Tag is the FailureModeID set while loading. int.Parse throws if the Tag is not an
            // integer string.
            int sFailurID = int.Parse(dgvRelatedFM.CurrentRow.Tag.ToString());
            // The narration is passed as typed.
            string sFmeaNarration = txtNarration.Text.ToString();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // The Access module builds the insert command. This form executes it and then
                // closes the connection.
                System.Data.OleDb.OleDbCommand sqlQuery = con.insertRelatedFMDetails(fmID, sFailurID, sFmeaNarration, 0);
                // The affected-row count is not read.
                sqlQuery.ExecuteNonQuery();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // SQL form of the same insert.
                System.Data.SqlClient.SqlCommand sqlQuery = sqlcon.insertRelatedFMDetails(fmID, sFailurID, sFmeaNarration, 0);
                sqlQuery.ExecuteNonQuery();
                sqlcon.CloseConnection();
            }
            // Runs only after the insert has executed. The early return above leaves the form open
            // so the user can pick a failure-mode row.
            this.Close();
        }

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. Column order in AddRange sets the indices 0, 2 and 4 that the click
        /// handler tests, and the cmbSearchIn item order sets the index 3 chosen in Load and the
        /// strings pbSearch_Click compares. The grid is read-only, single-select and
        /// full-row-select, so CurrentRow is the row that Save reads. CancelButton maps Escape to
        /// btn_cancel, and its Cancel result closes a modally shown form.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle btnItemCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle btnFunctionCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle btnRequirmentCellStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRelatedFM));
            this.lblNarration = new System.Windows.Forms.Label();
            this.txtNarration = new System.Windows.Forms.TextBox();
            this.lblSelectFMEA = new System.Windows.Forms.Label();
            this.cmbFMEA = new System.Windows.Forms.ComboBox();
            this.dgvRelatedFM = new System.Windows.Forms.DataGridView();
            this.colBtnItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBtnFunction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFunction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBtnRequirment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRequirment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFailureMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colClassification = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.lblSearch = new System.Windows.Forms.Label();
            this.cmbSearchIn = new System.Windows.Forms.ComboBox();
            this.lblSearchIn = new System.Windows.Forms.Label();
            this.lblErr = new System.Windows.Forms.Label();
            this.btn_SaveRelFM = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRelatedFM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNarration
            // 
            this.lblNarration.AutoSize = true;
            this.lblNarration.Location = new System.Drawing.Point(4, 327);
            this.lblNarration.Name = "lblNarration";
            this.lblNarration.Size = new System.Drawing.Size(157, 13);
            this.lblNarration.TabIndex = 11;
            this.lblNarration.Text = "Narration for this Failure Mode : ";
            // 
            // txtNarration
            // 
            this.txtNarration.Location = new System.Drawing.Point(167, 327);
            this.txtNarration.Multiline = true;
            this.txtNarration.Name = "txtNarration";
            this.txtNarration.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNarration.Size = new System.Drawing.Size(370, 52);
            this.txtNarration.TabIndex = 4;
            this.txtNarration.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNarration_KeyPress);
            // 
            // lblSelectFMEA
            // 
            this.lblSelectFMEA.AutoSize = true;
            this.lblSelectFMEA.Location = new System.Drawing.Point(4, 9);
            this.lblSelectFMEA.Name = "lblSelectFMEA";
            this.lblSelectFMEA.Size = new System.Drawing.Size(78, 13);
            this.lblSelectFMEA.TabIndex = 10;
            this.lblSelectFMEA.Text = "Select FMEA : ";
            // 
            // cmbFMEA
            // 
            this.cmbFMEA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFMEA.FormattingEnabled = true;
            this.cmbFMEA.Location = new System.Drawing.Point(88, 6);
            this.cmbFMEA.Name = "cmbFMEA";
            this.cmbFMEA.Size = new System.Drawing.Size(242, 21);
            this.cmbFMEA.TabIndex = 0;
            this.cmbFMEA.SelectedIndexChanged += new System.EventHandler(this.cmbFMEA_SelectedIndexChanged);
            // 
            // dgvRelatedFM
            // 
            this.dgvRelatedFM.AllowUserToAddRows = false;
            this.dgvRelatedFM.AllowUserToDeleteRows = false;
            this.dgvRelatedFM.AllowUserToResizeColumns = false;
            this.dgvRelatedFM.AllowUserToResizeRows = false;
            this.dgvRelatedFM.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvRelatedFM.BackgroundColor = System.Drawing.SystemColors.Menu;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = System.Drawing.Color.LightGray;
            headerCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRelatedFM.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvRelatedFM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRelatedFM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colBtnItem,
            this.colItem,
            this.colBtnFunction,
            this.colFunction,
            this.colBtnRequirment,
            this.colRequirment,
            this.colFailureMode,
            this.colClassification});
            this.dgvRelatedFM.EnableHeadersVisualStyles = false;
            this.dgvRelatedFM.Location = new System.Drawing.Point(7, 33);
            this.dgvRelatedFM.MultiSelect = false;
            this.dgvRelatedFM.Name = "dgvRelatedFM";
            this.dgvRelatedFM.ReadOnly = true;
            rowHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvRelatedFM.RowHeadersDefaultCellStyle = rowHeaderCellStyle;
            this.dgvRelatedFM.RowHeadersVisible = false;
            rowsCellStyle.BackColor = System.Drawing.Color.AliceBlue;
            rowsCellStyle.ForeColor = System.Drawing.Color.RoyalBlue;
            rowsCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRelatedFM.RowsDefaultCellStyle = rowsCellStyle;
            this.dgvRelatedFM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRelatedFM.Size = new System.Drawing.Size(787, 288);
            this.dgvRelatedFM.TabIndex = 3;
            this.dgvRelatedFM.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRelatedFM_CellContentClick);
            // 
            // colBtnItem
            // 
            btnItemCellStyle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colBtnItem.DefaultCellStyle = btnItemCellStyle;
            this.colBtnItem.HeaderText = "";
            this.colBtnItem.Name = "colBtnItem";
            this.colBtnItem.ReadOnly = true;
            this.colBtnItem.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colBtnItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colBtnItem.Width = 25;
            // 
            // colItem
            // 
            this.colItem.HeaderText = "Item Description";
            this.colItem.Name = "colItem";
            this.colItem.ReadOnly = true;
            this.colItem.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colItem.Width = 140;
            // 
            // colBtnFunction
            // 
            btnFunctionCellStyle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colBtnFunction.DefaultCellStyle = btnFunctionCellStyle;
            this.colBtnFunction.HeaderText = "";
            this.colBtnFunction.Name = "colBtnFunction";
            this.colBtnFunction.ReadOnly = true;
            this.colBtnFunction.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colBtnFunction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colBtnFunction.Width = 25;
            // 
            // colFunction
            // 
            this.colFunction.HeaderText = "Function Description";
            this.colFunction.Name = "colFunction";
            this.colFunction.ReadOnly = true;
            this.colFunction.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFunction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFunction.Width = 140;
            // 
            // colBtnRequirment
            // 
            btnRequirmentCellStyle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colBtnRequirment.DefaultCellStyle = btnRequirmentCellStyle;
            this.colBtnRequirment.HeaderText = "";
            this.colBtnRequirment.Name = "colBtnRequirment";
            this.colBtnRequirment.ReadOnly = true;
            this.colBtnRequirment.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colBtnRequirment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colBtnRequirment.Width = 25;
            // 
            // colRequirment
            // 
            this.colRequirment.HeaderText = "Requirment Description";
            this.colRequirment.Name = "colRequirment";
            this.colRequirment.ReadOnly = true;
            this.colRequirment.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colRequirment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRequirment.Width = 150;
            // 
            // colFailureMode
            // 
            this.colFailureMode.HeaderText = "Failure Mode Description";
            this.colFailureMode.Name = "colFailureMode";
            this.colFailureMode.ReadOnly = true;
            this.colFailureMode.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFailureMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFailureMode.Width = 180;
            // 
            // colClassification
            // 
            this.colClassification.HeaderText = "Classification";
            this.colClassification.Name = "colClassification";
            this.colClassification.ReadOnly = true;
            this.colClassification.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colClassification.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colClassification.Width = 82;
            // 
            // pbSearch
            // 
            this.pbSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSearch.Image = global::FMEAWindows.Properties.Resources.search;
            this.pbSearch.Location = new System.Drawing.Point(769, 6);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(25, 20);
            this.pbSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSearch.TabIndex = 25;
            this.pbSearch.TabStop = false;
            this.pbSearch.Click += new System.EventHandler(this.pbSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(646, 6);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(118, 20);
            this.txtSearch.TabIndex = 2;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(590, 9);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(50, 13);
            this.lblSearch.TabIndex = 13;
            this.lblSearch.Text = "Search : ";
            // 
            // cmbSearchIn
            // 
            this.cmbSearchIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearchIn.FormattingEnabled = true;
            this.cmbSearchIn.Items.AddRange(new object[] {
            "Item Description",
            "Function Description",
            "Requirement Description",
            "Failure Mode Description"});
            this.cmbSearchIn.Location = new System.Drawing.Point(439, 6);
            this.cmbSearchIn.Name = "cmbSearchIn";
            this.cmbSearchIn.Size = new System.Drawing.Size(145, 21);
            this.cmbSearchIn.TabIndex = 1;
            // 
            // lblSearchIn
            // 
            this.lblSearchIn.AutoSize = true;
            this.lblSearchIn.Location = new System.Drawing.Point(371, 9);
            this.lblSearchIn.Name = "lblSearchIn";
            this.lblSearchIn.Size = new System.Drawing.Size(62, 13);
            this.lblSearchIn.TabIndex = 12;
            this.lblSearchIn.Text = "Search In : ";
            // 
            // lblErr
            // 
            this.lblErr.AutoSize = true;
            this.lblErr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErr.Location = new System.Drawing.Point(12, 69);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(23, 13);
            this.lblErr.TabIndex = 26;
            this.lblErr.Text = "Err";
            // 
            // btn_SaveRelFM
            // 
            this.btn_SaveRelFM.Location = new System.Drawing.Point(716, 327);
            this.btn_SaveRelFM.Name = "btn_SaveRelFM";
            this.btn_SaveRelFM.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveRelFM.TabIndex = 27;
            this.btn_SaveRelFM.Text = "&Save";
            this.btn_SaveRelFM.UseVisualStyleBackColor = true;
            this.btn_SaveRelFM.Click += new System.EventHandler(this.btn_SaveRelFM_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(716, 356);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 28;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            // 
            // frmRelatedFM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(801, 384);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_SaveRelFM);
            this.Controls.Add(this.dgvRelatedFM);
            this.Controls.Add(this.pbSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.cmbSearchIn);
            this.Controls.Add(this.lblSearchIn);
            this.Controls.Add(this.cmbFMEA);
            this.Controls.Add(this.lblSelectFMEA);
            this.Controls.Add(this.txtNarration);
            this.Controls.Add(this.lblNarration);
            this.Controls.Add(this.lblErr);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRelatedFM";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Check-in Related Failure Mode";
            this.Load += new System.EventHandler(this.frmRelatedFM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRelatedFM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
