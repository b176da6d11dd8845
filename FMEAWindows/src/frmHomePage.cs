/*
 * Builds the home screen's lists from either an Access database (through `con`) or a SQL Server
 * database (through `sqlcon`), depending on `Properties.Settings.Default.Database`, and then
 * manages the FMEA list's selection. `frmHomePage_Load` does three things. It fills the
 * search-field combo and the parallel `TagIDs` list from custom tag definitions. It fills one two-
 * or three-column grid each for P-diagrams, FTA, ETA, PFC and CP records, resolving each record's
 * UserID to a display name. It sorts `dgvFMEA` by KeyDate, newest first, and stores the top row's
 * ID in `Properties.Settings.Default.FmeaID`. Each later selection change in `dgvFMEA` rewrites
 * that same setting. It also looks up the user's role and the FMEA's privilege level and turns
 * edit, delete and save-as controls on this form and the parent MDI form on or off. Text is stored
 * with every single quote written as a double underscore, and the two helper methods convert
 * between the two forms.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using System.ComponentModel;

namespace FMEAWindows
{
    public partial class frmHomePage : System.Windows.Forms.Form
    {
        #region Form Methods

        /// <summary>
        /// Runs when the form loads and rebuilds every list from scratch, so calling it again does
        /// not duplicate rows or combo entries. Each block is chosen by the Database setting: only
        /// "AccessDB" and "SqlDB" are handled, and for any other value that block does nothing.
        /// </summary>
        public void frmHomePage_Load(object sender, System.EventArgs e)
        {
            // Resets this shared setting to false each time the home page is loaded.
            Properties.Settings.Default.EffCauBackClick = false;

            // `TagIDs` runs parallel to `cmbSearchIn.Items`. The three "0" entries stand for the
            // three fixed search options added below, so a custom tag at combo index 3 has its ID
            // at `TagIDs[3]`. Clearing first keeps the two lists aligned when the form is loaded
            // again.
            TagIDs.Clear();
            TagIDs.Add("0");
            TagIDs.Add("0");
            TagIDs.Add("0");

            int p, s, x;
            int u;

            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Each row of the custom-field reader adds one searchable tag name to the combo
                // and its TagID to `TagIDs`, in the same order.
                OleDbDataReader readTag = con.readCustomFieldsDetails();
                cmbSearchIn.Items.Clear();
                cmbSearchIn.Items.Add("FMEA Number");
                cmbSearchIn.Items.Add("FMEA Description");
                cmbSearchIn.Items.Add("Prepared By");
                while (readTag.Read())
                {
                    // Tag names are stored with quotes encoded as "__", so they are decoded before
                    // display. For example, "Owner__s Ref" is shown as "Owner's Ref".
                    cmbSearchIn.Items.Add(ReplaceUnderscore_SingleQuotes(readTag["TagName"].ToString()));
                    TagIDs.Add(readTag["TagID"].ToString());
                }
                readTag.Close();
                // The reader is closed before the connection, and both are released once all tag
                // rows have been copied.
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader readTag = sqlcon.readCustomFieldsDetails();
                cmbSearchIn.Items.Clear();
                cmbSearchIn.Items.Add("FMEA Number");
                cmbSearchIn.Items.Add("FMEA Description");
                cmbSearchIn.Items.Add("Prepared By");
                while (readTag.Read())
                {
                    cmbSearchIn.Items.Add(ReplaceUnderscore_SingleQuotes(readTag["TagName"].ToString()));
                    TagIDs.Add(readTag["TagID"].ToString());
                }
                readTag.Close();
                sqlcon.CloseConnection();
            }
            
            // Each assignment that changes the index raises the combo's selection events. Any
            // handler attached to them therefore runs for item 2 first, and the control then ends
            // on item 0. The combo needs at least three items or this indexer throws.
            cmbPDAll.SelectedItem = cmbPDAll.Items[2];
            // The three fixed options added above ensure that index 0 exists whenever either
            // database branch has run. "FMEA Number" becomes the default search field.
            cmbSearchIn.SelectedItem = cmbSearchIn.Items[0];

            cmbPDAll.SelectedItem = cmbPDAll.Items[0];

            // In demo mode every control that creates a new FMEA or tool document is disabled.
            // Nothing on this form turns them back on.
            if (Properties.Settings.Default.DemoMode)
            {
                rbtn_newdesignfmea.Enabled = false;
                rbtn_newprocessfmea.Enabled = false;
                btn_NewCP.Enabled = false;
                btn_NewETA.Enabled = false;
                btn_NewFTA.Enabled = false;
                btn_NewPdiagram.Enabled = false;
                btn_NewPFC.Enabled = false;
                btn_NewFTAP.Enabled = false;
                btn_NewETAP.Enabled = false;
            }


            // `p` (and `u` further down) holds the index of the grid row being filled, and `s`
            // holds the current record's UserID. Both are reset before each grid is populated.
            p = 0;
            s = 0;
            x = 0;

            // Each grid's columns are rebuilt in code, and their names ("toolname", "preparedby")
            // are the keys used to set cell values below.
            dgv_DFMEApdiag.Rows.Clear();
            dgv_DFMEApdiag.Columns.Clear();
            dgv_DFMEApdiag.Columns.Add("toolname", "P-diag Name");
            dgv_DFMEApdiag.Columns.Add("preparedby", "Prepared By");
            // The grid is given the width of its upper panel so that the Fill columns share that
            // width.
            dgv_DFMEApdiag.Width = pnl_DFMEPdiagupper.Width;
            dgv_DFMEApdiag.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv_DFMEApdiag.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv_DFMEApdiag.Columns[0].Width = 400;
            
            p = 0;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                OleDbDataReader readpdiagmaster = con.Read_AllPdiagramMaster();
                while (readpdiagmaster.Read())
                {
                    // `Rows.Add()` appends an empty row. Because the grid was just cleared, that
                    // row's index equals `p`. For example, the third record lands in row 2, and
                    // `p` becomes 3.
                    dgv_DFMEApdiag.Rows.Add();
                    dgv_DFMEApdiag.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(readpdiagmaster["PDiagramName"].ToString());
                    // A UserID that is empty or not numeric makes `Convert.ToInt32` throw
                    // `FormatException`, which ends the load at this point.
                    s = Convert.ToInt32(readpdiagmaster["UserID"].ToString());
                    // One display-name lookup is made through the same connection object for every
                    // row.
                    dgv_DFMEApdiag.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(s));
                    p++;
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // On the SQL path, all rows are buffered into a `DataTable` first. The loop then
                // reads from memory instead of the open reader while `readDisplayName` runs.
                SqlDataReader readpdiagmaster = sqlcon.Read_AllPdiagramMaster();
                DataTable pdiagData = new DataTable();
                pdiagData.Load(readpdiagmaster);
                
                foreach (DataRow rwfmea in pdiagData.Rows)
                {
                    dgv_DFMEApdiag.Rows.Add();
                    dgv_DFMEApdiag.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rwfmea["PDiagramName"].ToString());
                    s = Convert.ToInt32(rwfmea["UserID"].ToString());
                    dgv_DFMEApdiag.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(s));
                    p++;
                }
                readpdiagmaster.Close();
            }


            // `x` is passed to `Read_AllFEB` to choose which records are listed. Here it is 1 for
            // the two FTA grids, and it becomes 2 below for the two ETA grids.
            x = 1;        
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                dgv_DFMEAFTA.Columns.Clear();
                dgv_DFMEAFTA.Rows.Clear();
                dgv_DFMEAFTA.Columns.Add("toolname", "FTA Name");
                dgv_DFMEAFTA.Columns.Add("preparedby", "Prepared By");
                dgv_DFMEAFTA.Width = pnl_DFMEAFTAupper.Width;
                dgv_DFMEAFTA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAFTA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAFTA.Columns[0].Width = 400;
                p = 0;
                // The design-FMEA FTA grid is filled from `Read_AllFEB(1)`, one row per record,
                // with the creator's display name beside each.
                OleDbDataReader readftmaster = con.Read_AllFEB(x);
                while (readftmaster.Read())
                {
                    dgv_DFMEAFTA.Rows.Add();
                    dgv_DFMEAFTA.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(readftmaster["Name"].ToString());
                    s = Convert.ToInt32(readftmaster["UserID"].ToString());
                    dgv_DFMEAFTA.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(s));
                    p++;
                }

                dgv_PFMEAFTA.Columns.Clear();
                dgv_PFMEAFTA.Rows.Clear();
                dgv_PFMEAFTA.Columns.Add("toolname", "FTA Name");
                dgv_PFMEAFTA.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEAFTA.Width = pnl_PFMEAFTAupper.Width;
                dgv_PFMEAFTA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAFTA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAFTA.Columns[0].Width = 400;
                p = 0;
                // The process-FMEA FTA grid issues the same query with the same argument, so both
                // FTA grids list the same records.
                OleDbDataReader readpftmaster = con.Read_AllFEB(x);
                while (readpftmaster.Read())
                {
                    dgv_PFMEAFTA.Rows.Add();
                    dgv_PFMEAFTA.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(readpftmaster["Name"].ToString());
                    s = Convert.ToInt32(readpftmaster["UserID"].ToString());
                    dgv_PFMEAFTA.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(s));
                    p++;
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // On the SQL path the design FTA grid is built the same way, but from a buffered
                // `DataTable`.
                dgv_DFMEAFTA.Columns.Clear();
                dgv_DFMEAFTA.Rows.Clear();
                dgv_DFMEAFTA.Columns.Add("toolname", "FTA Name");
                dgv_DFMEAFTA.Columns.Add("preparedby", "Prepared By");
                dgv_DFMEAFTA.Width = pnl_DFMEAFTAupper.Width;
                dgv_DFMEAFTA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAFTA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAFTA.Columns[0].Width = 400;
                p = 0;
                SqlDataReader readftmaster = sqlcon.Read_AllFEB(x);
                DataTable ftaData = new DataTable();
                ftaData.Load(readftmaster);
                foreach (DataRow rwfmea in ftaData.Rows)
                {
                    dgv_DFMEAFTA.Rows.Add();
                    dgv_DFMEAFTA.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rwfmea["Name"].ToString());
                    s = Convert.ToInt32(rwfmea["UserID"].ToString());
                    dgv_DFMEAFTA.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(s));
                    p++;
                }
                readftmaster.Close();



                dgv_PFMEAFTA.Columns.Clear();
                dgv_PFMEAFTA.Rows.Clear();
                dgv_PFMEAFTA.Columns.Add("toolname", "FTA Name");
                dgv_PFMEAFTA.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEAFTA.Width = pnl_PFMEAFTAupper.Width;
                dgv_PFMEAFTA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAFTA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAFTA.Columns[0].Width = 400;
                p = 0;
                // A second reader is opened for the process FTA grid and loaded into its own
                // table. The loop below walks `ftaData`, the table filled for the design grid.
                readftmaster = sqlcon.Read_AllFEB(x);
                DataTable reftaData = new DataTable();
                reftaData.Load(readftmaster);
                foreach (DataRow rwfmea in ftaData.Rows)
                {
                    dgv_PFMEAFTA.Rows.Add();
                    dgv_PFMEAFTA.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rwfmea["Name"].ToString());
                    s = Convert.ToInt32(rwfmea["UserID"].ToString());
                    dgv_PFMEAFTA.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(s));
                    p++;
                }
                readftmaster.Close();
            }

            
            // The ETA grids follow the same pattern. `u` counts rows, and `x` = 2 selects the ETA
            // records in `Read_AllFEB`.
            x = 2;
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                dgv_DFMEAETA.Columns.Clear();
                dgv_DFMEAETA.Rows.Clear();
                dgv_DFMEAETA.Columns.Add("toolname", "ETA Name");
                dgv_DFMEAETA.Columns.Add("preparedby", "Prepared By");
                dgv_DFMEAETA.Width = pnl_DFMEAETAupper.Width;
                dgv_DFMEAETA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAETA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAETA.Columns[0].Width = 400;
                u = 0;
                OleDbDataReader readetmaster = con.Read_AllFEB(x);
                while (readetmaster.Read())
                {
                    dgv_DFMEAETA.Rows.Add();
                    dgv_DFMEAETA.Rows[u].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(readetmaster["Name"].ToString());
                    s = Convert.ToInt32(readetmaster["UserID"].ToString());
                    dgv_DFMEAETA.Rows[u].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(s));
                    u++;
                }


                dgv_PFMEAETA.Columns.Clear();
                dgv_PFMEAETA.Rows.Clear();
                dgv_PFMEAETA.Columns.Add("toolname", "ETA Name");
                dgv_PFMEAETA.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEAETA.Width = pnl_PFMEAETAupper.Width;
                dgv_PFMEAETA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAETA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAETA.Columns[0].Width = 400;
                u = 0;
                // The process-FMEA ETA grid issues the same query again, so both ETA grids show
                // identical lists.
                OleDbDataReader readentmaster = con.Read_AllFEB(x);
                while (readentmaster.Read())
                {
                    dgv_PFMEAETA.Rows.Add();
                    dgv_PFMEAETA.Rows[u].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(readentmaster["Name"].ToString());
                    s = Convert.ToInt32(readentmaster["UserID"].ToString());
                    dgv_PFMEAETA.Rows[u].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(s));
                    u++;
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                dgv_DFMEAETA.Columns.Clear();
                dgv_DFMEAETA.Rows.Clear();
                dgv_DFMEAETA.Columns.Add("toolname", "ETA Name");
                dgv_DFMEAETA.Columns.Add("preparedby", "Prepared By");
                dgv_DFMEAETA.Width = pnl_DFMEAETAupper.Width;
                dgv_DFMEAETA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAETA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_DFMEAETA.Columns[0].Width = 400;
                u = 0;
                SqlDataReader readetmaster = sqlcon.Read_AllFEB(x);
                DataTable etaData = new DataTable();
                etaData.Load(readetmaster);
                foreach (DataRow rwfmea in etaData.Rows)
                {
                    dgv_DFMEAETA.Rows.Add();
                    dgv_DFMEAETA.Rows[u].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rwfmea["Name"].ToString());
                    s = Convert.ToInt32(rwfmea["UserID"].ToString());
                    dgv_DFMEAETA.Rows[u].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(s));
                    u++;
                }
                readetmaster.Close();



                dgv_PFMEAETA.Columns.Clear();
                dgv_PFMEAETA.Rows.Clear();
                dgv_PFMEAETA.Columns.Add("toolname", "ETA Name");
                dgv_PFMEAETA.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEAETA.Width = pnl_PFMEAETAupper.Width;
                dgv_PFMEAETA.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAETA.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAETA.Columns[0].Width = 400;
                
                u = 0;
                // A fresh reader and `DataTable` replace the design-grid ones, so this loop walks
                // its own result set.
                readetmaster = sqlcon.Read_AllFEB(x);
                etaData = new DataTable();
                etaData.Load(readetmaster);
                foreach (DataRow rwfmea in etaData.Rows)
                {
                    dgv_PFMEAETA.Rows.Add();
                    dgv_PFMEAETA.Rows[u].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rwfmea["Name"].ToString());
                    s = Convert.ToInt32(rwfmea["UserID"].ToString());
                    dgv_PFMEAETA.Rows[u].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(s));
                    u++;
                }
                readetmaster.Close();
            }

            // The PFC grid has a third column, "keydate", holding the record's date.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                dgv_PFMEApfc.Columns.Clear();
                dgv_PFMEApfc.Rows.Clear();
                dgv_PFMEApfc.Columns.Add("toolname", "PFC Name");
                dgv_PFMEApfc.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEApfc.Columns.Add("keydate", "Date");
                dgv_PFMEApfc.Width = pnl_PFMEAPFCupper.Width;
                dgv_PFMEApfc.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEApfc.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEApfc.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEApfc.Columns[0].Width = 330;
                dgv_PFMEApfc.Columns[1].Width = 200;
                p = 0;
                OleDbDataReader readpfcmaster = con.Read_AllPFCMaster();
                while (readpfcmaster.Read())
                {
                    dgv_PFMEApfc.Rows.Add();
                    dgv_PFMEApfc.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(readpfcmaster["PFCName"].ToString());
                    s = Convert.ToInt32(readpfcmaster["UserID"].ToString());
                    dgv_PFMEApfc.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(s));
                    // The date is formatted with the thread culture in effect at this point. That
                    // culture is switched to en-US only at the end of this method.
                    DateTime datetmp = Convert.ToDateTime(readpfcmaster["PFCDate"]);
                    dgv_PFMEApfc.Rows[p].Cells["keydate"].Value = datetmp.ToShortDateString();
                    p++;
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                dgv_PFMEApfc.Columns.Clear();
                dgv_PFMEApfc.Rows.Clear();
                dgv_PFMEApfc.Columns.Add("toolname", "PFC Name");
                dgv_PFMEApfc.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEApfc.Columns.Add("keydate", "Date");
                dgv_PFMEApfc.Width = pnl_PFMEAPFCupper.Width;
                dgv_PFMEApfc.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEApfc.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEApfc.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEApfc.Columns[0].Width = 330;
                dgv_PFMEApfc.Columns[1].Width = 200;
                p = 0;
                SqlDataReader readpfcmaster = sqlcon.Read_AllPFCMaster();
                DataTable pfcData = new DataTable();
                pfcData.Load(readpfcmaster);
                foreach (DataRow rwfmea in pfcData.Rows)
                {
                    dgv_PFMEApfc.Rows.Add();
                    dgv_PFMEApfc.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rwfmea["PFCName"].ToString());
                    s = Convert.ToInt32(rwfmea["UserID"].ToString());
                    dgv_PFMEApfc.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(s));
                    DateTime datetmp = Convert.ToDateTime(rwfmea["PFCDate"]);
                    dgv_PFMEApfc.Rows[p].Cells["keydate"].Value = datetmp.ToShortDateString();
                    p++;
                }
                readpfcmaster.Close();
            }
            
            // The CP grid lists each control plan's number, its type and the creator's display
            // name.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                dgv_PFMEAcp.Columns.Clear();
                dgv_PFMEAcp.Rows.Clear();
                dgv_PFMEAcp.Columns.Add("toolname", "CP Name/Number");
                dgv_PFMEAcp.Columns.Add("cptype", "Type");
                dgv_PFMEAcp.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEAcp.Width = pnl_PFMEACPUpper.Width;
                dgv_PFMEAcp.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAcp.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAcp.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAcp.Columns[0].Width = 330;
                dgv_PFMEAcp.Columns[1].Width = 200;
                p = 0;
                OleDbDataReader readcpmaster = con.Read_AllCPMaster();
                while (readcpmaster.Read())
                {
                    dgv_PFMEAcp.Rows.Add();
                    dgv_PFMEAcp.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(readcpmaster["CPNumber"].ToString());
                    // `CPType` is shown exactly as stored, without the quote decoding applied to
                    // the other text columns.
                    dgv_PFMEAcp.Rows[p].Cells["cptype"].Value = readcpmaster["CPType"].ToString();
                    s = Convert.ToInt32(readcpmaster["UserID"].ToString());
                    dgv_PFMEAcp.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(s));
                    p++;
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                dgv_PFMEAcp.Columns.Clear();
                dgv_PFMEAcp.Rows.Clear();
                dgv_PFMEAcp.Columns.Add("toolname", "CP Name/Number");
                dgv_PFMEAcp.Columns.Add("cptype", "Type");
                dgv_PFMEAcp.Columns.Add("preparedby", "Prepared By");
                dgv_PFMEAcp.Width = pnl_PFMEACPUpper.Width;
                dgv_PFMEAcp.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAcp.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAcp.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_PFMEAcp.Columns[0].Width = 330;
                dgv_PFMEAcp.Columns[1].Width = 200;
                p = 0;
                SqlDataReader readcpmaster = sqlcon.Read_AllCPMaster();
                DataTable cpData = new DataTable();
                cpData.Load(readcpmaster);
                foreach (DataRow rwfmea in cpData.Rows)
                {
                    dgv_PFMEAcp.Rows.Add();
                    dgv_PFMEAcp.Rows[p].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(rwfmea["CPNumber"].ToString());
                    dgv_PFMEAcp.Rows[p].Cells["cptype"].Value = rwfmea["CPType"].ToString();
                    s = Convert.ToInt32(rwfmea["UserID"].ToString());
                    dgv_PFMEAcp.Rows[p].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(s));
                    p++;
                }
                readcpmaster.Close();
            }

            // The custom comparer is attached before `Sort`, so the KeyDate ordering below goes
            // through `dgvFMEA_SortCompare`.
            dgvFMEA.SortCompare += new DataGridViewSortCompareEventHandler(dgvFMEA_SortCompare);
            // A column named "KeyDate" must exist in `dgvFMEA`. The descending sort puts the most
            // recent FMEA in row 0.
            DataGridViewColumn col = dgvFMEA.Columns["KeyDate"];
            dgvFMEA.Sort(col, ListSortDirection.Descending);

            // With at least one FMEA present, row 0 becomes the current and selected row. Its ID
            // is written to the `FmeaID` setting, so the rest of the application sees the newest
            // FMEA as the active one.
            if (dgvFMEA.RowCount > 0)
            {
                dgvFMEA.CurrentCell = dgvFMEA.Rows[0].Cells[1];
                dgvFMEA.Rows[0].Selected = true;
                // This requires the "dgv_FmeaID" cell of the top row to hold a value. A null value
                // makes `ToString` throw here.
                Properties.Settings.Default.FmeaID = dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString();
                int rowIndex = dgvFMEA.CurrentRow.Index;
                dgvFMEA.Focus();
            }

            // This makes the Report button show its sub-items.
            btnX_Report.SubItems[0].ShowSubItems = true;

            // The UI thread's culture is fixed to en-US. From here on, parsing and formatting on
            // this thread, including dates and numbers, use US conventions.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        /// <summary>
        /// Empty handler: activating the form does nothing extra.
        /// </summary>
        private void frmHomePage_Activated(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Encodes text for storage by replacing every single quote with two underscores. For
        /// example, "O'Neil" becomes "O__Neil". `ReplaceUnderscore_SingleQuotes` reverses this.
        /// </summary>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            return value.Replace("'", "__");
        }
       
        /// <summary>
        /// Decodes stored text by turning every "__" back into a single quote. Any underscore pair
        /// that was already in the text is also turned into a quote, so "a__b" is shown as "a'b". A
        /// null value throws.
        /// </summary>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            return value.Replace("__", "'");
        }

        /// <summary>
        /// Runs whenever the FMEA grid's selection moves. It records the selected FMEA as the
        /// active one and sets the permissions for it.
        /// </summary>
        private void dgvFMEA_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvFMEA.Rows.Count > 0)
            {
                // Rows with no ID value skip the permission update, but the demo-mode check below
                // still runs.
                if (dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value != null)
                {
                    // The form must be an MDI child of an `MDIFmea`, because the parent's menu
                    // items are toggled together with this form's controls.
                    MDIFmea objParent = (MDIFmea)this.ParentForm;

                    Properties.Settings.Default.FmeaID = dgvFMEA.CurrentRow.Cells["dgv_FmeaID"].Value.ToString();

                    int userid = Properties.Settings.Default.UserID;
                    // The stored ID is parsed as an integer. A non-numeric ID throws
                    // `FormatException`.
                    int fmeano = int.Parse(Properties.Settings.Default.FmeaID.ToString());

                    string userrole = "";
                    int priviledge = 0;
                    // Role and privilege are read per FMEA: the role is for this user, and the
                    // privilege level is for the FMEA itself.
                    if (Properties.Settings.Default.Database == "AccessDB")
                    {
                        userrole = con.readUserRole(fmeano, userid);
                        priviledge = con.readFmeaPriviledges(fmeano);
                    }
                    else if (Properties.Settings.Default.Database == "SqlDB")
                    {
                        userrole = sqlcon.readUserRole(fmeano, userid);
                        priviledge = sqlcon.readFmeaPriviledges(fmeano);
                    }
                    {
                        // Nine role/privilege pairs are handled: roles "O", "M" and "" against
                        // levels 0, 1 and 2. Edit and save-as are turned on in every case. Delete
                        // is turned off, and `PriviViewOnly` set to true, only for ("M",2), ("",2)
                        // and ("",1). Every other listed pair gets full rights. A pair outside
                        // these nine leaves the controls as the previous selection set them.
                        if (userrole == "O" && priviledge == 2)
                        {
                            // `PriviViewOnly` is set to false on entering each branch. The value
                            // written at the end of the branch is the one that stays.
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = true;
                            deletefmea.Enabled = true;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = true;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = false;
                        }
                        else if (userrole == "O" && priviledge == 1)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = true;
                            deletefmea.Enabled = true;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = true;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = false;
                        }
                        else if (userrole == "O" && priviledge == 0)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = true;
                            deletefmea.Enabled = true;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = true;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = false;
                        }
                        else if (userrole == "M" && priviledge == 2)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = false;
                            deletefmea.Enabled = false;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = false;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = true;
                        }
                        else if (userrole == "M" && priviledge == 1)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = true;
                            deletefmea.Enabled = true;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = true;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = false;
                        }
                        else if (userrole == "M" && priviledge == 0)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = true;
                            deletefmea.Enabled = true;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = true;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = false;
                        }
                        else if (userrole == "" && priviledge == 2)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = false;
                            deletefmea.Enabled = false;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = false;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = true;
                        }
                        else if (userrole == "" && priviledge == 1)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = false;
                            deletefmea.Enabled = false;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = false;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = true;
                        }
                        else if (userrole == "" && priviledge == 0)
                        {
                            Properties.Settings.Default.PriviViewOnly = false;
                            rbtn_openeditfmea.Enabled = true;
                            rbtn_deletefmea.Enabled = true;
                            deletefmea.Enabled = true;
                            objParent.editFMEA.Enabled = true;
                            objParent.deleteFMEA.Enabled = true;
                            objParent.saveAsFMEA.Enabled = true;
                            Properties.Settings.Default.PriviViewOnly = false;
                        }
                    }
                }
                // In demo mode the two new-FMEA buttons are disabled again after every selection
                // change. The permission branches above never enable them.
                if (Properties.Settings.Default.DemoMode)
                {
                    rbtn_newdesignfmea.Enabled = false;
                    rbtn_newprocessfmea.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Empty handler: clicking the search picture does nothing.
        /// </summary>
        private void pbSearch_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Character 13 is the carriage return that Enter produces. Pressing Enter in the search
        /// box runs the same search as the Find Now button.
        /// </summary>
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btn_FindNow_Click(sender, e);
                // Marking the key as handled stops the TextBox from processing the Enter character
                // any further.
                e.Handled = true;
            }
        }
        #endregion
    }
}
