/*
 * Shows a dialog that lets the user choose which levels of a copied FMEA branch to paste. On load
 * it reads the copied node's type and text from static fields on frmFMEATree and creates one
 * checkbox per level, from that type down to the action details. The checkboxes start ticked. A
 * shared CheckedChanged handler keeps the levels consistent: unticking a level clears and locks
 * every level below it, and ticking it again unlocks only its direct children. The paste button
 * returns DialogResult.OK so the caller can read the ticked boxes through the public
 * checkBoxSelected array.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace FMEAWindows

{
    public partial class frmPasteSpecial : Form
    {
        private ArrayList selectedList = new ArrayList();
        /// <summary>
        /// Holds the checkboxes from index 0 upward in tree order, with no gaps. Slots after the
        /// last level created stay null, so loops over the 9 slots must check for null.
        /// </summary>
        public CheckBox[] checkBoxSelected;
        /// <summary>
        /// The next free slot in checkBoxSelected. Load advances it after each checkbox it creates,
        /// and it is never reset.
        /// </summary>
        int checkBoxcounter = 0;
       


        public frmPasteSpecial()
        {
            InitializeComponent();
        }

        private void frmPasteSpecial_Load(object sender, EventArgs e)
        {
            // x stays fixed and y grows by 25 per checkbox, so the boxes form a single column
            // inside the scrolling panel.
            int x = 12;
            int y = 10;
            lbl_nodename.Text = frmFMEATree.copiedNodeType + " : " + frmFMEATree.copiedNodeText;
            // Nine is the largest number of boxes Load can create. An Item or Process Step copy
            // produces 1 + 1 + 1 + 6 = 9.
            checkBoxSelected=new CheckBox[9];
            // Each later block also accepts every type above its own level, so the copied level
            // comes first, followed by everything beneath it.
            if (frmFMEATree.copiedNodeType.Equals("Item") || frmFMEATree.copiedNodeType.Equals("Process Step"))
            {                
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                // The label shows the real type, but the Tag is "Item" for both types, so code
                // that reads Tag treats a Process Step like an Item.
                if(frmFMEATree.copiedNodeType.Equals("Item"))
                checkBoxSelected[checkBoxcounter].Text = "Item" ;
                else
                    checkBoxSelected[checkBoxcounter].Text = "Process Step";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Item";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
            }
            // For a Function copy this is the first box, so 8 boxes are created in all.
            if (frmFMEATree.copiedNodeType.Equals("Item") || frmFMEATree.copiedNodeType.Equals("Process Step") ||frmFMEATree.copiedNodeType.Equals("Function"))
            {
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Function";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Function";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
            }
            // For a Requirement copy this is the first box, so 7 boxes are created.
            if (frmFMEATree.copiedNodeType.Equals("Item") || frmFMEATree.copiedNodeType.Equals("Process Step") || frmFMEATree.copiedNodeType.Equals("Function") ||frmFMEATree.copiedNodeType.Equals("Requirement"))
            {
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Requirement";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Requirement";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
            }
            // Any accepted type gets the Failure Mode box and all five levels under it. An FM copy
            // yields exactly these 6 boxes, and any other type yields none.
            if (frmFMEATree.copiedNodeType.Equals("Item") || frmFMEATree.copiedNodeType.Equals("Process Step") || frmFMEATree.copiedNodeType.Equals("Function") || frmFMEATree.copiedNodeType.Equals("Requirement")||frmFMEATree.copiedNodeType.Equals("FM"))
            {
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Failure Mode";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "FM";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Effect";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Effect";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Cause";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Cause";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Actions";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Actions";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Action Schedule";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Action_Schedule";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
                checkBoxSelected[checkBoxcounter] = new CheckBox();
                checkBoxSelected[checkBoxcounter].Text = "Action Status";
                checkBoxSelected[checkBoxcounter].Location = new Point(x, y);
                checkBoxSelected[checkBoxcounter].Tag = "Action_Status";
                pnlSamples.Controls.Add(checkBoxSelected[checkBoxcounter]);
                checkBoxSelected[checkBoxcounter].CheckedChanged += new EventHandler(frmPasteSpecial_CheckedChanged);
                checkBoxcounter++;
                y += 25;
            }
            
            // The copied level itself is always pasted, so its box is ticked and cannot be
            // unticked.
            if (checkBoxSelected[0] != null)
            {
                checkBoxSelected[0].Enabled = false;
                checkBoxSelected[0].Checked = true;
            }

            // The handler is already attached, so each tick fires CheckedChanged. Its ticked
            // branch enables the box's children, which are enabled already at this point.
            for (int i = 1; i < 9; i++)
            {              
                if (checkBoxSelected[i] != null)
                    checkBoxSelected[i].Checked = true;
                
            }
                     

        }

        /// <summary>
        /// Finds the sender's position in checkBoxSelected by matching its Text, then applies the
        /// cascade to the boxes after that position. Position matters because the levels were added
        /// in hierarchy order.
        /// </summary>
        private void frmPasteSpecial_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox item = (CheckBox)sender;
            int i = 0;
            
            if (item.Checked==false)
            {
                // The matching box always lies within the filled, non-null slots, so the loop
                // breaks before it reaches a null entry.
                for (i = 0; i < 9;i++ )
                {
                    if (checkBoxSelected[i].Text == item.Text)
                    {
                        break;
                    }
                }

                if (checkBoxSelected[i] != null)
                {                   
                    // Only levels that have children cascade. Effect, Action Schedule and Action
                    // Status are leaves, so unticking them affects nothing else.
                    if (checkBoxSelected[i].Text == "Item" || checkBoxSelected[i].Text == "Function" || checkBoxSelected[i].Text == "Requirement" || checkBoxSelected[i].Text == "Failure Mode" || checkBoxSelected[i].Text == "Cause" || checkBoxSelected[i].Text == "Actions")
                    {
                        // Example: with an Item copy, unticking Requirement at index 2 clears and
                        // disables indexes 3 to 8. Each of those changes raises this handler
                        // again, which only repeats the clearing.
                        for (int j = i + 1; j < 9; j++)
                        {
                            if (checkBoxSelected[j] != null)
                            {
                                checkBoxSelected[j].Checked = false;
                                checkBoxSelected[j].Enabled = false;
                            }
                        }
                    }                    
                }
            }
           // Re-ticking a box enables its direct children but leaves them unticked, so the user
           // restores each deeper level one at a time.
           if (item.Checked == true)
            {
                for (i = 0; i < 9; i++)
                {
                    if (checkBoxSelected[i] != null && checkBoxSelected[i].Text == item.Text)
                    {
                        break;
                    }
                }

                if (checkBoxSelected[i] != null)
                {
                    if (checkBoxSelected[i].Text == "Item")
                    {
                        checkBoxSelected[i + 1].Enabled = true;
                    }
                    if (checkBoxSelected[i].Text == "Function")
                    {
                        checkBoxSelected[i + 1].Enabled = true;
                    }
                    if (checkBoxSelected[i].Text == "Requirement")
                    {
                        checkBoxSelected[i + 1].Enabled = true;
                    }
                    // Effect and Cause both hang under Failure Mode and sit at the next two
                    // indexes, so both are enabled.
                    if (checkBoxSelected[i].Text == "Failure Mode")
                    {
                        checkBoxSelected[i + 1].Enabled = true;
                        checkBoxSelected[i + 2].Enabled = true;
                    }
                    // Cause sits two places after Failure Mode, so i + 1 is Actions.
                    if (checkBoxSelected[i].Text == "Cause")
                    {
                        checkBoxSelected[i + 1].Enabled = true;
                    }
                    // Action Schedule and Action Status are the last two boxes and both belong to
                    // Actions.
                    if (checkBoxSelected[i].Text == "Actions")
                    {
                        checkBoxSelected[i + 1].Enabled = true;
                        checkBoxSelected[i + 2].Enabled = true;
                    }                   
                }
            }


          
        }

        private void btnPasteSpecial_Click(object sender, EventArgs e)
        {
           
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            
        }

        private void btn_pastespecial_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes the form and returns OK
            // to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // btn_cancel also has DialogResult Cancel and is the form's CancelButton, so a dialog
            // closed this way or with Esc returns Cancel.
            this.Close();
        }
    }
}
