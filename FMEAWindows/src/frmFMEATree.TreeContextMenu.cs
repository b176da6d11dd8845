/*
 * Builds the FMEA tree's right-click menu, forwards several of its entries to toolbar handlers,
 * and imports process steps from a linked process flow chart. tvFMEA_MouseClick reads three
 * settings to choose between no menu, an explore-only menu and a full editing menu. The editing
 * menu's entries depend on the selected node's level and on the FMEA type text in txt_FMEAtype.
 * importfrompfc_Click shows a picker until the checked step ids are new, then stores each step,
 * adds it as a top-level node and renumbers display order. Database work has parallel AccessDB
 * (con) and SqlDB (sqlcon) branches.
 */
using System; 
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Point = System.Drawing.Point;

namespace FMEAWindows
{
    public partial class frmFMEATree : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only the right button acts; other buttons fall to the default case. The menu is chosen
        /// from tvFMEA.SelectedNode, not from the node under the pointer, so it reflects whichever
        /// node is selected when the click arrives. Each click builds a new ContextMenuStrip and a
        /// full set of items, and wires handlers to all of them. Only the subset for the node's
        /// level is added before the strip is shown at the click point. That point is in tvFMEA's
        /// client coordinates because the event comes from tvFMEA.
        /// </summary>
        private void tvFMEA_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Right:
                    // When chkvieworeditclick is set, a right-click produces no menu at all; the
                    // checks below run only when it is cleared.
                    if (!Properties.Settings.Default.chkvieworeditclick)
                    {
                        // DemoMode sends the click to the explore-only menu in the outer else
                        // branch further down.
                        if (!Properties.Settings.Default.DemoMode)
                        {
                            // PriviViewOnly gives the same explore-only menu as demo mode; only
                            // with both settings cleared is the full editing menu built.
                            if (!Properties.Settings.Default.PriviViewOnly)
                            {
                                ContextMenuStrip menu = new ContextMenuStrip();

                                Image img;

                                // Both items start as blank entries so the Click wiring below
                                // never works on null. If the type text is neither 'Design FMEA'
                                // nor 'Process FMEA', they stay unlabelled and ItemFlag keeps its
                                // previous value.
                                ToolStripMenuItem pasteitems = new ToolStripMenuItem();
                                ToolStripMenuItem additems = new ToolStripMenuItem();
                                if (txt_FMEAtype.Text == "Design FMEA")
                                {
                                    // ItemFlag is a form field set as a side effect of opening the
                                    // menu: true for a design FMEA, false for a process FMEA, and
                                    // it keeps that value after the menu closes.
                                    ItemFlag = true;
                                    // Icons are fetched from the resources by name; GetObject
                                    // returns null for an unknown name, which leaves the entry
                                    // without an image rather than failing.
                                    img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("itemdesc");
                                    additems = new ToolStripMenuItem("Add Item", img);
                                    // imglstTree supplies icons by position: index 0 for the item
                                    // paste entries, 11 and 12 for Move Up and Move Down, and 13
                                    // and 14 for Expand and Collapse. Reordering that image list
                                    // therefore changes these icons.
                                    img = imglstTree.Images[0];
                                    pasteitems = new ToolStripMenuItem("Paste List of Items from MS Excel", img);
                                }
                                else if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    ItemFlag = false;
                                    img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("processstep");
                                    additems = new ToolStripMenuItem("Add Process Step", img);
                                    img = imglstTree.Images[0];
                                    pasteitems = new ToolStripMenuItem("Paste List of Process Steps from MS Excel", img);
                                }
                                // Handlers are attached whatever the type text, so even a blank
                                // item still opens AddItem_Process_Click or the Excel paste
                                // handler when clicked.
                                additems.Click += new EventHandler(AddItem_Process_Click);
                                pasteitems.Click += new EventHandler(PasteItems_ProcessStepsExcel_Click);


                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("functiondesc");
                                ToolStripMenuItem addfunction = new ToolStripMenuItem("Add Function", img);
                                addfunction.Click += new EventHandler(AddFunction_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("requirementdesc");
                                ToolStripMenuItem addrequirement = new ToolStripMenuItem("Add Requirement", img);
                                addrequirement.Click += new EventHandler(AddReq_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("failuremodedesc");
                                ToolStripMenuItem addfailuremode = new ToolStripMenuItem("Add Failure Mode", img);
                                addfailuremode.Click += new EventHandler(AddFM_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");
                                // Two entries carry this caption. addexplore, wired to
                                // AddExplore_Click, is offered on level 3 nodes; showeffect below,
                                // wired to showeffect_Click, is the only entry on level 4 nodes.
                                ToolStripMenuItem addexplore = new ToolStripMenuItem("Show Effects and Causes", img);
                                addexplore.Click += new EventHandler(AddExplore_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pastefunctionlist");
                                ToolStripMenuItem pastefunctions = new ToolStripMenuItem("Paste List of Functions from MS Excel", img);
                                pastefunctions.Click += new EventHandler(PasteFunctionsExcel_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pasterequirmentlist");
                                ToolStripMenuItem pasterequirements = new ToolStripMenuItem("Paste List of Requirements from MS Excel", img);
                                pasterequirements.Click += new EventHandler(PasteRequirementsExcel_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pastefailuremodelist");
                                ToolStripMenuItem pastefailuremodes = new ToolStripMenuItem("Paste List of Failure Modes from MS Excel", img);
                                pastefailuremodes.Click += new EventHandler(PasteFailureModesExcel_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("copybranch");
                                ToolStripMenuItem copybranch = new ToolStripMenuItem("Copy Branch", img);
                                copybranch.Click += new EventHandler(copyBranch_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pastebranch");
                                ToolStripMenuItem pastebranch = new ToolStripMenuItem("Paste Branch", img);
                                pastebranch.Click += new EventHandler(pasteSpecialBranch_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("editbranch");
                                ToolStripMenuItem editbranch = new ToolStripMenuItem("Edit Branch", img);
                                editbranch.Click += new EventHandler(editbranch_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("deletebranch");
                                ToolStripMenuItem deletebranch = new ToolStripMenuItem("Delete Branch", img);
                                deletebranch.Click += new EventHandler(deletebranch_Click);


                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("importformpfc");
                                ToolStripMenuItem importfrompfc = new ToolStripMenuItem("Import from Process Flow Chart", img);
                                importfrompfc.Click += new EventHandler(importfrompfc_Click);

                                img = imglstTree.Images[0];
                                ToolStripMenuItem importfromcp = new ToolStripMenuItem("Import from Control Plan", img);
                                importfromcp.Click += new EventHandler(importfromcp_Click);

                                img = imglstTree.Images[11];
                                ToolStripMenuItem moveup = new ToolStripMenuItem("Move Up", img);
                                moveup.Click += new EventHandler(moveup_Click);

                                img = imglstTree.Images[12];
                                ToolStripMenuItem movedown = new ToolStripMenuItem("Move Down", img);
                                movedown.Click += new EventHandler(movedown_Click);

                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");
                                ToolStripMenuItem showeffect = new ToolStripMenuItem("Show Effects and Causes", img);
                                showeffect.Click += new EventHandler(showeffect_Click);


                                img = imglstTree.Images[13];
                                ToolStripMenuItem expand = new ToolStripMenuItem("Expand", img);
                                expand.Click += new EventHandler(nodeexpand_Click);

                                img = imglstTree.Images[14];
                                ToolStripMenuItem collapse = new ToolStripMenuItem("Collapse", img);
                                collapse.Click += new EventHandler(nodecollapse_Click);

                                // Holds the clipboard text read in whichever level branch runs.
                                // Only its emptiness is tested, so any non-empty text enables the
                                // paste entries without its layout being checked here.
                                string st = "";



                                // Nodes[0] is itself a level 0 node, so this test must come before
                                // the Level == 0 branch. The first top-level node gets only add,
                                // paste or import, and expand/collapse entries, never edit,
                                // delete, copy or move. The captions assigned in later branches
                                // mark level 0 as item or process step, 1 as function, 2 as
                                // requirement and 3 as failure mode.
                                if (tvFMEA.SelectedNode.Equals(tvFMEA.Nodes[0]))
                                {
                                    // A design FMEA offers pasting items from the clipboard; any
                                    // other type text gets Import from Process Flow Chart in that
                                    // place.
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        menu.Items.Add(additems);
                                        menu.Items.Add(new ToolStripSeparator());
                                        menu.Items.Add(pasteitems);
                                        menu.Items.Add(new ToolStripSeparator());
                                        menu.Items.Add(expand);
                                        menu.Items.Add(collapse);

                                    }
                                    else
                                    {
                                        menu.Items.Add(additems);
                                        menu.Items.Add(new ToolStripSeparator());
                                        menu.Items.Add(importfrompfc);
                                        menu.Items.Add(new ToolStripSeparator());
                                        menu.Items.Add(expand);
                                        menu.Items.Add(collapse);
                                    }
                                    // Clipboard.GetText can throw, for example when another
                                    // program holds the clipboard or the thread is not STA; any
                                    // exception simply disables pasting. pasteitems is also
                                    // enabled here when the process branch above did not add it,
                                    // which has no visible effect.
                                    try
                                    {
                                        st = Clipboard.GetText();
                                        if (st.Equals(string.Empty))
                                        {
                                            pasteitems.Enabled = false;
                                        }
                                        else
                                        {
                                            pasteitems.Enabled = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        pasteitems.Enabled = false;
                                    }
                                }
                                else if (tvFMEA.SelectedNode.Level == 0)
                                {
                                    menu.Items.Add(additems);
                                    menu.Items.Add(addfunction);
                                    menu.Items.Add(new ToolStripSeparator());
                                    // Captions of the shared branch entries are renamed per level;
                                    // with an unrecognised type text they keep their generic
                                    // 'Branch' captions at this level.
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        menu.Items.Add(pasteitems);
                                        editbranch.Text = "Edit Item";
                                        deletebranch.Text = "Delete Item";
                                        copybranch.Text = "Copy Item Branch";
                                        pastebranch.Text = "Paste Item Branch";
                                    }
                                    menu.Items.Add(pastefunctions);
                                    menu.Items.Add(new ToolStripSeparator());

                                    // Both paste entries follow the same rule: enabled only for
                                    // non-empty clipboard text, and disabled on an empty clipboard
                                    // or on any exception.
                                    try
                                    {
                                        st = Clipboard.GetText();
                                        if (st.Equals(string.Empty))
                                        {
                                            pasteitems.Enabled = false;
                                            pastefunctions.Enabled = false;
                                        }
                                        else
                                        {
                                            pastefunctions.Enabled = true;
                                            pasteitems.Enabled = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        pasteitems.Enabled = false;
                                        pastefunctions.Enabled = false;
                                    }
                                    // For a process FMEA the import entry follows the paste
                                    // entries with its own separator, and the branch captions name
                                    // a process step.
                                    if (txt_FMEAtype.Text == "Process FMEA")
                                    {
                                        menu.Items.Add(importfrompfc);
                                        menu.Items.Add(new ToolStripSeparator());
                                        editbranch.Text = "Edit Process Step";
                                        deletebranch.Text = "Delete Process Step";
                                        copybranch.Text = "Copy Process Step Branch";
                                        pastebranch.Text = "Paste Process Step Branch";
                                    }
                                    menu.Items.Add(copybranch);
                                    menu.Items.Add(pastebranch);
                                    menu.Items.Add(editbranch);
                                    menu.Items.Add(deletebranch);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(moveup);
                                    menu.Items.Add(movedown);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(expand);
                                    menu.Items.Add(collapse);

                                }
                                else if (tvFMEA.SelectedNode.Level == 1)
                                {
                                    menu.Items.Add(addfunction);
                                    menu.Items.Add(addrequirement);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(pastefunctions);
                                    menu.Items.Add(pasterequirements);
                                    menu.Items.Add(new ToolStripSeparator());

                                    try
                                    {
                                        st = Clipboard.GetText();
                                        if (st.Equals(string.Empty))
                                        {
                                            pasterequirements.Enabled = false;
                                            pastefunctions.Enabled = false;
                                        }
                                        else
                                        {
                                            pastefunctions.Enabled = true;
                                            pasterequirements.Enabled = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        pasterequirements.Enabled = false;
                                        pastefunctions.Enabled = false;
                                    }
                                    // Captions are set on the shared items before they are added;
                                    // the same four branch entries appear on levels 0 to 3 under
                                    // level-specific names.
                                    editbranch.Text = "Edit Function";
                                    deletebranch.Text = "Delete Function";
                                    copybranch.Text = "Copy Function Branch";
                                    pastebranch.Text = "Paste Function Branch";
                                    menu.Items.Add(copybranch);
                                    menu.Items.Add(pastebranch);
                                    menu.Items.Add(editbranch);
                                    menu.Items.Add(deletebranch);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(moveup);
                                    menu.Items.Add(movedown);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(expand);
                                    menu.Items.Add(collapse);
                                }
                                else if (tvFMEA.SelectedNode.Level == 2)
                                {
                                    menu.Items.Add(addrequirement);
                                    menu.Items.Add(addfailuremode);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(pasterequirements);
                                    menu.Items.Add(pastefailuremodes);
                                    menu.Items.Add(new ToolStripSeparator());

                                    try
                                    {
                                        st = Clipboard.GetText();
                                        if (st.Equals(string.Empty))
                                        {
                                            pasterequirements.Enabled = false;
                                            pastefailuremodes.Enabled = false;
                                        }
                                        else
                                        {
                                            pastefailuremodes.Enabled = true;
                                            pasterequirements.Enabled = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        pasterequirements.Enabled = false;
                                        pastefailuremodes.Enabled = false;
                                    }
                                    editbranch.Text = "Edit Requirement";
                                    deletebranch.Text = "Delete Requirement";
                                    copybranch.Text = "Copy Requirement Branch";
                                    pastebranch.Text = "Paste Requirement Branch";
                                    menu.Items.Add(copybranch);
                                    menu.Items.Add(pastebranch);
                                    menu.Items.Add(editbranch);
                                    menu.Items.Add(deletebranch);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(moveup);
                                    menu.Items.Add(movedown);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(expand);
                                    menu.Items.Add(collapse);
                                }
                                else if (tvFMEA.SelectedNode.Level == 3)
                                {
                                    menu.Items.Add(addfailuremode);
                                    menu.Items.Add(addexplore);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(pastefailuremodes);
                                    menu.Items.Add(new ToolStripSeparator());

                                    try
                                    {
                                        st = Clipboard.GetText();
                                        // Only the failure mode paste entry depends on the
                                        // clipboard at this level.
                                        if (st.Equals(string.Empty))
                                            pastefailuremodes.Enabled = false;
                                        else
                                            pastefailuremodes.Enabled = true;

                                    }
                                    catch (Exception)
                                    {
                                        pastefailuremodes.Enabled = false;
                                    }
                                    editbranch.Text = "Edit Failure Mode";
                                    deletebranch.Text = "Delete Failure Mode";
                                    copybranch.Text = "Copy Failure Mode Branch";
                                    pastebranch.Text = "Paste Failure Mode Branch";
                                    menu.Items.Add(copybranch);
                                    menu.Items.Add(pastebranch);
                                    menu.Items.Add(editbranch);
                                    menu.Items.Add(deletebranch);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(moveup);
                                    menu.Items.Add(movedown);
                                    menu.Items.Add(new ToolStripSeparator());
                                    menu.Items.Add(expand);
                                    menu.Items.Add(collapse);
                                }
                                else if (tvFMEA.SelectedNode.Level == 4)
                                {
                                    menu.Items.Add(showeffect);
                                }
                                 // Shown even when no entry was added, for example for a node
                                 // deeper than level 4.
                                 menu.Show(tvFMEA, new Point(e.X, e.Y));
                            }

                            else
                            {
                                // View-only users get a single Explore Failure Mode entry, using
                                // the same handler as the editing menu, and only on level 3 nodes.
                                // On any other level the strip is shown with no items.
                                ContextMenuStrip menu = new ContextMenuStrip();
                                Image img;
                                img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");

                                ToolStripMenuItem addexplore = new ToolStripMenuItem("Explore Failure Mode", img);
                                addexplore.Click += new EventHandler(AddExplore_Click);
                                if (tvFMEA.SelectedNode.Level == 3)
                                {
                                    menu.Items.Add(addexplore);

                                }
                                 menu.Show(tvFMEA, new Point(e.X, e.Y));
                            }
                        }
                        else
                        {
                            // Demo mode builds the same explore-only menu as view-only mode.
                            ContextMenuStrip menu = new ContextMenuStrip();
                            Image img;
                            img = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");

                            ToolStripMenuItem addexplore = new ToolStripMenuItem("Explore Failure Mode", img);
                            addexplore.Click += new EventHandler(AddExplore_Click);
                            if (tvFMEA.SelectedNode.Level == 3)
                            {
                                menu.Items.Add(addexplore);

                            }
                             menu.Show(tvFMEA, new Point(e.X, e.Y));
                        }
                    }
                    break;
                default:
                    break;

            }
        }
        /// <summary>
        /// The menu's Expand and Collapse entries forward to the toolbar handlers, so they act on
        /// the whole tree rather than on the node that was right-clicked.
        /// </summary>
        private void nodecollapse_Click(object sender, EventArgs e)
        {
            btn_collapse_Click(sender, e);
        }
        private void nodeexpand_Click(object sender, EventArgs e)
        {
            btn_Expand_Click(sender, e);
        }
        private void btn_collapse_Click(object sender, EventArgs e)
        {
            tvFMEA.CollapseAll();
        }
        private void btn_Expand_Click(object sender, EventArgs e)
        {
            tvFMEA.ExpandAll();
        }
        /// <summary>
        /// Runs the toolbar explore handler only when the selected node is on level 4 and its text
        /// contains the marker phrase; for any other node this entry does nothing.
        /// </summary>
        private void showeffect_Click(object sender, EventArgs e)
        {
            if (tvFMEA.SelectedNode.Level == 4)
                if (tvFMEA.SelectedNode.Text.Contains("Double Click to Goto Effects and Causes"))
                    tsbtnExplore_Click(sender, e);
        }
        /// <summary>
        /// Forwards with the menu item as sender; the move itself is done by btn_movedown_Click.
        /// </summary>
        private void movedown_Click(object sender, EventArgs e)
        {
            btn_movedown_Click(sender, e);
        }
        private void moveup_Click(object sender, EventArgs e)
        {
            btn_moveup_Click(sender, e);
        }
        private void importfromcp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Imports checked process steps from a flow chart linked to this FMEA. The first loop
        /// gathers a valid selection. The code after it writes each selected step as a new item and
        /// a new top-level node, then rewrites the display order of every top-level node after
        /// Nodes[0]. Any exception ends in removemasterentry and an error box; tree nodes already
        /// inserted stay in the tree.
        /// </summary>
        private void importfrompfc_Click(object sender, EventArgs e)
        {  
            try
            {
                bool isEmpty = false;
                frmPFCImport frmpfcimp;
                // Each pass builds a new picker form and re-reads the chart list, so a rejected
                // selection is replaced by a fresh dialog. The loop returns when no linked chart
                // exists or the dialog is not confirmed with OK. It breaks once no checked step id
                // is already in the FMEA, and only the break reaches the import code.
                for (; ; )
                {
                    isEmpty = false;
                    frmpfcimp = new frmPFCImport(IscloudLogin);
                    frmpfcimp.importname = "PFC";
                    frmpfcimp.label1.Text = "List of Process Flow Chart :";
                    // cnt counts a chart's linkage rows whose FMEAID equals this form's FMEAID,
                    // and a chart is listed only when cnt is above zero. Example: a chart linked
                    // to FMEAs 4 and 9 gives cnt 1 with FMEAID 9 and is listed; with FMEAID 5 it
                    // gives 0 and is skipped.
                    int cnt = 0;
                    // The Database setting selects the provider. Any value other than AccessDB or
                    // SqlDB fills nothing, leaves isEmpty false and goes on to show the picker.
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbDataReader r = con.Read_AllPFCName();
                        // index counts the rows added since the clear, so Rows[index] is the row
                        // just added; skipped charts do not advance it.
                        int index = 0;
                        frmpfcimp.dgvpfc.Rows.Clear();
                        while (r.Read())
                        {
                            cnt=0;
                            // The chart id for the linkage query is looked up by name, while the
                            // row Tag below stores the PFCID column of the same record.
                            int pfcid = con.getPFID(r["PFCName"].ToString());
                            OleDbDataReader rdrpfc = con.Read_PFCLinkage(pfcid);
                            while (rdrpfc.Read())
                            {
                                if (Convert.ToInt32(rdrpfc["FMEAID"]) == FMEAID)
                                    cnt++;
                            }
                            if (cnt > 0)
                            {
                                frmpfcimp.dgvpfc.Rows.Add();
                                // Names are shown after ReplaceUnderscore_SingleQuotes; the
                                // inserts later pass their text through
                                // ReplaceSingleQuotes_Underscore before writing.
                                frmpfcimp.dgvpfc.Rows[index].Cells["dgv_pfcname"].Value = ReplaceUnderscore_SingleQuotes(r["PFCName"].ToString());
                                // An empty display id or product description is written as an
                                // empty string, so every listed row has all three cells set.
                                if (r["PFCDispID"].ToString() != string.Empty)
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_idnumber"].Value = Convert.ToString(r["PFCDispID"]);

                                else
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_idnumber"].Value = "";

                                if (r["ProductDesc"].ToString() != string.Empty)
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_proddesc"].Value = Convert.ToString(r["ProductDesc"]);
                                else
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_proddesc"].Value = "";

                                // The row Tag carries the chart's PFCID as a string.
                                frmpfcimp.dgvpfc.Rows[index].Tag = Convert.ToString(r["PFCID"]);
                                index++;
                            }


                        }
                        // With no linked chart, the user is told to attach one under Linkages.
                        // isEmpty then makes this pass return after the connection is closed.
                        if (frmpfcimp.dgvpfc.Rows.Count == 0)
                        {
                            isEmpty = true;
                            MessageBox.Show("Import can not be completed.\nAttach Process Flow Chart in the 'Linkages' menu and then continue.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        // The chart list is loaded fully into a DataTable before the loop, so no
                        // chart reader stays open while each linkage query runs; each linkage
                        // reader is closed after counting. Otherwise this branch fills the grid
                        // exactly as the AccessDB branch does.
                        SqlDataReader r = sqlcon.Read_AllPFCName();
                        DataTable ds = new DataTable();
                        ds.Load(r);
                        int index = 0;
                        frmpfcimp.dgvpfc.Rows.Clear();
                        foreach (DataRow dc in ds.Rows)
                        {
                            cnt = 0;
                            int pfcid = sqlcon.getPFID(dc["PFCName"].ToString());
                            SqlDataReader rdrpfc = sqlcon.Read_PFCLinkage(pfcid);
                            while (rdrpfc.Read())
                            {
                                if (Convert.ToInt32(rdrpfc["FMEAID"]) == FMEAID) cnt++;
                            }
                            rdrpfc.Close();
                            if (cnt > 0)
                            {
                                frmpfcimp.dgvpfc.Rows.Add();
                                frmpfcimp.dgvpfc.Rows[index].Cells["dgv_pfcname"].Value = ReplaceUnderscore_SingleQuotes(dc["PFCName"].ToString());
                                if (dc["PFCDispID"].ToString() != string.Empty)
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_idnumber"].Value = Convert.ToString(dc["PFCDispID"]);

                                else
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_idnumber"].Value = "";

                                if (dc["ProductDesc"].ToString() != string.Empty)
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_proddesc"].Value = Convert.ToString(dc["ProductDesc"]);
                                else
                                    frmpfcimp.dgvpfc.Rows[index].Cells["dgv_proddesc"].Value = "";

                                frmpfcimp.dgvpfc.Rows[index].Tag = Convert.ToString(dc["PFCID"]);
                                index++;
                            }
                        }
                        if (frmpfcimp.dgvpfc.Rows.Count == 0)
                        {
                            isEmpty = true;
                            MessageBox.Show("Import can not be completed.\nAttach Process Flow Chart in the 'Linkages' menu and then continue.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        
                        sqlcon.CloseConnection();
                    }
                    if (isEmpty)
                    {
                        return;
                    }
                    else
                    {
                        // Any result other than OK abandons the import with nothing written.
                        if (frmpfcimp.ShowDialog() == DialogResult.OK)
                        {
                            bool bl = false;
                            // Every checked row of dgvpfcdata is checked before anything is
                            // written. dgv_chk converts to 1 for a ticked check box, while a null
                            // cell converts to 0 and counts as unchecked. The scan stops at the
                            // first step id already present.
                            for (int i = 0; i < frmpfcimp.dgvpfcdata.Rows.Count; i++)
                            {
                                if (Convert.ToInt32(frmpfcimp.dgvpfcdata.Rows[i].Cells["dgv_chk"].Value) == 1)
                                {
                                    string globalStr = frmpfcimp.dgvpfcdata.Rows[i].Cells["dgv_processstepid"].Value.ToString();
                                    int pcnt = 0;

                                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                    {
                                        // pcnt counts steps with the same id already stored under
                                        // the FmeaID setting, the same FMEA the inserts below use;
                                        // the chart listing above filtered by the FMEAID field
                                        // instead.
                                        pcnt = con.getSameProcessstepCnt(int.Parse(Properties.Settings.Default.FmeaID.ToString()), Convert.ToString(globalStr));
                                        con.CloseConnection();
                                    }
                                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                    {
                                        pcnt = sqlcon.getSameProcessstepCnt(int.Parse(Properties.Settings.Default.FmeaID.ToString()), Convert.ToString(globalStr));
                                        sqlcon.CloseConnection();
                                    }
                                    if (pcnt > 0)
                                    {
                                        bl = true; break;
                                    }
                                }
                            }
                            // A duplicate shows the message and the loop runs again with a fresh
                            // dialog. Without duplicates the loop ends with frmpfcimp still
                            // holding the confirmed selection.
                            if (bl)
                            {
                                MessageBox.Show("Process step id & Process Description can not be imported.Some duplicate entries found in Process step id(s).\nSelect the unique process step id(s) to import.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
  
                 // Rows are walked from last to first because each new node is inserted just after
                 // the selected node, and inserting in reverse keeps grid order. Example: checked
                 // rows A, B, C with the selected node at index 0 insert C at 1, then B at 1, then
                 // A at 1, giving A, B, C at 1, 2, 3.
                 for (int i = frmpfcimp.dgvpfcdata.Rows.Count - 1; i >= 0; i--)
                {

                    if (Convert.ToInt32(frmpfcimp.dgvpfcdata.Rows[i].Cells["dgv_chk"].Value) == 1)
                    {
                        string globalStr = frmpfcimp.dgvpfcdata.Rows[i].Cells["dgv_processstepid"].Value.ToString();
                        string itemStr = frmpfcimp.dgvpfcdata.Rows[i].Cells["dgv_processdesc"].Value.ToString();
                        // The id and description are trimmed before being stored and used in the
                        // node caption.
                        globalStr = globalStr.Trim();itemStr = itemStr.Trim();


                        if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                        {
                            // Each step becomes a new item row under the FmeaID setting, with
                            // description and step id passed through
                            // ReplaceSingleQuotes_Underscore; the connection is closed after every
                            // insert.
                            OleDbCommand cmd = con.insertNewItem(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemStr), 0, ReplaceSingleQuotes_Underscore(globalStr));
                            cmd.ExecuteNonQuery();
                            con.CloseConnection();
                        }
                        else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                        {
                            SqlCommand cmd = sqlcon.insertNewItem(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(itemStr), 0, ReplaceSingleQuotes_Underscore(globalStr));
                            cmd.ExecuteNonQuery();
                            sqlcon.CloseConnection();
                        }
                        // The caption is 'id : description', for example '20 : Weld frame'; when
                        // the id is empty, the caption stays empty.
                        TreeNode newitemnode = new TreeNode();
                        if (globalStr != "")
                            newitemnode.Text = globalStr + " : " + itemStr;
                        newitemnode.ExpandAll();
                        // Inserted as a top-level node whose key and text are both the caption,
                        // with image 5 for both the normal and the selected state.
                        tvFMEA.Nodes.Insert(tvFMEA.SelectedNode.Index + 1, newitemnode.Text, newitemnode.Text, 5, 5);
                        // The new node is found by caption among the top-level nodes and tagged
                        // with the id from getMaxItemID, read right after the insert. Every
                        // top-level node whose caption equals the new one receives that value.
                        foreach (TreeNode nc in tvFMEA.Nodes)
                        {
                            if (nc.Text == newitemnode.Text)
                            {
                                if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                                    nc.Tag = Convert.ToInt32(con.getMaxItemID());
                                else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                                    nc.Tag = Convert.ToInt32(sqlcon.getMaxItemID());
                            }
                        }
                    }
                }
                // Renumbers every top-level node from index 1 on, skipping Nodes[0], so stored
                // display order matches tree position. The step id is the trimmed text before the
                // first ':'. For example, '20 : Weld frame' at index 3 sets step '20' to order 3,
                // and a caption without ':' is used whole.
                for (int t = 1; t < tvFMEA.Nodes.Count; t++)
                {
                    string ptext = tvFMEA.Nodes[t].Text;
                    string[] pdesc = null;
                    char[] del = { ':' };
                    pdesc = ptext.Split(del);
                    string p = pdesc[0].ToString();
                    p = p.Trim();
                    if (FMEAWindows.Properties.Settings.Default.Database == "AccessDB")
                    {
                        OleDbCommand cmd = con.updateProcessDisplayOrder(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(p), t);
                        cmd.ExecuteNonQuery();
                        con.CloseConnection();
                    }
                    else if (FMEAWindows.Properties.Settings.Default.Database == "SqlDB")
                    {
                        SqlCommand cmd = sqlcon.updateProcessDisplayOrder(int.Parse(Properties.Settings.Default.FmeaID.ToString()), ReplaceSingleQuotes_Underscore(p), t);
                        cmd.ExecuteNonQuery();
                        sqlcon.CloseConnection();
                    }
                }                
            }
            catch (Exception ex)
            {
                // Any failure in listing, checking, inserting or renumbering lands here;
                // removemasterentry runs before the error text is shown.
                removemasterentry();
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
