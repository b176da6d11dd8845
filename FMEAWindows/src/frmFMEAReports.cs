/*
 * Builds a read-only report for one process step of an FMEA: a tree showing the step with its
 * functions, requirements, failure modes, causes and effects, plus two FlexCell grids listing the
 * rows of every linked PFC and control plan whose process number matches that step. Load does all
 * the work in a fixed order: tree first, then the PFC grid, then the CP grid. The tree pass sets
 * Process_StepID, which both grid passes then use to filter rows. Every read branches on
 * Properties.Settings.Default.Database, going through the AccessDB module for "AccessDB" and the
 * SqlDBModule for "SqlDB". Find_Function, Find_Requirement and Find_FM build the tree one level
 * each, and each returns a holder node whose children the caller moves under its own node. Callers
 * construct the form, set FMEAID, Processstepid and FMEAdesc, and then show it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
    /// <summary>
    /// Summary description for frmFMEAReports.
    /// </summary>
    public class frmFMEAReports : System.Windows.Forms.Form
    {
        #region Form/Data Members

        #region Constructor/Destructor Members

        /// <summary>
        /// IsCloud picks which AccessDB constructor runs. The Database setting, not IsCloud,
        /// decides whether Load reads through the Access or the SQL module.
        /// </summary>
        public frmFMEAReports(bool IsCloud)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The if and else-if together cover both bool values, so con is assigned on every
            // construction, with the flag passed on to the AccessDB constructor only when it is
            // true.
            IscloudLogin = IsCloud;
            if (IscloudLogin == false)
                con = new AccessModule.AccessDB();
            else if (IscloudLogin == true)
                con = new AccessModule.AccessDB(IscloudLogin);
        }

        #endregion

        #region Windows Designer Code
       

        /// <summary>
        /// FMEAID, Processstepid and FMEAdesc are read in Load, so they must be set before the form
        /// is shown.
        /// </summary>
        public int FMEAID;
        /// <summary>
        /// Processstepid is the ItemID of the step to report on. Load keeps only the item rows
        /// whose ItemID equals it and skips all others.
        /// </summary>
        public int Processstepid;
        /// <summary>
        /// The tree pass in Load writes Process_StepID and the PFC and CP passes only read it.
        /// Moving the grid code ahead of the tree code would make the grids filter on the field's
        /// old value.
        /// </summary>
        public string Process_StepID = "";
        /// <summary>
        /// FMEAdesc is appended after "FMEA : " in the text of header node 0.
        /// </summary>
        public string FMEAdesc = "";
        public bool IscloudLogin;
        public System.Windows.Forms.TreeView tvFMEA;
        /// <summary>
        /// con is used only when the Database setting is "AccessDB", by Load and by the three Find_
        /// methods.
        /// </summary>
        private AccessModule.AccessDB con;
        /// <summary>
        /// sqlcon is created by the field initializer for every form instance, but it is used only
        /// when the Database setting is "SqlDB".
        /// </summary>
        private SqlModule.SqlDBModule sqlcon=new SqlModule.SqlDBModule();
        private System.Windows.Forms.Panel pnl_TreeView;
        private System.Windows.Forms.Panel pnl_PFCGrid;
        private System.Windows.Forms.Panel pnl_CPGrid;
        /// <summary>
        /// The PFC grid's row count, column count, headings and images are all set at run time in
        /// Load, not in the designer.
        /// </summary>
        private FlexCell.Grid grid_PFC;
        /// <summary>
        /// The control plan grid is also laid out entirely in Load, including its three merged
        /// heading rows.
        /// </summary>
        private FlexCell.Grid grid_CP;
        /// <summary>
        /// Load and the Find_ methods pass explicit indices into this list: 5 for step nodes, 2 for
        /// functions, 3 for requirements and 4 for failure modes.
        /// </summary>
        public System.Windows.Forms.ImageList imglstTree;
        /// <summary>
        /// The layout is a 2 by 2 table: tree at top left, PFC grid at top right, control plan grid
        /// at bottom left. Load stretches the bottom panel across both columns.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        

        /// <summary>
        /// components owns the image list and is disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Handles the form's Load event, which the designer code wires up. Any exception from a
        /// parse or a reader here ends the handler and leaves the tree and grids partly filled.
        /// </summary>
        private void frmFMEAReports_Load(object sender, System.EventArgs e)
        {
            // The control plan panel spans both columns of the bottom row, under the tree and the
            // PFC grid.
            tableLayoutPanel1.SetColumnSpan(pnl_CPGrid, 2);
            // Clearing removes the designer's "FMEA Description" node, so the header added next is
            // guaranteed to sit at index 0 and step nodes follow from index 1.
            tvFMEA.Nodes.Clear();
            // The image list has to be attached before nodes are added with image indices, so that
            // indices 2 to 5 resolve to entries in imglstTree.
            tvFMEA.ImageList = imglstTree;

            // Node 0 is the FMEA header, so step nodes start at index 1 and nodeCounter points at
            // the step node just added.
            int nodeCounter = 1;
            tvFMEA.Nodes.Add("FMEA Description");
            // This replaces the designer's placeholder text. With FMEAdesc left as "" it reads
            // "FMEA : ".
            tvFMEA.Nodes[0].Text = "FMEA : " + FMEAdesc.ToString();

            // At this point the tree holds only the header, so Select and ExpandAll act on that
            // single node.
            tvFMEA.Select();
            tvFMEA.ExpandAll();
            // The two lists share DisplayOrder as their key, so after reading, the list of ItemIDs
            // and the list of labels come out in the same ascending order.
            SortedList<int,int> valslist=new SortedList<int,int>();
            SortedList<int, string> valstr = new SortedList<int, string>();

            // Any Database setting other than "AccessDB" or "SqlDB" reads nothing. The tree then
            // keeps only its header and both grids show only their headings.
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // readItemDetails is given the FMEA id. The loop below reads every returned item
                // row and filters by Processstepid itself.
                OleDbDataReader processStep = con.readItemDetails(FMEAID);

                while (processStep.Read())
                {
                    // A DBNull ItemID becomes "" through ToString, and int.Parse then throws
                    // FormatException, which ends Load.
                    int ItemID = int.Parse(processStep["ItemID"].ToString());
                    // processDesc is set by exactly one of the two branches below before it is
                    // stored.
                    string processDesc = "";
                    // Only the row for the chosen step is kept, and every other item row is read
                    // and skipped. If none matches, the tree holds only the header node.
                    if (ItemID == Processstepid)
                    {
                        // DBNull.ToString() returns "", so a null ProcessStepID also takes this
                        // branch, and the label is only the decoded description.
                        if (processStep["ProcessStepID"].ToString() == string.Empty)
                            processDesc = ReplaceUnderscore_SingleQuotes(processStep["ItemDescription"].ToString());
                        else
                        {
                            // Example: ProcessStepID "10" and ItemDescription "Weld" give the
                            // label "10 : Weld".
                            processDesc = ReplaceSingleQuotes_Underscore(processStep["ProcessStepID"].ToString()) + " : " + ReplaceSingleQuotes_Underscore(processStep["ItemDescription"].ToString());
                            // Process_StepID stays in the encoded "__" form because the PFC and CP
                            // grids compare it with raw ProcessNum and PartProcNo values, which
                            // are read without decoding. When the step has no ProcessStepID this
                            // line is skipped and the field keeps its current value, "" by
                            // default, so only linked rows with that number match.
                            Process_StepID = ReplaceSingleQuotes_Underscore(processStep["ProcessStepID"].ToString());
                        }
                        // DisplayOrder is parsed from its string form, so a DBNull or non-numeric
                        // value throws FormatException here.
                        int DisplayOrder = int.Parse(processStep["DisplayOrder"].ToString());
                        // Both lists are keyed by DisplayOrder, so Values[i] of one lines up with
                        // Values[i] of the other, in ascending order. A repeated DisplayOrder
                        // makes SortedList.Add throw ArgumentException, and a blank one makes
                        // int.Parse throw FormatException.
                        valslist.Add(DisplayOrder, ItemID);
                        valstr.Add(DisplayOrder, processDesc);
                    }
                }
                processStep.Close();
                con.CloseConnection();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // This SQL branch repeats the Access branch step for step, using a SqlDataReader
                // and the same column names, so a change to one branch needs the same change in
                // the other.
                SqlDataReader processStep = sqlcon.readItemDetails(FMEAID);

                while (processStep.Read())
                {
                    int ItemID = int.Parse(processStep["ItemID"].ToString());
                    string processDesc = "";
                    if (ItemID == Processstepid)
                    {
                        if (processStep["ProcessStepID"].ToString() == string.Empty)
                            processDesc = ReplaceUnderscore_SingleQuotes(processStep["ItemDescription"].ToString());
                        else
                        {
                            processDesc = ReplaceSingleQuotes_Underscore(processStep["ProcessStepID"].ToString()) + " : " + ReplaceSingleQuotes_Underscore(processStep["ItemDescription"].ToString());
                            Process_StepID = ReplaceSingleQuotes_Underscore(processStep["ProcessStepID"].ToString());
                        }
                        int DisplayOrder = int.Parse(processStep["DisplayOrder"].ToString());
                        valslist.Add(DisplayOrder, ItemID);
                        valstr.Add(DisplayOrder, processDesc);
                    }
                }
                processStep.Close();
                sqlcon.CloseConnection();
            }
            // i walks both sorted lists in step. Example: rows with DisplayOrder 3 and 1 produce
            // nodes in the order 1, then 3.
            for (int i = 0; i < valstr.Count; i++)
            {
                // The ItemID is stored in the step node's Tag and also passed on to build the
                // function subtree.
                int ItemID1 = Convert.ToInt32(valslist.Values[i]);
                string processDesc1 = valstr.Values[i].ToString();
                // Image index 5 is the list entry keyed "p.jpg", and the step's ItemID is kept in
                // Tag.
                tvFMEA.Nodes.Add(processDesc1, processDesc1, 5, 5);
                tvFMEA.Nodes[nodeCounter].Tag = ItemID1;
                // The returned node is only a holder. Its children go under the step node and the
                // holder itself is never shown.
                TreeNode functionNodes = Find_Function(ItemID1);

                // Children are copied over in index order, so functions keep the DisplayOrder that
                // Find_Function gave them.
                for (int j = 0; j < functionNodes.Nodes.Count; j++)
                {
                    tvFMEA.Nodes[nodeCounter].Nodes.Add(functionNodes.Nodes[j]);
                }

                // nodeCounter moves forward by one per step node, so it always matches the index
                // of the next node to be added at root level.
                nodeCounter++;
            }
          // The earlier ExpandAll ran before any child existed, so this call opens the finished
          // tree.
          tvFMEA.ExpandAll();
            // pfcIds holds the distinct PFC ids linked to this FMEA, stored as the boxed objects
            // returned by the reader. The same read-then-filter pattern is used for cpIds further
            // down.
            ArrayList pfcIds = new ArrayList();
            if(Properties.Settings.Default.Database=="AccessDB")
            {
                // Read_AllPFCLinkage can return several linkage rows for the same PFC, which is
                // why the Contains check below is needed.
                OleDbDataReader pfcFMLinkage = con.Read_AllPFCLinkage(FMEAID);
                while (pfcFMLinkage.Read())
                {
                    // ArrayList.Contains compares the boxed values with Equals, so each PFCID
                    // appears once, in first-read order.
                    if (!pfcIds.Contains(pfcFMLinkage["PFCID"]))
                    {
                        // The stored value stays boxed, and Convert.ToInt32 turns it into an int
                        // each time it is used below.
                        pfcIds.Add(pfcFMLinkage["PFCID"]);
                    }
                }
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // This is the SQL counterpart of the linkage read above, with the same
                // de-duplication.
                SqlDataReader pfcFMLinkage = sqlcon.Read_AllPFCLinkage(FMEAID);
                while (pfcFMLinkage.Read())
                {
                    if (!pfcIds.Contains(pfcFMLinkage["PFCID"]))
                    {
                        pfcIds.Add(pfcFMLinkage["PFCID"]);
                    }
                }
                pfcFMLinkage.Close();
            }
            // Row 0 and column 0 are hidden and row 1 holds the headings, so PFC data begins at
            // row 2.
            int index = 2;
            // The grid has a fixed 200 rows. Every title, data and "Not Found" row below takes
            // one, and each linked PFC takes at least two.
            grid_PFC.Rows = 200;
            // Six columns with column 0 hidden leave five visible columns, numbered 1 to 5, which
            // the headings below fill.
            grid_PFC.Cols = 6;
            grid_PFC.Row(0).Visible = false;
            grid_PFC.Column(0).Visible = false;
            grid_PFC.DisplayFocusRect = false;
            // This first wrap and fit pass runs on empty cells. The pass after filling sizes each
            // row to its text.
            for (int i = 0; i < grid_PFC.Rows; i++)
            {
                for (int j = 0; j < grid_PFC.Cols; j++)
                {
                    grid_PFC.Cell(i, j).WrapText = true;
                }
            }
            for (int i = 0; i < grid_PFC.Rows; i++)
            {
                grid_PFC.Row(i).AutoFit();
            }
            // Narrow columns 1 and 4 hold the step id and the 16 pixel symbol, and ExtendLastCol
            // stretches column 5 to the grid edge.
            grid_PFC.Column(1).Width = 24;
            grid_PFC.Column(2).Width = 136;
            grid_PFC.Column(3).Width = 99;
            grid_PFC.Column(4).Width = 24;
            grid_PFC.Column(5).Width = 136;
            grid_PFC.ExtendLastCol = true;
            // These headings are locked here, and the final loop after filling locks them again
            // along with every other cell.
            grid_PFC.Cell(1, 1).Text = "Proc-Step-ID ";
            grid_PFC.Cell(1, 2).Text = "Sources of Variation";
            grid_PFC.Cell(1, 3).Text = "Proc Step Description";
            grid_PFC.Cell(1, 4).Text = "Symbol";
            grid_PFC.Cell(1, 5).Text = "Deliverables";
            grid_PFC.Cell(1, 1).Locked = true;
            grid_PFC.Cell(1, 2).Locked = true;
            grid_PFC.Cell(1, 3).Locked = true;
            grid_PFC.Cell(1, 4).Locked = true;
            grid_PFC.Cell(1, 5).Locked = true;
            grid_PFC.Cell(1, 1).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 2).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Cell(1, 5).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_PFC.Row(1).Height = 40;
            // Light gray marks the heading row, while light blue, set below, marks each PFC's
            // title row.
            grid_PFC.Range(1, 1, 1, 5).BackColor = Color.LightGray;
            // Hidden row 0 comes before the frozen heading row, so the frozen row keeps the
            // headings in view while the data rows scroll.
            grid_PFC.FrozenRows = 1;
            grid_PFC.Range(1, 1, 1, 5).FontBold = true;
            // The keys registered here are the names SetImage uses in the SymbolCode switch below.
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.operation_16by16, "operation");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.inspection_16by16, "inspection");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.delay_16by16, "delay");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.combined_16by16, "combined");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.storage_16by16, "storage");
            grid_PFC.Images.Add(FMEAWindows.Properties.Resources.transport_16by16, "transport");
            // Each linked PFC gets a merged light-blue title row, followed by its rows whose
            // ProcessNum equals Process_StepID, or by one merged "Not Found" row.
            for (int i = 0; i < pfcIds.Count; i++)
            {
                // The title text goes into cell (index, 1), the top-left cell of the merged range,
                // which is the one that displays.
                grid_PFC.Range(index, 1, index, 5).Merge();
                grid_PFC.Range(index, 1, index, 5).BackColor = Color.LightBlue;
                grid_PFC.Range(index, 1, index, 5).FontBold = true;
                grid_PFC.Range(index, 1, index, 5).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                // pfcIds can only have entries when one of the two settings matched, so inside
                // this loop one of these branches always applies.
                if(Properties.Settings.Default.Database=="AccessDB")
                grid_PFC.Cell(index, 1).Text = ReplaceUnderscore_SingleQuotes(con.getPFCName(Convert.ToInt32(pfcIds[i])));
                else if(Properties.Settings.Default.Database=="SqlDB")
                grid_PFC.Cell(index, 1).Text = ReplaceUnderscore_SingleQuotes(sqlcon.getPFCName(Convert.ToInt32(pfcIds[i])));
                // index moves past the title row, so the matching data rows, or the "Not Found"
                // row, go directly under it.
                index++;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Read_PFCData returns every row of one PFC, and the loop keeps only the rows
                    // for this step.
                    OleDbDataReader PFC = con.Read_PFCData(Convert.ToInt32(pfcIds[i]));
                    // count is reset for each PFC, so the "Not Found" row reflects only the
                    // current PFC.
                    int count = 0;
                    while (PFC.Read())
                    {
                        // String == is an exact, case-sensitive ordinal match, so only rows whose
                        // ProcessNum equals Process_StepID character for character are shown.
                        if (Process_StepID == PFC["ProcessNum"].ToString())
                        {
                            count++;
                            // ProcessNum is written exactly as read, the same raw value that just
                            // matched Process_StepID.
                            grid_PFC.Cell(index, 1).Text = PFC["ProcessNum"].ToString();
                            grid_PFC.Cell(index, 2).Text = ReplaceUnderscore_SingleQuotes(PFC["SrcVariation"].ToString());
                            grid_PFC.Cell(index, 3).Text = ReplaceUnderscore_SingleQuotes(PFC["ProcessStepName"].ToString());
                            // SymbolCode "1" to "6" picks the icon, and any other value leaves
                            // column 4 blank with the row at its default height. Height 24 fits
                            // the 16 by 16 icon.
                            switch (PFC["SymbolCode"].ToString())
                            {
                                // SetImage finds the icon by key, so the case numbers do not
                                // follow the order the images were added: "3" maps to storage and
                                // "4" to delay.
                                case "1": grid_PFC.Cell(index, 4).SetImage("operation");
                                    grid_PFC.Cell(index, 4).Alignment=FlexCell.AlignmentEnum.CenterCenter;grid_PFC.Row(index).Height=24; break;
                                case "2": grid_PFC.Cell(index, 4).SetImage("inspection");
                                    grid_PFC.Cell(index, 4).Alignment=FlexCell.AlignmentEnum.CenterCenter;grid_PFC.Row(index).Height=24; break;
                                case "3": grid_PFC.Cell(index, 4).SetImage("storage");
                                    grid_PFC.Cell(index, 4).Alignment=FlexCell.AlignmentEnum.CenterCenter;grid_PFC.Row(index).Height=24; break;
                                case "4": grid_PFC.Cell(index, 4).SetImage("delay");
                                    grid_PFC.Cell(index,4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                                case "5": grid_PFC.Cell(index, 4).SetImage("combined");
                                    grid_PFC.Cell(index,4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                                case "6": grid_PFC.Cell(index, 4).SetImage("transport"); 
                                    grid_PFC.Cell(index,4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                            }
                            grid_PFC.Cell(index, 5).Text = ReplaceUnderscore_SingleQuotes(PFC["Deliveralble"].ToString());
                            // Deliverable text longer than 61 characters fits the row to its
                            // wrapped height.
                            if (grid_PFC.Cell(index, 5).Text.Length > 61) grid_PFC.Row(index).AutoFit();
                            // Each match takes exactly one grid row.
                            index++;
                        }
                    }
                    PFC.Close();
                    // count stays 0 when no row matched, so a single merged message row takes
                    // their place.
                    if (count == 0)
                    {
                        grid_PFC.Range(index, 1, index, 5).Merge();
                        grid_PFC.Range(index, 1, index, 5).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        // Example: with Process_StepID "10" the merged row reads "Process Step ID
                        // : 10 Not Found".
                        grid_PFC.Cell(index, 1).Text = "Process Step ID : " + Process_StepID + " Not Found";
                        index++;
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // This is the SQL counterpart of the PFC data read, with the same match,
                    // symbol and "Not Found" logic.
                    SqlDataReader PFC = sqlcon.Read_PFCData(Convert.ToInt32(pfcIds[i]));
                    int count = 0;
                    while (PFC.Read())
                    {
                        if (Process_StepID == PFC["ProcessNum"].ToString())
                        {
                            count++;
                            grid_PFC.Cell(index, 1).Text = PFC["ProcessNum"].ToString();
                            grid_PFC.Cell(index, 2).Text = ReplaceUnderscore_SingleQuotes(PFC["SrcVariation"].ToString());
                            grid_PFC.Cell(index, 3).Text = ReplaceUnderscore_SingleQuotes(PFC["ProcessStepName"].ToString());
                            switch (PFC["SymbolCode"].ToString())
                            {
                                case "1": grid_PFC.Cell(index, 4).SetImage("operation");
                                    grid_PFC.Cell(index, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                                case "2": grid_PFC.Cell(index, 4).SetImage("inspection");
                                    grid_PFC.Cell(index, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                                case "3": grid_PFC.Cell(index, 4).SetImage("storage");
                                    grid_PFC.Cell(index, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                                case "4": grid_PFC.Cell(index, 4).SetImage("delay");
                                    grid_PFC.Cell(index, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                                case "5": grid_PFC.Cell(index, 4).SetImage("combined");
                                    grid_PFC.Cell(index, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                                case "6": grid_PFC.Cell(index, 4).SetImage("transport");
                                    grid_PFC.Cell(index, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter; grid_PFC.Row(index).Height = 24; break;
                            }
                            grid_PFC.Cell(index, 5).Text = ReplaceUnderscore_SingleQuotes(PFC["Deliveralble"].ToString());
                            if (grid_PFC.Cell(index, 5).Text.Length > 61) grid_PFC.Row(index).AutoFit();
                            index++;
                        }
                    }
                    PFC.Close();
                    if (count == 0)
                    {
                        grid_PFC.Range(index, 1, index, 5).Merge();
                        grid_PFC.Range(index, 1, index, 5).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        grid_PFC.Cell(index, 1).Text = "Process Step ID : " + Process_StepID + " Not Found";
                        index++;
                    }
                }
            }
            // After filling, every cell, headings included, is wrapped and locked so the report
            // cannot be edited.
            for (int i = 0; i < grid_PFC.Rows; i++)
            {
                for (int j = 0; j < grid_PFC.Cols; j++)
                {
                    grid_PFC.Cell(i, j).WrapText = true;
                    grid_PFC.Cell(i, j).Locked = true;
                }
                // The fit runs on all 200 rows, including blank rows beyond the last one filled.
                grid_PFC.Row(i).AutoFit();
            }
           
            // Control plan ids are gathered the same way as the PFC ids, de-duplicated by CPID in
            // first-read order.
            ArrayList cpIds = new ArrayList();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // Read_AllCPLinkage can repeat a CPID across rows, and the Contains check below
                // keeps one copy of each.
                OleDbDataReader cpFMLinkage = con.Read_AllCPLinkage(FMEAID);
                while (cpFMLinkage.Read())
                {
                    if (!cpIds.Contains(cpFMLinkage["CPID"]))
                        cpIds.Add(cpFMLinkage["CPID"]);
                }
                cpFMLinkage.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                // This is the SQL counterpart of the control plan linkage read.
                SqlDataReader cpFMLinkage = sqlcon.Read_AllCPLinkage(FMEAID);
                while (cpFMLinkage.Read())
                {
                    if (!cpIds.Contains(cpFMLinkage["CPID"]))
                        cpIds.Add(cpFMLinkage["CPID"]);
                }
                cpFMLinkage.Close();
            }
            // The control plan uses three heading rows, so data starts at row 4, and the 400 fixed
            // rows must hold every title, match and "Not Found" row.
            grid_CP.Rows = 400;
            // Fourteen columns with column 0 hidden leave columns 1 to 13 visible, matching the
            // 13-column ranges used below.
            grid_CP.Cols = 14;
            grid_CP.Row(0).Visible = false;
            grid_CP.Column(0).Visible = false;
            grid_CP.DisplayFocusRect = false;
            grid_CP.ExtendLastCol = true;
            // Row 2 is set taller because several of its sub-headings wrap onto two lines.
            grid_CP.Row(2).Height = 30;
            grid_CP.Column(1).Width = 60;
            // Row 1 holds the top-level headings, row 2 the sub-headings under Characteristics and
            // Methods, and row 3 only Size and Freq. under Sample.
            grid_CP.Cell(1, 1).Text = "Part/  Process Number";
            grid_CP.Cell(1, 1).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(1, 1).WrapText = true;
            grid_CP.Column(2).Width = 110;
            grid_CP.Cell(1, 2).Text = "Process Name/ Operation Decription";
            grid_CP.Cell(1, 2).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(1, 2).WrapText = true;
            grid_CP.Column(3).Width = 80;
            grid_CP.Cell(1, 3).Text = "Machine, Device,JIG Tools For MFG";
            grid_CP.Cell(1, 3).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(1, 3).WrapText = true;
            grid_CP.Cell(1, 4).Text = "Characteristics";
            grid_CP.Cell(1, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Column(4).Width = 35;
            // "No.", "Product" and "Process" go in row 2 under the "Characteristics" heading in
            // row 1.
            grid_CP.Cell(2, 4).Text = "No.";
            grid_CP.Cell(2, 4).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(2, 4).WrapText = true;
            grid_CP.Column(5).Width = 70;
            grid_CP.Cell(2, 5).Text = "Product";
            grid_CP.Cell(2, 5).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(2, 5).WrapText = true;
            grid_CP.Column(6).Width = 70;
            grid_CP.Cell(2, 6).Text = "Process";
            grid_CP.Cell(2, 6).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(2, 6).WrapText = true;
            grid_CP.Column(7).Width = 60;
            grid_CP.Cell(1, 7).Text = "Special Char Class";
            grid_CP.Cell(1, 7).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(1, 7).WrapText = true;
            grid_CP.Cell(1, 8).Text = "Methods";
            grid_CP.Cell(1, 8).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Column(8).Width = 110;
            // The Methods group sits in row 2 and covers columns 8, 9, 10 to 11 and 12.
            grid_CP.Cell(2, 8).Text = "Product/Process    Specification/ Tolerance";
            grid_CP.Cell(2, 8).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(2, 8).WrapText = true;
            grid_CP.Column(9).Width = 90;
            grid_CP.Cell(2, 9).Text = "Evaluation/   Measurement Technique";
            grid_CP.Cell(2, 9).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(2, 9).WrapText = true;
            grid_CP.Cell(2, 10).Text = "Sample";
            grid_CP.Cell(2, 10).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Column(10).Width = 50;
            // Size and Freq. are the only row 3 headings. They sit in columns 10 and 11 under
            // "Sample".
            grid_CP.Cell(3, 10).Text = "Size"; 
            grid_CP.Cell(3, 10).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(3, 10).WrapText = true;
            grid_CP.Column(11).Width = 50;
            grid_CP.Cell(3, 11).Text = "Freq."; 
            grid_CP.Cell(3, 11).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(3, 11).WrapText = true;
            grid_CP.Column(12).Width = 80;
            grid_CP.Cell(2, 12).Text = "Control Methods";
            grid_CP.Cell(2, 12).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(2, 12).WrapText = true;
            grid_CP.Column(13).Width = 120;
            grid_CP.Cell(1, 13).Text = "Reaction Plan";
            grid_CP.Cell(1, 13).Alignment = FlexCell.AlignmentEnum.CenterCenter;
            grid_CP.Cell(1, 13).WrapText = true;
            // The light gray shading covers the full heading block, rows 1 to 3 and columns 1 to
            // 13.
            grid_CP.Range(1, 1, 3, 13).BackColor = Color.LightGray;
            // Three frozen rows keep the whole heading block visible while scrolling.
            grid_CP.FrozenRows = 3;
            grid_CP.Range(1, 1, 3, 13).FontBold = true;
            // Columns 0 to 3 each merge down all three heading rows, and the loop includes the
            // hidden column 0.
            for (int i = 0; i <= 3; i++)
            {
                grid_CP.Range(1, i, 3, i).Merge();
            }
            // "Characteristics" spans columns 4 to 6 in row 1, with No., Product and Process each
            // merged over rows 2 and 3 beneath it.
            grid_CP.Range(1, 4, 1, 6).Merge();
            for (int i = 4; i <= 6; i++)
            {
                grid_CP.Range(2, i, 3, i).Merge();
            }
            // "Special Char Class" in column 7 has no sub-headings, so it spans all three heading
            // rows.
            grid_CP.Range(1, 7, 3, 7).Merge();
            // "Methods" spans columns 8 to 12 in row 1. Under it, "Sample" spans columns 10 and 11
            // in row 2, with Size and Freq. in row 3.
            grid_CP.Range(1, 8, 1, 12).Merge();
            grid_CP.Range(2, 8, 3, 8).Merge();
            grid_CP.Range(2, 9, 3, 9).Merge();
            grid_CP.Range(2, 10, 2, 11).Merge();
            grid_CP.Range(2, 12, 3, 12).Merge();
            // "Reaction Plan" in column 13 also spans all three heading rows.
            grid_CP.Range(1, 13, 3, 13).Merge();
            // The heading block is locked here. The final loop starts at row 4 and does not touch
            // it again.
            grid_CP.Range(1, 1, 3, 13).Locked = true;
            // index1 is the control plan grid's row cursor. Like index in the PFC grid, it
            // advances once per title row, matching row or "Not Found" row.
            int index1 = 4;
            for (int i = 0; i < cpIds.Count; i++)
            {
                
                // Each control plan title row is merged across all 13 visible columns and shaded
                // light blue.
                grid_CP.Range(index1, 1, index1, 13).Merge();
                grid_CP.Range(index1, 1, index1, 13).BackColor = Color.LightBlue;
                grid_CP.Range(index1, 1, index1, 13).FontBold = true;
                grid_CP.Range(index1, 1, index1, 13).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                // As with the PFC titles, cpIds is empty unless one of the two settings matched,
                // so one of these branches always sets the title.
                if (Properties.Settings.Default.Database == "AccessDB")
                    grid_CP.Cell(index1, 1).Text = ReplaceUnderscore_SingleQuotes(con.getCPName(Convert.ToInt32(cpIds[i])));
                else if (Properties.Settings.Default.Database == "SqlDB")
                    grid_CP.Cell(index1, 1).Text = ReplaceUnderscore_SingleQuotes(sqlcon.getCPName(Convert.ToInt32(cpIds[i])));
                index1++;
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Read_CPData returns every row of one control plan, and only rows whose
                    // PartProcNo matches are shown.
                    OleDbDataReader CP = con.Read_CPData(Convert.ToInt32(cpIds[i]));
                    int count = 0;
                    while (CP.Read())
                    {
                        // The match rule is the same as in the PFC grid: PartProcNo must equal the
                        // encoded Process_StepID exactly.
                        if (Process_StepID == CP["PartProcNo"].ToString())
                        {
                            count++;
                            // PartProcNo is written raw, the same value that matched, while every
                            // other column below is decoded for display.
                            grid_CP.Cell(index1, 1).Text = CP["PartProcNo"].ToString();
                            grid_CP.Cell(index1, 2).Text = ReplaceUnderscore_SingleQuotes(CP["ProcOperDesc"].ToString());
                            grid_CP.Cell(index1, 3).Text = ReplaceUnderscore_SingleQuotes(CP["Machine"].ToString());
                            // Columns 4 to 6 sit under Characteristics, 8 to 12 under Methods, and
                            // 10 and 11 under Sample. The column order written here has to follow
                            // that heading layout.
                            grid_CP.Cell(index1, 4).Text = ReplaceUnderscore_SingleQuotes(CP["ChartNo"].ToString());
                            grid_CP.Cell(index1, 5).Text = ReplaceUnderscore_SingleQuotes(CP["CharProduct"].ToString());
                            grid_CP.Cell(index1, 6).Text = ReplaceUnderscore_SingleQuotes(CP["CharProcess"].ToString());
                            grid_CP.Cell(index1, 7).Text = ReplaceUnderscore_SingleQuotes(CP["SplCharClass"].ToString());
                            grid_CP.Cell(index1, 8).Text = ReplaceUnderscore_SingleQuotes(CP["SpecTolerance"].ToString());
                            grid_CP.Cell(index1, 9).Text = ReplaceUnderscore_SingleQuotes(CP["MeasTechnique"].ToString());
                            grid_CP.Cell(index1, 10).Text = ReplaceUnderscore_SingleQuotes(CP["SampleSize"].ToString());
                            grid_CP.Cell(index1, 11).Text = ReplaceUnderscore_SingleQuotes(CP["SampleFrequency"].ToString());
                            grid_CP.Cell(index1, 12).Text = ReplaceUnderscore_SingleQuotes(CP["ControlMethod"].ToString());
                            grid_CP.Cell(index1, 13).Text = ReplaceUnderscore_SingleQuotes(CP["ReactionPlan"].ToString());
                            index1++;
                        }
                    }
                    CP.Close();
                    if (count == 0)
                    {
                        grid_CP.Range(index1, 1, index1, 13).Merge();
                        grid_CP.Range(index1, 1, index1, 13).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        // The merged message row spans all 13 columns and uses the same wording as
                        // the PFC grid.
                        grid_CP.Cell(index1, 1).Text = "Process Step ID : " + Process_StepID + " Not Found";
                        index1++;
                    }
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                    // This is the SQL counterpart of the control plan data read, writing the same
                    // 13 columns.
                    SqlDataReader CP = sqlcon.Read_CPData(Convert.ToInt32(cpIds[i]));
                    int count = 0;
                    while (CP.Read())
                    {
                        if (Process_StepID == CP["PartProcNo"].ToString())
                        {
                            count++;
                            grid_CP.Cell(index1, 1).Text = CP["PartProcNo"].ToString();
                            grid_CP.Cell(index1, 2).Text = ReplaceUnderscore_SingleQuotes(CP["ProcOperDesc"].ToString());
                            grid_CP.Cell(index1, 3).Text = ReplaceUnderscore_SingleQuotes(CP["Machine"].ToString());
                            grid_CP.Cell(index1, 4).Text = ReplaceUnderscore_SingleQuotes(CP["ChartNo"].ToString());
                            grid_CP.Cell(index1, 5).Text = ReplaceUnderscore_SingleQuotes(CP["CharProduct"].ToString());
                            grid_CP.Cell(index1, 6).Text = ReplaceUnderscore_SingleQuotes(CP["CharProcess"].ToString());
                            grid_CP.Cell(index1, 7).Text = ReplaceUnderscore_SingleQuotes(CP["SplCharClass"].ToString());
                            grid_CP.Cell(index1, 8).Text = ReplaceUnderscore_SingleQuotes(CP["SpecTolerance"].ToString());
                            grid_CP.Cell(index1, 9).Text = ReplaceUnderscore_SingleQuotes(CP["MeasTechnique"].ToString());
                            grid_CP.Cell(index1, 10).Text = ReplaceUnderscore_SingleQuotes(CP["SampleSize"].ToString());
                            grid_CP.Cell(index1, 11).Text = ReplaceUnderscore_SingleQuotes(CP["SampleFrequency"].ToString());
                            grid_CP.Cell(index1, 12).Text = ReplaceUnderscore_SingleQuotes(CP["ControlMethod"].ToString());
                            grid_CP.Cell(index1, 13).Text = ReplaceUnderscore_SingleQuotes(CP["ReactionPlan"].ToString());
                            index1++;
                        }
                    }
                    CP.Close();
                    if (count == 0)
                    {
                        grid_CP.Range(index1, 1, index1, 13).Merge();
                        grid_CP.Range(index1, 1, index1, 13).Alignment = FlexCell.AlignmentEnum.CenterCenter;
                        grid_CP.Cell(index1, 1).Text = "Process Step ID : " + Process_StepID + " Not Found";
                        index1++;
                    }
                }
            }

            

            // This loop starts at row 4 so the heading cells keep the wrap settings given one by
            // one above; they are already locked.
            for (int i = 4; i < grid_CP.Rows; i++)
            {
                for (int j = 0; j < grid_CP.Cols; j++)
                {
                    grid_CP.Cell(i, j).WrapText = true;
                    grid_CP.Cell(i, j).Locked = true;
                }
                // Each of the 396 rows from 4 to 399 is fitted after wrapping is turned on,
                // including unused rows.
                grid_CP.Row(i).AutoFit();
            }
            // The header node always exists by this point, so it ends up selected and the tree
            // receives focus.
            tvFMEA.SelectedNode = null;

            TreeNodeCollection nodes = tvFMEA.Nodes;
            if (nodes.Count > 0)
            {
                tvFMEA.SelectedNode = nodes[0];
                tvFMEA.Focus();
            }
        }
         #endregion

        #region Non Windows Designer Methods
        /// <summary>
        /// Builds the functions of one item in DisplayOrder, each with its requirements beneath. It
        /// returns a holder node whose children are the function nodes, and with no functions it
        /// has no children.
        /// </summary>
        public TreeNode Find_Function(int ItemID)
        {
            // tnde is only a holder that is returned to the caller. Its children become function
            // nodes under the step node in Load.
            TreeNode tnde = new TreeNode();
            // k indexes the function node just added, and it counts up once per pass together with
            // i.
            int k = 0;
            // The two lists are keyed by DisplayOrder. A repeated DisplayOrder among one item's
            // functions makes SortedList.Add throw ArgumentException.
            SortedList<int,int> valsList=new SortedList<int,int>();
            SortedList<int, string> valsStr = new SortedList<int, string>();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // readFuncDetails is given the ItemID and returns that item's function rows.
                OleDbDataReader function = con.readFuncDetails(ItemID);
                while (function.Read())
                {
                    // int.Parse throws FormatException on a blank or DBNull FunctionID.
                    int functionID = int.Parse(function["FunctionID"].ToString());
                    string functionDes = ReplaceUnderscore_SingleQuotes(function["FunctionDescription"].ToString());
                    // DisplayOrder is converted separately for each list. Both calls read the same
                    // field, so the key is the same and the lists stay aligned.
                    valsList.Add(Convert.ToInt32(function["DisplayOrder"]), functionID);
                    valsStr.Add(Convert.ToInt32(function["DisplayOrder"]), functionDes);
                }
                function.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader function = sqlcon.readFuncDetails(ItemID);
                while (function.Read())
                {
                    int functionID = int.Parse(function["FunctionID"].ToString());
                    string functionDes = ReplaceUnderscore_SingleQuotes(function["FunctionDescription"].ToString());
                    valsList.Add(Convert.ToInt32(function["DisplayOrder"]), functionID);
                    valsStr.Add(Convert.ToInt32(function["DisplayOrder"]), functionDes);
                }
                function.Close();
            }
            // This loop walks the functions in ascending DisplayOrder and adds one node per
            // function.
            for (int i = 0; i < valsStr.Count; i++)
            {
                int functionID1 = Convert.ToInt32(valsList.Values[i]);
                string functionDes1 = valsStr.Values[i].ToString();
                // Image index 2 is the entry keyed "f.jpg", and FunctionID goes into Tag. k always
                // equals i here, since one node is added per pass.
                tnde.Nodes.Add(functionDes1, functionDes1, 2, 2);
                tnde.Nodes[k].Tag = functionID1;
                // Recursing into requirements builds that function's whole subtree: requirements,
                // failure modes, causes and effects.
                TreeNode reqNodes = Find_Requirement(functionID1);
                
                // The requirement nodes keep their DisplayOrder as they move under the function
                // node.
                for (int j = 0; j < reqNodes.Nodes.Count; j++)
                {
                    tnde.Nodes[k].Nodes.Add(reqNodes.Nodes[j]);
                }
                
                k++;
            }
            // With no function rows, or a Database setting that matches neither branch, the holder
            // comes back with no children.
            return tnde;
        }
        /// <summary>
        /// Same shape for one function: requirement nodes in DisplayOrder, image index 3, ReqID in
        /// Tag, each holding its failure modes.
        /// </summary>
        public TreeNode Find_Requirement(int FuncID)
        {
            // This holder's children become the requirement nodes of one function.
            TreeNode tnde = new TreeNode();
            int k = 0;
            SortedList<int,int> valslist=new SortedList<int,int>();
            SortedList<int, string> valsstr=new SortedList<int,string>();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // readReqDetails is given the FunctionID and returns that function's requirement
                // rows.
                OleDbDataReader requirement = con.readReqDetails(FuncID);
                while (requirement.Read())
                {
                    // int.Parse on ReqID, Convert.ToInt32 on DisplayOrder and SortedList.Add can
                    // each throw, with the same failure cases as in Find_Function.
                    int reqID = int.Parse(requirement["ReqID"].ToString());
                    string reqDes = ReplaceUnderscore_SingleQuotes(requirement["ReqDescription"].ToString());
                    // Requirements are keyed by DisplayOrder, so two requirements of one function
                    // cannot share a DisplayOrder.
                    valslist.Add(Convert.ToInt32(requirement["DisplayOrder"]), reqID);
                    valsstr.Add(Convert.ToInt32(requirement["DisplayOrder"]), reqDes);
                }
                requirement.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader requirement = sqlcon.readReqDetails(FuncID);
                while (requirement.Read())
                {
                    int reqID = int.Parse(requirement["ReqID"].ToString());
                    string reqDes = ReplaceUnderscore_SingleQuotes(requirement["ReqDescription"].ToString());
                    valslist.Add(Convert.ToInt32(requirement["DisplayOrder"]), reqID);
                    valsstr.Add(Convert.ToInt32(requirement["DisplayOrder"]), reqDes);
                }
                requirement.Close();
            }
           
            // Requirements are added in ascending DisplayOrder, and k tracks the index of the node
            // just added.
            for (int i = 0; i < valsstr.Count; i++)
            {
                int reqID1 = Convert.ToInt32(valslist.Values[i]);
                string reqDes1 = valsstr.Values[i].ToString();
                tnde.Nodes.Add(reqDes1, reqDes1, 3, 3);
                tnde.Nodes[k].Tag = reqID1;
                // Find_FM returns a holder node whose failure mode children are moved under this
                // requirement node.
                TreeNode FMNodes = Find_FM(reqID1);
                for (int j = 0; j < FMNodes.Nodes.Count; j++)
                {
                    tnde.Nodes[k].Nodes.Add(FMNodes.Nodes[j]);
                }
                k++;
            }
            return tnde;
        }

        /// <summary>
        /// Failure mode nodes come in DisplayOrder with image index 4 and no Tag. Under each one,
        /// all cause lines with their RPN come first, then all effect lines with their severity.
        /// </summary>
        public TreeNode Find_FM(int ReqID)
        {
            // This holder collects the failure mode nodes of one requirement, each with its cause
            // and effect leaves.
            TreeNode tnde = new TreeNode();
            SortedList<int, int> valslist = new SortedList<int, int>();
            SortedList<int, string> valsstr = new SortedList<int, string>();
            if (Properties.Settings.Default.Database == "AccessDB")
            {
                // readFMDetails is given the ReqID and returns that requirement's failure mode
                // rows.
                OleDbDataReader FM = con.readFMDetails(ReqID);
                while (FM.Read())
                {
                    // Convert.ToInt32 throws InvalidCastException on a DBNull id or DisplayOrder.
                    int FMID = Convert.ToInt32(FM["FailureModeID"]);
                    string FMDesc = ReplaceUnderscore_SingleQuotes(FM["FailureModeDescription"].ToString());
                    // The same rule applies as at the other levels: DisplayOrder values must be
                    // distinct within one requirement.
                    valslist.Add(Convert.ToInt32(FM["DisplayOrder"]), FMID);
                    valsstr.Add(Convert.ToInt32(FM["DisplayOrder"]), FMDesc);
                }
                FM.Close();
            }
            else if (Properties.Settings.Default.Database == "SqlDB")
            {
                SqlDataReader FM = sqlcon.readFMDetails(ReqID);
                while (FM.Read())
                {
                    int FMID = Convert.ToInt32(FM["FailureModeID"]);
                    string FMDesc = ReplaceUnderscore_SingleQuotes(FM["FailureModeDescription"].ToString());
                    valslist.Add(Convert.ToInt32(FM["DisplayOrder"]), FMID);
                    valsstr.Add(Convert.ToInt32(FM["DisplayOrder"]), FMDesc);
                }
                FM.Close();
            }
            for (int i = 0; i < valsstr.Count; i++)
            {
                // The failure mode id is used only to look up causes and effects, and it is not
                // stored on the node.
                int FMID1 = Convert.ToInt32(valslist.Values[i]);
                string FMDesc1 = valsstr.Values[i].ToString();
                // Nodes[i] is the node just added, since exactly one is added per pass.
                tnde.Nodes.Add(FMDesc1, FMDesc1, 4, 4);
                if (Properties.Settings.Default.Database == "AccessDB")
                {
                    // Each cause row becomes one leaf. Example: CauseDescription "Worn tool" with
                    // RPN 120 gives "Cause : Worn tool    RPN : 120".
                    OleDbDataReader cause = con.readCause(FMID1);
                    while (cause.Read())
                        tnde.Nodes[i].Nodes.Add("Cause : " + cause["CauseDescription"].ToString() + "    RPN : " + cause["RPN"].ToString());
                    cause.Close();

                    // Effects are read after the cause reader is closed, so every effect leaf
                    // follows every cause leaf. Example: "Effect : Leak    Severity : 8".
                    OleDbDataReader effect = con.readEffect(FMID1);
                    while (effect.Read())
                        tnde.Nodes[i].Nodes.Add("Effect : " + effect["EffectDescription"].ToString() + "    Severity : " + effect["EffSeverity"].ToString());
                    effect.Close();
                }
                else if (Properties.Settings.Default.Database == "SqlDB")
                {
                        // This is the SQL counterpart of the cause and effect reads, producing
                        // leaves with the same text format.
                        SqlDataReader cause = sqlcon.readCause(FMID1);
                        while (cause.Read())
                            tnde.Nodes[i].Nodes.Add("Cause : " + cause["CauseDescription"].ToString() + "    RPN : " + cause["RPN"].ToString());
                        cause.Close();

                        SqlDataReader effect = sqlcon.readEffect(FMID1);
                        while (effect.Read())
                            tnde.Nodes[i].Nodes.Add("Effect : " + effect["EffectDescription"].ToString() + "    Severity : " + effect["EffSeverity"].ToString());
                        effect.Close();
                }

            }
            return tnde;
        }
    #endregion

        /// <summary>
        /// selectedFMList is static, so one list is shared by every instance of this form for the
        /// life of the process.
        /// </summary>
        public static ArrayList selectedFMList = new System.Collections.ArrayList();
        /// <summary>
        /// Encodes text into the stored form. Load applies it to ProcessStepID so the value can be
        /// compared with the raw ProcessNum and PartProcNo values.
        /// </summary>
        public string ReplaceSingleQuotes_Underscore(string value)
        {
            // Stored text carries each single quote as a double underscore, and this is the
            // encoding direction: "O'Ring" becomes "O__Ring". A literal "__" already in the input
            // then looks the same as an encoded quote.
            return value.Replace("'", "__");
        }
        /// <summary>
        /// Decodes stored text for display and is applied to most descriptions and names shown in
        /// the tree and grids.
        /// </summary>
        public string ReplaceUnderscore_SingleQuotes(string value)
        {
            // This is the decoding direction for display: "O__Ring" becomes "O'Ring". Underscore
            // runs pair off from the left, so "a___b" becomes "a'_b".
            return value.Replace("__", "'");
        }

        /// <summary>
        /// Designer components are disposed only on a call from Dispose(), not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When called from a finalizer, disposing is false and the managed components are left
            // alone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base Form dispose runs in both cases, after the components container has been
            // released.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode tnFmeaDesc = new System.Windows.Forms.TreeNode("FMEA Description");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFMEAReports));
            this.pnl_TreeView = new System.Windows.Forms.Panel();
            this.tvFMEA = new System.Windows.Forms.TreeView();
            this.pnl_PFCGrid = new System.Windows.Forms.Panel();
            this.grid_PFC = new FlexCell.Grid();
            this.pnl_CPGrid = new System.Windows.Forms.Panel();
            this.grid_CP = new FlexCell.Grid();
            this.imglstTree = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnl_TreeView.SuspendLayout();
            this.pnl_PFCGrid.SuspendLayout();
            this.pnl_CPGrid.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_TreeView
            // 
            this.pnl_TreeView.BackColor = System.Drawing.Color.White;
            this.pnl_TreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_TreeView.Controls.Add(this.tvFMEA);
            this.pnl_TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_TreeView.Location = new System.Drawing.Point(3, 3);
            this.pnl_TreeView.Name = "pnl_TreeView";
            this.pnl_TreeView.Padding = new System.Windows.Forms.Padding(5);
            this.pnl_TreeView.Size = new System.Drawing.Size(462, 288);
            this.pnl_TreeView.TabIndex = 0;
            // 
            // tvFMEA
            // 
            this.tvFMEA.BackColor = System.Drawing.SystemColors.Menu;
            this.tvFMEA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvFMEA.Cursor = System.Windows.Forms.Cursors.Default;
            this.tvFMEA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFMEA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvFMEA.HideSelection = false;
            this.tvFMEA.Location = new System.Drawing.Point(5, 5);
            this.tvFMEA.Name = "tvFMEA";
            tnFmeaDesc.Name = "FmeaDesc";
            tnFmeaDesc.Text = "FMEA Description";
            this.tvFMEA.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            tnFmeaDesc});
            this.tvFMEA.ShowLines = false;
            this.tvFMEA.Size = new System.Drawing.Size(450, 276);
            this.tvFMEA.TabIndex = 0;
            // 
            // pnl_PFCGrid
            // 
            this.pnl_PFCGrid.BackColor = System.Drawing.Color.White;
            this.pnl_PFCGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_PFCGrid.Controls.Add(this.grid_PFC);
            this.pnl_PFCGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_PFCGrid.Location = new System.Drawing.Point(471, 3);
            this.pnl_PFCGrid.Name = "pnl_PFCGrid";
            this.pnl_PFCGrid.Padding = new System.Windows.Forms.Padding(5);
            this.pnl_PFCGrid.Size = new System.Drawing.Size(462, 288);
            this.pnl_PFCGrid.TabIndex = 1;
            // 
            // grid_PFC
            // 
            this.grid_PFC.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_PFC.CheckedImage")));
            this.grid_PFC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_PFC.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.grid_PFC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grid_PFC.Location = new System.Drawing.Point(5, 5);
            this.grid_PFC.Name = "grid_PFC";
            this.grid_PFC.Size = new System.Drawing.Size(450, 276);
            this.grid_PFC.TabIndex = 1;
            this.grid_PFC.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_PFC.UncheckedImage")));
            // 
            // pnl_CPGrid
            // 
            this.pnl_CPGrid.BackColor = System.Drawing.Color.White;
            this.pnl_CPGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_CPGrid.Controls.Add(this.grid_CP);
            this.pnl_CPGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_CPGrid.Location = new System.Drawing.Point(3, 297);
            this.pnl_CPGrid.Name = "pnl_CPGrid";
            this.pnl_CPGrid.Padding = new System.Windows.Forms.Padding(5);
            this.pnl_CPGrid.Size = new System.Drawing.Size(462, 288);
            this.pnl_CPGrid.TabIndex = 2;
            // 
            // grid_CP
            // 
            this.grid_CP.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_CP.CheckedImage")));
            this.grid_CP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_CP.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.grid_CP.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.grid_CP.Location = new System.Drawing.Point(5, 5);
            this.grid_CP.Name = "grid_CP";
            this.grid_CP.Size = new System.Drawing.Size(450, 276);
            this.grid_CP.TabIndex = 2;
            this.grid_CP.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid_CP.UncheckedImage")));
            // 
            // imglstTree
            // 
            // The tree icons come from the program's resources (no image stream is kept in the form's resx).
            this.imglstTree.Images.AddRange(new System.Drawing.Image[] {
            Properties.Resources.blankDocument, Properties.Resources.itemdesc, Properties.Resources.functiondesc, Properties.Resources.requirementdesc,
            Properties.Resources.failuremodedesc, Properties.Resources.processstep, Properties.Resources.itemdesc, Properties.Resources.functiondesc,
            Properties.Resources.requirementdesc, Properties.Resources.failuremodedesc, Properties.Resources.processstep});
            this.imglstTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstTree.Images.SetKeyName(0, "blank.ico");
            this.imglstTree.Images.SetKeyName(1, "i.jpg");
            this.imglstTree.Images.SetKeyName(2, "f.jpg");
            this.imglstTree.Images.SetKeyName(3, "r.jpg");
            this.imglstTree.Images.SetKeyName(4, "m.jpg");
            this.imglstTree.Images.SetKeyName(5, "p.jpg");
            this.imglstTree.Images.SetKeyName(6, "i copy.jpg");
            this.imglstTree.Images.SetKeyName(7, "f.jpg");
            this.imglstTree.Images.SetKeyName(8, "r.jpg");
            this.imglstTree.Images.SetKeyName(9, "m.jpg");
            this.imglstTree.Images.SetKeyName(10, "p copy.jpg");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.pnl_TreeView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnl_CPGrid, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnl_PFCGrid, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(936, 588);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // frmFMEAReports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(936, 588);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmFMEAReports";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PFC - FMEA - CP Linkages";
            this.Load += new System.EventHandler(this.frmFMEAReports_Load);
            this.pnl_TreeView.ResumeLayout(false);
            this.pnl_PFCGrid.ResumeLayout(false);
            this.pnl_CPGrid.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
