/*
 * Handles keys and clicks on the FMEA tree and on the document linkage tree of the FMEA form. The
 * menu key on the FMEA tree builds a context menu whose entries depend on the view-or-edit, demo
 * and view-only settings, on the FMEA type and on the depth of the selected node. Enter on an
 * effects-and-causes placeholder resolves a chain of database IDs and replaces this form with the
 * effects and causes form. The linkage tree gets matching menus by right click or menu key, and
 * these route to the same button handlers that open, unlink or check in documents. Move up and
 * move down reorder a node among its siblings and write the whole sibling order back through the
 * connection that the Database setting selects.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.Data.SqlClient;
using FMEAWindows.Properties;

namespace FMEAWindows
{
    public partial class frmFMEATree : System.Windows.Forms.Form
    {
        /// <summary>
        /// Three keys are checked one after another, each with its own if: the menu key, Enter and
        /// F2. They do not exclude each other in code, but a key event carries one key code, so at
        /// most one branch runs for a press. Each branch works on tvFMEA.SelectedNode.
        /// </summary>
        private void tvFMEA_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Any exception from the menu key or F2 branches ends up here and is shown with the
            // application title and an error icon. The Enter branch has its own catch inside.
            try
            {
                // Keys.Apps is the Windows application (menu) key. It opens the same menus a right click
                // would.
                if (e.KeyCode == Keys.Apps) //For menu key
                {
                    // When this setting is on, the menu key opens no menu at all.
                    if (!Settings.Default.chkvieworeditclick)
                    {

                        // In demo mode the outer else below builds the same explore-only menu that
                        // view-only users get.
                        if (!Settings.Default.DemoMode)
                        {
                            // Full editing menus are built only outside demo mode and for users
                            // who are not view-only. Everyone else gets only the explore entry on
                            // failure modes.
                            if (!Settings.Default.PriviViewOnly)
                            {
                                // The menu and all its items are new on every key press. Nothing
                                // is kept between presses, so the caption changes made further
                                // down last only for this one menu.
                                ContextMenuStrip mymnuFMEA1 = new ContextMenuStrip();
                                Image imgAddItem;

                                // These blank defaults are replaced only for Design and Process
                                // FMEA. For any other type they stay as items with no caption or
                                // image, but they still get click handlers below.
                                ToolStripMenuItem mnuiAddItem = new ToolStripMenuItem();
                                ToolStripMenuItem mnuiPasteitemlist = new ToolStripMenuItem();

                                // ItemFlag records whether the top level holds design items (true)
                                // or process steps (false). Any other FMEA type leaves both menu
                                // items unlabelled.
                                if (txt_FMEAtype.Text == "Design FMEA")
                                {
                                    ItemFlag = true;
                                    // The resource lookup returns an object that is cast to Image.
                                    // A missing resource gives null, and the menu item then simply
                                    // has no icon.
                                    imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("itemdesc");

                                    mnuiAddItem = new ToolStripMenuItem("Add Item", imgAddItem);

                                    // The paste entry uses image list slot 0 rather than a
                                    // resource image.
                                    imgAddItem = imglstTree.Images[0];

                                    mnuiPasteitemlist = new ToolStripMenuItem("Paste List of Items from MS Excel", imgAddItem);
                                }
                                else if (txt_FMEAtype.Text == "Process FMEA")
                                {
                                    ItemFlag = false;
                                    imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("processstep");

                                    mnuiAddItem = new ToolStripMenuItem("Add Process Step", imgAddItem);

                                    imgAddItem = imglstTree.Images[0];

                                    mnuiPasteitemlist = new ToolStripMenuItem("Paste List of Process Steps from MS Excel", imgAddItem);
                                }

                                // The handlers are attached after the type choice, so they bind to
                                // whichever items that choice left in place.
                                mnuiAddItem.Click += new EventHandler(AddItem_Process_Click);
                                mnuiPasteitemlist.Click += new EventHandler(PasteItems_ProcessStepsExcel_Click);

                                // The same local imgAddItem is reused for every entry. Each menu
                                // item keeps the image it was given at construction, so
                                // reassigning the variable does not change items already built.
                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("functiondesc");
                                ToolStripMenuItem mnuiAddFunc = new ToolStripMenuItem("Add Function", imgAddItem);
                                mnuiAddFunc.Click += new EventHandler(AddFunction_Click);


                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("requirementdesc");
                                ToolStripMenuItem mnuiAddRequirmnt = new ToolStripMenuItem("Add Requirement", imgAddItem);
                                mnuiAddRequirmnt.Click += new EventHandler(AddReq_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("failuremodedesc");
                                ToolStripMenuItem mnuiAddFM = new ToolStripMenuItem("Add Failure Mode", imgAddItem);
                                mnuiAddFM.Click += new EventHandler(AddFM_Click);

                                // This explore entry runs AddExplore_Click and is offered on
                                // failure modes.
                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");
                                ToolStripMenuItem mnuiExplore = new ToolStripMenuItem("Show Effects and Causes", imgAddItem);
                                mnuiExplore.Click += new EventHandler(AddExplore_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pastefunctionlist");
                                ToolStripMenuItem mnuiPasteflist = new ToolStripMenuItem("Paste List of Functions from MS Excel", imgAddItem);
                                mnuiPasteflist.Click += new EventHandler(PasteFunctionsExcel_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pasterequirmentlist");
                                ToolStripMenuItem mnuiPasteReqlist = new ToolStripMenuItem("Paste List of Requirements from MS Excel", imgAddItem);
                                mnuiPasteReqlist.Click += new EventHandler(PasteRequirementsExcel_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pastefailuremodelist");
                                ToolStripMenuItem mnuiPasteFMlist = new ToolStripMenuItem("Paste List of Failure Modes from MS Excel", imgAddItem);
                                mnuiPasteFMlist.Click += new EventHandler(PasteFailureModesExcel_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("copybranch");
                                // Copy, paste, edit and delete start with generic captions. Each
                                // level branch below renames them before adding them.
                                ToolStripMenuItem mnuiCopyBranch = new ToolStripMenuItem("Copy Branch", imgAddItem);
                                mnuiCopyBranch.Click += new EventHandler(copyBranch_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("pastebranch");
                                ToolStripMenuItem mnuiPasteBranch = new ToolStripMenuItem("Paste Branch", imgAddItem);
                                mnuiPasteBranch.Click += new EventHandler(pasteSpecialBranch_Click);




                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("editbranch");
                                ToolStripMenuItem mnuiEditItem = new ToolStripMenuItem("Edit Branch", imgAddItem);
                                mnuiEditItem.Click += new EventHandler(editbranch_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("deletebranch");
                                ToolStripMenuItem mnuiDelete = new ToolStripMenuItem("Delete Branch", imgAddItem);
                                mnuiDelete.Click += new EventHandler(deletebranch_Click);

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("importformpfc");
                                ToolStripMenuItem mnuiImportpfc = new ToolStripMenuItem("Import from Process Flow Chart", imgAddItem);
                                mnuiImportpfc.Click += new EventHandler(importfrompfc_Click);

                                // Image list slots 11 to 14 must hold the up, down, expand and
                                // collapse icons.
                                imgAddItem = (Image)imglstTree.Images[11];
                                ToolStripMenuItem mnuiMoveUp = new ToolStripMenuItem("Move Up", imgAddItem);
                                mnuiMoveUp.Click += new EventHandler(moveup_Click);

                                imgAddItem = (Image)imglstTree.Images[12];
                                ToolStripMenuItem mnuiMoveDown = new ToolStripMenuItem("Move Down", imgAddItem);
                                mnuiMoveDown.Click += new EventHandler(movedown_Click);

                                // A second explore entry with the same caption runs
                                // showeffect_Click instead. It is offered only on the level 4
                                // placeholder nodes.
                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");
                                ToolStripMenuItem mnuiExploreEC = new ToolStripMenuItem("Show Effects and Causes", imgAddItem);
                                mnuiExploreEC.Click += new EventHandler(showeffect_Click);

                                imgAddItem = (Image)imglstTree.Images[13];
                                ToolStripMenuItem mnuiExpandAll = new ToolStripMenuItem("Expand", imgAddItem);
                                mnuiExpandAll.Click += new EventHandler(nodeexpand_Click);

                                imgAddItem = (Image)imglstTree.Images[14];
                                ToolStripMenuItem mnuiCollapseAll = new ToolStripMenuItem("Collapse", imgAddItem);
                                mnuiCollapseAll.Click += new EventHandler(nodecollapse_Click);


                                // The clipboard text is read only to decide whether the paste
                                // entries are enabled. The text itself is not passed on.
                                string strClipboard = "";

                                // The first root node is itself level 0, so this check must come
                                // before the Level == 0 branch or the root would get the full
                                // branch menu.
                                if (tvFMEA.SelectedNode.Equals(tvFMEA.Nodes[0]))
                                {
                                    // Any type other than Design FMEA takes the second layout.
                                    // That layout offers import from a process flow chart in place
                                    // of pasting a list of items.
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        mymnuFMEA1.Items.Add(mnuiAddItem);
                                        mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                        mymnuFMEA1.Items.Add(mnuiPasteitemlist);
                                        mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                        mymnuFMEA1.Items.Add(mnuiExpandAll);
                                        mymnuFMEA1.Items.Add(mnuiCollapseAll);
                                    }
                                    else
                                    {
                                        mymnuFMEA1.Items.Add(mnuiAddItem);
                                        mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                        mymnuFMEA1.Items.Add(mnuiImportpfc);
                                        mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                        mymnuFMEA1.Items.Add(mnuiExpandAll);
                                        mymnuFMEA1.Items.Add(mnuiCollapseAll);
                                    }
                                    // Clipboard.GetText can throw when another program holds the
                                    // clipboard. Paste is then disabled instead of failing the
                                    // whole menu.
                                    try
                                    {
                                        // Clipboard.GetText returns an empty string, not null,
                                        // when the clipboard holds no text. That makes the Equals
                                        // check the test for "nothing to paste".
                                        strClipboard = Clipboard.GetText();

                                        if (strClipboard.Equals(string.Empty))
                                            mnuiPasteitemlist.Enabled = false;
                                        else
                                            mnuiPasteitemlist.Enabled = true;
                                    }
                                    catch (Exception err)
                                    {
                                        // The exception is caught and dropped, so a locked
                                        // clipboard only greys out the paste entry.
                                        mnuiPasteitemlist.Enabled = false;
                                    }

                                }
                                else if (tvFMEA.SelectedNode.Level == 0)
                                {
                                    // Level 0 nodes after the first root are items or process
                                    // steps. They can add a sibling at the top level or a function
                                    // beneath themselves.
                                    mymnuFMEA1.Items.Add(mnuiAddItem);
                                    mymnuFMEA1.Items.Add(mnuiAddFunc);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    if (txt_FMEAtype.Text == "Design FMEA")
                                    {
                                        // The item paste entry appears here only for Design FMEA,
                                        // but the clipboard check below enables or disables it for
                                        // both types.
                                        mymnuFMEA1.Items.Add(mnuiPasteitemlist);
                                        // Copy, paste, edit and delete are shared menu items, so
                                        // their captions are reset for each level to name the node
                                        // type they act on.
                                        mnuiEditItem.Text = "Edit Item";
                                        mnuiDelete.Text = "Delete Item";
                                        mnuiCopyBranch.Text = "Copy Item Branch";
                                        mnuiPasteBranch.Text = "Paste Item Branch";
                                    }
                                    mymnuFMEA1.Items.Add(mnuiPasteflist);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    // Both paste entries are enabled or disabled together, based
                                    // on the same clipboard text.
                                    try
                                    {
                                        strClipboard = Clipboard.GetText();

                                        if (strClipboard.Equals(string.Empty))
                                        {
                                            mnuiPasteitemlist.Enabled = false;
                                            mnuiPasteflist.Enabled = false;
                                        }
                                        else
                                        {
                                            mnuiPasteflist.Enabled = true;
                                            mnuiPasteitemlist.Enabled = true;
                                        }
                                    }
                                    catch (Exception err)
                                    {
                                        mnuiPasteitemlist.Enabled = false;
                                        mnuiPasteflist.Enabled = false;
                                    }
                                    // Process FMEA steps can also be imported from the process
                                    // flow chart.
                                    if (txt_FMEAtype.Text == "Process FMEA")
                                    {
                                        // For Process FMEA the import entry and the step captions
                                        // are set here. This happens before the shared entries are
                                        // added, so the renamed captions are in place when the
                                        // menu shows.
                                        mymnuFMEA1.Items.Add(mnuiImportpfc);
                                        mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                        mnuiEditItem.Text = "Edit Process Step";
                                        mnuiDelete.Text = "Delete Process Step";
                                        mnuiCopyBranch.Text = "Copy Process Step Branch";
                                        mnuiPasteBranch.Text = "Paste Process Step Branch";
                                    }

                                    mymnuFMEA1.Items.Add(mnuiCopyBranch);
                                    mymnuFMEA1.Items.Add(mnuiPasteBranch);
                                    mymnuFMEA1.Items.Add(mnuiEditItem);
                                    mymnuFMEA1.Items.Add(mnuiDelete);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiMoveUp);
                                    mymnuFMEA1.Items.Add(mnuiMoveDown);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiExpandAll);
                                    mymnuFMEA1.Items.Add(mnuiCollapseAll);
                                }
                                else if (tvFMEA.SelectedNode.Level == 1)
                                {
                                    // Level 1 nodes are functions. They can add a sibling function
                                    // or a requirement beneath them, and paste lists of either.
                                    mymnuFMEA1.Items.Add(mnuiAddFunc);
                                    mymnuFMEA1.Items.Add(mnuiAddRequirmnt);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiPasteflist);
                                    mymnuFMEA1.Items.Add(mnuiPasteReqlist);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    try
                                    {
                                        strClipboard = Clipboard.GetText();

                                        if (strClipboard.Equals(string.Empty))
                                        {
                                            mnuiPasteReqlist.Enabled = false;
                                            mnuiPasteflist.Enabled = false;
                                        }
                                        else
                                        {
                                            mnuiPasteflist.Enabled = true;
                                            mnuiPasteReqlist.Enabled = true;
                                        }
                                    }
                                    catch (Exception err)
                                    {
                                        mnuiPasteReqlist.Enabled = false;
                                        mnuiPasteflist.Enabled = false;
                                    }
                                    // Only the captions change. The handlers of these four entries
                                    // are the same at every level and act on the selected node.
                                    mnuiEditItem.Text = "Edit Function";
                                    mnuiDelete.Text = "Delete Function";
                                    mnuiCopyBranch.Text = "Copy Function Branch";
                                    mnuiPasteBranch.Text = "Paste Function Branch";
                                    mymnuFMEA1.Items.Add(mnuiCopyBranch);
                                    mymnuFMEA1.Items.Add(mnuiPasteBranch);
                                    mymnuFMEA1.Items.Add(mnuiEditItem);
                                    mymnuFMEA1.Items.Add(mnuiDelete);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiMoveUp);
                                    mymnuFMEA1.Items.Add(mnuiMoveDown);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    
                                    mymnuFMEA1.Items.Add(mnuiExpandAll);
                                    mymnuFMEA1.Items.Add(mnuiCollapseAll);
                                }
                                else if (tvFMEA.SelectedNode.Level == 2)
                                {
                                    // Level 2 nodes are requirements. They can add a sibling
                                    // requirement or a failure mode beneath them.
                                    mymnuFMEA1.Items.Add(mnuiAddRequirmnt);
                                    mymnuFMEA1.Items.Add(mnuiAddFM);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiPasteReqlist);
                                    mymnuFMEA1.Items.Add(mnuiPasteFMlist);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    try
                                    {
                                        strClipboard = Clipboard.GetText();

                                        if (strClipboard.Equals(string.Empty))
                                        {
                                            mnuiPasteReqlist.Enabled = false;
                                            mnuiPasteFMlist.Enabled = false;
                                        }
                                        else
                                        {
                                            mnuiPasteFMlist.Enabled = true;
                                            mnuiPasteReqlist.Enabled = true;
                                        }
                                    }
                                    catch (Exception err)
                                    {
                                        mnuiPasteReqlist.Enabled = false;
                                        mnuiPasteFMlist.Enabled = false;
                                    }
                                    mnuiEditItem.Text = "Edit Requirement";
                                    mnuiDelete.Text = "Delete Requirement";
                                    mnuiCopyBranch.Text = "Copy Requirement Branch";
                                    mnuiPasteBranch.Text = "Paste Requirement Branch";
                                    mymnuFMEA1.Items.Add(mnuiCopyBranch);
                                    mymnuFMEA1.Items.Add(mnuiPasteBranch);
                                    mymnuFMEA1.Items.Add(mnuiEditItem);
                                    mymnuFMEA1.Items.Add(mnuiDelete);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiMoveUp);
                                    mymnuFMEA1.Items.Add(mnuiMoveDown);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    
                                    mymnuFMEA1.Items.Add(mnuiExpandAll);
                                    mymnuFMEA1.Items.Add(mnuiCollapseAll);
                                }
                                else if (tvFMEA.SelectedNode.Level == 3)
                                {
                                    // Level 3 nodes are failure modes. Their menu offers adding a
                                    // sibling failure mode and exploring effects and causes
                                    // through AddExplore_Click.
                                    mymnuFMEA1.Items.Add(mnuiAddFM);
                                    mymnuFMEA1.Items.Add(mnuiExplore);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiPasteFMlist);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    try
                                    {
                                        strClipboard = Clipboard.GetText();

                                        if (strClipboard.Equals(string.Empty))
                                            mnuiPasteFMlist.Enabled = false;
                                        else
                                            mnuiPasteFMlist.Enabled = true;
                                    }
                                    catch (Exception err)
                                    {
                                        mnuiPasteFMlist.Enabled = false;
                                    }
                                    mnuiEditItem.Text = "Edit Failure Mode";
                                    mnuiDelete.Text = "Delete Failure Mode";
                                    mnuiCopyBranch.Text = "Copy Failure Mode Branch";
                                    mnuiPasteBranch.Text = "Paste Failure Mode Branch";
                                    mymnuFMEA1.Items.Add(mnuiCopyBranch);
                                    mymnuFMEA1.Items.Add(mnuiPasteBranch);
                                    mymnuFMEA1.Items.Add(mnuiEditItem);
                                    mymnuFMEA1.Items.Add(mnuiDelete);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                    mymnuFMEA1.Items.Add(mnuiMoveUp);
                                    mymnuFMEA1.Items.Add(mnuiMoveDown);
                                    mymnuFMEA1.Items.Add(new ToolStripSeparator());
                                   
                                    mymnuFMEA1.Items.Add(mnuiExpandAll);
                                    mymnuFMEA1.Items.Add(mnuiCollapseAll);
                                }
                                else if (tvFMEA.SelectedNode.Level == 4)
                                {
                                    // Level 4 nodes get only the explore entry. Deeper nodes fall
                                    // through every branch, and an empty menu is shown for them.
                                    mymnuFMEA1.Items.Add(mnuiExploreEC);
                                }
                                // Opened from the keyboard, there is no mouse point, so the menu
                                // is anchored at the selected node's bounds.
                                System.Drawing.Rectangle myRect = tvFMEA.SelectedNode.Bounds;
                                // The point is in tvFMEA client coordinates, so the menu opens at
                                // the top left corner of the node's text.
                                mymnuFMEA1.Show(tvFMEA, new System.Drawing.Point(myRect.X, myRect.Y));
                            }
                            else
                            {
                                // View-only users get a one-entry menu, built fresh on each press
                                // just like the full menu.
                                ContextMenuStrip mymnuFMEA1 = new ContextMenuStrip();
                                Image imgAddItem;

                                imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");
                                ToolStripMenuItem mnuiExplore = new ToolStripMenuItem("Explore Failure Mode", imgAddItem);
                                mnuiExplore.Click += new EventHandler(AddExplore_Click);


                                // Restricted users can only explore failure modes. Other levels
                                // get an empty menu.
                                if (tvFMEA.SelectedNode.Level == 3)
                                {
                                    mymnuFMEA1.Items.Add(mnuiExplore);
                                }

                                System.Drawing.Rectangle myRect = tvFMEA.SelectedNode.Bounds;
                                mymnuFMEA1.Show(tvFMEA, new System.Drawing.Point(myRect.X, myRect.Y));

                            }

                        }
                        else
                        {
                            // The demo mode menu is identical to the view-only one: explore on
                            // failure modes only, and an empty menu elsewhere.
                            ContextMenuStrip mymnuFMEA1 = new ContextMenuStrip();
                            Image imgAddItem;

                            imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("explore");
                            ToolStripMenuItem mnuiExplore = new ToolStripMenuItem("Explore Failure Mode", imgAddItem);
                            mnuiExplore.Click += new EventHandler(AddExplore_Click);


                            if (tvFMEA.SelectedNode.Level == 3)
                            {
                                mymnuFMEA1.Items.Add(mnuiExplore);
                            }


                            System.Drawing.Rectangle myRect = tvFMEA.SelectedNode.Bounds;
                            mymnuFMEA1.Show(tvFMEA, new System.Drawing.Point(myRect.X, myRect.Y));
                        }
                    }
                }

                // Enter works regardless of the view-only, demo and view-or-edit settings, because
                // it is checked outside the menu key branch.
                if (e.KeyCode == Keys.Return)
                {
                    try
                    {
                        // Enter only acts on the placeholder child under a failure mode (level 4).
                        // Its Parent chain gives the failure mode, then the requirement, then the
                        // function, then the item or process step.
                        if (tvFMEA.SelectedNode.Parent != null && tvFMEA.SelectedNode.Text.StartsWith("Double Click to Goto Effects and Causes"))
                        {

                            // The status bar text of the MDI parent is cleared before the new form
                            // opens.
                            MDIFmea.tslblStatus.Text = "";

                            string fmeaid = Settings.Default.FmeaID.ToString();
                            
                            // Quotes are replaced before the names are used as lookup keys. The
                            // same replacement must be applied when the names are stored, or the
                            // lookups will not match.
                            string funcname = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString());
                            string reqname = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
                            string FMname = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
                            // For Design FMEA this variable holds the item ID found by name. For
                            // Process FMEA it holds the step ID read from the node Tag. Both feed
                            // the function lookup the same way.
                            int iProcessStepID = 0;

                            // Design FMEA items are resolved by name through the database. Process
                            // steps carry their ID in the node Tag, so a Tag that is not an
                            // integer makes int.Parse throw into the catch below.
                            if (txt_FMEAtype.Text == "Design FMEA")
                            {
                                string strite = Settings.Default.FmeaID;
                                // The Database setting picks Access or SQL. Any other value leaves
                                // the ID at 0, and the later lookups then run on 0.
                                if (Settings.Default.Database == "AccessDB")
                                {
                                    iProcessStepID = con.getItemID(FMEAID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Text.ToString()));
                                    // Each lookup is followed by CloseConnection, so every call
                                    // opens its own connection.
                                    con.CloseConnection();
                                }
                                else if (Settings.Default.Database == "SqlDB")
                                {
                                    iProcessStepID = sqlcon.getItemID(FMEAID, ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Text.ToString()));
                                    sqlcon.CloseConnection();
                                }
                            }
                            else
                            {
                                iProcessStepID = int.Parse(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Tag.ToString());
                            }

                            int iFuncID = 0;
                            int iReqID = 0;
                            int iFMID = 0;

                            // Each lookup feeds the next: the function by step ID and name, the
                            // requirement by function ID, then the failure mode by requirement ID.
                            // An unmatched name early on changes every later ID.
                            if (Settings.Default.Database == "AccessDB")
                            {
                                
                                // The function is looked up by the ID found above together with
                                // the function node's name.
                                iFuncID = con.getFuncID(iProcessStepID, funcname);
                                con.CloseConnection();

                                iReqID = con.getReqID(iFuncID, reqname);
                                con.CloseConnection();

                                iFMID = con.getFMID(iReqID, FMname);
                                con.CloseConnection();
                                // The failure mode ID goes into the shared settings as text. The
                                // step, requirement and function IDs are passed to the new form
                                // through its fields further down.
                                Settings.Default.FMID = iFMID.ToString();
                            }
                            else if (Settings.Default.Database == "SqlDB")
                            {
                                iFuncID = sqlcon.getFuncID(iProcessStepID, funcname);
                                sqlcon.CloseConnection();

                              
                                iReqID = sqlcon.getReqID(iFuncID, reqname);
                                sqlcon.CloseConnection();

                                
                                iFMID = sqlcon.getFMID(iReqID, FMname);
                                sqlcon.CloseConnection();
                                Settings.Default.FMID = iFMID.ToString();
                            }

                            // The attach-documents flag is static, so clearing it here affects
                            // every instance of this form.
                            frmFMEATree.FmeaAttachDocsflag = false;
                            // The list is cleared first. Without this, paths from earlier Enter
                            // presses would stay at the front of the list.
                            selectedFMList.Clear();
                            TreeNode selectedNode = tvFMEA.SelectedNode;
                            // Builds the path of child indexes from the selected node up to the
                            // root, leaf first. For example, placeholder 0 under failure mode 2
                            // under requirement 1 under function 0 under item 3 gives [0, 2, 1, 0,
                            // 3].
                            while (selectedNode.Parent != null)
                            {
                                // Index is the position among siblings. For the top-level node,
                                // Index is its position among the tree's root nodes.
                                selectedFMList.Add(selectedNode.Index);
                                selectedNode = selectedNode.Parent;
                            }
                            //the following fixes the 'last node'
                            //where the selected node has not parent
                            selectedFMList.Add(selectedNode.Index);

                            // Nodelete is set in the shared settings before the switch to the
                            // effects and causes form.
                            Settings.Default.Nodelete = true;
                            // Effects and causes takes this tree's read-only state, not that of
                            // the FMEA opened last.
                            Settings.Default.chkvieworeditclick = message.Contains("Read only");

                            // A non-empty error label is treated as unsaved work and passed on as
                            // the text "1", otherwise "0".
                            int Unsaved = 0;
                            // An empty error label means the value 0 is passed on, and any text in
                            // the label means 1.
                            if (lbl_erormsg.Text == "")
                                Unsaved = 0;
                            else
                                Unsaved = 1;

                            // This form closes before the effects and causes form is built, so the
                            // values it hands over are read from controls that have already been
                            // disposed. Form.ActiveForm is taken only after the close.
                            this.Close();
                            // The FmeaID setting is overwritten with this form's FMEAID before the
                            // new form is created.
                            Settings.Default.FmeaID = FMEAID.ToString();

                            // The cloud-login flag of this form is carried into the effects and
                            // causes form.
                            frmEffect_Cause frmEC = new frmEffect_Cause(IscloudLogin);

                            // The FMEA description is copied from this form's text box into the
                            // new form.
                            frmEC.FMEAdesc = txt_FMEAdesc.Text;

                            
                            frmEC.Processstepid = iProcessStepID;
                            frmEC.reqID = iReqID;
                            frmEC.funcID = iFuncID;
                            // The new form is parented to Form.ActiveForm as it is at this moment,
                            // after this form has closed.
                            frmEC.MdiParent = Form.ActiveForm;

                            // The unsaved flag travels as the text of a label on the new form.
                            frmEC.llb_arg.Text = Unsaved.ToString();

                            // The new form's Tag carries the FMEA ID, in the same way this form's
                            // Tag is read in removemasterentry.
                            frmEC.Tag = FMEAID;

                            frmEC.Show();
                            frmEC.BringToFront();
                            // Docking to Fill is set after Show, so the form fills the MDI client
                            // area once it is visible.
                            frmEC.Dock = System.Windows.Forms.DockStyle.Fill;
                        }

                    }
                    catch (Exception ex)
                    {
                        // The inner catch shows only the message, without a title or icon, and it
                        // also keeps the exception away from the outer catch.
                        MessageBox.Show(ex.Message);
                    }
                }


                // F2 edits the selected item, function, requirement or failure mode, as in
                // Explorer renaming.
                if (e.KeyCode == Keys.F2)
                {

                    // The toolbar edit handler is reused, with the key event args passed on as
                    // plain EventArgs.
                    this.tsbtnEditIFnRFm_Click(sender, e);
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Enter in the search box moves to the next match.
        /// </summary>
        private void txtSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Other keys are left to the text box's default handling.
            if (e.KeyCode == Keys.Return)
                btn_SearchNxt_Click(sender, e);
        }

        /**
         * Deletes the lock entry of this FMEA.
         * 
         * **/
        public void removemasterentry()
        {
            // Errors, including a Tag that is not a number, are shown as a message instead of
            // being thrown.
            try
            {
                // The user ID passed to deletelock is always 0.
                int userid = 0;
                // The FMEA ID is read from this form's Tag, so the Tag must hold an integer before
                // this method is called.
                int universalfmeaid = System.Convert.ToInt32(this.Tag.ToString());
                
                // With a Database value other than AccessDB or SqlDB, no lock entry is deleted.
                if (Settings.Default.Database == "AccessDB")
                {
                    OleDbCommand OleCmd = con.deletelock(universalfmeaid, userid);
                    // The returned row count is ignored, so a lock that was already gone is not
                    // reported.
                    OleCmd.ExecuteNonQuery();
                }
                else if (Settings.Default.Database == "SqlDB")
                {
                    // The SQL connection is closed before the delete command is built.
                    sqlcon.CloseConnection();
                    // The command comes from sqlcon.deletelock and is executed straight away.
                    SqlCommand cmd = sqlcon.deletelock(universalfmeaid, userid);
                    cmd.ExecuteNonQuery();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        
        /// <summary>
        /// Only right clicks are handled. Left clicks keep the tree's default selection behaviour.
        /// </summary>
        private void tv_linkage_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {

                    // Right click selects the node under the cursor first so the menu handlers act
                    // on that node.
                    tv_linkage.SelectedNode = tv_linkage.GetNodeAt(e.X, e.Y);

                    // The menu is rebuilt on each right click and holds either the check-in entry
                    // or the open and delete entries, never both.
                    ContextMenuStrip mymnuFMEA1 = new ContextMenuStrip();

                    ToolStripMenuItem menucheckIn = new ToolStripMenuItem("Check-In");
                    menucheckIn.Click += new EventHandler(checkin_Click);

                    Image imgAddItem;

                    // The images are loaded but not passed to the menu items, so the entries show
                    // no icon.
                    imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("edit");
                    ToolStripMenuItem menuopen = new ToolStripMenuItem("Open");
                    menuopen.Click += new EventHandler(open_Click);

                    imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("deleteDocument");
                    ToolStripMenuItem menudelete = new ToolStripMenuItem("Delete Link");
                    menudelete.Click += new EventHandler(Deletelink_Click);

                    // The root of the linkage tree gets no menu.
                    if (tv_linkage.SelectedNode != tv_linkage.Nodes[0])
                    {
                        // RoyalBlue text marks a document link that is offered for check-in. Other
                        // links can be opened or unlinked.
                        if (tv_linkage.SelectedNode.ForeColor == Color.RoyalBlue)
                        {
                            mymnuFMEA1.Items.Add(menucheckIn);
                            // The menu opens at the click point, given in tv_linkage client
                            // coordinates.
                            mymnuFMEA1.Show(tv_linkage, new System.Drawing.Point(e.X, e.Y));
                        }
                        else
                        {
                            mymnuFMEA1.Items.Add(menuopen);
                            mymnuFMEA1.Items.Add(menudelete);
                            mymnuFMEA1.Show(tv_linkage, new System.Drawing.Point(e.X, e.Y));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Menu entries reuse the button handlers so both paths behave the same.
        /// </summary>
        private void Deletelink_Click(object sender, EventArgs e)
        {
            // Delete goes through the button handler, so the menu and the button unlink in the
            // same way.
            btn_DeleteLink_Click(sender, e);
        }

        private void open_Click(object sender, EventArgs e)
        {
            // Open from the menu runs the same code as the Open button.
            btn_open_Click(sender, e);
        }

        /// <summary>
        /// Opens the document selected in the linkage tree: the tool window for a diagram, chart or
        /// plan, the file itself for an attachment. Header nodes (Tag "FN") open nothing.
        /// </summary>
        private void btn_open_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode node = tv_linkage.SelectedNode;
                // Only child nodes without a Tag go on. Root nodes have no parent, and any node
                // with a Tag, including the headers, is skipped.
                if (node == null || node.Tag != null || node.Parent == null)
                    return;
                // The name with quotes replaced is used for the database lookup. The raw node text
                // goes into the form's static name field.
                string name = ReplaceSingleQuotes_Underscore(node.Text);
                bool acc = Settings.Default.Database == "AccessDB";
                // The cnt setting is set to 1 before any document form is created.
                Settings.Default.cnt = 1;
                Form frm = null;
                // The caption of the parent header node decides which kind of document is opened.
                switch (node.Parent.Text)
                {
                    case "P-Diagrams":
                        frm = new frmPDiagram(IscloudLogin);
                        // The name is stored in a static field of the form class, and the ID from
                        // the lookup goes into the new form's Tag.
                        frmPDiagram.pdiagramname = node.Text;
                        frm.Tag = acc ? con.getPID(name) : sqlcon.getPID(name);
                        break;
                    case "Fault Tree Analysis(FTA)":
                        frm = new frmFTA(IscloudLogin);
                        frmFTA.FTAName = node.Text;
                        // FTA and ETA share the getFEBID lookup. The second argument, 1 here and 2
                        // for ETA, tells the two kinds apart.
                        frm.Tag = acc ? con.getFEBID(name, 1) : sqlcon.getFEBID(name, 1);
                        break;
                    case "Event Tree Analysis(ETA)":
                        frm = new frmETA(IscloudLogin);
                        frmETA.ETAName = node.Text;
                        frm.Tag = acc ? con.getFEBID(name, 2) : sqlcon.getFEBID(name, 2);
                        break;
                    case "Process Flow Charts":
                        frm = new frmPFC(IscloudLogin);
                        frmPFC.PFC_name = node.Text;
                        // Process flow charts are looked up by name through getPFID.
                        frm.Tag = acc ? con.getPFID(name) : sqlcon.getPFID(name);
                        break;
                    case "Control Plans":
                        frm = new frmControlPlan(IscloudLogin);
                        frmControlPlan.controlplan_num = node.Text;
                        // Control plans are looked up by number through getCPID.
                        frm.Tag = acc ? con.getCPID(name) : sqlcon.getCPID(name);
                        break;
                    case "Attachments":
                        // setPathValues runs first so that FmeaAttachUploadPath is set before the
                        // file path is built from it.
                        setPathValues();
                        if (Environment.OSVersion.Platform == PlatformID.Unix)   // Mono does not hand a document to the desktop's opener
                            System.Diagnostics.Process.Start("xdg-open", "\"" + (Settings.Default.FmeaAttachUploadPath + node.Text).Replace('\\', '/') + "\"");
                        else
                            System.Diagnostics.Process.Start(Settings.Default.FmeaAttachUploadPath + node.Text);
                        // Attachments return here, so they skip the connection close and the form
                        // display below, because no lookup was made for them.
                        return;
                }
                // The connection used for the ID lookup is closed before the form is shown.
                if (acc) con.CloseConnection(); else sqlcon.CloseConnection();
                // The document form joins the same MDI parent as this form.
                frm.MdiParent = this.MdiParent;
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void checkin_Click(object sender, EventArgs e)
        {
            // Check-In reuses the show-linkage button handler.
            btn_showlinkage_Click(sender, e);
        }

      
        /// <summary>
        /// Builds the same menu as a right click, for the menu key, anchored at the selected node
        /// instead of a mouse point.
        /// </summary>
        private void tv_linkage_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Apps) //For menu key
                {
                    ContextMenuStrip mymnuFMEA1 = new ContextMenuStrip();
                    ToolStripMenuItem menucheckIn = new ToolStripMenuItem("Check-In");
                    menucheckIn.Click += new EventHandler(checkin_Click);

                    Image imgAddItem;

                    imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("edit");
                    ToolStripMenuItem menuopen = new ToolStripMenuItem("Open");
                    menuopen.Click += new EventHandler(open_Click);

                    imgAddItem = (System.Drawing.Image)FMEAWindows.Properties.Resources.ResourceManager.GetObject("deleteDocument");
                    ToolStripMenuItem menudelete = new ToolStripMenuItem("Delete Link");
                    menudelete.Click += new EventHandler(Deletelink_Click);
                    // Keyboard-opened menu is placed at the selected node, not a mouse position.
                    System.Drawing.Rectangle myRect = tv_linkage.SelectedNode.Bounds;
                    // As with the mouse, the first root node gets no menu, and the text colour
                    // chooses between check-in and open/delete.
                    if (tv_linkage.SelectedNode != tv_linkage.Nodes[0])
                    {
                        if (tv_linkage.SelectedNode.ForeColor == Color.RoyalBlue)
                        {
                            mymnuFMEA1.Items.Add(menucheckIn);
                            mymnuFMEA1.Show(tv_linkage, new System.Drawing.Point(myRect.X, myRect.Y));
                        }
                        else
                        {
                            mymnuFMEA1.Items.Add(menuopen);
                            mymnuFMEA1.Items.Add(menudelete);
                            mymnuFMEA1.Show(tv_linkage, new System.Drawing.Point(myRect.X, myRect.Y));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_moveup_Click(object sender, EventArgs e)
        {
            // The up button acts on whichever FMEA tree node is currently selected.
            MoveUp(tvFMEA.SelectedNode);
        }

        private void btn_movedown_Click(object sender, EventArgs e)
        {
            // The down button also acts on the selected FMEA tree node.
            MoveDown(tvFMEA.SelectedNode);
        }

        private void MoveUp(TreeNode node)
        {
            // A step of -1 moves the node one place toward the top.
            MoveNode(node, -1);
        }

        private void MoveDown(TreeNode node)
        {
            // A step of +1 moves the node one place toward the bottom.
            MoveNode(node, 1);
        }

        /// <summary>
        /// Moves an item, function, requirement or failure mode one place among its siblings and
        /// stores the new order of all of them as their display order. The FMEA description stays
        /// the first root node, so items move only between the root nodes after it.
        /// </summary>
        private void MoveNode(TreeNode node, int step)
        {
            try
            {
                // Nodes deeper than failure modes, such as the level 4 placeholders, are not
                // moved.
                if (node == null || node.Level > 3)
                    return;
                // Root nodes are siblings in tvFMEA.Nodes. Every other node moves within its
                // parent's children.
                TreeNodeCollection nodes = node.Parent == null ? tvFMEA.Nodes : node.Parent.Nodes;
                // Among root nodes, index 0 is the FMEA description, so movable root positions
                // start at 1.
                int first = node.Parent == null ? 1 : 0;
                int index = node.Index + step;
                // Example: a root item at index 1 moved up would get index 0, which is below
                // first, so nothing happens. The description itself, at index 0 below first, never
                // moves, and a last node cannot move down.
                if (node.Index < first || index < first || index >= nodes.Count)
                    return;
                nodes.Remove(node);
                // After Remove, later siblings shift down by one, so inserting at the target index
                // gives a swap. Example: moving down from 2, the node at 3 shifts to 2 and the
                // moved node goes in at 3.
                nodes.Insert(index, node);
                // The node is selected again after the remove and insert, so it stays highlighted
                // for repeated moves.
                tvFMEA.SelectedNode = node;
                // Items are ordered under the FMEA ID from the settings. Other levels use the
                // parent node's Tag, which must convert to an integer.
                int parentId = node.Parent == null ? int.Parse(Settings.Default.FmeaID) : Convert.ToInt32(node.Parent.Tag);
                bool acc = Settings.Default.Database == "AccessDB";
                // The delegate is chosen by level and database. Any Database value other than
                // AccessDB uses sqlcon here.
                Action<int, int, int> update;
                if (node.Level == 0)
                    update = acc ? (Action<int, int, int>)con.update_DisplayOrder_Item : sqlcon.update_DisplayOrder_Item;
                else if (node.Level == 1)
                    update = acc ? (Action<int, int, int>)con.update_DisplayOrder_Function : sqlcon.update_DisplayOrder_Function;
                else if (node.Level == 2)
                    update = acc ? (Action<int, int, int>)con.update_DisplayOrder_Requirment : sqlcon.update_DisplayOrder_Requirment;
                else
                    update = acc ? (Action<int, int, int>)con.update_DisplayOrder_FM : sqlcon.update_DisplayOrder_FM;
                // Every sibling from first onward is rewritten with a one-based order. Example:
                // roots [description, A, B, C] after moving C up become [description, A, C, B],
                // and A, C and B get orders 1, 2 and 3.
                for (int k = first; k < nodes.Count; k++)
                    update(parentId, Convert.ToInt32(nodes[k].Tag), k + 1 - first);
                // The connection is closed once, after all the order updates have been written.
                if (acc) con.CloseConnection(); else sqlcon.CloseConnection();
            }
            catch (Exception ex)
            {
                // A failed conversion or update is shown as a message, and the tree keeps its new
                // order.
                MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
