/*
 * Dialog that collects one cause (description, prevention and detection controls, occurrence and
 * detection ratings) and one recommended action (responsible person, target and action dates,
 * ratings, status), then hands them back through public string fields when Save is pressed. The
 * action severity, occurrence and detection lists are rebuilt from metadata on every drop-down.
 * Design or process tables are chosen by the type code of the analysis whose id is in settings,
 * and the back end by the Database setting. The guideline dialogs push chosen ratings onto these
 * lists, and the core-team button reloads the responsible-person list. The caller fills the
 * controls before showing the dialog and reads the fields after an OK result.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace FMEAWindows
{
    /// <summary>
    /// Summary description for frmAdd_EditCauseAction.
    /// </summary>
    public class frmAdd_EditCauseAction : System.Windows.Forms.Form
    {

        #region Object Declarations

        /// <summary>
        /// Public so the calling window can read the send-mail choice after the dialog closes.
        /// </summary>
        public bool chkflag = false;
        /// <summary>
        /// Used on the Access path for every lookup. The constructor creates it, and each handler
        /// closes the connection after reading.
        /// </summary>
        AccessModule.AccessDB con;
        /// <summary>
        /// Passed on to the guideline and core-team dialogs, so they use the same kind of
        /// connection as this form.
        /// </summary>
        public bool IscloudLogin = false;
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
        private System.Windows.Forms.Panel pnlCauActFields;
        public System.Windows.Forms.GroupBox gbAction;

        /// <summary>
        /// Controls declared public can be filled or read by the calling window before and after
        /// ShowDialog.
        /// </summary>
        public System.Windows.Forms.TextBox txtCauseDesc;
        public System.Windows.Forms.Label lblStarRecAct;
        public System.Windows.Forms.Label lblStarCauseDesc;
        private System.Windows.Forms.Label lblErrMsg;
        private System.Windows.Forms.Label lblStar;
        private System.Windows.Forms.Label lblSeverity;
        private System.Windows.Forms.Label lblActionDate;
        private System.Windows.Forms.Label lblTargetDate;
        /// <summary>
        /// Its ValueChanged handler copies the chosen date into txtTargetDate, which holds the
        /// value actually returned.
        /// </summary>
        public System.Windows.Forms.DateTimePicker dtpActionDate;
        public System.Windows.Forms.DateTimePicker dtpTargetDate;
        private System.Windows.Forms.Label lblCDetection;
        private System.Windows.Forms.Label lblCOccurance;
        private System.Windows.Forms.Label lblDetectCtrl;
        private System.Windows.Forms.Label lblCauseDesc;
        private System.Windows.Forms.Label lblPrevCtrl;
        /// <summary>
        /// The designer gives the cause rating lists only the placeholder, and nothing in this form
        /// adds ratings to them.
        /// </summary>
        public System.Windows.Forms.ComboBox cmbCOccurance;
        public System.Windows.Forms.TextBox txtPrevCtrl;
        public System.Windows.Forms.ComboBox cmbCDetection;
        public System.Windows.Forms.TextBox txtDetectCtrl;
        public System.Windows.Forms.TextBox txtActionTaken;
        private System.Windows.Forms.Label lblRecAct;
        public System.Windows.Forms.TextBox txtRecAct;
        private System.Windows.Forms.Label lblRespPerson;
        private System.Windows.Forms.Label lblOccurance;
        private System.Windows.Forms.Label lblActionTaken;
        private System.Windows.Forms.Label lblDetection;
        /// <summary>
        /// Has no designer items. Only the core-team handler here fills it, always with the
        /// placeholder first.
        /// </summary>
        public System.Windows.Forms.ComboBox cmbRespPerson;
        public System.Windows.Forms.ComboBox cmbSeverity;
        public System.Windows.Forms.GroupBox gbCause;

        /// <summary>
        /// Both status buttons sit in groupBox1, so at most one is checked. Neither is checked by
        /// default.
        /// </summary>
        public System.Windows.Forms.RadioButton rdbtnActive;
        public System.Windows.Forms.RadioButton rdbtnComplete;
        internal System.Windows.Forms.PictureBox pbCoreTeam;
        private System.Windows.Forms.Button btnClearActionDt;
        private System.Windows.Forms.Button btnClearTargetDt;
        /// <summary>
        /// Typing is blocked, so its text is either empty or a date copied from dtpActionDate.
        /// </summary>
        public System.Windows.Forms.TextBox txtActionDate;
        public System.Windows.Forms.TextBox txtTargetDate;
        /// <summary>
        /// Holds the designer's strings "1" to "10" until the first drop-down replaces them with
        /// boxed ints.
        /// </summary>
        public System.Windows.Forms.ComboBox cmbDetection;
        public System.Windows.Forms.ComboBox cmbOccurance;

        //String Variables for save
        public string action = "";
        /// <summary>
        /// These strings are filled by Save and read by the caller after an OK result; they stay
        /// empty until then.
        /// </summary>
        public string respperson = "";
        public string reccaction = "";
        public string targetdate = "";
        public string actiontaken = "";
        public string causedes = "";
        /// <summary>
        /// Filled from txtPrevCtrl, while causecontrol below takes txtDetectCtrl, the detection
        /// control text.
        /// </summary>
        public string causeprevention = "";
        public string causeocc = "";
        public string causecontrol = "";
        public string causedetection = "";
        /// <summary>
        /// The three action ratings come back as the selected item's text, e.g. "7", whether that
        /// item is a designer string or a metadata int.
        /// </summary>
        public string actionsev = "";
        public string actionocc = "";
        public string actiondet = "";
        /// <summary>
        /// Copied from txtActionDate, so it is empty unless the action date picker changed or it
        /// was cleared afterwards.
        /// </summary>
        public string completiondate = "";

        private System.Windows.Forms.Button btn_guidelines;
        private System.Windows.Forms.Button btn_actionguidelines;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Its CheckedChanged handler mirrors the check state into chkflag.
        /// </summary>
        private System.Windows.Forms.CheckBox cb_sendmail;
        private System.Windows.Forms.Button btn_coreteam;

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose only reaches base.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #endregion


        #region Constructor - frmAdd_EditCauseAction(bool IsCloud)

        /// <summary>
        /// Constructor of the frmAdd_EditCauseAction.
        /// </summary>
        public frmAdd_EditCauseAction(bool IsCloud)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The cloud flag picks which AccessDB constructor is used. The SQL module is created
            // for every instance and is used only when the Database setting is "SqlDB".
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessModule.AccessDB();
            else if (IscloudLogin)
                con = new AccessModule.AccessDB(IscloudLogin);
        }
        #endregion



        #region Methods
        private void pbCoreTeam_Click(object sender, System.EventArgs e)
        {
        }

        #endregion


        #region Event Handlers

        #region Rbutton_Click

        /// <summary>
        /// Radio button (SOD Values View) click event.
        /// </summary>
        private void rbtnSODView_Click(object sender, System.EventArgs e)
        {
        }
        #endregion


        #region DateTimePicker_Click
        /// <summary>
        /// The picker raises ValueChanged only for a different date. After the clear button,
        /// picking the date already shown leaves the box empty.
        /// </summary>
        private void dtpTargetDate_ValueChanged(object sender, System.EventArgs e)
        {
            txtTargetDate.Text = "";
            // ToShortDateString follows the current culture, not the picker's CustomFormat, so the
            // string later returned as the target date depends on the machine's regional settings.
            txtTargetDate.Text = dtpTargetDate.Value.ToShortDateString();
        }

        private void dtpActionDate_ValueChanged(object sender, System.EventArgs e)
        {
            txtActionDate.Text = "";
            // The completion date text is culture-formatted in the same way, and is empty after
            // the clear button is used.
            txtActionDate.Text = dtpActionDate.Value.ToShortDateString();
        }

        /// <summary>
        /// Only the text is cleared and the picker keeps its value, so an empty target date is
        /// returned while the picker still shows a date.
        /// </summary>
        private void btnClearTargetDt_Click(object sender, System.EventArgs e)
        {
            txtTargetDate.Text = "";
        }
        private void btnClearActionDt_Click(object sender, System.EventArgs e)
        {
            txtActionDate.Text = "";
        }
        #endregion

        #region Disable Copy-Paste
        private void txtTargetDate_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The allowed-character string holds no characters, so every keystroke is marked
            // handled. The box can change only through the date picker or the clear button.
            if ("".IndexOf(e.KeyChar) < 0)
            {
                e.Handled = true;
            }
        }

        private void txtActionDate_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Same rule as the target date: typed keys never reach the box, so the saved date text
            // comes only from the picker or is empty.
            if ("".IndexOf(e.KeyChar) < 0)
            {
                e.Handled = true;
            }
        }

        private void txtCauseDesc_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Character 13 is carriage return. Marking it handled keeps Enter from putting a line
            // break into the description that is handed back.
            if (e.KeyChar == 13)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The prevention control text box follows the same Enter rule as the description.
        /// </summary>
        private void txtPrevCtrl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The detection control text box follows the same Enter rule.
        /// </summary>
        private void txtDetectCtrl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The recommended action text box follows the same Enter rule.
        /// </summary>
        private void txtRecAct_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// The action taken text box follows the same Enter rule.
        /// </summary>
        private void txtActionTaken_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region ReplaceSingleQuotes_Underscore(string value)

        /// <summary>
        /// To Replace single quote by underscore
        /// </summary>
        /// <param name="value">string containing single quote</param>
        /// <returns> string with single quote replaced by underscore </returns>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            // Each single quote becomes two underscores, e.g. "O'Neil" becomes "O__Neil". A null
            // value throws NullReferenceException.
            return value.Replace("'", "__");
        }
        #endregion


        #region ReplaceUnderscore_SingleQuotes(string value)

        /// <summary>
        /// To Replace underscore by single quote
        /// </summary>
        /// <param name="value">string containing underscore</param>
        /// <returns> string with underscore replaced by single quote </returns>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            // Every pair of underscores turns into a quote, e.g. "O__Neil" becomes "O'Neil". Text
            // that already held "__" before encoding also comes back with a quote there.
            return value.Replace("__", "'");
        }
        #endregion


        #region cmbSeverity_DropDown

        /// <summary>
        /// Populate severity Combo box based on FMEA type(D/P) and MetaData(Table is DesignSeverity for D and ProcessSeverity for P) 
        /// </summary>
        private void cmbSeverity_DropDown(object sender, System.EventArgs e)
        {
            // The list is rebuilt from metadata on every drop-down, replacing the designer's fixed
            // 1–10 items. The placeholder is added only when the current FMEA row has type D or P,
            // and the final Items[0] selection needs it.
            cmbSeverity.Items.Clear();
            
            // The current analysis id comes from settings and must parse as an int for the lookup.
            string temp = Properties.Settings.Default.FmeaID.ToString();
            // Only "AccessDB" and "SqlDB" fill the list; any other setting leaves it empty before
            // Items[0] is read.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Each row of this reader is one match for the saved analysis id. Only rows whose
                // type is D or P rebuild the list.
                System.Data.OleDb.OleDbDataReader dr = con.readSelectedFMEADetails(Convert.ToInt32(temp));
                while (dr.Read())
                {
                    // Column 3 of the selected FMEA row carries the type code. Matching is by
                    // position, so the query's column order must keep it there.
                    if (dr.GetValue(3).ToString() == "D")
                    {
                        System.Data.OleDb.OleDbDataReader drDes = con.readDesignSeverity();
                        // Clearing inside the row loop means that if several rows come back, only
                        // the last D or P row's ratings remain.
                        cmbSeverity.Items.Clear();
                        cmbSeverity.Items.Add("- Select -");
                        while (drDes.Read())
                        {
                            // Only metadata rows whose CheckYN renders exactly as "true"
                            // (case-sensitive) are offered.
                            if (drDes["CheckYN"].ToString() == "true")
                            {
                                // From here on the items are boxed Int32 values, not the
                                // designer's strings. SelectedItem assignments match by Equals, so
                                // they must pass an int to find a rating.
                                cmbSeverity.Items.Add(Convert.ToInt32(drDes["Rating"]));
                                
                            }
                        }
                        // Each metadata reader is closed before the outer reader moves to its next
                        // row.
                        drDes.Close();
                    }
                    else if (dr.GetValue(3).ToString() == "P")
                    {
                        System.Data.OleDb.OleDbDataReader drPro = con.readProcessSeverity();
                        cmbSeverity.Items.Clear();
                        cmbSeverity.Items.Add("- Select -");
                        while (drPro.Read())
                        {
                            if (drPro["CheckYN"].ToString() == "true")
                            {
                                cmbSeverity.Items.Add(Convert.ToInt32(drPro["Rating"]));
                            }
                        }
                        drPro.Close();
                    }
                }
                dr.Close();
                // The connection is closed only after both readers are finished.
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader dr = sqlcon.readSelectedFMEADetails(Convert.ToInt32(temp));
                DataTable dt = new DataTable();
                // DataTable.Load buffers every row and closes the reader before the nested
                // severity query runs on the same module.
                dt.Load(dr);
                foreach (DataRow dr1 in dt.Rows)
                {
                    if (dr1[3].ToString() == "D")
                    {
                        System.Data.SqlClient.SqlDataReader drDes = sqlcon.readDesignSeverity();
                        DataTable dtDes = new DataTable();
                        dtDes.Load(drDes);
                        cmbSeverity.Items.Clear();
                        cmbSeverity.Items.Add("- Select -");
                        foreach(DataRow dr1Des in dtDes.Rows)
                        {
                            if (dr1Des["CheckYN"].ToString() == "true")
                            {
                                // The rating passes through ToString before conversion, so a
                                // non-numeric cell throws FormatException.
                                cmbSeverity.Items.Add(Convert.ToInt32(dr1Des["Rating"].ToString()));
                                
                            }
                        }
                        drDes.Close();
                    }
                    else if (dr1[3].ToString() == "P")
                    {
                        System.Data.SqlClient.SqlDataReader drPro = sqlcon.readProcessSeverity();
                        DataTable dtPro = new DataTable();
                        dtPro.Load(drPro);
                        cmbSeverity.Items.Clear();
                        cmbSeverity.Items.Add("- Select -");
                        foreach (DataRow dr1Pro in dtPro.Rows)
                        {
                            if (dr1Pro["CheckYN"].ToString() == "true")
                            {
                                cmbSeverity.Items.Add(Convert.ToInt32(dr1Pro["Rating"].ToString()));
                            }
                        }
                        drPro.Close();
                    }
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
            // Opening the list always resets it to the placeholder, so a rating chosen earlier is
            // dropped until the user picks again.
            cmbSeverity.SelectedItem = cmbSeverity.Items[0];
        }
        #endregion


        #region cmbDetection_DropDown

        /// <summary>
        /// Populate detection Combo box based on FMEA type(D/P) and MetaData(Table is DesignDetection for D and ProcessDetection for P) 
        /// </summary>
        private void cmbDetection_DropDown(object sender, System.EventArgs e)
        {
            // int.Parse here and Convert.ToInt32 in the severity handler act the same on this
            // string: both throw if it is not a whole number.
            string temp = Properties.Settings.Default.FmeaID.ToString();
            cmbDetection.Items.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                System.Data.OleDb.OleDbDataReader dr = con.readSelectedFMEADetails(int.Parse(temp));
                while (dr.Read())
                {
                    if (dr.GetValue(3).ToString() == "D")
                    {
                        System.Data.OleDb.OleDbDataReader drDes = con.readDesignDetection();
                        cmbDetection.Items.Clear();
                        cmbDetection.Items.Add("- Select -");
                        while (drDes.Read())
                        {
                            // The column is written "checkYN" here and "CheckYN" for severity.
                            // Both the OleDb reader and DataRow lookups fall back to a
                            // case-insensitive match when no exact one exists.
                            if (drDes["checkYN"].ToString() == "true")
                            {
                                cmbDetection.Items.Add(Convert.ToInt32(drDes["Rating"]));
                            }
                        }
                        drDes.Close();
                    }
                    else if (dr.GetValue(3).ToString() == "P")
                    {
                        System.Data.OleDb.OleDbDataReader drPro = con.readProcessDetection();
                        cmbDetection.Items.Clear();
                        cmbDetection.Items.Add("- Select -");
                        while (drPro.Read())
                        {
                            if (drPro["checkYN"].ToString() == "true")
                            {
                                cmbDetection.Items.Add(Convert.ToInt32(drPro["Rating"]));
                            }
                        }
                        drPro.Close();
                    }
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader dr = sqlcon.readSelectedFMEADetails(int.Parse(temp));
                DataTable dt = new DataTable();
                dt.Load(dr);
                foreach (DataRow dr1 in dt.Rows)
                {
                    if (dr1[3].ToString() == "D")
                    {
                        System.Data.SqlClient.SqlDataReader drDes = sqlcon.readDesignDetection();
                        DataTable dtDes = new DataTable();
                        dtDes.Load(drDes);
                        cmbDetection.Items.Clear();
                        cmbDetection.Items.Add("- Select -");
                        foreach (DataRow dr1Des in dtDes.Rows)
                        {
                            if (dr1Des["checkYN"].ToString() == "true")
                            {
                                cmbDetection.Items.Add(Convert.ToInt32(dr1Des["Rating"].ToString()));
                            }
                        }
                        drDes.Close();
                    }
                    else if (dr1[3].ToString() == "P")
                    {
                        System.Data.SqlClient.SqlDataReader drPro = sqlcon.readProcessDetection();
                        DataTable dtPro = new DataTable();
                        dtPro.Load(drPro);
                        cmbDetection.Items.Clear();
                        cmbDetection.Items.Add("- Select -");
                        foreach (DataRow dr1Pro in dtPro.Rows)
                        {
                            if (dr1Pro["checkYN"].ToString() == "true")
                            {
                                // A DBNull rating in this cell makes Convert.ToInt32 throw, as it
                                // does in the other branches.
                                cmbDetection.Items.Add(Convert.ToInt32(dr1Pro["Rating"]));
                            }
                        }
                        drPro.Close();
                    }
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
            // As with severity, dropping the list discards the current detection choice and
            // selects the placeholder.
            cmbDetection.SelectedItem = cmbDetection.Items[0];
        }
        #endregion


        #region cmbOccurance_DropDown

        /// <summary>
        /// Populate occurance Combo box based on FMEA type(D/P) and MetaData(Table is DesignOccurrence for D and ProcessOccurrence for P) 
        /// </summary>
        private void cmbOccurance_DropDown(object sender, System.EventArgs e)
        {
            string temp = Properties.Settings.Default.FmeaID.ToString();
            cmbOccurance.Items.Clear();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                System.Data.OleDb.OleDbDataReader dr = con.readSelectedFMEADetails(int.Parse(temp));
                while (dr.Read())
                {
                    // The same D/P rule as severity picks the occurrence tables.
                    if (dr.GetValue(3).ToString() == "D")
                    {
                        System.Data.OleDb.OleDbDataReader drDes = con.readDesignOccurrence();
                        cmbOccurance.Items.Clear();
                        cmbOccurance.Items.Add("- Select -");
                        while (drDes.Read())
                        {
                            if (drDes["checkYN"].ToString() == "true")
                            {
                                // Design occurrence is read from the "Rank" column, while process
                                // occurrence and all detection and severity lists use "Rating".
                                cmbOccurance.Items.Add(Convert.ToInt32(drDes["Rank"]));
                            }
                        }
                        drDes.Close();
                    }
                    else if (dr.GetValue(3).ToString() == "P")
                    {
                        System.Data.OleDb.OleDbDataReader drPro = con.readProcessOccurrence();
                        cmbOccurance.Items.Clear();
                        cmbOccurance.Items.Add("- Select -");
                        while (drPro.Read())
                        {
                            if (drPro["checkYN"].ToString() == "true")
                            {
                                cmbOccurance.Items.Add(Convert.ToInt32(drPro["Rating"]));
                            }
                        }
                        drPro.Close();
                    }
                }
                dr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                System.Data.SqlClient.SqlDataReader dr = sqlcon.readSelectedFMEADetails(int.Parse(temp));
                DataTable dt = new DataTable();
                dt.Load(dr);
                foreach (DataRow dr1 in dt.Rows)
                {
                    if (dr1[3].ToString() == "D")
                    {
                        System.Data.SqlClient.SqlDataReader drDes = sqlcon.readDesignOccurrence();
                        DataTable dtDes = new DataTable();
                        dtDes.Load(drDes);
                        cmbOccurance.Items.Clear();
                        cmbOccurance.Items.Add("- Select -");
                        foreach (DataRow dr1Des in dtDes.Rows)
                        {
                            if (dr1Des["checkYN"].ToString() == "true")
                            {
                                // The SQL path also reads "Rank" for design occurrence; keep both
                                // back ends in step if the column changes.
                                cmbOccurance.Items.Add(Convert.ToInt32(dr1Des["Rank"]));
                            }
                        }
                        drDes.Close();
                    }
                    else if (dr1[3].ToString() == "P")
                    {
                        System.Data.SqlClient.SqlDataReader drPro = sqlcon.readProcessOccurrence();
                        DataTable dtPro = new DataTable();
                        dtPro.Load(drPro);
                        cmbOccurance.Items.Clear();
                        cmbOccurance.Items.Add("- Select -");
                        foreach (DataRow dr1Pro in dtPro.Rows)
                        {
                            if (dr1Pro["checkYN"].ToString() == "true")
                            {
                                cmbOccurance.Items.Add(Convert.ToInt32(dr1Pro["Rating"]));
                            }
                        }
                        drPro.Close();
                    }
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
            // Occurrence likewise returns to the placeholder after every drop-down.
            cmbOccurance.SelectedItem = cmbOccurance.Items[0];
        }
        #endregion


        #region btnActionGuidlines_Click

        /// <summary>
        /// Events performed on Guidlines button click
        /// </summary>
        private void btnActionGuidlines_Click(object sender, System.EventArgs e)
        {
        }
        #endregion


        #region SetDetection
        public void SetDetection(frmOcc_DetGuidelines FrmOcc_DetGuidelines)
        {
            // Selection changes only if the guideline value equals an existing item, which after a
            // drop-down is a boxed int.
            cmbDetection.SelectedItem = FrmOcc_DetGuidelines.detection;
        }
        #endregion



        private void frmAdd_EditCauseAction_Load(object sender, EventArgs e)
        {

        }

        #region SetOccurance
        public void SetOccurance(frmOcc_DetGuidelines FrmOcc_DetGuidelines)
        {
            // Failures while selecting the occurrence are swallowed; the detection setter has no
            // such guard.
            try
            {
                cmbOccurance.SelectedItem = FrmOcc_DetGuidelines.occurance;
            }
            catch (Exception)
            {
            }
        }
        #endregion



        /// <summary>
        /// Unlike the action guidelines, this path does not rebuild the cause lists, so the
        /// guideline values must already exist in them.
        /// </summary>
        private void btn_guidelines_Click(object sender, EventArgs e)
        {
            // The dialog gets the same cloud flag so its data comes from the same store.
            frmOcc_DetGuidelines dlg = new frmOcc_DetGuidelines(IscloudLogin);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The button tag must match one of these three strings exactly. Any other value
                // leaves both cause ratings untouched.
                if (dlg.btnClicked.Equals("AssignOcc_Det"))
                {
                    // The cause rating lists start with only the placeholder, so these assignments
                    // take effect only when the caller has filled them with matching items.
                    cmbCOccurance.SelectedItem = dlg.occurance;
                    cmbCDetection.SelectedItem = dlg.detection;
                }
                else if (dlg.btnClicked.Equals("AssignOcc"))
                {
                    cmbCOccurance.SelectedItem = dlg.occurance;
                }
                else if (dlg.btnClicked.Equals("AssignDet"))
                {
                    cmbCDetection.SelectedItem = dlg.detection;
                }
            }
        }

        private void btn_actionguidelines_Click(object sender, EventArgs e)
        {
            frmOcc_DetGuidelines dlg = new frmOcc_DetGuidelines(IscloudLogin);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The drop-down handlers reset to the placeholder, so each selected rating is saved
                // and matched by its text after the rebuild. If the rebuilt list no longer holds
                // it, the placeholder stays selected.
                string temp = Convert.ToString(cmbOccurance.SelectedItem);
                // The handlers are called directly to make sure the lists hold metadata items
                // before the guideline values are matched against them.
                cmbOccurance_DropDown(sender, e);
                // Matching by text works across the item types: a designer string "7" still finds
                // the rebuilt int 7. With items placeholder and 1 to 10, "7" gives index 7. A
                // missing value gives -1, which Math.Max turns into 0, the placeholder.
                cmbOccurance.SelectedIndex = Math.Max(0, cmbOccurance.FindStringExact(temp));

                // Detection is saved and restored the same way, after occurrence has been rebuilt.
                temp = Convert.ToString(cmbDetection.SelectedItem);
                cmbDetection_DropDown(sender, e);
                cmbDetection.SelectedIndex = Math.Max(0, cmbDetection.FindStringExact(temp));


                // Guideline values are applied after the rebuild so they override the restored
                // selections.
                if (dlg.btnClicked.Equals("AssignOcc_Det"))
                {
                    // Each assignment changes the selection only if the guideline value equals an
                    // item in the rebuilt list.
                    cmbOccurance.SelectedItem = dlg.occurance;
                    cmbDetection.SelectedItem = dlg.detection;
                }
                else if (dlg.btnClicked.Equals("AssignOcc"))
                {
                    cmbOccurance.SelectedItem = dlg.occurance;
                }
                else if (dlg.btnClicked.Equals("AssignDet"))
                {
                    cmbDetection.SelectedItem = dlg.detection;
                }
            }
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            // Every returned value, including the cause fields, is captured only while the action
            // group is enabled. Otherwise the fields keep their earlier values, yet the dialog
            // still closes with OK.
            if (gbAction.Enabled)
            {
                // If neither status button is checked, action keeps its previous value, which is
                // empty on a fresh dialog.
                if (rdbtnActive.Checked)
                    action = "Active";
                if (rdbtnComplete.Checked)
                    action = "Complete";
                // SelectedItem must not be null here; the responsible-person list has no designer
                // items, so the caller or the core-team refresh must fill and select it.
                respperson = cmbRespPerson.SelectedItem.ToString();
                // Texts are returned exactly as typed. Save applies no quote encoding, so
                // ReplaceSingleQuotes_Underscore is left to the caller.
                reccaction = txtRecAct.Text;
                // txtTargetDate starts empty and is filled only by the picker, so an untouched
                // target date returns as an empty string.
                targetdate = txtTargetDate.Text;
                actiontaken = txtActionTaken.Text;
                causedes = txtCauseDesc.Text;
                causecontrol = txtDetectCtrl.Text;
                causeprevention = txtPrevCtrl.Text;
                // When no rating was chosen, the returned string is "- Select -" rather than a
                // number.
                causeocc = cmbCOccurance.SelectedItem.ToString();
                // The designer selects nothing in any rating list, so each needs a selection, from
                // the caller or a drop-down reset, before this read.
                causedetection = cmbCDetection.SelectedItem.ToString();
                actionsev = cmbSeverity.SelectedItem.ToString();
                actionocc = cmbOccurance.SelectedItem.ToString();
                actiondet = cmbDetection.SelectedItem.ToString();
                completiondate = txtActionDate.Text;
            }
            // The caller reads the public fields only after seeing OK; Cancel goes through the
            // designer's CancelButton and leaves them unchanged.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cb_sendmail_CheckedChanged(object sender, EventArgs e)
        {
            // The caller reads chkflag to decide on mail; it always mirrors the check box state.
            if (cb_sendmail.Checked)
                chkflag = true;
            else
                chkflag = false;
        }

        private void btn_coreteam_Click(object sender, EventArgs e)
        {
            // The analysis id is read before the core-team dialog opens and must parse as an int
            // for the reload.
            String temp = Properties.Settings.Default.FmeaID.ToString();
            // Captured before the dialog so the same person can be reselected after the list is
            // rebuilt.
            object chosen = cmbRespPerson.SelectedItem;
            DialogResult res = DialogResult.None;
            frmAssignCoreTeam dlg = new frmAssignCoreTeam(IscloudLogin);
            res = dlg.ShowDialog();
            // The list is reloaded only when the core-team dialog returns Cancel. Any other result
            // keeps the current entries and selection.
            if (res == DialogResult.Cancel)
            {
                // With any other Database value the list is not reloaded, but the earlier person
                // is still added back and selected below.
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    System.Data.OleDb.OleDbDataReader drCrTeam = con.readCoreTeam(int.Parse(temp));
                    // Clearing and then adding the placeholder keeps it at index 0, as in the
                    // rating lists.
                    cmbRespPerson.Items.Clear();
                    cmbRespPerson.Items.Add("- Select -");
                    while (drCrTeam.Read())
                    {
                        // Names are stored with quotes encoded as "__" and decoded for display, so
                        // the returned responsible person carries real quotes.
                        cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(drCrTeam["DisplayName"].ToString()));
                    }
                    drCrTeam.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlDataReader drCrTeam = sqlcon.readCoreTeam(int.Parse(temp));
                    cmbRespPerson.Items.Clear();
                    cmbRespPerson.Items.Add("- Select -");
                    while (drCrTeam.Read())
                    {
                        cmbRespPerson.Items.Add(ReplaceUnderscore_SingleQuotes(drCrTeam["DisplayName"].ToString()));
                    }
                    drCrTeam.Close();
                    sqlcon.CloseConnection();
                }
                // After a reload, the person chosen before stays selected; one no longer on the
                // core team is added back, as Edit Action does when it opens.
                if (!cmbRespPerson.Items.Contains(chosen))
                    cmbRespPerson.Items.Add(chosen);
                cmbRespPerson.SelectedItem = chosen;
            }
        }
        #endregion



        #region Dispose
        /// <summary>
        /// Dispose all the components in the form
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The database modules in con and sqlcon
            // are left alone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


        /// <summary>
        /// Builds the fixed layout. Each date text box sits at its picker's location and is added
        /// to gbAction first, so it lies on top. It is narrower (85 against 104), so only the
        /// picker's drop button shows beside it. Save is the AcceptButton, and Cancel, with
        /// DialogResult Cancel, closes the dialog without running Save.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdd_EditCauseAction));
            this.pnlCauActFields = new System.Windows.Forms.Panel();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.gbAction = new System.Windows.Forms.GroupBox();
            this.btn_coreteam = new System.Windows.Forms.Button();
            this.cb_sendmail = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbtnActive = new System.Windows.Forms.RadioButton();
            this.rdbtnComplete = new System.Windows.Forms.RadioButton();
            this.btn_actionguidelines = new System.Windows.Forms.Button();
            this.cmbOccurance = new System.Windows.Forms.ComboBox();
            this.cmbDetection = new System.Windows.Forms.ComboBox();
            this.btnClearActionDt = new System.Windows.Forms.Button();
            this.btnClearTargetDt = new System.Windows.Forms.Button();
            this.txtActionDate = new System.Windows.Forms.TextBox();
            this.txtTargetDate = new System.Windows.Forms.TextBox();
            this.pbCoreTeam = new System.Windows.Forms.PictureBox();
            this.cmbSeverity = new System.Windows.Forms.ComboBox();
            this.cmbRespPerson = new System.Windows.Forms.ComboBox();
            this.txtActionTaken = new System.Windows.Forms.TextBox();
            this.lblStarRecAct = new System.Windows.Forms.Label();
            this.lblRecAct = new System.Windows.Forms.Label();
            this.txtRecAct = new System.Windows.Forms.TextBox();
            this.lblRespPerson = new System.Windows.Forms.Label();
            this.lblOccurance = new System.Windows.Forms.Label();
            this.lblActionTaken = new System.Windows.Forms.Label();
            this.lblSeverity = new System.Windows.Forms.Label();
            this.lblDetection = new System.Windows.Forms.Label();
            this.lblActionDate = new System.Windows.Forms.Label();
            this.dtpTargetDate = new System.Windows.Forms.DateTimePicker();
            this.dtpActionDate = new System.Windows.Forms.DateTimePicker();
            this.lblTargetDate = new System.Windows.Forms.Label();
            this.gbCause = new System.Windows.Forms.GroupBox();
            this.btn_guidelines = new System.Windows.Forms.Button();
            this.txtDetectCtrl = new System.Windows.Forms.TextBox();
            this.cmbCDetection = new System.Windows.Forms.ComboBox();
            this.txtPrevCtrl = new System.Windows.Forms.TextBox();
            this.lblCauseDesc = new System.Windows.Forms.Label();
            this.cmbCOccurance = new System.Windows.Forms.ComboBox();
            this.txtCauseDesc = new System.Windows.Forms.TextBox();
            this.lblStarCauseDesc = new System.Windows.Forms.Label();
            this.lblPrevCtrl = new System.Windows.Forms.Label();
            this.lblCOccurance = new System.Windows.Forms.Label();
            this.lblDetectCtrl = new System.Windows.Forms.Label();
            this.lblCDetection = new System.Windows.Forms.Label();
            this.lblErrMsg = new System.Windows.Forms.Label();
            this.lblStar = new System.Windows.Forms.Label();
            this.pnlCauActFields.SuspendLayout();
            this.gbAction.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCoreTeam)).BeginInit();
            this.gbCause.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCauActFields
            // 
            this.pnlCauActFields.AutoSize = true;
            this.pnlCauActFields.BackColor = System.Drawing.SystemColors.Menu;
            this.pnlCauActFields.Controls.Add(this.btn_save);
            this.pnlCauActFields.Controls.Add(this.btn_cancel);
            this.pnlCauActFields.Controls.Add(this.gbAction);
            this.pnlCauActFields.Controls.Add(this.gbCause);
            this.pnlCauActFields.Controls.Add(this.lblErrMsg);
            this.pnlCauActFields.Controls.Add(this.lblStar);
            this.pnlCauActFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCauActFields.Location = new System.Drawing.Point(0, 0);
            this.pnlCauActFields.Name = "pnlCauActFields";
            this.pnlCauActFields.Size = new System.Drawing.Size(625, 515);
            this.pnlCauActFields.TabIndex = 1;
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(460, 485);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 23);
            this.btn_save.TabIndex = 20;
            this.btn_save.Text = "&Save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(541, 485);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 21;
            this.btn_cancel.Text = "&Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            // 
            // gbAction
            // 
            this.gbAction.Controls.Add(this.btn_coreteam);
            this.gbAction.Controls.Add(this.cb_sendmail);
            this.gbAction.Controls.Add(this.groupBox1);
            this.gbAction.Controls.Add(this.btn_actionguidelines);
            this.gbAction.Controls.Add(this.cmbOccurance);
            this.gbAction.Controls.Add(this.cmbDetection);
            this.gbAction.Controls.Add(this.btnClearActionDt);
            this.gbAction.Controls.Add(this.btnClearTargetDt);
            this.gbAction.Controls.Add(this.txtActionDate);
            this.gbAction.Controls.Add(this.txtTargetDate);
            this.gbAction.Controls.Add(this.pbCoreTeam);
            this.gbAction.Controls.Add(this.cmbSeverity);
            this.gbAction.Controls.Add(this.cmbRespPerson);
            this.gbAction.Controls.Add(this.txtActionTaken);
            this.gbAction.Controls.Add(this.lblStarRecAct);
            this.gbAction.Controls.Add(this.lblRecAct);
            this.gbAction.Controls.Add(this.txtRecAct);
            this.gbAction.Controls.Add(this.lblRespPerson);
            this.gbAction.Controls.Add(this.lblOccurance);
            this.gbAction.Controls.Add(this.lblActionTaken);
            this.gbAction.Controls.Add(this.lblSeverity);
            this.gbAction.Controls.Add(this.lblDetection);
            this.gbAction.Controls.Add(this.lblActionDate);
            this.gbAction.Controls.Add(this.dtpTargetDate);
            this.gbAction.Controls.Add(this.dtpActionDate);
            this.gbAction.Controls.Add(this.lblTargetDate);
            this.gbAction.Location = new System.Drawing.Point(10, 225);
            this.gbAction.Name = "gbAction";
            this.gbAction.Size = new System.Drawing.Size(606, 254);
            this.gbAction.TabIndex = 1;
            this.gbAction.TabStop = false;
            this.gbAction.Text = "Action Details";
            // 
            // btn_coreteam
            // 
            this.btn_coreteam.Location = new System.Drawing.Point(165, 103);
            this.btn_coreteam.Name = "btn_coreteam";
            this.btn_coreteam.Size = new System.Drawing.Size(116, 23);
            this.btn_coreteam.TabIndex = 8;
            this.btn_coreteam.Text = "Add/Edit Core Team";
            this.btn_coreteam.UseVisualStyleBackColor = true;
            this.btn_coreteam.Click += new System.EventHandler(this.btn_coreteam_Click);
            // 
            // cb_sendmail
            // 
            this.cb_sendmail.AutoSize = true;
            this.cb_sendmail.Location = new System.Drawing.Point(392, 144);
            this.cb_sendmail.Name = "cb_sendmail";
            this.cb_sendmail.Size = new System.Drawing.Size(73, 17);
            this.cb_sendmail.TabIndex = 17;
            this.cb_sendmail.Text = "Send Mail";
            this.cb_sendmail.UseVisualStyleBackColor = true;
            this.cb_sendmail.CheckedChanged += new System.EventHandler(this.cb_sendmail_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbtnActive);
            this.groupBox1.Controls.Add(this.rdbtnComplete);
            this.groupBox1.Location = new System.Drawing.Point(452, 199);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(148, 41);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status";
            // 
            // rdbtnActive
            // 
            this.rdbtnActive.AutoSize = true;
            this.rdbtnActive.Location = new System.Drawing.Point(11, 18);
            this.rdbtnActive.Name = "rdbtnActive";
            this.rdbtnActive.Size = new System.Drawing.Size(55, 17);
            this.rdbtnActive.TabIndex = 17;
            this.rdbtnActive.Text = "Active";
            this.rdbtnActive.UseVisualStyleBackColor = true;
            // 
            // rdbtnComplete
            // 
            this.rdbtnComplete.AutoSize = true;
            this.rdbtnComplete.Location = new System.Drawing.Point(72, 18);
            this.rdbtnComplete.Name = "rdbtnComplete";
            this.rdbtnComplete.Size = new System.Drawing.Size(69, 17);
            this.rdbtnComplete.TabIndex = 18;
            this.rdbtnComplete.Text = "Complete";
            this.rdbtnComplete.UseVisualStyleBackColor = true;
            // 
            // btn_actionguidelines
            // 
            this.btn_actionguidelines.Location = new System.Drawing.Point(508, 140);
            this.btn_actionguidelines.Name = "btn_actionguidelines";
            this.btn_actionguidelines.Size = new System.Drawing.Size(92, 23);
            this.btn_actionguidelines.TabIndex = 18;
            this.btn_actionguidelines.Text = "Guidelines...";
            this.btn_actionguidelines.UseVisualStyleBackColor = true;
            this.btn_actionguidelines.Click += new System.EventHandler(this.btn_actionguidelines_Click);
            // 
            // cmbOccurance
            // 
            this.cmbOccurance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOccurance.FormattingEnabled = true;
            this.cmbOccurance.Items.AddRange(new object[] {
            "- Select -",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cmbOccurance.Location = new System.Drawing.Point(217, 213);
            this.cmbOccurance.Name = "cmbOccurance";
            this.cmbOccurance.Size = new System.Drawing.Size(72, 21);
            this.cmbOccurance.TabIndex = 15;
            this.cmbOccurance.DropDown += new System.EventHandler(this.cmbOccurance_DropDown);
            // 
            // cmbDetection
            // 
            this.cmbDetection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDetection.FormattingEnabled = true;
            this.cmbDetection.Items.AddRange(new object[] {
            "- Select -",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cmbDetection.Location = new System.Drawing.Point(363, 213);
            this.cmbDetection.Name = "cmbDetection";
            this.cmbDetection.Size = new System.Drawing.Size(72, 21);
            this.cmbDetection.TabIndex = 16;
            this.cmbDetection.DropDown += new System.EventHandler(this.cmbDetection_DropDown);
            // 
            // btnClearActionDt
            // 
            this.btnClearActionDt.Image = global::FMEAWindows.Properties.Resources.clearDate;
            this.btnClearActionDt.Location = new System.Drawing.Point(576, 104);
            this.btnClearActionDt.Name = "btnClearActionDt";
            this.btnClearActionDt.Size = new System.Drawing.Size(24, 22);
            this.btnClearActionDt.TabIndex = 12;
            this.btnClearActionDt.UseVisualStyleBackColor = true;
            this.btnClearActionDt.Click += new System.EventHandler(this.btnClearActionDt_Click);
            // 
            // btnClearTargetDt
            // 
            this.btnClearTargetDt.Image = global::FMEAWindows.Properties.Resources.clearDate;
            this.btnClearTargetDt.Location = new System.Drawing.Point(576, 76);
            this.btnClearTargetDt.Name = "btnClearTargetDt";
            this.btnClearTargetDt.Size = new System.Drawing.Size(24, 22);
            this.btnClearTargetDt.TabIndex = 10;
            this.btnClearTargetDt.UseVisualStyleBackColor = true;
            this.btnClearTargetDt.Click += new System.EventHandler(this.btnClearTargetDt_Click);
            // 
            // txtActionDate
            // 
            this.txtActionDate.Location = new System.Drawing.Point(468, 106);
            this.txtActionDate.Name = "txtActionDate";
            this.txtActionDate.Size = new System.Drawing.Size(85, 20);
            this.txtActionDate.TabIndex = 11;
            this.txtActionDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtActionDate_KeyPress);
            // 
            // txtTargetDate
            // 
            this.txtTargetDate.Location = new System.Drawing.Point(468, 78);
            this.txtTargetDate.Name = "txtTargetDate";
            this.txtTargetDate.Size = new System.Drawing.Size(85, 20);
            this.txtTargetDate.TabIndex = 9;
            this.txtTargetDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTargetDate_KeyPress);
            // 
            // pbCoreTeam
            // 
            this.pbCoreTeam.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCoreTeam.Image = global::FMEAWindows.Properties.Resources.coreteam;
            this.pbCoreTeam.Location = new System.Drawing.Point(19, 171);
            this.pbCoreTeam.Name = "pbCoreTeam";
            this.pbCoreTeam.Size = new System.Drawing.Size(23, 20);
            this.pbCoreTeam.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbCoreTeam.TabIndex = 26;
            this.pbCoreTeam.TabStop = false;
            this.pbCoreTeam.Visible = false;
            this.pbCoreTeam.Click += new System.EventHandler(this.pbCoreTeam_Click);
            // 
            // cmbSeverity
            // 
            this.cmbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeverity.FormattingEnabled = true;
            this.cmbSeverity.Items.AddRange(new object[] {
            "- Select -",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cmbSeverity.Location = new System.Drawing.Point(65, 213);
            this.cmbSeverity.Name = "cmbSeverity";
            this.cmbSeverity.Size = new System.Drawing.Size(72, 21);
            this.cmbSeverity.TabIndex = 14;
            this.cmbSeverity.DropDown += new System.EventHandler(this.cmbSeverity_DropDown);
            // 
            // cmbRespPerson
            // 
            this.cmbRespPerson.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRespPerson.FormattingEnabled = true;
            this.cmbRespPerson.Location = new System.Drawing.Point(165, 76);
            this.cmbRespPerson.Name = "cmbRespPerson";
            this.cmbRespPerson.Size = new System.Drawing.Size(184, 21);
            this.cmbRespPerson.TabIndex = 7;
            // 
            // txtActionTaken
            // 
            this.txtActionTaken.Location = new System.Drawing.Point(165, 132);
            this.txtActionTaken.Multiline = true;
            this.txtActionTaken.Name = "txtActionTaken";
            this.txtActionTaken.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtActionTaken.Size = new System.Drawing.Size(184, 55);
            this.txtActionTaken.TabIndex = 13;
            this.txtActionTaken.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtActionTaken_KeyPress);
            // 
            // lblStarRecAct
            // 
            this.lblStarRecAct.AutoSize = true;
            this.lblStarRecAct.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarRecAct.ForeColor = System.Drawing.Color.Red;
            this.lblStarRecAct.Location = new System.Drawing.Point(355, 16);
            this.lblStarRecAct.Name = "lblStarRecAct";
            this.lblStarRecAct.Size = new System.Drawing.Size(16, 14);
            this.lblStarRecAct.TabIndex = 21;
            this.lblStarRecAct.Text = "*";
            // 
            // lblRecAct
            // 
            this.lblRecAct.AutoSize = true;
            this.lblRecAct.Location = new System.Drawing.Point(6, 17);
            this.lblRecAct.Name = "lblRecAct";
            this.lblRecAct.Size = new System.Drawing.Size(132, 13);
            this.lblRecAct.TabIndex = 8;
            this.lblRecAct.Text = "Recommended Action(s) : ";
            // 
            // txtRecAct
            // 
            this.txtRecAct.Location = new System.Drawing.Point(165, 14);
            this.txtRecAct.Multiline = true;
            this.txtRecAct.Name = "txtRecAct";
            this.txtRecAct.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRecAct.Size = new System.Drawing.Size(184, 55);
            this.txtRecAct.TabIndex = 6;
            this.txtRecAct.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRecAct_KeyPress);
            // 
            // lblRespPerson
            // 
            this.lblRespPerson.AutoSize = true;
            this.lblRespPerson.Location = new System.Drawing.Point(6, 79);
            this.lblRespPerson.Name = "lblRespPerson";
            this.lblRespPerson.Size = new System.Drawing.Size(143, 13);
            this.lblRespPerson.TabIndex = 7;
            this.lblRespPerson.Text = "Select Responsible Person : ";
            // 
            // lblOccurance
            // 
            this.lblOccurance.AutoSize = true;
            this.lblOccurance.Location = new System.Drawing.Point(140, 216);
            this.lblOccurance.Name = "lblOccurance";
            this.lblOccurance.Size = new System.Drawing.Size(72, 13);
            this.lblOccurance.TabIndex = 10;
            this.lblOccurance.Text = "Occurrence : ";
            // 
            // lblActionTaken
            // 
            this.lblActionTaken.AutoSize = true;
            this.lblActionTaken.Location = new System.Drawing.Point(6, 135);
            this.lblActionTaken.Name = "lblActionTaken";
            this.lblActionTaken.Size = new System.Drawing.Size(80, 13);
            this.lblActionTaken.TabIndex = 9;
            this.lblActionTaken.Text = "Action Taken : ";
            // 
            // lblSeverity
            // 
            this.lblSeverity.AutoSize = true;
            this.lblSeverity.Location = new System.Drawing.Point(6, 216);
            this.lblSeverity.Name = "lblSeverity";
            this.lblSeverity.Size = new System.Drawing.Size(54, 13);
            this.lblSeverity.TabIndex = 14;
            this.lblSeverity.Text = "Severity : ";
            // 
            // lblDetection
            // 
            this.lblDetection.AutoSize = true;
            this.lblDetection.Location = new System.Drawing.Point(295, 216);
            this.lblDetection.Name = "lblDetection";
            this.lblDetection.Size = new System.Drawing.Size(62, 13);
            this.lblDetection.TabIndex = 11;
            this.lblDetection.Text = "Detection : ";
            // 
            // lblActionDate
            // 
            this.lblActionDate.AutoSize = true;
            this.lblActionDate.Location = new System.Drawing.Point(389, 110);
            this.lblActionDate.Name = "lblActionDate";
            this.lblActionDate.Size = new System.Drawing.Size(72, 13);
            this.lblActionDate.TabIndex = 13;
            this.lblActionDate.Text = "Action Date : ";
            // 
            // dtpTargetDate
            // 
            this.dtpTargetDate.CustomFormat = "MM/dd/yyyy";
            this.dtpTargetDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTargetDate.Location = new System.Drawing.Point(468, 78);
            this.dtpTargetDate.Name = "dtpTargetDate";
            this.dtpTargetDate.Size = new System.Drawing.Size(104, 20);
            this.dtpTargetDate.TabIndex = 7;
            this.dtpTargetDate.ValueChanged += new System.EventHandler(this.dtpTargetDate_ValueChanged);
            // 
            // dtpActionDate
            // 
            this.dtpActionDate.CustomFormat = "MM/dd/yyyy";
            this.dtpActionDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpActionDate.Location = new System.Drawing.Point(468, 106);
            this.dtpActionDate.Name = "dtpActionDate";
            this.dtpActionDate.Size = new System.Drawing.Size(104, 20);
            this.dtpActionDate.TabIndex = 10;
            this.dtpActionDate.ValueChanged += new System.EventHandler(this.dtpActionDate_ValueChanged);
            // 
            // lblTargetDate
            // 
            this.lblTargetDate.AutoSize = true;
            this.lblTargetDate.Location = new System.Drawing.Point(389, 81);
            this.lblTargetDate.Name = "lblTargetDate";
            this.lblTargetDate.Size = new System.Drawing.Size(73, 13);
            this.lblTargetDate.TabIndex = 12;
            this.lblTargetDate.Text = "Target Date : ";
            // 
            // gbCause
            // 
            this.gbCause.Controls.Add(this.btn_guidelines);
            this.gbCause.Controls.Add(this.txtDetectCtrl);
            this.gbCause.Controls.Add(this.cmbCDetection);
            this.gbCause.Controls.Add(this.txtPrevCtrl);
            this.gbCause.Controls.Add(this.lblCauseDesc);
            this.gbCause.Controls.Add(this.cmbCOccurance);
            this.gbCause.Controls.Add(this.txtCauseDesc);
            this.gbCause.Controls.Add(this.lblStarCauseDesc);
            this.gbCause.Controls.Add(this.lblPrevCtrl);
            this.gbCause.Controls.Add(this.lblCOccurance);
            this.gbCause.Controls.Add(this.lblDetectCtrl);
            this.gbCause.Controls.Add(this.lblCDetection);
            this.gbCause.Location = new System.Drawing.Point(10, 21);
            this.gbCause.Name = "gbCause";
            this.gbCause.Size = new System.Drawing.Size(606, 203);
            this.gbCause.TabIndex = 0;
            this.gbCause.TabStop = false;
            this.gbCause.Text = "Cause Details";
            // 
            // btn_guidelines
            // 
            this.btn_guidelines.Location = new System.Drawing.Point(503, 174);
            this.btn_guidelines.Name = "btn_guidelines";
            this.btn_guidelines.Size = new System.Drawing.Size(92, 23);
            this.btn_guidelines.TabIndex = 5;
            this.btn_guidelines.Text = "Guidelines...";
            this.btn_guidelines.UseVisualStyleBackColor = true;
            this.btn_guidelines.Click += new System.EventHandler(this.btn_guidelines_Click);
            // 
            // txtDetectCtrl
            // 
            this.txtDetectCtrl.Location = new System.Drawing.Point(165, 139);
            this.txtDetectCtrl.Multiline = true;
            this.txtDetectCtrl.Name = "txtDetectCtrl";
            this.txtDetectCtrl.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDetectCtrl.Size = new System.Drawing.Size(184, 55);
            this.txtDetectCtrl.TabIndex = 3;
            this.txtDetectCtrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDetectCtrl_KeyPress);
            // 
            // cmbCDetection
            // 
            this.cmbCDetection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCDetection.FormattingEnabled = true;
            this.cmbCDetection.Items.AddRange(new object[] {
            "- Select -"});
            this.cmbCDetection.Location = new System.Drawing.Point(467, 140);
            this.cmbCDetection.Name = "cmbCDetection";
            this.cmbCDetection.Size = new System.Drawing.Size(72, 21);
            this.cmbCDetection.TabIndex = 4;
            // 
            // txtPrevCtrl
            // 
            this.txtPrevCtrl.Location = new System.Drawing.Point(165, 78);
            this.txtPrevCtrl.Multiline = true;
            this.txtPrevCtrl.Name = "txtPrevCtrl";
            this.txtPrevCtrl.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPrevCtrl.Size = new System.Drawing.Size(184, 55);
            this.txtPrevCtrl.TabIndex = 1;
            this.txtPrevCtrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPrevCtrl_KeyPress);
            // 
            // lblCauseDesc
            // 
            this.lblCauseDesc.AutoSize = true;
            this.lblCauseDesc.Location = new System.Drawing.Point(6, 16);
            this.lblCauseDesc.Name = "lblCauseDesc";
            this.lblCauseDesc.Size = new System.Drawing.Size(102, 13);
            this.lblCauseDesc.TabIndex = 8;
            this.lblCauseDesc.Text = "Cause Description : ";
            // 
            // cmbCOccurance
            // 
            this.cmbCOccurance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCOccurance.FormattingEnabled = true;
            this.cmbCOccurance.Items.AddRange(new object[] {
            "- Select -"});
            this.cmbCOccurance.Location = new System.Drawing.Point(467, 78);
            this.cmbCOccurance.Name = "cmbCOccurance";
            this.cmbCOccurance.Size = new System.Drawing.Size(72, 21);
            this.cmbCOccurance.TabIndex = 2;
            // 
            // txtCauseDesc
            // 
            this.txtCauseDesc.Location = new System.Drawing.Point(165, 14);
            this.txtCauseDesc.Multiline = true;
            this.txtCauseDesc.Name = "txtCauseDesc";
            this.txtCauseDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCauseDesc.Size = new System.Drawing.Size(184, 55);
            this.txtCauseDesc.TabIndex = 0;
            this.txtCauseDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCauseDesc_KeyPress);
            // 
            // lblStarCauseDesc
            // 
            this.lblStarCauseDesc.AutoSize = true;
            this.lblStarCauseDesc.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarCauseDesc.ForeColor = System.Drawing.Color.Red;
            this.lblStarCauseDesc.Location = new System.Drawing.Point(355, 14);
            this.lblStarCauseDesc.Name = "lblStarCauseDesc";
            this.lblStarCauseDesc.Size = new System.Drawing.Size(16, 14);
            this.lblStarCauseDesc.TabIndex = 18;
            this.lblStarCauseDesc.Text = "*";
            // 
            // lblPrevCtrl
            // 
            this.lblPrevCtrl.AutoSize = true;
            this.lblPrevCtrl.Location = new System.Drawing.Point(6, 81);
            this.lblPrevCtrl.Name = "lblPrevCtrl";
            this.lblPrevCtrl.Size = new System.Drawing.Size(103, 13);
            this.lblPrevCtrl.TabIndex = 7;
            this.lblPrevCtrl.Text = "Prevention Control : ";
            // 
            // lblCOccurance
            // 
            this.lblCOccurance.AutoSize = true;
            this.lblCOccurance.Location = new System.Drawing.Point(389, 81);
            this.lblCOccurance.Name = "lblCOccurance";
            this.lblCOccurance.Size = new System.Drawing.Size(72, 13);
            this.lblCOccurance.TabIndex = 10;
            this.lblCOccurance.Text = "Occurrence : ";
            // 
            // lblDetectCtrl
            // 
            this.lblDetectCtrl.AutoSize = true;
            this.lblDetectCtrl.Location = new System.Drawing.Point(6, 142);
            this.lblDetectCtrl.Name = "lblDetectCtrl";
            this.lblDetectCtrl.Size = new System.Drawing.Size(98, 13);
            this.lblDetectCtrl.TabIndex = 9;
            this.lblDetectCtrl.Text = "Detection Control : ";
            // 
            // lblCDetection
            // 
            this.lblCDetection.AutoSize = true;
            this.lblCDetection.Location = new System.Drawing.Point(389, 143);
            this.lblCDetection.Name = "lblCDetection";
            this.lblCDetection.Size = new System.Drawing.Size(62, 13);
            this.lblCDetection.TabIndex = 11;
            this.lblCDetection.Text = "Detection : ";
            // 
            // lblErrMsg
            // 
            this.lblErrMsg.AutoSize = true;
            this.lblErrMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrMsg.ForeColor = System.Drawing.Color.Black;
            this.lblErrMsg.Location = new System.Drawing.Point(24, 4);
            this.lblErrMsg.Name = "lblErrMsg";
            this.lblErrMsg.Size = new System.Drawing.Size(136, 13);
            this.lblErrMsg.TabIndex = 17;
            this.lblErrMsg.Text = "Indicates compulsory fields.";
            // 
            // lblStar
            // 
            this.lblStar.AutoSize = true;
            this.lblStar.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar.ForeColor = System.Drawing.Color.Red;
            this.lblStar.Location = new System.Drawing.Point(10, 4);
            this.lblStar.Name = "lblStar";
            this.lblStar.Size = new System.Drawing.Size(16, 14);
            this.lblStar.TabIndex = 16;
            this.lblStar.Text = "*";
            // 
            // frmAdd_EditCauseAction
            // 
            this.AcceptButton = this.btn_save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(625, 515);
            this.Controls.Add(this.pnlCauActFields);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdd_EditCauseAction";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add/Edit Cause or Action";
            this.Load += new System.EventHandler(this.frmAdd_EditCauseAction_Load);
            this.pnlCauActFields.ResumeLayout(false);
            this.pnlCauActFields.PerformLayout();
            this.gbAction.ResumeLayout(false);
            this.gbAction.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCoreTeam)).EndInit();
            this.gbCause.ResumeLayout(false);
            this.gbCause.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
