/*
File Name  :   frmSaveAs.cs
Purpose    :   to open window for populating the details of new FMEA
*/

using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

namespace FMEAWindows
{
    public partial class frmSaveAs : Form
    {
        //bool variable to denote as to whether it is a cloud login or not
        public bool IscloudLogin;

        //to get reference to the class of Access
        AccessModule.AccessDB con;

        //to get reference to class of sqlserver db
        SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();

        //to hold new fmea ID
        public string newFMEAId = "";

        //constructor for the class
        public frmSaveAs(bool IsCloud)
        {
            // The controls are built first so every later step can use them. sqlcon is already
            // created by its field initializer before this constructor body runs, so only the
            // Access object depends on the constructor argument.
            InitializeComponent();
            IscloudLogin = IsCloud;
            // The flag chooses which AccessDB constructor runs: the parameterless one for a local
            // login, or the one taking the flag for a cloud login. The two tests cover both values
            // of a bool, so con is always assigned by the end of the constructor.
            if (IscloudLogin == false)
                con = new AccessModule.AccessDB();
            else if(IscloudLogin == true)
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        //method for actions to be performed on the load of the form
        private void frmSaveAs_Load(object sender, EventArgs e)
        {
            //initializing variables
            int propFmeaId = int.Parse(Properties.Settings.Default.FmeaID.ToString());

            //to populate Design Responsibility
            StringBuilder designResp = new StringBuilder();

            // Every database step in this form branches on the Database setting. A value other
            // than AccessDB or SqlDB makes each step do nothing, and the fields keep what
            // InitializeComponent gave them. Both branches read the core team of the FMEA whose id
            // is in the FmeaID setting, and that setting must parse as an int.
            if (Properties.Settings.Default.Database == "AccessDB") 
            {
                //query to select details for owners from coreteam
                OleDbDataReader drr = con.readCoreTeam(propFmeaId);

                while (drr.Read())
                {
                    // Only rows whose Role is O count as owners. Each owner's display name is
                    // decoded and appended with a trailing comma and space, so owners A and B give
                    // "A, B, ".
                    if (drr["Role"].ToString() == "O")
                    {
                        designResp.Append(ReplaceUnderscore_SingleQuotes(drr["DisplayName"].ToString()) + ", ");
                    }
                }
                // The reader is closed before its connection. The form keeps this order after
                // every read.
                drr.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                //query to select details for owners from coreteam
                System.Data.SqlClient.SqlDataReader drr = sqlcon.readCoreTeam(propFmeaId);
                // This SQL Server branch mirrors the Access loop, using the SqlDBModule methods of
                // the same names.
                while (drr.Read())
                {
                    if (drr["Role"].ToString() == "O")
                    {
                        designResp.Append(ReplaceUnderscore_SingleQuotes(drr["DisplayName"].ToString()) + ", ");
                    }
                }
                drr.Close();
                sqlcon.CloseConnection();
            }

            // This trims the final comma and space. "A, B, " has length 6, so Remove drops the two
            // characters from index 4 and leaves "A, B". The length guard matters: with no owners,
            // Remove would be asked to start at index -2.
            if (designResp.Length > 0)
            {
                designResp.Remove(designResp.Length - 2, 2);
            }

            //query to select details for selected FMEA
            if (Properties.Settings.Default.Database == "AccessDB")
            {       
                // This fills the header fields from the selected FMEA. Every field is assigned on
                // each row, so if the reader returned more than one row, the last row's values are
                // what stay on screen.
                OleDbDataReader dr = con.readSelectedFMEADetails(propFmeaId);
                while (dr.Read())
                {
                    txtFmeaNo.Text = ReplaceUnderscore_SingleQuotes(dr["FmeaNo"].ToString());
                    txtFmeaDesc.Text = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                    // The stored type code D or P chooses the wording of the responsibility label,
                    // the system label and the type text. Any other code leaves the label text
                    // from InitializeComponent and an empty type box.
                    if (dr["FmeaType"].ToString() == "D")
                    {
                        lblDesignResp.Text = "Design Responsibility : ";
                        lblSystemName.Text = "System/Subsystem/Component : ";
                        txtFmeaType.Text = "Design FMEA";
                    }
                    else if (dr["FmeaType"].ToString() == "P")
                    {

                        lblDesignResp.Text = "Process Responsibility : ";
                        lblSystemName.Text = "Item : ";
                        txtFmeaType.Text = "Process FMEA";
                    }

                    // The type box is made read-only, so the copy keeps the source FMEA's type.
                    // The save later passes this display text ("Design FMEA" or "Process FMEA"),
                    // not the D/P code, to insertHeaderDetails.
                    txtFmeaType.ReadOnly = true;
                    txtSystemName.Text = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                    // The two dates are read by column position 5 and 6, so they depend on the
                    // column order of the query behind readSelectedFMEADetails. Formatting to a
                    // short date string and parsing it back under the same current culture drops
                    // the time of day, leaving midnight of the same date.
                    DateTime dateTime = System.Convert.ToDateTime(dr.GetDateTime(5).ToShortDateString());
                    dtpFmeaDate.Value = dateTime;
                    DateTime dateTime2 = System.Convert.ToDateTime(dr.GetDateTime(6).ToShortDateString());
                    dtpKeyDate.Value = dateTime2;
                    // The owner list built earlier fills the responsibility box, which
                    // InitializeComponent makes read-only. If the FMEA has no owners, the box
                    // stays empty and the Save As check rejects the form.
                    txtDesignResp.Text = designResp.ToString();
                    txtPrepBy.Text = ReplaceUnderscore_SingleQuotes(dr["PreparedBy"].ToString());
                    txtMYP.Text = ReplaceUnderscore_SingleQuotes(dr["ModelYearProgram"].ToString());
                    // The status radio buttons are hidden, and Released starts checked. A stored
                    // status other than these two strings therefore leaves Released selected.
                    if (dr["FmeaStatus"].ToString() == "Released")
                        rdbReleased.Checked = true;
                    else if (dr["FmeaStatus"].ToString() == "Not Released")
                        rdbNotReleased.Checked = true;
                }
                dr.Close();
                con.CloseConnection();
            }
            else if(Properties.Settings.Default.Database == "SqlDB")
            {
                // This does the same population as the Access branch through the SQL Server
                // module, including reading the dates at positions 5 and 6.
                System.Data.SqlClient.SqlDataReader dr = sqlcon.readSelectedFMEADetails(propFmeaId);
                while (dr.Read())
                {
                    txtFmeaNo.Text = ReplaceUnderscore_SingleQuotes(dr["FmeaNo"].ToString());
                    txtFmeaDesc.Text = ReplaceUnderscore_SingleQuotes(dr["FmeaDescription"].ToString());
                    if (dr["FmeaType"].ToString() == "D")
                    {
                        lblDesignResp.Text = "Design Responsibility : ";
                        lblSystemName.Text = "System/Subsystem/Component : ";
                        txtFmeaType.Text = "Design FMEA";
                    }
                    else if (dr["FmeaType"].ToString() == "P")
                    {
                        lblDesignResp.Text = "Process Responsibility : ";
                        lblSystemName.Text = "Item : ";
                        txtFmeaType.Text = "Process FMEA";
                    }

                    txtFmeaType.ReadOnly = true;
                    txtSystemName.Text = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
                    DateTime dateTime = System.Convert.ToDateTime(dr.GetDateTime(5).ToShortDateString());
                    dtpFmeaDate.Value = dateTime;
                    DateTime dateTime2 = System.Convert.ToDateTime(dr.GetDateTime(6).ToShortDateString());
                    dtpKeyDate.Value = dateTime2;
                    txtDesignResp.Text = designResp.ToString();
                    txtPrepBy.Text = ReplaceUnderscore_SingleQuotes(dr["PreparedBy"].ToString());
                    txtMYP.Text = ReplaceUnderscore_SingleQuotes(dr["ModelYearProgram"].ToString());
                    if (dr["FmeaStatus"].ToString() == "Released")
                        rdbReleased.Checked = true;
                    else if (dr["FmeaStatus"].ToString() == "Not Released")
                        rdbNotReleased.Checked = true;
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
            //query to select EditPrivilege details from FMEA for the selected fmea
            if (Properties.Settings.Default.Database == "AccessDB") 
            {    
                // EditPriviledge values 0, 1 and 2 select the combo items at those indexes: Allow
                // All, Allow Core Team Members and Allow only Owners. Any other number leaves the
                // combo with no selection.
                OleDbDataReader dr = con.selectEditPriviledgeDetails(propFmeaId);
                while (dr.Read())
                {
                    if (int.Parse(dr["EditPriviledge"].ToString()) == 0)
                        cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[0];
                    else if (int.Parse(dr["EditPriviledge"].ToString()) == 1)
                        cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[1];
                    else if (int.Parse(dr["EditPriviledge"].ToString()) == 2)
                        cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[2];
                }
                dr.Close();
                con.CloseConnection();
            }
            else if(Properties.Settings.Default.Database == "SqlDB") 
            {
                // This is the SQL Server form of the same 0/1/2 to combo-index mapping.
                System.Data.SqlClient.SqlDataReader dr = sqlcon.selectEditPriviledgeDetails(propFmeaId);
                while (dr.Read())
                {
                    if (int.Parse(dr["EditPriviledge"].ToString()) == 0)
                        cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[0];
                    else if (int.Parse(dr["EditPriviledge"].ToString()) == 1)
                        cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[1];
                    else if (int.Parse(dr["EditPriviledge"].ToString()) == 2)
                        cmbEditPriviledge.SelectedItem = cmbEditPriviledge.Items[2];
                }
                dr.Close();
                sqlcon.CloseConnection();
            }
        }

        //event for action to be done on click of the saveas button
        private void rbtnSaveAs_Click(object sender, EventArgs e)
        {
            
        }

        //method to replace all single quotes with __ (double underscore)
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            // Text written by this form encodes each apostrophe as two underscores, so "it's" is
            // stored as "it__s". It is applied to the user-typed header fields before they are
            // inserted.
            return value.Replace("'", "__");
        }

        // method to replace all underscores with single quotes
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            // This is the inverse of ReplaceSingleQuotes_Underscore and is applied to text read
            // back for display, so "it__s" becomes "it's". Text that really contained two
            // underscores is shown with an apostrophe too, because the encoding cannot tell the
            // two apart.
            return value.Replace("__", "'");
        }
      
        //event to validate data entry in textbox of FMEA Description
        private void txtFmeaDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character code 13 is the carriage return from the Enter key. Marking it handled
            // keeps line breaks out of the multiline description.
            if (e.KeyChar == 13) e.Handled = true;
        }

        //method for actions to be performed on click of saveas button
        private void btn_SaveAs_Click(object sender, EventArgs e)
        {            
            //check for blank data entry
            if (txtFmeaNo.Text == "" || dtpFmeaDate.Value == null || dtpKeyDate.Value == null 
                || txtDesignResp.Text == "" || txtPrepBy.Text == "")
            {
                // The check requires the FMEA number, the owner list and Prepared By to be
                // non-empty. When any is blank, only this message is shown and none of the inserts
                // below run.
                MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                //getting reference to the fmea ID from user settings
                int propFmeaId = int.Parse(Properties.Settings.Default.FmeaID.ToString());
                
                //replacing single quotes with underscores
                string fmeaNo = ReplaceSingleQuotes_Underscore(txtFmeaNo.Text.ToString());
                // The number (encoded just above), description, system name and model year program
                // go through the apostrophe encoding. The type, responsibility and prepared-by
                // text are passed exactly as shown on screen.
                string fmeaDesc = ReplaceSingleQuotes_Underscore(txtFmeaDesc.Text.ToString());
                string systemname = ReplaceSingleQuotes_Underscore(txtSystemName.Text.ToString());
                string myp = ReplaceSingleQuotes_Underscore(txtMYP.Text.ToString());

                // Released is checked and hidden from the start, so fmeastatus is normally
                // Released. It stays empty only if neither button is checked.
                string fmeastatus = "";
                if (rdbReleased.Checked)
                    fmeastatus = "Released";
                else if (rdbNotReleased.Checked)
                    fmeastatus = "Not Released";
                //insert query to make FMEA header
                if (Properties.Settings.Default.Database == "AccessDB") 
                {
                    // This writes the new FMEA header as a fresh row. For the rest of this method
                    // the source FMEA is only read, through propFmeaId, while everything written
                    // goes under the new id.
                    OleDbCommand OLECmd = con.insertHeaderDetails(fmeaNo, fmeaDesc, txtFmeaType.Text, systemname, dtpFmeaDate.Value, dtpKeyDate.Value, txtDesignResp.Text, txtPrepBy.Text, myp, fmeastatus);
                    OLECmd.ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlCommand OLECmd = sqlcon.insertHeaderDetails(fmeaNo, fmeaDesc, txtFmeaType.Text, systemname, dtpFmeaDate.Value, dtpKeyDate.Value, txtDesignResp.Text, txtPrepBy.Text, myp, fmeastatus);
                    OLECmd.ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }

                //query to read new FmeaId
                string newFmeaId = "";

                // readNewFmeaID is called right after the header insert to learn the id of the row
                // just written; every later insert hangs off this id. The value is also kept in
                // the public newFMEAId field, so the code that opened the dialog can read the
                // copy's id. Both connections are then closed, whichever backend was used.
                if (Properties.Settings.Default.Database == "AccessDB") 
                    newFmeaId = con.readNewFmeaID().ToString();
                else if (Properties.Settings.Default.Database == "SqlDB")
                    newFmeaId = sqlcon.readNewFmeaID().ToString();
                newFMEAId = newFmeaId;
                con.CloseConnection();
                sqlcon.CloseConnection();

                //query to insert EditPriviledge for new FMEA
                //we will use the priviledge values to be default if not defined by the user
                int priv = 2;   //default - Allow only Owners
                // SelectedItem is compared by reference with the combo's own item objects. It
                // holds one of those same instances, so the match works. With nothing selected,
                // priv keeps its default of 2 (Allow only Owners).
                if (cmbEditPriviledge.SelectedItem == cmbEditPriviledge.Items[0])
                    priv = 0;
                else if (cmbEditPriviledge.SelectedItem == cmbEditPriviledge.Items[1])
                    priv = 1;
                else if (cmbEditPriviledge.SelectedItem == cmbEditPriviledge.Items[2])
                    priv = 2;

                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // The new id string is parsed back to an int for each insert that needs it.
                    OleDbCommand OLECmd2 = con.insertEditPriviledgeDetails(int.Parse(newFmeaId), priv);
                    OLECmd2.ExecuteNonQuery();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    System.Data.SqlClient.SqlCommand OLECmd2 = sqlcon.insertEditPriviledgeDetails(int.Parse(newFmeaId), priv);
                    OLECmd2.ExecuteNonQuery();
                    sqlcon.CloseConnection();
                }

                // ITEM LEVEL CODE
                //query to read details from item
                if (Properties.Settings.Default.Database == "AccessDB") 
                {

                    // This is a deep copy of the FMEA tree, one nested loop per level: item,
                    // function, requirement, failure mode, then each failure mode's attachments,
                    // effects and causes, and each cause's actions. At every level the old row's
                    // id is used only to read its children. Each child is inserted under the id
                    // returned by the matching readNew...ID call, so that call must follow its own
                    // insert and come before any child is written.
                    OleDbDataReader drItem = con.readItemDetails(propFmeaId);
                    while (drItem.Read())
                    {
                        // itemID is the source item's id and is needed only to fetch its
                        // functions. The description, display order and process step are copied
                        // unchanged.
                        int itemID = int.Parse(drItem["ItemID"].ToString());
                        string itemDesc = drItem["ItemDescription"].ToString();
                        int dispOrderItem = int.Parse(drItem["DisplayOrder"].ToString());
                        string processStep = drItem["ProcessStepID"].ToString();

                        //query to insert into item
                        OleDbCommand OLECmd3 = con.insertNewItem(int.Parse(newFmeaId), itemDesc, dispOrderItem, processStep);
                        // This insert and all the nested reads and inserts below run on con while
                        // the item reader is still open and being read.
                        OLECmd3.ExecuteNonQuery();

                        //query to read new item ID
                        int newItem = con.readNewItemID();

                        //query to read details from function table
                        OleDbDataReader drFunc = con.readFuncDetails(itemID);
                        // Functions of the source item are recreated under newItem with the same
                        // description and display order. funcID is kept only to find their
                        // requirements.
                        while (drFunc.Read())
                        {
                            int funcID = int.Parse(drFunc["FunctionID"].ToString());
                            string funcDesc = drFunc["FunctionDescription"].ToString();
                            int dispOrderFunc = int.Parse(drFunc["DisplayOrder"].ToString());

                            //query to insert details into function                    
                            OleDbCommand OLECmd4 = con.insertNewFunc(newItem, funcDesc, dispOrderFunc);
                            OLECmd4.ExecuteNonQuery();

                            //query to read new function ID
                            int newFunc = con.readNewFuncID();

                            //query to read details from requirements
                            OleDbDataReader drReq = con.readReqDetails(funcID);
                            // Requirements are recreated under newFunc. reqID points back to the
                            // source requirement so its failure modes can be read.
                            while (drReq.Read())
                            {
                                int reqID = int.Parse(drReq["ReqID"].ToString());
                                string reqDesc = drReq["ReqDescription"].ToString();
                                int dispOrderReq = int.Parse(drReq["DisplayOrder"].ToString());

                                //query to insert details for requirement 
                                OleDbCommand OLECmd5 = con.insertNewReq(newFunc, reqDesc, dispOrderReq);
                                OLECmd5.ExecuteNonQuery();

                                //query to read new requirement ID
                                int newReq = con.readNewReqID();

                                //query to read details for failure mode
                                OleDbDataReader drFM = con.readFMDetails(reqID);
                                // Failure modes are recreated under newReq with their description,
                                // display order and classification. FMID keeps the source id,
                                // which the attachment, effect and cause reads below use.
                                while (drFM.Read())
                                {
                                    int FMID = int.Parse(drFM["FailureModeID"].ToString());
                                    string FMDesc = drFM["FailureModeDescription"].ToString();
                                    string FMClass = drFM["Classification"].ToString();
                                    int dispOrderFM = int.Parse(drFM["DisplayOrder"].ToString());

                                    //query to insert details for failure mode
                                    OleDbCommand OLECmd6 = con.insertNewFM(newReq, FMDesc, dispOrderFM, FMClass);
                                    OLECmd6.ExecuteNonQuery();

                                    //query to read new failure mode ID
                                    int newFM = con.readNewFMID();

                                    // query to get new attachments for failure mode
                                    OleDbDataReader drFMAtt = con.readFMAttach(propFmeaId, FMID);
                                    // Failure-mode attachments are looked up by the source FMEA id
                                    // together with the source failure mode id. They are copied
                                    // under the new FMEA id and the new failure mode id. The
                                    // attach date is passed on as a short date string, so any time
                                    // of day is dropped.
                                    while (drFMAtt.Read())
                                    {
                                        string fileName = drFMAtt["FileName"].ToString();
                                        string narration = drFMAtt["Narration"].ToString();
                                        DateTime attDate = System.Convert.ToDateTime(drFMAtt["AttachDate"].ToString());
                                        int dispOrder = int.Parse(drFMAtt["DisplayOrder"].ToString());
                                        
                                        OleDbCommand attOLECmd = con.insertFMAttach(int.Parse(newFmeaId), newFM, fileName, narration, attDate.ToShortDateString(), dispOrder);
                                        attOLECmd.ExecuteNonQuery();
                                    }
                                    drFMAtt.Close();

                                    //query to read failure effect related to the failure mode
                                    int maxSeverity = 0;
                                    // maxSeverity starts at 0. After each effect is copied, it is
                                    // re-read from the database as the highest severity among
                                    // effects already attached to newFM. After the loop it holds
                                    // the maximum over all copied effects, or 0 if there were
                                    // none. Each effect keeps its own severity, and the last
                                    // argument to insertNewEffect is the literal 0.
                                    OleDbDataReader drEff = con.readEffect(FMID);
                                    while (drEff.Read())
                                    {
                                        int EffectID = int.Parse(drEff["EffectID"].ToString());
                                        string EffectDesc = drEff["EffectDescription"].ToString();
                                        int EffSeverity = int.Parse(drEff["EffSeverity"].ToString());

                                        //query to insert failure effect details for new failure mode
                                        OleDbCommand OLECmd7 = con.insertNewEffect(newFM, EffectDesc, EffSeverity, 0);
                                        OLECmd7.ExecuteNonQuery();

                                        //query to get max severity value among the failure effects related to the failure
                                        //mode
                                        maxSeverity = con.getMaxSeverity(newFM);
                                    }
                                    drEff.Close();

                                    //query to read from failure cause related to the failure mode
                                    OleDbDataReader drCau = con.readCause(FMID);
                                    while (drCau.Read())
                                    {
                                        int CauseID = int.Parse(drCau["CauseID"].ToString());
                                        string CauseDesc = drCau["CauseDescription"].ToString();
                                        string PrevControl = drCau["PrevControl"].ToString();
                                        int occurance = int.Parse(drCau["Occurance"].ToString());
                                        string Detect = drCau["DetControl"].ToString();
                                        int detection = int.Parse(drCau["Detection"].ToString());
                                        // The cause's RPN is recomputed, not copied: the highest
                                        // effect severity times the cause's occurrence times its
                                        // detection. For example, severity 8, occurrence 3 and
                                        // detection 4 give 96. A failure mode with no effects
                                        // gives every cause an RPN of 0, because maxSeverity stays
                                        // 0.
                                        int rpnCau = maxSeverity * occurance * detection;

                                        //query to insert failure cause for failure mode
                                        OleDbCommand OLECmd8 = con.insertNewCause(newFM, CauseDesc, PrevControl, occurance, Detect, detection, rpnCau, 0);
                                        // The cause is written under the new failure mode with its
                                        // description, prevention control, occurrence, detection
                                        // control and detection. The final argument is the literal
                                        // 0.
                                        OLECmd8.ExecuteNonQuery();

                                        //query to get new ID for the recently added failure cause
                                        int newCause = con.readNewCauID();

                                        //query to read the action taken related to the failure cause
                                        OleDbDataReader drAct = con.readAction(CauseID);
                                        // Actions are copied under the new cause, the new FMEA and
                                        // the new failure mode. Unlike the cause RPN, the action's
                                        // severity, occurrence, detection and RPN are copied
                                        // exactly as stored. The target and action dates are
                                        // reduced to short date strings.
                                        while (drAct.Read())
                                        {
                                            int ActionID = int.Parse(drAct["ActionID"].ToString());
                                            string ReccActionDes = drAct["ReccActionDescription"].ToString();
                                            int ResponsiblePersonID = int.Parse(drAct["ResponsiblePerson"].ToString());
                                            DateTime TargetDate = System.Convert.ToDateTime(drAct["TargetDate"].ToString());
                                            string ActionTaken = drAct["ActionTaken"].ToString();
                                            DateTime ActionDate = System.Convert.ToDateTime(drAct["ActionDate"].ToString());
                                            int severityAct = int.Parse(drAct["Severity"].ToString());
                                            int occuranceAct = int.Parse(drAct["Occurance"].ToString());
                                            int detectionAct = int.Parse(drAct["Detection"].ToString());
                                            int rpnAct = int.Parse(drAct["RPN"].ToString());
                                            int completionStatus = int.Parse(drAct["CompletionStatus"].ToString());

                                            //query to insert action taken details
                                            OleDbCommand OLECmd9 = con.insertNewAction(newCause, int.Parse(newFmeaId),newFM, ReccActionDes, ResponsiblePersonID,
                                                TargetDate.ToShortDateString(), ActionTaken, ActionDate.ToShortDateString(), severityAct, occuranceAct, 
                                                detectionAct, rpnAct, completionStatus,0);
                                            OLECmd9.ExecuteNonQuery();
                                        }
                                        // Each reader is closed when its loop ends, innermost
                                        // first, before the enclosing loop moves to its next
                                        // source row.
                                        drAct.Close();
                                    }
                                    drCau.Close();
                                }
                                drFM.Close();
                            }
                            drReq.Close();
                        }
                        drFunc.Close();
                    }
                    drItem.Close();
                    // The Access connection is closed once, after the whole tree has been copied.
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL Server branch copies the same tree but loads each reader's rows into
                    // a DataTable first and then loops over the table. No loop therefore walks a
                    // live reader while the nested inserts and queries run on sqlcon.
                    System.Data.SqlClient.SqlDataReader drItem = sqlcon.readItemDetails(propFmeaId);
                    DataTable dt = new DataTable();
                    dt.Load(drItem);
                    foreach (DataRow dtr in dt.Rows)
                    {
                        int itemID = int.Parse(dtr["ItemID"].ToString());
                        string itemDesc = dtr["ItemDescription"].ToString();
                        int dispOrderItem = int.Parse(dtr["DisplayOrder"].ToString());
                        string processStep = dtr["ProcessStepID"].ToString();

                        //query to insert into item
                        System.Data.SqlClient.SqlCommand OLECmd3 = sqlcon.insertNewItem(int.Parse(newFmeaId), itemDesc, dispOrderItem, processStep);
                        OLECmd3.ExecuteNonQuery();

                        //query to read new item ID
                        int newItem = sqlcon.readNewItemID();

                        //query to read details from function table
                        System.Data.SqlClient.SqlDataReader drFunc = sqlcon.readFuncDetails(itemID);
                        // The functions of the source item are loaded in full before any of them
                        // is copied under newItem.
                        DataTable dtFunc = new DataTable();
                        dtFunc.Load(drFunc);
                        foreach (DataRow dtrFunc in dtFunc.Rows)
                        {
                            int funcID = int.Parse(dtrFunc["FunctionID"].ToString());
                            string funcDesc = dtrFunc["FunctionDescription"].ToString();
                            int dispOrderFunc = int.Parse(dtrFunc["DisplayOrder"].ToString());

                            //query to insert details into function                    
                            System.Data.SqlClient.SqlCommand OLECmd4 = sqlcon.insertNewFunc(newItem, funcDesc, dispOrderFunc);
                            OLECmd4.ExecuteNonQuery();

                            //query to read new function ID
                            int newFunc = sqlcon.readNewFuncID();

                            //query to read details from requirements
                            System.Data.SqlClient.SqlDataReader drReq = sqlcon.readReqDetails(funcID);
                            // Requirements for the source function are loaded, then recreated
                            // under newFunc.
                            DataTable dtReq = new DataTable();
                            dtReq.Load(drReq);
                            foreach (DataRow dtrReq in dtReq.Rows)
                            {
                                int reqID = int.Parse(dtrReq["ReqID"].ToString());
                                string reqDesc = dtrReq["ReqDescription"].ToString();
                                int dispOrderReq = int.Parse(dtrReq["DisplayOrder"].ToString());

                                //query to insert details for requirement 
                                System.Data.SqlClient.SqlCommand OLECmd5 = sqlcon.insertNewReq(newFunc, reqDesc, dispOrderReq);
                                OLECmd5.ExecuteNonQuery();

                                //query to read new requirement ID
                                int newReq = sqlcon.readNewReqID();

                                //query to read details for failure mode
                                System.Data.SqlClient.SqlDataReader drFM = sqlcon.readFMDetails(reqID);
                                // Failure modes for the source requirement are loaded, then
                                // recreated under newReq with their classification.
                                DataTable dtFM = new DataTable();
                                dtFM.Load(drFM);
                                foreach (DataRow dtrFM in dtFM.Rows)
                                {
                                    int FMID = int.Parse(dtrFM["FailureModeID"].ToString());
                                    string FMDesc = dtrFM["FailureModeDescription"].ToString();
                                    string FMClass = dtrFM["Classification"].ToString();
                                    int dispOrderFM = int.Parse(dtrFM["DisplayOrder"].ToString());

                                    //query to insert details for failure mode
                                    System.Data.SqlClient.SqlCommand OLECmd6 = sqlcon.insertNewFM(newReq, FMDesc, dispOrderFM, FMClass);
                                    OLECmd6.ExecuteNonQuery();

                                    //query to read new failure mode ID
                                    int newFM = sqlcon.readNewFMID();

                                    // query to get new attachments for failure mode
                                    System.Data.SqlClient.SqlDataReader drFMAtt = sqlcon.readFMAttach(propFmeaId, FMID);
                                    // Attachments are read by source FMEA and source failure mode,
                                    // then written under the new FMEA and new failure mode with a
                                    // short-date attach date.
                                    DataTable dtFMAtt = new DataTable();
                                    dtFMAtt.Load(drFMAtt);
                                    foreach (DataRow dtrFMAtt in dtFMAtt.Rows)
                                    {
                                        string fileName = dtrFMAtt["FileName"].ToString();
                                        string narration = dtrFMAtt["Narration"].ToString();
                                        DateTime attDate = System.Convert.ToDateTime(dtrFMAtt["AttachDate"].ToString());
                                        int dispOrder = int.Parse(dtrFMAtt["DisplayOrder"].ToString());

                                        System.Data.SqlClient.SqlCommand attOLECmd = sqlcon.insertFMAttach(int.Parse(newFmeaId), newFM, fileName, narration, attDate.ToShortDateString(), dispOrder);
                                        attOLECmd.ExecuteNonQuery();
                                    }
                                    drFMAtt.Close();

                                    //query to read failure effect related to the failure mode
                                    int maxSeverity = 0;
                                    System.Data.SqlClient.SqlDataReader drEff = sqlcon.readEffect(FMID);
                                    DataTable dtEff = new DataTable();
                                    dtEff.Load(drEff);
                                    // As in the Access branch, maxSeverity is re-read after every
                                    // effect insert. It ends as the largest copied severity, or 0
                                    // when the failure mode has no effects.
                                    foreach (DataRow dtrEff in dtEff.Rows)
                                    {
                                        int EffectID = int.Parse(dtrEff["EffectID"].ToString());
                                        string EffectDesc = dtrEff["EffectDescription"].ToString();
                                        int EffSeverity = int.Parse(dtrEff["EffSeverity"].ToString());

                                        //query to insert failure effect details for new failure mode
                                        System.Data.SqlClient.SqlCommand OLECmd7 = sqlcon.insertNewEffect(newFM, EffectDesc, EffSeverity, 0);
                                        OLECmd7.ExecuteNonQuery();

                                        //query to get max severity value among the failure effects related to the failure
                                        //mode
                                        maxSeverity = sqlcon.getMaxSeverity(newFM);
                                    }
                                    drEff.Close();

                                    //query to read from failure cause related to the failure mode
                                    System.Data.SqlClient.SqlDataReader drCau = sqlcon.readCause(FMID);
                                    DataTable dtCau = new DataTable();
                                    dtCau.Load(drCau);
                                    foreach (DataRow dtrCau in dtCau.Rows)
                                    {
                                        int CauseID = int.Parse(dtrCau["CauseID"].ToString());
                                        string CauseDesc = dtrCau["CauseDescription"].ToString();
                                        string PrevControl = dtrCau["PrevControl"].ToString();
                                        int occurance = int.Parse(dtrCau["Occurance"].ToString());
                                        string Detect = dtrCau["DetControl"].ToString();
                                        int detection = int.Parse(dtrCau["Detection"].ToString());
                                        // This is the same RPN formula as the Access branch. The
                                        // product is written out again inside the insertNewCause
                                        // call below, so the two must change together.
                                        int rpnCau = maxSeverity * occurance * detection;

                                        //query to insert failure cause for failure mode
                                        System.Data.SqlClient.SqlCommand OLECmd8 = sqlcon.insertNewCause(newFM, CauseDesc, PrevControl, occurance, Detect, detection, maxSeverity * occurance * detection, 0);
                                        OLECmd8.ExecuteNonQuery();

                                        //query to get new ID for the recently added failure cause
                                        int newCause = sqlcon.readNewCauID();

                                        //query to read the action taken related to the failure cause
                                        System.Data.SqlClient.SqlDataReader drAct = sqlcon.readAction(CauseID);
                                        DataTable dtAct = new DataTable();
                                        dtAct.Load(drAct);
                                        // Actions are copied with their stored scores and RPN
                                        // under the new cause, FMEA and failure mode; only the two
                                        // dates are reformatted.
                                        foreach (DataRow dtrAct in dtAct.Rows)
                                        {
                                            int ActionID = int.Parse(dtrAct["ActionID"].ToString());
                                            string ReccActionDes = dtrAct["ReccActionDescription"].ToString();
                                            int ResponsiblePersonID = int.Parse(dtrAct["ResponsiblePerson"].ToString());
                                            DateTime TargetDate = System.Convert.ToDateTime(dtrAct["TargetDate"].ToString());
                                            string ActionTaken = dtrAct["ActionTaken"].ToString();
                                            DateTime ActionDate = System.Convert.ToDateTime(dtrAct["ActionDate"].ToString());
                                            int severityAct = int.Parse(dtrAct["Severity"].ToString());
                                            int occuranceAct = int.Parse(dtrAct["Occurance"].ToString());
                                            int detectionAct = int.Parse(dtrAct["Detection"].ToString());
                                            int rpnAct = int.Parse(dtrAct["RPN"].ToString());
                                            int completionStatus = int.Parse(dtrAct["CompletionStatus"].ToString());

                                            //query to insert action taken details
                                            System.Data.SqlClient.SqlCommand OLECmd9 = sqlcon.insertNewAction(newCause, int.Parse(newFmeaId), newFM, ReccActionDes, ResponsiblePersonID,
                                                TargetDate.ToShortDateString(), ActionTaken, ActionDate.ToShortDateString(), severityAct, occuranceAct,
                                                detectionAct, rpnAct, completionStatus, 0);
                                            OLECmd9.ExecuteNonQuery();
                                        }
                                        drAct.Close();
                                    }
                                    drCau.Close();
                                }
                                drFM.Close();
                            }
                            drReq.Close();
                        }
                        drFunc.Close();
                    }
                    drItem.Close();
                    // The SQL Server connection is closed once, after the whole tree has been
                    // copied.
                    sqlcon.CloseConnection();
                }

                //query to get old fmea id details
                if (Properties.Settings.Default.Database == "AccessDB") 
                {
                    // This copies the core team: every member of the source FMEA is added to the
                    // new FMEA with the same user id and role, owners included.
                    OleDbDataReader drCoreTeam = con.readCoreTeam(propFmeaId);
                    while (drCoreTeam.Read())
                    {
                        int UserId = int.Parse(drCoreTeam["UserID"].ToString());
                        string Role = drCoreTeam["Role"].ToString();

                        OleDbCommand cmdCore = con.insertCoreTeam(int.Parse(newFmeaId), UserId, Role);
                        cmdCore.ExecuteNonQuery();
                    }
                    drCoreTeam.Close();
                    con.CloseConnection();

                    // getFMEAUserPart is asked about the current user (the UserID setting) on the
                    // source FMEA. When it returns 0, that user is added to the new FMEA as an
                    // owner with role O. At this point newFMEAId holds the same value as
                    // newFmeaId.
                    if (con.getFMEAUserPart(propFmeaId, Properties.Settings.Default.UserID) == 0)
                    {
                        OleDbCommand cmdAuto = con.insertCoreTeam(int.Parse(newFMEAId), Properties.Settings.Default.UserID, "O");
                        cmdAuto.ExecuteNonQuery();
                        con.CloseConnection();
                    }

                    // This links the new FMEA to the same part ids as the source, with one
                    // insertFMEAPartIndex call per PartID row read.
                    OleDbDataReader drFMEAIndex = con.readFMEAPartIndex(propFmeaId);
                    while (drFMEAIndex.Read())
                    {
                        int piID = int.Parse(drFMEAIndex["PartID"].ToString());

                        OleDbCommand OLECmdFMEAIndex = con.insertFMEAPartIndex(piID, int.Parse(newFmeaId));
                        OLECmdFMEAIndex.ExecuteNonQuery();
                    }
                    drFMEAIndex.Close();
                    con.CloseConnection();
                }
                else if(Properties.Settings.Default.Database == "SqlDB")
                {
                    // The SQL Server branch loads the core team into a table, then adds each
                    // member to the new FMEA with the same role.
                    System.Data.SqlClient.SqlDataReader drCoreTeam = sqlcon.readCoreTeam(propFmeaId);
                    DataTable dtCoreTeam = new DataTable();
                    dtCoreTeam.Load(drCoreTeam);
                    foreach (DataRow dtrCoreTeam in dtCoreTeam.Rows)
                    {
                        int UserId = int.Parse(dtrCoreTeam["UserID"].ToString());
                        string Role = dtrCoreTeam["Role"].ToString();

                        System.Data.SqlClient.SqlCommand cmdCore = sqlcon.insertCoreTeam(int.Parse(newFmeaId), UserId, Role);
                        cmdCore.ExecuteNonQuery();
                    }
                    drCoreTeam.Close();
                    sqlcon.CloseConnection();

                    // This applies the same rule as the Access branch: when getFMEAUserPart
                    // returns 0 for the current user on the source FMEA, that user joins the copy
                    // as an owner.
                    if (sqlcon.getFMEAUserPart(propFmeaId, Properties.Settings.Default.UserID) == 0)
                    {
                        System.Data.SqlClient.SqlCommand cmdAuto = sqlcon.insertCoreTeam(int.Parse(newFMEAId), Properties.Settings.Default.UserID, "O");
                        cmdAuto.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }

                    // The part links of the source FMEA are loaded in full, then each PartID is
                    // linked to the new FMEA.
                    System.Data.SqlClient.SqlDataReader drFMEAIndex = sqlcon.readFMEAPartIndex(propFmeaId);
                    DataTable dtFMEAIndex = new DataTable();
                    dtFMEAIndex.Load(drFMEAIndex);
                    foreach (DataRow dtrFMEAIndex in dtFMEAIndex.Rows)
                    {
                        int piID = int.Parse(dtrFMEAIndex["PartID"].ToString());

                        System.Data.SqlClient.SqlCommand OLECmdFMEAIndex = sqlcon.insertFMEAPartIndex(piID, int.Parse(newFmeaId));
                        OLECmdFMEAIndex.ExecuteNonQuery();
                    }
                    drFMEAIndex.Close();
                    sqlcon.CloseConnection();
                }


                
                //query to get details of attachments related to FMEA
                if (Properties.Settings.Default.Database == "AccessDB") 
                {
                    // Header-level attachments are copied with file name, narration and display
                    // order only. Unlike failure-mode attachments, no date is passed here.
                    OleDbDataReader drHeadAtt = con.readFmeaAttachDR(propFmeaId);
                    while (drHeadAtt.Read())
                    {
                        string fileName = drHeadAtt["FileName"].ToString();
                        string narration = drHeadAtt["Narration"].ToString();
                        int dispOrder = int.Parse(drHeadAtt["DisplayOrder"].ToString());

                        OleDbCommand OLECmdHead = con.insertFmeaAttach(int.Parse(newFmeaId), fileName, narration, dispOrder);
                        OLECmdHead.ExecuteNonQuery();
                    }
                    drHeadAtt.Close();
                    con.CloseConnection();
                }
                else if (Properties.Settings.Default.Database == "SqlDB") 
                {
                    // The SQL Server form of the header attachment copy loads all rows before
                    // inserting them under the new FMEA id.
                    System.Data.SqlClient.SqlDataReader drHeadAtt = sqlcon.readFmeaAttachDR(propFmeaId);
                    DataTable dt = new DataTable();
                    dt.Load(drHeadAtt);
                    foreach (DataRow dtr in dt.Rows)
                    {
                        string fileName = dtr["FileName"].ToString();
                        string narration = dtr["Narration"].ToString();
                        int dispOrder = int.Parse(dtr["DisplayOrder"].ToString());

                        System.Data.SqlClient.SqlCommand OLECmdHead = sqlcon.insertFmeaAttach(int.Parse(newFmeaId), fileName, narration, dispOrder);
                        OLECmdHead.ExecuteNonQuery();
                    }
                    drHeadAtt.Close();
                    sqlcon.CloseConnection();
                }

                // The message appears only after every copy step above has finished. The new
                // FMEA's id is left in newFMEAId for the caller.
                MessageBox.Show("Saved Successfully.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
