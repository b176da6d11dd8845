/*
 * Handles the check-in button of the FMEA tree's linkage view. It works out which category the
 * selected tree node belongs to, fills the matching checked list on a frmAttachLink dialog, and
 * shows that dialog modally. The lists come from either the Access layer (con) or the SQL layer
 * (sqlcon), chosen at every step by Settings.Default.Database, and Settings.Default.FmeaID names
 * the current FMEA. Design and Process FMEAs have different category sets, while the Attachments
 * category copies a chosen file into the common data pool instead of using frmAttachLink. After a
 * confirmed check-in, the form's Load handler is rerun to refresh the tree. setPathValues has to
 * run before FmeaAttachUploadPath is read, and both attachment branches call it first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;

namespace FMEAWindows
{
    public partial class frmFMEATree : System.Windows.Forms.Form
    {
        /// <summary>
        /// FMEA attachments live in the common data pool: the ini's datapoolPath for Access, the
        /// stored "commondatapool" for SQL. A backslash is appended, so an unset pool leaves a lone
        /// backslash, which the callers read as "no upload folder set".
        /// </summary>
        public void setPathValues()
        {
            string path = "";
            // When Database is neither "AccessDB" nor "SqlDB", path stays empty, so the stored
            // upload path becomes the lone backslash and the attachment branches treat it as
            // unset.
            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                path = ini.IniReadValue("Info", "datapoolPath");
            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                path = sqlcon.getcommondatapool("commondatapool");
            // The setting is assigned but not saved here, so it lasts only for the running
            // session. The attachment branches read it right after this call and build destination
            // names by plain concatenation: pool folder Pool and file spec.pdf give Pool\spec.pdf.
            FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath = path + "\\";
        }

        private void btn_showlinkage_Click(object sender, EventArgs e)
        {
            // If nothing is selected, SelectedNode is null and the first Text access throws. Like
            // any exception not handled by the inner attachment catches, it ends in the outer
            // catch below, which calls removemasterentry and shows the message.
            try
            {
                // The root node has nothing of its own to check in, so selecting it ends the
                // handler without opening any dialog.
                if (tv_linkage.SelectedNode.Text == "Linked to this FMEA")
                    return;

                // Set only by the Attachments branches, which run their own file-dialog flow. It
                // stops the shared frmAttachLink dialog from being shown at the end.
                bool attachFlag = false;

                // The dialog is created up front for every case; the category branches below only
                // configure its list boxes, label and buttons, and it is displayed once at the
                // end. When the node text matches no category, atype stays -1, nothing is
                // configured, and the unconfigured dialog is still shown.
                frmAttachLink lnk = new frmAttachLink(this.IscloudLogin);
                if (FMEA_type == "Design FMEA")
                {
                    TreeNode Node;
                    int atype = -1;
                    // A childless node that is not RoyalBlue is treated as an item inside a
                    // category, so its parent supplies the category name. A node with children, or
                    // a RoyalBlue leaf, is used as it is. For example, clicking a diagram leaf
                    // under "P-Diagrams" resolves to "P-Diagrams" and atype 0. A non-RoyalBlue
                    // leaf at root level has a null Parent, so Node.Text throws and the outer
                    // catch handles it.
                    if ((tv_linkage.SelectedNode.GetNodeCount(true) == 0) && tv_linkage.SelectedNode.ForeColor != Color.RoyalBlue)
                        Node = tv_linkage.SelectedNode.Parent;
                    else
                        Node = tv_linkage.SelectedNode;
                    // Maps the Design FMEA category text to atype: 0 P-Diagrams, 1 FTA, 2 ETA, 3
                    // Attachments. The strings must match the tree labels exactly, or atype stays
                    // -1.
                    switch (Node.Text)
                    {
                        case "P-Diagrams":
                            atype = 0;
                            break;
                        case "Fault Tree Analysis(FTA)":
                            atype = 1;
                            break;
                        case "Event Tree Analysis(ETA)":
                            atype = 2;
                            break;
                        case "Attachments":
                            atype = 3;
                            break;
                    }
                    // Passed to Read_AllFEB and getFEBID so one pair of calls serves both lists: 1
                    // for FTAs and 2 for ETAs. The P-Diagram and Attachments branches leave it at
                    // 0 and never pass it anywhere.
                    int linktype = 0;
                    // toolname receives the resolved category text whatever atype turned out to
                    // be, including unmatched text.
                    lnk.toolname = Node.Text; 
                    if (atype == 0)
                    {
                        // The P-Diagram list fills the group box while the FTA and ETA lists are
                        // hidden. clb_BDCP is hidden a few lines further down for every Design
                        // FMEA category.
                        lnk.groupBox1.Text = "Design FMEA Attachments : List of P-Diagrams";
                        lnk.clb_PDPFC.Dock = DockStyle.Fill;
                        lnk.clb_ETA.Visible = false;
                        lnk.clb_FTA.Visible = false;
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Builds the candidates in two passes. First every P-Diagram name is
                            // added, then each P-Diagram whose PID appears in this FMEA's linkage
                            // rows is removed, leaving only the ones not yet linked.
                            OleDbDataReader pd = con.Read_AllPdiagramMaster();
                            lnk.clb_PDPFC.Items.Clear();
                            while (pd.Read())
                            {
                                // Names are shown after ReplaceUnderscore_SingleQuotes. The
                                // removal pass sends each item back through
                                // ReplaceSingleQuotes_Underscore before getPID, pairing with the
                                // conversion applied here.
                                lnk.clb_PDPFC.Items.Add(ReplaceUnderscore_SingleQuotes(pd["PDiagramName"].ToString()));
                            }
                            // For every linkage row the whole list is scanned, and each item's
                            // name is turned into a PID with its own getPID call, so the work
                            // grows with linked rows times listed names. Example: list A, B, C and
                            // one linkage row whose PID equals B's leaves A and C.
                            OleDbDataReader pdlnk = con.Read_AllPdiagLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            while (pdlnk.Read())
                            {
                                for (int j = 0; j < lnk.clb_PDPFC.Items.Count; j++)
                                {
                                    // The PID is looked up again for each linkage row, because
                                    // nothing caches the name-to-PID result between rows.
                                    int pID = con.getPID(ReplaceSingleQuotes_Underscore(lnk.clb_PDPFC.Items[j].ToString()));
                                    if (pID == Convert.ToInt32(pdlnk["PID"]))
                                        lnk.clb_PDPFC.Items.RemoveAt(j);
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            // The SQL path builds the same two-pass list as the Access path, but
                            // closes each reader once it has been read.
                            SqlDataReader pd = sqlcon.Read_AllPdiagramMaster();
                            lnk.clb_PDPFC.Items.Clear();
                            while (pd.Read())
                            {
                                lnk.clb_PDPFC.Items.Add(ReplaceUnderscore_SingleQuotes(pd["PDiagramName"].ToString()));
                            }
                            // Closed before the linkage reader is opened, so this path never holds
                            // two of its readers open at once.
                            pd.Close();
                            SqlDataReader pdlnk = sqlcon.Read_AllPdiagLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            // DataTable.Load reads the linkage reader to its end before the loop.
                            // The per-item getPID queries therefore run after all linkage rows
                            // have been fetched, not while they are still streaming.
                            DataTable dtR = new DataTable();
                            dtR.Load(pdlnk);
                            foreach (DataRow dr in dtR.Rows)
                            {
                                for (int j = 0; j < lnk.clb_PDPFC.Items.Count; j++)
                                {
                                    int pID = sqlcon.getPID(ReplaceSingleQuotes_Underscore(lnk.clb_PDPFC.Items[j].ToString()));
                                    if (pID == Convert.ToInt32(dr["PID"]))
                                        lnk.clb_PDPFC.Items.RemoveAt(j);
                                }
                            }
                            pdlnk.Close();
                        }
                        // An empty list means every P-Diagram is already linked or none exist. The
                        // dialog still opens, but it shows the notice and has its search and save
                        // buttons disabled, so nothing can be checked in.
                        if (lnk.clb_PDPFC.Items.Count == 0)
                        {
                            // The notice label is placed at a fixed point in the dialog and
                            // brought to the front of the z-order so the docked list box does not
                            // cover it.
                            lnk.label2.Location = new Point(20, 49);
                            lnk.label2.Text = "* All P-Diagrams are linked to this FMEA and no more P-diagrams are available for check-in";
                            lnk.label2.Visible = true;
                            lnk.label2.BringToFront();
                            lnk.btn_DFMEApdiagfindnow.Enabled = false;
                            lnk.btn_DFMEApdiagshowall.Enabled = false;
                            lnk.btn_save.Enabled = false;
                            lnk.btn_saveanclose.Enabled = false; ;
                        }
                    }
                    // Runs for every Design FMEA category, including unmatched text. clb_BDCP is
                    // only filled in the Process FMEA Control Plan branch.
                    lnk.clb_BDCP.Visible = false;
                    if (atype == 1)
                    {
                        // Puts the FTA branch on linktype 1 for both the listing and the ID lookup
                        // below.
                        linktype = 1;
                        lnk.groupBox1.Text = "Design FMEA Attachments : List of FTAs";
                        lnk.clb_FTA.Dock = DockStyle.Fill;
                        lnk.clb_PDPFC.Visible = false;
                        lnk.clb_ETA.Visible = false;
                        lnk.clb_FTA.Items.Clear();
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Same two-pass build as the P-Diagrams: all names from Read_AllFEB,
                            // then removal of every item whose FEBID, looked up by getFEBID with
                            // linktype 1, equals a FEBID in this FMEA's linkage rows.
                            // Read_AllFEBLinkage is given only the FMEA id, so the match relies on
                            // the FEBID alone.
                            OleDbDataReader ftareader = con.Read_AllFEB(linktype);
                            while (ftareader.Read())
                            {
                                lnk.clb_FTA.Items.Add(ReplaceUnderscore_SingleQuotes(ftareader["Name"].ToString()));
                            }
                            OleDbDataReader fta_tab = con.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            while (fta_tab.Read())
                            {
                                for (int j = 0; j < lnk.clb_FTA.Items.Count; j++)
                                {
                                    int fEBID = con.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_FTA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(fta_tab["FEBID"]))
                                        lnk.clb_FTA.Items.RemoveAt(j);
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            // The SQL version closes the name reader before opening the linkage
                            // reader, then loads the linkage rows into a DataTable so the getFEBID
                            // calls run after that reader is consumed.
                            SqlDataReader ftareader = sqlcon.Read_AllFEB(linktype);
                            while (ftareader.Read())
                            {
                                lnk.clb_FTA.Items.Add(ReplaceUnderscore_SingleQuotes(ftareader["Name"].ToString()));
                            }
                            ftareader.Close();
                            SqlDataReader fta_tab = sqlcon.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            DataTable dtR = new DataTable();
                            dtR.Load(fta_tab);
                            foreach (DataRow dr in dtR.Rows)
                            {
                                for (int j = 0; j < lnk.clb_FTA.Items.Count; j++)
                                {
                                    int fEBID = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_FTA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(dr["FEBID"]))
                                        lnk.clb_FTA.Items.RemoveAt(j);
                                }
                            }
                            fta_tab.Close();
                        }
                        // Same empty-list handling as for P-Diagrams: a notice replaces the list
                        // and all four action buttons are disabled.
                        if (lnk.clb_FTA.Items.Count == 0)
                        {
                            lnk.label2.Location = new Point(20, 49);
                            lnk.label2.Text = "* All FTAs are linked to this FMEA and no more FTAs are available for check-in";
                            lnk.label2.Visible = true;
                            lnk.label2.BringToFront();
                            lnk.btn_DFMEApdiagfindnow.Enabled = false;
                            lnk.btn_DFMEApdiagshowall.Enabled = false;
                            lnk.btn_save.Enabled = false;
                            lnk.btn_saveanclose.Enabled = false; ;
                        }
                    }
                    if (atype == 2)
                    {
                        // The ETA branch repeats the FTA branch with linktype 2 passed to
                        // Read_AllFEB and getFEBID, and with clb_ETA as the list that is filled
                        // and filtered.
                        linktype = 2;
                        lnk.groupBox1.Text = "Design FMEA Attachments : List of ETAs";
                        lnk.clb_ETA.Dock = DockStyle.Fill;
                        lnk.clb_FTA.Visible = false;
                        lnk.clb_PDPFC.Visible = false;
                        lnk.clb_ETA.Items.Clear();
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader etareader = con.Read_AllFEB(linktype);
                            while (etareader.Read())
                            {
                                lnk.clb_ETA.Items.Add(ReplaceUnderscore_SingleQuotes(etareader["Name"].ToString()));
                            }
                            OleDbDataReader eta_tab = con.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            while (eta_tab.Read())
                            {
                                for (int j = 0; j < lnk.clb_ETA.Items.Count; j++)
                                {
                                    // Matching is again by FEBID, so an ETA name is removed only
                                    // when getFEBID with linktype 2 returns the same id as a
                                    // linkage row.
                                    int fEBID = con.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_ETA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(eta_tab["FEBID"]))
                                        lnk.clb_ETA.Items.RemoveAt(j);
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader etareader = sqlcon.Read_AllFEB(linktype);
                            while (etareader.Read())
                            {
                                lnk.clb_ETA.Items.Add(ReplaceUnderscore_SingleQuotes(etareader["Name"].ToString()));
                            }
                            etareader.Close();
                            SqlDataReader eta_tab = sqlcon.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            DataTable dtR = new DataTable();
                            dtR.Load(eta_tab);
                            foreach (DataRow dr in dtR.Rows)
                            {
                                for (int j = 0; j < lnk.clb_ETA.Items.Count; j++)
                                {
                                    int fEBID = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_ETA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(dr["FEBID"]))
                                        lnk.clb_ETA.Items.RemoveAt(j);
                                }
                            }
                            eta_tab.Close();
                        }
                        // When no ETA is left after filtering, the dialog is shown read-only with
                        // the ETA notice.
                        if (lnk.clb_ETA.Items.Count == 0)
                        {
                            lnk.label2.Location = new Point(20, 49);
                            lnk.label2.Text = "* All ETAs are linked to this FMEA and no more ETAs are available for check-in";
                            lnk.label2.Visible = true;
                            lnk.label2.BringToFront();
                            lnk.btn_DFMEApdiagfindnow.Enabled = false;
                            lnk.btn_DFMEApdiagshowall.Enabled = false;
                            lnk.btn_save.Enabled = false;
                            lnk.btn_saveanclose.Enabled = false; ;
                        }
                    }
                    if (atype == 3)
                    {
                        // Marks the attachment path so frmAttachLink is not shown afterwards. This
                        // holds even when the branch sends the user to the admin settings screen
                        // or a dialog is cancelled.
                        attachFlag = true;
                        // Every failure inside this block, such as a missing pool folder or a copy
                        // onto a name that already exists, shows the same "Folder not found"
                        // message and ends the handler normally. File.Copy without the overwrite
                        // flag throws in the second case.
                        try
                        {
                            // Rereads the pool path from the ini or the SQL store just before it
                            // is used.
                            setPathValues();
                            // A value of only a backslash means the stored pool path was empty.
                            // The user is sent to the admin settings form instead of a file
                            // dialog, and nothing is copied.
                            if (FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath.ToString() == "\\")
                            {
                                MessageBox.Show("Please set the path to upload FMEA attachment documents.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                frmAdminSettings admin = new frmAdminSettings(this.IscloudLogin);
                                // The settings form becomes an MDI child of whichever form is
                                // active at that moment, is shown, and is then docked to fill its
                                // container.
                                admin.MdiParent = Form.ActiveForm;
                                admin.Show();
                                admin.BringToFront();
                                admin.Dock = DockStyle.Fill;
                                // Tab index 2 of the admin settings is the page the user is sent
                                // to in order to set the attachment path.
                                admin.tcAdminSettings.SelectedIndex = 2;
                            }
                            else
                            {
                                // copy starts as None and becomes OK only when the check-in form
                                // is confirmed, which is what triggers the copy, the optional
                                // database row and the refresh.
                                DialogResult copy = DialogResult.None;
                                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                                // Cancelling either the file dialog or the check-in form skips
                                // copying, recording and refreshing.
                                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                                {
                                    // frmCheckInDocs receives the chosen file name. After it
                                    // closes, its static duplicateflag and name choose the
                                    // destination name and whether a database row is written.
                                    // Because they are read through the type, they hold whatever
                                    // the last frmCheckInDocs instance set.
                                    frmCheckInDocs check = new frmCheckInDocs(openFileDialog1.FileName, this.IscloudLogin);
                                    check.Text = "Check-in FMEA attachment documents";
                                    copy = check.ShowDialog();
                                    if (copy == DialogResult.OK)
                                    {
                                        // fi describes the file picked in the dialog, and fname,
                                        // its bare name without folders, becomes the destination
                                        // name inside the pool folder.
                                        System.IO.FileInfo fi = new System.IO.FileInfo(openFileDialog1.FileName.ToString());
                                        string fname = fi.Name;
                                        // Because fi is the picked source file, this test asks
                                        // whether that file exists. When it does, duplicateflag
                                        // chooses between copying under frmCheckInDocs.name and
                                        // replacing the pool file that has the same bare name.
                                        if (!fi.Exists)
                                            System.IO.File.Copy(openFileDialog1.FileName.ToString(), FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + fname);
                                        else
                                        {
                                            // With duplicateflag set the file is stored under
                                            // frmCheckInDocs.name, the same name written to the
                                            // database row further down.
                                            if (frmCheckInDocs.duplicateflag)
                                                System.IO.File.Copy(openFileDialog1.FileName.ToString(), FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + frmCheckInDocs.name);
                                            else
                                            {
                                                // Deleting first lets the plain File.Copy succeed
                                                // where a file of that name already sits in the
                                                // pool. File.Delete raises no error when that file
                                                // is absent.
                                                System.IO.File.Delete(FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + fname);
                                                System.IO.File.Copy(openFileDialog1.FileName.ToString(), FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + fname);
                                            }
                                        }
                                        // The attachment row is written only when duplicateflag is
                                        // set, using frmCheckInDocs.name, the comments typed in
                                        // the check-in form and a trailing 0. On the replace path
                                        // the pool file changes but no row is added.
                                        if (frmCheckInDocs.duplicateflag)
                                        {
                                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                // FmeaID is turned to text and parsed. A non-numeric
                                                // setting throws here and is reported by the
                                                // surrounding catch with the folder message.
                                                OleDbCommand cmd_ins = con.insertFmeaAttach(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), frmCheckInDocs.name, check.txtComments.Text, 0);
                                                cmd_ins.ExecuteNonQuery();
                                                con.CloseConnection();
                                            }
                                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                            {
                                                // The SQL layer receives the same arguments, and its
                                                // connection is closed right after the insert runs.
                                                SqlCommand cmd_ins = sqlcon.insertFmeaAttach(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), frmCheckInDocs.name, check.txtComments.Text, 0);
                                                cmd_ins.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                            }
                                        }
                                        // Reruns the form's Load handler with the button's own
                                        // sender and event args to refresh the form after the
                                        // check-in.
                                        frmFMEATree_Load(sender, e);
                                        // ResetText returns the tree view's Text property to its
                                        // default; the nodes themselves are left to the reload
                                        // above.
                                        tv_linkage.ResetText();
                                    }

                                }
                            }
                        }
                        catch (Exception) { MessageBox.Show("Folder not found. Please verify the path '" + FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    }
                }
                // Tested separately from the Design case, so an FMEA_type matching neither string
                // configures nothing and the bare dialog is shown.
                if (FMEA_type == "Process FMEA")
                {
                    TreeNode Node;
                    int atype = -1;
                    if ((tv_linkage.SelectedNode.GetNodeCount(true) == 0) && tv_linkage.SelectedNode.ForeColor != Color.RoyalBlue)
                        Node = tv_linkage.SelectedNode.Parent;
                    else
                        Node = tv_linkage.SelectedNode;
                    // Process FMEAs use their own indices: 0 PFCs, 1 CPs, 2 FTA, 3 ETA, 4
                    // Attachments. The same "Fault Tree Analysis(FTA)" text gives atype 1 under
                    // Design but 2 here, while linktype still ends up 1 for FTAs and 2 for ETAs.
                    switch (Node.Text)
                    {
                        case "Process Flow Charts":
                            atype = 0;
                            break;
                        case "Control Plans":
                            atype = 1;
                            break;
                        case "Fault Tree Analysis(FTA)":
                            atype = 2;
                            break;
                        case "Event Tree Analysis(ETA)":
                            atype = 3;
                            break;
                        case "Attachments":
                            atype = 4;
                            break;
                    }
                    int linktype = 0;
                    lnk.toolname = Node.Text;
                    if (atype == 0)
                    {
                        // Unlike the Design lists, linked PFCs are not removed. Every PFC is
                        // listed, and the ones already linked to an FMEA are marked instead.
                        lnk.groupBox1.Text = "Process FMEA Attachments : List of PFCs";
                        lnk.clb_BDCP.Visible = false;
                        lnk.clb_ETA.Visible = false;
                        lnk.clb_FTA.Visible = false;
                        lnk.clb_PDPFC.Dock = DockStyle.Fill;
                        lnk.clb_PDPFC.Items.Clear();
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // For each PFC, getPFCLinkage decides how it is listed. Above 0, the
                            // first linkage row's FMEAID is read, that FMEA's FmeaNo is appended,
                            // and the item is added in the Indeterminate state; otherwise the
                            // plain name is added unchecked. Example: a linked PFC named Weld
                            // whose FMEA has FmeaNo P1 shows as "Weld - Attached to Process FMEA :
                            // P1".
                            OleDbDataReader pd = con.Read_AllPFCMaster();
                            while (pd.Read())
                            {
                                int PFCID = Convert.ToInt32(pd["PFCID"].ToString());
                                int CheckExist = con.getPFCLinkage(PFCID);
                                if (CheckExist > 0)
                                {
                                    int FMEAID = 0;
                                    OleDbDataReader pfclink = con.Read_PFCLinkage(PFCID);
                                    // When no linkage row is returned, FMEAID stays 0 and the
                                    // header lookup is made with 0.
                                    if (pfclink.Read())
                                        FMEAID = Convert.ToInt32(pfclink["FMEAID"].ToString());

                                    OleDbDataReader readHeaderDetails = con.readD_PHeaderDetailsR("P", FMEAID);
                                    // If the header lookup returns no row, a linked PFC is left
                                    // out of the list entirely.
                                    if (readHeaderDetails.Read())
                                        lnk.clb_PDPFC.Items.Add(ReplaceUnderscore_SingleQuotes(pd["PFCName"].ToString()) + " - Attached to Process FMEA : " + ReplaceUnderscore_SingleQuotes(readHeaderDetails["FmeaNo"].ToString()), CheckState.Indeterminate);

                                }
                                else
                                {
                                    lnk.clb_PDPFC.Items.Add(ReplaceUnderscore_SingleQuotes(pd["PFCName"].ToString()));
                                }
                            }
                            // Closes the Access connection once all PFCs have been processed.
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader pd = sqlcon.Read_AllPFCMaster();
                            DataTable dtR = new DataTable();
                            // The PFC master rows are buffered first, so the nested linkage and
                            // header queries run only after that reader has been consumed.
                            dtR.Load(pd);
                            foreach (DataRow dr in dtR.Rows)
                            {
                                int PFCID = Convert.ToInt32(dr["PFCID"].ToString());
                                int CheckExist = sqlcon.getPFCLinkage(PFCID);
                                if (CheckExist > 0)
                                {
                                    int FMEAID = 0;
                                    SqlDataReader pfclink = sqlcon.Read_PFCLinkage(PFCID);
                                    DataTable dtR1 = new DataTable();
                                    dtR1.Load(pfclink);
                                    // When several linkage rows come back, the loop keeps the
                                    // FMEAID of the last one, whereas the Access path uses the
                                    // first.
                                    if (dtR1.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr1 in dtR1.Rows)
                                            FMEAID = Convert.ToInt32(dr1["FMEAID"].ToString());
                                    }
                                    pfclink.Close();
                                    SqlDataReader readHeaderDetails = sqlcon.readD_PHeaderDetailsR("P", FMEAID);
                                    DataTable dtR2 = new DataTable();
                                    dtR2.Load(readHeaderDetails);
                                    // One entry is added for each header row returned, and none
                                    // when no header row exists.
                                    if (dtR2.Rows.Count > 0)
                                    {
                                        foreach (DataRow fm in dtR2.Rows)
                                        {
                                            lnk.clb_PDPFC.Items.Add(ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString()) + " - Attached to Process FMEA : " + ReplaceUnderscore_SingleQuotes(fm["FmeaNo"].ToString()), CheckState.Indeterminate);
                                        }
                                    }
                                    readHeaderDetails.Close();
                                }
                                else
                                {
                                    lnk.clb_PDPFC.Items.Add(ReplaceUnderscore_SingleQuotes(dr["PFCName"].ToString()));
                                }
                            }
                            sqlcon.CloseConnection();
                        }
                        // Unlinked PFCs are always added, so the list is empty only when no PFCs
                        // exist or every one is linked without a header row.
                        if (lnk.clb_PDPFC.Items.Count == 0)
                        {
                            lnk.label2.Location = new Point(20, 49);
                            lnk.label2.Text = "* There are no PFCs defined to attached to any Process FMEAs";
                            lnk.label2.Visible = true;
                            lnk.label2.BringToFront();
                            lnk.btn_DFMEApdiagfindnow.Enabled = false;
                            lnk.btn_DFMEApdiagshowall.Enabled = false;
                            lnk.btn_save.Enabled = false;
                            lnk.btn_saveanclose.Enabled = false; ;
                        }
                    }
                    if (atype == 1)
                    {
                        // The Control Plan branch follows the PFC pattern with CPID, CPNumber and
                        // clb_BDCP. Every CP is listed, and linked ones carry the FmeaNo of their
                        // FMEA and the Indeterminate state.
                        lnk.groupBox1.Text = "Process FMEA Attachments : List of CPs";
                        lnk.clb_PDPFC.Visible = false;
                        lnk.clb_FTA.Visible = false;
                        lnk.clb_ETA.Visible = false;
                        lnk.clb_BDCP.Dock = DockStyle.Fill;
                        lnk.clb_BDCP.Items.Clear();
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader pd = con.Read_AllCPMaster();
                            while (pd.Read())
                            {
                                int CPID = Convert.ToInt32(pd["CPID"].ToString());
                                // A positive getCPLinkage count marks the CP as linked; zero or
                                // less lists it by its number alone.
                                int CheckExist = con.getCPLinkage(CPID);
                                if (CheckExist > 0)
                                {
                                    int FMEAID = 0;
                                    OleDbDataReader CPlink = con.Read_CPLinkage(CPID);
                                    if (CPlink.Read())
                                        FMEAID = Convert.ToInt32(CPlink["FMEAID"].ToString());

                                    // If this lookup finds no header row, the linked CP is not
                                    // added, just as with PFCs.
                                    OleDbDataReader readHeaderDetails = con.readD_PHeaderDetailsR("P", FMEAID);
                                    if (readHeaderDetails.Read())
                                        lnk.clb_BDCP.Items.Add(ReplaceUnderscore_SingleQuotes(pd["CPNumber"].ToString()) + " - Attached to Process FMEA : " + ReplaceUnderscore_SingleQuotes(readHeaderDetails["FmeaNo"].ToString()), CheckState.Indeterminate);

                                }
                                else
                                {
                                    lnk.clb_BDCP.Items.Add(ReplaceUnderscore_SingleQuotes(pd["CPNumber"].ToString()));
                                }
                            }
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader pd = sqlcon.Read_AllCPMaster();
                            
                            DataTable dtR = new DataTable();
                            // Buffered for the same reason as the PFC rows: the linkage and header
                            // readers open inside the loop.
                            dtR.Load(pd);
                            foreach (DataRow dr in dtR.Rows)
                            {
                                int CPID = Convert.ToInt32(dr["CPID"].ToString());
                                int CheckExist = sqlcon.getCPLinkage(CPID);
                                if (CheckExist > 0)
                                {
                                    int FMEAID = 0;
                                    SqlDataReader CPlink = sqlcon.Read_CPLinkage(CPID);
                                    DataTable dtR1 = new DataTable();
                                    dtR1.Load(CPlink);
                                    if (dtR1.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr1 in dtR1.Rows)
                                        {
                                            // As on the PFC side, the last linkage row's FMEAID
                                            // wins on the SQL path.
                                            FMEAID = Convert.ToInt32(dr1["FMEAID"].ToString());
                                        }
                                    }
                                    CPlink.Close();
                                    SqlDataReader readHeaderDetails = sqlcon.readD_PHeaderDetailsR("P", FMEAID);
                                    DataTable dtR2=new DataTable();
                                    dtR2.Load(readHeaderDetails);
                                    if (dtR2.Rows.Count>0)
                                    {
                                        foreach (DataRow fm in dtR2.Rows)
                                            lnk.clb_BDCP.Items.Add(ReplaceUnderscore_SingleQuotes(dr["CPNumber"].ToString()) + " - Attached to Process FMEA : " + ReplaceUnderscore_SingleQuotes(fm["FmeaNo"].ToString()), CheckState.Indeterminate);
                                    }
                                    readHeaderDetails.Close();
                                }
                                else
                                {
                                    lnk.clb_BDCP.Items.Add(ReplaceUnderscore_SingleQuotes(dr["CPNumber"].ToString()));
                                }
                            }
                            sqlcon.CloseConnection();
                        }
                        // The CP list is empty only when no CPs exist or every linked one lacks a
                        // header row.
                        if (lnk.clb_BDCP.Items.Count == 0)
                        {
                            lnk.label2.Location = new Point(20, 49);
                            lnk.label2.Text = "* There are no CPs defined to attached to any Process FMEAs";
                            lnk.label2.Visible = true;
                            lnk.label2.BringToFront();
                            lnk.btn_DFMEApdiagfindnow.Enabled = false;
                            lnk.btn_DFMEApdiagshowall.Enabled = false;
                            lnk.btn_save.Enabled = false;
                            lnk.btn_saveanclose.Enabled = false; ;
                        }
                    }
                    if (atype == 2)
                    {
                        // For Process FMEAs the FTA list is filled and filtered in two separate
                        // database-switched blocks. The result is the same two-pass build as the
                        // Design FTA branch, with linktype 1.
                        linktype = 1;
                        lnk.groupBox1.Text = "Process FMEA Attachments : List of FTAs";
                        lnk.clb_BDCP.Visible = false;
                        lnk.clb_ETA.Visible = false;
                        lnk.clb_FTA.Dock = DockStyle.Fill;
                        lnk.clb_PDPFC.Visible = false;
                        lnk.clb_FTA.Items.Clear();
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader ftareader = con.Read_AllFEB(linktype);
                            while (ftareader.Read())
                            {
                                lnk.clb_FTA.Items.Add(ReplaceUnderscore_SingleQuotes(ftareader["Name"].ToString()));
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader ftareader = sqlcon.Read_AllFEB(linktype);
                            while (ftareader.Read())
                            {
                                lnk.clb_FTA.Items.Add(ReplaceUnderscore_SingleQuotes(ftareader["Name"].ToString()));
                            }
                            ftareader.Close();
                        }
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader fta_tab = con.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            while (fta_tab.Read())
                            {
                                for (int j = 0; j < lnk.clb_FTA.Items.Count; j++)
                                {
                                    // Each listed FTA name is resolved to a FEBID and removed when
                                    // it equals this linkage row's FEBID.
                                    int fEBID = con.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_FTA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(fta_tab["FEBID"]))
                                        lnk.clb_FTA.Items.RemoveAt(j);
                                }
                            }
                            // Here the Access connection is closed after the removal pass, which
                            // the Design FTA branch does not do.
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader fta_tab = sqlcon.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            DataTable dtR = new DataTable();
                            dtR.Load(fta_tab);
                            foreach (DataRow dr in dtR.Rows)
                            {
                                for (int j = 0; j < lnk.clb_FTA.Items.Count; j++)
                                {
                                    int fEBID = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_FTA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(dr["FEBID"]))
                                        lnk.clb_FTA.Items.RemoveAt(j);
                                }
                            }
                            fta_tab.Close();
                            // The SQL path closes both the linkage reader and the connection
                            // before the empty-list check.
                            sqlcon.CloseConnection();
                        }
                        if (lnk.clb_FTA.Items.Count == 0)
                        {
                            lnk.label2.Location = new Point(20, 49);
                            lnk.label2.Text = "* All FTAs are linked to this FMEA and no more FTAs are available for check-in";
                            lnk.label2.Visible = true;
                            lnk.label2.BringToFront();
                            lnk.btn_DFMEApdiagfindnow.Enabled = false;
                            lnk.btn_DFMEApdiagshowall.Enabled = false;
                            lnk.btn_save.Enabled = false;
                            lnk.btn_saveanclose.Enabled = false; ;
                        }
                    }
                    if (atype == 3)
                    {
                        // The Process ETA branch is the same code as the Design ETA branch, with
                        // linktype 2 and clb_ETA.
                        linktype = 2;
                        lnk.groupBox1.Text = "Process FMEA Attachments : List of ETAs";
                        lnk.clb_PDPFC.Visible = false;
                        lnk.clb_FTA.Visible = false;
                        lnk.clb_BDCP.Visible = false;
                        lnk.clb_ETA.Dock = DockStyle.Fill;
                        lnk.clb_ETA.Items.Clear();
                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            OleDbDataReader etareader = con.Read_AllFEB(linktype);
                            while (etareader.Read())
                            {
                                lnk.clb_ETA.Items.Add(ReplaceUnderscore_SingleQuotes(etareader["Name"].ToString()));
                            }
                            OleDbDataReader eta_tab = con.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            while (eta_tab.Read())
                            {
                                for (int j = 0; j < lnk.clb_ETA.Items.Count; j++)
                                {
                                    int fEBID = con.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_ETA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(eta_tab["FEBID"]))
                                        lnk.clb_ETA.Items.RemoveAt(j);
                                }
                            }
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlDataReader etareader = sqlcon.Read_AllFEB(linktype);
                            while (etareader.Read())
                            {
                                lnk.clb_ETA.Items.Add(ReplaceUnderscore_SingleQuotes(etareader["Name"].ToString()));
                            }
                            etareader.Close();
                            SqlDataReader eta_tab = sqlcon.Read_AllFEBLinkage(Convert.ToInt32(FMEAWindows.Properties.Settings.Default.FmeaID));
                            DataTable dtR = new DataTable();
                            dtR.Load(eta_tab);
                            foreach (DataRow dr in dtR.Rows)
                            {
                                for (int j = 0; j < lnk.clb_ETA.Items.Count; j++)
                                {
                                    int fEBID = sqlcon.getFEBID(ReplaceSingleQuotes_Underscore(lnk.clb_ETA.Items[j].ToString()), linktype);
                                    if (fEBID == Convert.ToInt32(dr["FEBID"]))
                                        lnk.clb_ETA.Items.RemoveAt(j);
                                }
                            }
                            eta_tab.Close();
                        }
                        // An empty ETA list leaves the dialog read-only with the ETA notice.
                        if (lnk.clb_ETA.Items.Count == 0)
                        {
                            lnk.label2.Location = new Point(20, 49);
                            lnk.label2.Text = "* All ETAs are linked to this FMEA and no more ETAs are available for check-in";
                            lnk.label2.Visible = true;
                            lnk.label2.BringToFront();
                            lnk.btn_DFMEApdiagfindnow.Enabled = false;
                            lnk.btn_DFMEApdiagshowall.Enabled = false;
                            lnk.btn_save.Enabled = false;
                            lnk.btn_saveanclose.Enabled = false; ;
                        }
                    }
                    if (atype == 4)
                    {
                        // Identical to the Design Attachments branch apart from the icon on the
                        // error message. MessageBoxIcon.Hand and MessageBoxIcon.Error have the
                        // same value, so the message box looks the same.
                        attachFlag = true;
                        try
                        {
                            setPathValues();
                            if (FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath.ToString() == "\\")
                            {
                                MessageBox.Show("Please set the path to upload FMEA attachment documents.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                frmAdminSettings admin = new frmAdminSettings(this.IscloudLogin);
                                admin.MdiParent = Form.ActiveForm;
                                admin.Show();
                                admin.BringToFront();
                                admin.Dock = DockStyle.Fill;
                                admin.tcAdminSettings.SelectedIndex = 2;
                            }
                            else
                            {
                                DialogResult copy = DialogResult.None;
                                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                                {
                                    frmCheckInDocs check = new frmCheckInDocs(openFileDialog1.FileName, this.IscloudLogin);
                                    check.Text = "Check-in FMEA attachment documents";
                                    copy = check.ShowDialog();
                                    if (copy == DialogResult.OK)
                                    {
                                        System.IO.FileInfo fi = new System.IO.FileInfo(openFileDialog1.FileName.ToString());
                                        string fname = fi.Name;
                                        if (!fi.Exists)
                                            System.IO.File.Copy(openFileDialog1.FileName.ToString(), FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + fname);
                                        else
                                        {
                                            if (frmCheckInDocs.duplicateflag)
                                                System.IO.File.Copy(openFileDialog1.FileName.ToString(), FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + frmCheckInDocs.name);
                                            else
                                            {
                                                System.IO.File.Delete(FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + fname);
                                                System.IO.File.Copy(openFileDialog1.FileName.ToString(), FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath + fname);
                                            }
                                        }
                                        // The database row again depends only on duplicateflag,
                                        // whatever the copy branch above was.
                                        if (frmCheckInDocs.duplicateflag)
                                        {
                                            if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                            {
                                                OleDbCommand cmd_ins = con.insertFmeaAttach(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), frmCheckInDocs.name, check.txtComments.Text, 0);
                                                cmd_ins.ExecuteNonQuery();
                                                con.CloseConnection();
                                            }
                                            else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                            {
                                                SqlCommand cmd_ins = sqlcon.insertFmeaAttach(int.Parse(FMEAWindows.Properties.Settings.Default.FmeaID.ToString()), frmCheckInDocs.name, check.txtComments.Text, 0);
                                                cmd_ins.ExecuteNonQuery();
                                                sqlcon.CloseConnection();
                                            }
                                        }
                                        frmFMEATree_Load(sender, e);
                                        tv_linkage.ResetText();
                                    }

                                }
                            }
                        }
                        catch (Exception) { MessageBox.Show("Folder not found. Please verify the path '" + FMEAWindows.Properties.Settings.Default.FmeaAttachUploadPath.ToString() + "'.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
                    }
                }
                // Only the list categories, or unmatched text, reach the dialog here. An OK result
                // refreshes the form the same way as the attachment path; any other result skips
                // the refresh.
                if (!attachFlag)
                {
                    if (lnk.ShowDialog() == DialogResult.OK)
                    {
                        frmFMEATree_Load(sender, e);
                        tv_linkage.ResetText();
                    }
                }
            }
            catch (Exception lnkEx)
            {
                // removemasterentry runs before the message for every exception that reaches here,
                // including those raised while the lists were being filled.
                removemasterentry();
                MessageBox.Show(lnkEx.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
