/*
 * Computes a probability for every end event of the event tree drawn in diagram1, then either
 * shows the results in a dialog or builds a printable Stimulsoft report from them. Each end
 * event's value multiplies the link percentages found on the paths from the root node, working as
 * a sum of logarithms, and end events whose text matches ignoring case are combined into one total
 * capped at 100%. The resulting colon-joined rows feed frmProbabilityofEndEvent. The ck_flag
 * setting decides whether that dialog is shown and the end event picked in it is highlighted in
 * red, or whether its grid is copied into a report with logo, diagram slices and database footers.
 * The form fields basic_node, paths and report and the settings node_desc and ck_flag carry state
 * between this handler and the rest of the form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Data.SqlClient;
using MindFusion.Diagramming;
using AccessModule;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;


namespace FMEAWindows
{
	/// <summary>
	/// Summary description for frmETA.
	/// </summary>
	public partial class frmETA : System.Windows.Forms.Form
	{
        #region Evaluate
        /// <summary>
        /// Click handler that runs the whole evaluation inside one try block. Any exception,
        /// whether from parsing link text, casting nodes, splitting tags or reading the database,
        /// ends the handler at that point and is shown in a message box.
        /// </summary>
        private void btn_EvaluateProbabilityofAllEndEvents_Click(object sender, System.EventArgs e)
        {
            //--------------->
            // Evaluating the Probability of all end events in Event Tree Analysis ! 
            //<---------------
            try
            {
                // Node count of the whole diagram, read once before any other work is done.
                int num_1 = this.diagram1.Nodes.Count;

                // At least three nodes are needed. With two or fewer, only the information message
                // in the final else is shown and nothing is evaluated or displayed.
                if (num_1 > 2)
                {
                    // After a file has been opened, the first node in the collection is taken as
                    // the root event.
                    if (opennewflag == true)
                    {
                        // basic_node is a form field and is the start of every path search below.
                        // When opennewflag is false it keeps whatever value it already holds, so
                        // it must already point to the root node.
                        basic_node = (ShapeNode)diagram1.Nodes[0];
                    }

                    // Parallel list filled in end-event order. End_node_desc holds each end node's
                    // text, and probability and fail_magnitude hold that node's values at the same
                    // index.
                    ArrayList End_node_desc = new ArrayList();
                    ArrayList node_desc = new ArrayList();
                    // Holds boxed doubles that are already percentages rounded to four decimals,
                    // for example 12.5 for a path product of 0.125.
                    ArrayList probability = new ArrayList();

                    //-------------->
                    // for getting end event nodes
                    //<--------------

                    DiagramNodeCollection end_nodes = new DiagramNodeCollection();
                    // The diagram's own node collection. This loop only reads it and copies the
                    // leaves into end_nodes.
                    DiagramNodeCollection node_collection = diagram1.Nodes;

                    //------------------>
                    // Add all the end events (node having 0 outgoing links are end events) to the End_node collection
                    //<------------------

                    foreach (DiagramNode node in node_collection)
                    {
                        // A node with no outgoing link is a leaf of the tree and counts as an end
                        // event. A root with no outgoing links would count as well.
                        if (node.GetAllOutgoingLinks().Count == 0)
                        {
                            //-------------->
                            // if node is an End Event then add that node to Collection
                            //<--------------
                            end_nodes.Add(node);
                        }
                    }

                    //-------------->
                    // get the desc of Endevents and add them to Arraylist
                    //<--------------
                    ArrayList fail_magnitude = new ArrayList();


                    // For each end event, read its failure magnitude from the tag, record its
                    // text, then combine the link probabilities on its paths from the root. One
                    // entry is added to each of the three lists per pass, which keeps them
                    // aligned.
                    foreach (DiagramNode node in end_nodes)
                    {

                        // Every end node is treated as a ShapeNode. Any other node type makes this
                        // null, the Tag access below throws, and the outer catch reports it.
                        ShapeNode end_shape_node = node as ShapeNode;
                        string end_node_tag_property = string.Empty;

                        // A missing tag leaves the empty string, which splits into a single part
                        // and so falls to the "0" magnitude.
                        if (end_shape_node.Tag != null)
                        {

                            end_node_tag_property = end_shape_node.Tag.ToString();

                        }

                        string[] sr = null;
                        char[] t = { '#' };

                        // The tag is a '#'-separated string and the magnitude is its third part.
                        // For example "a#b#7" splits into three parts and gives "7".
                        sr = end_node_tag_property.Split(t);

                        // With fewer than three parts no magnitude is stored, so "0" is used.
                        // Either way exactly one value is added, which keeps fail_magnitude the
                        // same length as End_node_desc.
                        if (sr.Length >= 3)
                        {
                            fail_magnitude.Add(sr[2].ToString());
                        }
                        else
                        {
                            fail_magnitude.Add("0");
                        }
                        // The text is recorded as drawn, case included. The grouping step below
                        // lowercases it only for comparison.
                        End_node_desc.Add(end_shape_node.Text);

                        // Running sum of natural logarithms. It starts at 0, so an end event with
                        // no labelled link, or with no path from the root, ends at exp(0) = 1,
                        // that is 100%.
                        double pp = 0;

                        PathFinder pathFinder = new PathFinder(diagram1);
                        // paths is a form field and is overwritten for every end node. It receives
                        // all paths from basic_node to the current end node.
                        paths = pathFinder.FindAllPaths(basic_node, node);

                        // Logs from every path go into the same sum, so the result is the product
                        // of every labelled link on every path. With one path through a 50% link
                        // and another through a 40% link, the result is 0.5 × 0.4 = 0.2, shown as
                        // 20%.
                        foreach (MindFusion.Diagramming.Path path in paths)
                        {

                            foreach (DiagramLink link in path.Links)
                            {
                                // Links with empty text are skipped, which is the same as a factor
                                // of 1 in the product.
                                if (link.Text != "")
                                {
                                    string txt = link.Text;
                                    string[] array = null;
                                    char[] seperator = { ':' };
                                    // A label is expected as text, a colon, then a number followed
                                    // by '%', as in "Yes:40%". A label without a colon makes
                                    // array[1] throw, and the outer catch shows it.
                                    array = txt.Split(seperator);

                                    string desc = array[1];
                                    string[] array1 = null;
                                    char[] seperator1 = { '%' };
                                    array1 = desc.Split(seperator1);

                                    // Everything before the first '%' of the part after the colon
                                    // is the number. For "Yes:40%" this is "40"; for "Yes:40" with
                                    // no sign it is also "40".
                                    string desc1 = array1[0];

                                    double p = Convert.ToDouble(desc1);

                                    // Percent to fraction: 40 becomes 0.4.
                                    p = p / 100;

                                    // Logs are added instead of multiplying the fractions: ln 0.4
                                    // ≈ -0.916. A 0% link gives negative infinity, and the exp
                                    // below then turns the whole end event into 0.
                                    p = Math.Log(p);


                                    // Adds this link's log to the running sum for the current end
                                    // event.
                                    pp = pp + p;
                                }
                            }
                        }

                        // Converts the sum of logs back into the product. Links of 40% and 50%
                        // give ln 0.4 + ln 0.5 ≈ -1.609, and exp of that is 0.2.
                        pp = Math.Exp(pp);

                        pp = pp * 100;
                        // Scaled to a percentage and rounded to four decimals: 0.2 becomes 20, and
                        // 1/3 becomes 33.3333.
                        pp = Math.Round(pp, 4);

                        // Stored at the same index as this end event's text and magnitude, which
                        // the grouping loop relies on.
                        probability.Add(pp);

                    }

                    // tempnode collects one output row per end event, in the same order as
                    // End_node_desc. It is the data handed to frmProbabilityofEndEvent in every
                    // branch below.
                    ArrayList tempnode = new ArrayList();
                    ArrayList tempprob = new ArrayList();
                    // Holds lowercased descriptions that were already added into an earlier
                    // entry's total, so those entries are not totalled a second time.
                    ArrayList cnodedesclist = new ArrayList();
                    ArrayList conode = new ArrayList();



                    // count is the number of later duplicates of the current entry. It decides
                    // whether the row shows a combined total.
                    int count = 0;
                    // count1 becomes 1 when the current entry is itself a later duplicate. Both
                    // counters are reset at the start of every pass.
                    int count1 = 0;
                    //----------------->
                    // getting similar endevents and adding their probability !
                    //<-----------------

                    for (int i = 0; i < (End_node_desc.Count); i++)
                    {
                        count = 0;
                        count1 = 0;
                        string str = End_node_desc[i].ToString();
                        // Matching ignores case, so "Fire" and "fire" count as the same end event.
                        str = str.ToLower();

                        // A description found here was already summed into an earlier entry's
                        // total. This entry therefore gets the plain single-value row in the outer
                        // else.
                        if (cnodedesclist.Contains(str))
                            count1++;

                        //--------------->
                        // if cnodedesclist don't have the probability of that node then do it here
                        //<---------------
                        if (count1 == 0)
                        {

                            //-------------->
                            // first end node and it's probability has to be added.....so
                            //<--------------

                            string start = End_node_desc[i].ToString();

                            // The group total starts from this entry's own percentage.
                            double full_prob = Convert.ToDouble(probability[i]);

                            // Only entries after i are scanned, so each group is totalled once, at
                            // its first member.
                            for (int j = i + 1; j < (End_node_desc.Count); j++)
                            {
                                string compare = End_node_desc[j].ToString();
                                compare = compare.ToLower();

                                // Both sides are lowercase here, so this comparison ignores case.
                                if (str.Equals(compare))
                                {
                                    // Any match means the row for i will carry a combined total
                                    // instead of "0".
                                    count++;

                                    double compare_prob = Convert.ToDouble(probability[j]);


                                    // For example, 30% and 20% for the same text give 50, while
                                    // 70% and 60% give 130, which the check below caps to 100.
                                    full_prob = full_prob + compare_prob;

                                    // The cap keeps the combined value at or below 100.
                                    if (full_prob > 100)
                                        full_prob = 100;

                                    // Rounded to two places after every addition, so the total can
                                    // differ slightly from the four-place values it adds up.
                                    full_prob = Math.Round(full_prob, 2);

                                    // The text is added once per duplicate found. Adding it again
                                    // does not change what Contains returns.
                                    cnodedesclist.Add(str);
                                }
                            }

                            // A blank description is shown as "Blank text" in the first row of its
                            // group. Later blank duplicates take the outer else and keep their
                            // empty text.
                            if (str == "")
                                start = "Blank text";


                            // Row format is text:probability%:combined:magnitude. With no
                            // duplicates the combined part is "0" without a percent sign, as in
                            // "Safe:50%:0:2". With duplicates it carries the total, as in
                            // "Fire:30%:50%:3" for a 30% and a 20% end event both named Fire.
                            if (count == 0)
                                tempnode.Add(start + ":" + probability[i].ToString() + "%" + ":" + "0" + ":" + fail_magnitude[i].ToString());
                            else
                                tempnode.Add(start + ":" + probability[i].ToString() + "%" + ":" + full_prob.ToString() + "%" + ":" + fail_magnitude[i].ToString());


                        }
                        else
                            tempnode.Add(End_node_desc[i].ToString() + ":" + probability[i].ToString() + "%" + ":" + "0" + ":" + fail_magnitude[i].ToString());

                    }
                   

                    // The form title gives the name passed to the probability form and the report.
                    string headname = this.Text;
                    string[] arrText = null;
                    char[] delimiter = { '-' };
                    // The title is split on '-' and arrText[1] is used below. A title other than
                    // the plain "Event Tree Analysis" must therefore contain a '-', or arrText[1]
                    // throws into the outer catch.
                    arrText = headname.Split(delimiter);

                    // ck_flag chooses the output. False shows the probability dialog and then
                    // highlights paths. True builds the printable report and is cleared at the
                    // start of that branch, so it acts as a one-shot request.
                    if (!Properties.Settings.Default.ck_flag)          //checkflag for nodetextselection
                    {
                        if (this.Text != "Event Tree Analysis")
                        {
                            // The second argument is the title text after the first '-'.
                            // IscloudLogin is passed through unchanged.
                            frmProbabilityofEndEvent frm = new frmProbabilityofEndEvent(tempnode, arrText[1], IscloudLogin);



                            // The grid is set to points while the diagram is handed to the dialog
                            // and set back to lines right after. The dialog's diagram field is
                            // assigned diagram1 itself.
                            diagram1.GridStyle = GridStyle.Points;
                            frm.diagram = diagram1;
                            diagram1.GridStyle = GridStyle.Lines;

                            // In this branch the form's Tag must be set, because ToString is
                            // called on it directly.
                            frm.Tag = this.Tag.ToString();
                            // Modal. The code after it runs only once the dialog is closed, and
                            // then reads what the dialog left in the node_desc setting.
                            frm.ShowDialog();
                        }
                        else
                        {
                            // A title equal to the plain name has no part after a '-', so
                            // "Unknown" is passed instead.
                            frmProbabilityofEndEvent frm = new frmProbabilityofEndEvent(tempnode, "Unknown", IscloudLogin);

                            // The same grid switch as in the titled branch, around handing the
                            // diagram to the dialog.
                            diagram1.GridStyle = GridStyle.Points;
                            frm.diagram = diagram1;
                            diagram1.GridStyle = GridStyle.Lines;

                            // Here the Tag is copied only when present, so a form without a Tag
                            // still opens the dialog.
                            if (this.Tag != null)
                                frm.Tag = this.Tag.ToString();

                            // Modal as in the other branch. The highlighting below waits until the
                            // dialog closes.
                            frm.ShowDialog();

                        }

                        //--------->
                        // line selection after desc selection of End Events
                        //<----------
                        if (Properties.Settings.Default.node_desc != "")
                        {
                            // Before highlighting, every link is reset to black with width 0, so
                            // no highlight from an earlier run remains.
                            DiagramLinkCollection diagramLinks = diagram1.Links;
                            foreach (DiagramLink dlink in diagramLinks)
                            {
                                dlink.Pen.Color = Color.Black;
                                dlink.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
                                dlink.Pen.Width = 0;
                            }

                            string sel_node_desc = Properties.Settings.Default.node_desc;
                            // The setting is cleared as soon as it is read. A selection is
                            // therefore applied once, and the next run starts without one.
                            Properties.Settings.Default.node_desc = "";
                            string[] nodedesc = null;
                            char delimiter1 = '#';
                            // The selection has the form text#id. A value without '#' makes
                            // nodedesc[1] throw into the outer catch.
                            nodedesc = sel_node_desc.Split(delimiter1);
                            // The part before '#' is matched against node text.
                            string node_desc1 = nodedesc[0];
                            // The part after '#' is compared with the third '#' part of each
                            // candidate node's tag.
                            string ee_desc = nodedesc[1];

                            DiagramNodeCollection all_nodes = diagram1.Nodes;
                            DiagramNodeCollection all_nodes1 = new DiagramNodeCollection();
                            foreach (DiagramNode dnode in all_nodes)
                            {
                                ShapeNode snode = dnode as ShapeNode;
                                // Exact, case-sensitive match on node text, so several nodes with
                                // the same text can be collected as candidates.
                                if (node_desc1 == snode.Text)
                                    all_nodes1.Add(snode);
                            }


                            // A single path finder serves every candidate node.
                            PathFinder pathFinder = new PathFinder(diagram1);
                            for (int i = 0; i < all_nodes1.Count; i++)
                            {
                                ShapeNode snode = (all_nodes1[i] as ShapeNode);
                                // Each candidate needs a non-null tag with at least three
                                // '#'-separated parts. Otherwise ToString or sr[2] throws into the
                                // outer catch.
                                string all_node_tag = ((ShapeNode)snode).Tag.ToString();
                                string[] sr = null;
                                char[] q = { '#' };
                                sr = all_node_tag.Split(q);
                                string node_id = sr[2];

                                // Every path from the root to this candidate is drawn red and
                                // slightly thicker than the default.
                                paths = pathFinder.FindAllPaths(basic_node, all_nodes1[i]);
                                foreach (MindFusion.Diagramming.Path path in paths)
                                {

                                    foreach (DiagramLink link in path.Links)
                                    {
                                        link.Pen.Color = Color.Red;
                                        link.Brush = new MindFusion.Drawing.SolidBrush(Color.Red);
                                        link.Pen.Width = (float)0.70;
                                    }

                                }

                                // When the id matches, the loop stops and this candidate's paths
                                // stay red. Otherwise every link is set back to black before the
                                // next candidate. As a result, at most one node's paths stay
                                // highlighted, and none stay red if no id matches.
                                if (ee_desc == node_id)
                                {
                                    break;
                                }
                                else
                                {
                                    DiagramLinkCollection diagramLinks1 = diagram1.Links;
                                    foreach (DiagramLink dlink in diagramLinks1)
                                    {
                                        dlink.Pen.Color = Color.Black;
                                        dlink.Brush = new MindFusion.Drawing.SolidBrush(Color.Black);
                                        dlink.Pen.Width = 0;
                                    }
                                }

                            }

                        }
                        //-------------------->endlinkselection

                    }
                    else
                    {
                        // Cleared first, so the next click shows the dialog again unless the flag
                        // is set anew.
                        Properties.Settings.Default.ck_flag = false;

                        if (this.Text != "Event Tree Analysis")
                        {
                            // This probability form is created only as the source of its grid_PEE
                            // grid, which the table below copies. It is never shown in this
                            // branch.
                            frmProbabilityofEndEvent frm = new frmProbabilityofEndEvent(tempnode, arrText[1], IscloudLogin);
                            // report is a form field and is replaced on every run. Its first page
                            // receives the title, the logo and the table.
                            report = new StiReport();

                            StiPage page = report.Pages[0];

                            StiDataBand dataBand = new StiDataBand();
                            // A data band for the "ETA Report" source carries the title text and
                            // the logo image at the top of the first page.
                            dataBand.DataSourceName = "ETA Report";
                            dataBand.Height = 0.2;
                            dataBand.Name = "DataBand";
                            page.Components.Add(dataBand);

                            string head = "";
                            // With a Tag, the form's Tag is parsed as an integer id and the name
                            // read for it from the selected database becomes part of the title.
                            if (this.Tag != null)
                            {
                                if (Properties.Settings.Default.Database == "AccessDB")
                                    head = con.getFEBName(Convert.ToInt32(this.Tag.ToString()));
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                    head = sqlcon.getFEBName(Convert.ToInt32(this.Tag.ToString()));

                                // For a Database value other than the two handled, head stays
                                // empty and the title reads "Event Tree Analysis :  Report".
                                report.ReportName = "Event Tree Analysis : " + head + " Report";
                            }
                            else
                                report.ReportName = "Event Tree Analysis Report";


                            // The title box spans 5 units, starting 2 units from the left edge,
                            // with its text centred.
                            StiText headText = new StiText(new RectangleD(2, 0, 5, 0.5));
                            headText.Text = report.ReportName;
                            headText.HorAlignment = StiTextHorAlignment.Center;
                            headText.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            dataBand.Components.Add(headText);
                            //-------------------->
                            // Table generation
                            //<--------------------
                            Stimulsoft.Report.Components.Table.StiTable table = new Stimulsoft.Report.Components.Table.StiTable();
                            table.Name = "Table1";
                            table.AutoWidth = Stimulsoft.Report.Components.Table.StiTableAutoWidth.None;
                            // Four columns: a serial number followed by grid columns 1 to 3.
                            table.ColumnCount = 4;
                            // One table row per grid row. Grid row 0 supplies the header captions
                            // and every later grid row becomes one data row.
                            table.RowCount = frm.grid_PEE.Rows;
                            table.HeaderRowsCount = 1;
                            table.Width = page.Width;
                            // Table width follows the page width, and its height is twelve grid
                            // steps of the page.
                            table.Height = page.GridSize * 12;

                            page.Components.Add(table);
                            // CreateCell builds the cells. The code below reads them from
                            // table.Components row by row: indices 0 to 3 are the header, 4 to 7
                            // the first data row, and so on.
                            table.CreateCell();
                            table.TableStyle = Stimulsoft.Report.Components.Table.StiTableStyle.Style11;

                            // Header cells are grey and bold, and the first one has the fixed
                            // caption "Sr. No.".
                            Stimulsoft.Report.Components.Table.StiTableCell stiTableCell = table.Components[0] as Stimulsoft.Report.Components.Table.StiTableCell;
                            stiTableCell.Text.Value = "Sr. No.";
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            stiTableCell = table.Components[1] as Stimulsoft.Report.Components.Table.StiTableCell;
                            // The captions of the last three header cells are copied from row 0 of
                            // the grid.
                            stiTableCell.Text.Value = frm.grid_PEE.Cell(0, 1).Text;
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            stiTableCell = table.Components[2] as Stimulsoft.Report.Components.Table.StiTableCell;
                            stiTableCell.Text.Value = frm.grid_PEE.Cell(0, 2).Text;
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            stiTableCell = table.Components[3] as Stimulsoft.Report.Components.Table.StiTableCell;
                            stiTableCell.Text.Value = frm.grid_PEE.Cell(0, 3).Text;
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            //-------------------> 
                            // Reading logo from database
                            //<-------------------
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                string logopath = "";

                                if (IscloudLogin == false)
                                {
                                    // A local login reads the logo path from the ini file, key
                                    // companyLogoPath in section "Info".
                                    logopath = ini.IniReadValue("Info", "companyLogoPath");
                                }
                                else if (IscloudLogin == true)
                                {
                                    // A cloud login looks in the "Company Logo" folder under the
                                    // user path. It takes the first file of the first extension,
                                    // in the listed order, that has any match.
                                    logopath = System.IO.Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                                    string[] exts = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                                    foreach (string ext in exts)
                                    {
                                        // A missing folder yields an empty list instead of an
                                        // exception from GetFiles.
                                        string[] files = Directory.Exists(logopath) ? Directory.GetFiles(logopath, ext) : new string[0];
                                        if (files.Length > 0)
                                        {
                                            logopath = files[0];
                                            break;
                                        }
                                    }
                                }

                                // If nothing was found, logopath still names the folder, and
                                // File.Exists is false for a directory, so no logo is added. An
                                // empty or missing ini path also adds no logo.
                                if (logopath != "" && File.Exists(logopath))
                                {
                                    Image logo;
                                    // The using disposes the object loaded from disk when the
                                    // block ends. Reassigning logo inside the block does not
                                    // change which object is disposed.
                                    using (logo = Image.FromFile(logopath))
                                    {
                                        // The logo box sits at the top-left corner of the band, 3
                                        // units wide and 0.6 units high.
                                        StiImage stiImage1 = new StiImage(new RectangleD(0, 0, 3, 0.6));
                                        stiImage1.Left = 0;
                                        stiImage1.Top = 0;

                                        double ht = logo.Height;
                                        double wd = logo.Width;

                                        Class_Image_Resize_AspectRatio c = new Class_Image_Resize_AspectRatio();
                                        // On this path the logo is always passed through FixedSize
                                        // with 200 by 50, whatever its original size.
                                        logo = c.FixedSize(logo, 200, 50, false);

                                        stiImage1.Image = logo;
                                        dataBand.Components.Add(stiImage1);
                                    }
                                }
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                Image img_logo;
                                // Reads the row named "companylogo". Only the first row is used,
                                // and its fldvalue column must hold a byte array.
                                SqlDataReader sqlDataReader = sqlcon.read_LogoDetails("companylogo");
                                if (sqlDataReader.Read())
                                {
                                    Stream stream;
                                    byte[] array = (byte[])sqlDataReader["fldvalue"];
                                    stream = new MemoryStream(array);


                                    // An empty array adds no logo.
                                    if (stream.Length != 0)
                                    {
                                        img_logo = Image.FromStream(stream);
                                        StiImage stiImage1 = new StiImage(new RectangleD(0, 0, 3, 0.5));
                                        stiImage1.Left = 0;
                                        stiImage1.Top = 0;

                                        double ht = img_logo.Height;
                                        double wd = img_logo.Width;

                                        // Only larger images are resized. A 180x40 logo is kept as
                                        // it is, while 400x40 or 180x60 goes through FixedSize
                                        // with 200 by 50.
                                        if (wd > 200 || ht > 50)
                                        {
                                            Class_Image_Resize_AspectRatio a = new Class_Image_Resize_AspectRatio();
                                            img_logo = a.FixedSize(img_logo, 200, 50, false);
                                        }

                                        stiImage1.Image = img_logo;
                                        dataBand.Components.Add(stiImage1);
                                    }
                                }
                                // The reader is closed whether or not a row was found.
                                sqlDataReader.Close();
                                sqlDataReader.Dispose();

                            }


                            //---------------------------->
                            // Disiable the other Exports of stimulsoft 
                            //<----------------------------


                            StiConfig.Load();
                            // StiConfig.Load reads the stored configuration. The seven listed
                            // export types are switched off, and StiConfig.Save writes the changed
                            // configuration back.
                            var list = StiConfig.Services.GetServices(typeof(Stimulsoft.Report.Export.StiExportService));
                            foreach (Stimulsoft.Base.Services.StiService service in list)
                            {
                                if (service is Stimulsoft.Report.Export.StiTxtExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiOdsExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiOdtExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiCsvExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiDbfExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiDifExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiSylkExportService) service.ServiceEnabled = false;
                            }

                            StiConfig.Save();


                            //---------------------> 
                            // For evaluation reporting
                            //<---------------------
                            if (!Properties.Settings.Default.Licensed)
                            {
                                // Unlicensed copies get a diagonal demo watermark on the first
                                // page. Each diagram page added below gets the same watermark.
                                report.Pages[0].Watermark.Font = new Font("Arial", 50);
                                report.Pages[0].Watermark.Angle = 45;
                                report.Pages[0].Watermark.Text = "FMEA Executive\nContoso Software\nDemo Copy";
                            }

                            // table_count is the index of the next cell and starts after the four
                            // header cells. sr_no numbers the data rows from 1.
                            int table_count = 4, sr_no = 1;

                            // Grid row i fills cells 4*i to 4*i+3. For i = 2 that is cells 8 to
                            // 11.
                            for (int i = 1; i < frm.grid_PEE.Rows; i++)
                            {
                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                // GlobalMerge lets the report merge equal values across the
                                // column, including the values copied down below.
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;
                                stiTableCell.Text.Value = sr_no.ToString();
                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                table_count++;

                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                // Columns 1 and 2 are copied unchanged from the same grid row.
                                stiTableCell.Text.Value = frm.grid_PEE.Cell(i, 1).Text;
                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                table_count++;

                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                stiTableCell.Text.Value = frm.grid_PEE.Cell(i, 2).Text;
                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                table_count++;

                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                //--------------->
                                // Solving paging issue of table
                                //<---------------
                                if (frm.grid_PEE.Cell(i, 3).MergeCell == true && frm.grid_PEE.Cell(i, 3).Text == "")
                                {
                                    // A merged, empty cell in column 3 takes the nearest non-empty
                                    // value above it, so each row carries its own text even when
                                    // the table is split over pages. For example, rows 2 to 4
                                    // merged with "50%" in row 2 give "50%" in all three. If no
                                    // non-empty value is found down to row 1, the cell stays
                                    // empty.
                                    for (int kk = i; kk > 0; kk--)
                                    {
                                        if (frm.grid_PEE.Cell(kk, 3).Text != "")
                                        {
                                            stiTableCell.Text.Value = frm.grid_PEE.Cell(kk, 3).Text;
                                            break;
                                        }
                                    }
                                }
                                else
                                    stiTableCell.Text.Value = frm.grid_PEE.Cell(i, 3).Text;

                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                // Moves to the first cell of the next row.
                                table_count++;
                                sr_no++;

                            }

                            RectangleF mybounds = diagram1.Bounds;
                            int bpagecnt = 0;
                            // The cast applies to Width before the integer division. A width of
                            // 750 gives 750 / 300 = 2.
                            bpagecnt = (int)mybounds.Width / 300;

                            // One extra slice covers the remainder, so a 750-wide diagram gets 3
                            // pages. A width of exactly 600 also gets 3, the last one past the
                            // drawn area.
                            bpagecnt = bpagecnt + 1;


                            // st_width is the left edge of the next slice. For the 750 example the
                            // slices are 0–300, 300–600 and 600–900.
                            float st_width = 0;
                            float end_width = 300;

                            //-------------------->
                            // for getting all the diagram as image and add it to the page horizontally
                            //<--------------------

                            for (int i = 0; i < bpagecnt; i++)
                            {
                                StiImage bstiImage1 = new StiImage();

                                bstiImage1.Left = 0;
                                bstiImage1.Top = 0;
                                bstiImage1.Width = 200;
                                bstiImage1.Height = 200;
                                // The grid is drawn as points only while the slice image is taken,
                                // then set back to lines.
                                diagram1.GridStyle = GridStyle.Points;

                                StiPage page1 = new StiPage(report);
                                // Pages are named "page20", "page21" and so on. They are looked up
                                // by that name below, so each name must be unique within the
                                // report.
                                page1.Name = "page2" + i.ToString();
                                report.Pages.Add(page1);
                                if (!Properties.Settings.Default.Licensed)
                                {
                                    report.Pages[page1.Name].Watermark.Font = new Font("Arial", 50);
                                    report.Pages[page1.Name].Watermark.Angle = 45;
                                    report.Pages[page1.Name].Watermark.Text = "FMEA Executive\nContoso Software\nDemo Copy";
                                }

                                // The slice runs from the current left edge and the top of the
                                // diagram, 300 wide and as tall as the diagram bounds.
                                RectangleF cropbounds = new RectangleF(st_width, 0, end_width, mybounds.Height * 1);
                                st_width = st_width + end_width;
                                // Every crop keeps a width of 300, so the pages show successive
                                // slices of the diagram.
                                end_width = 300;

                                // The second argument is 80 in this branch and 100 in the branch
                                // for the plain title.
                                bstiImage1.Image = diagram1.CreateImage(cropbounds, 80);
                                diagram1.GridStyle = GridStyle.Lines;
                                // Diagram pages are landscape. The first page keeps its default
                                // orientation. Each page's orientation decides below which footer
                                // coordinates are used.
                                report.Pages[page1.Name].Orientation = StiPageOrientation.Landscape;
                                // The slice image is placed at the top-left of its own page.
                                report.Pages[page1.Name].Components.Add(bstiImage1);
                            }


                            // Footers are added after all diagram pages exist, so the table page
                            // and every diagram page get one.
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                OleDbDataReader oleDb = con.readFooters("Event Tree Analysis (ETA)");
                                // Only the first footer row for "Event Tree Analysis (ETA)" is
                                // used. With no row, no footers are added at all.
                                if (oleDb.Read())
                                {
                                    for (int i = 0; i < report.Pages.Count; i++)
                                    {
                                        page = report.Pages[i];
                                        // Portrait pages get three texts 2.3 wide on one line at
                                        // 10.3. Landscape pages use texts 3 wide at 7.2, matching
                                        // the wider and shorter page.
                                        if (page.Orientation == StiPageOrientation.Portrait)
                                        {

                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            // Each name combines the position, the page name and
                                            // the page index, so every footer component name is
                                            // distinct.
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            // Document number on the left, revision number in the
                                            // centre, and revision date on the right.
                                            leftFooter.Text = oleDb["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);
                                        }
                                        else if (page.Orientation == StiPageOrientation.Landscape)
                                        {
                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            // The same three columns as on portrait pages, spread
                                            // over the wider landscape line.
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(3.2, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(6.5, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);

                                        }
                                    }

                                }
                                // The reader is closed whether or not a footer row was found.
                                oleDb.Close();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {

                                // The SQL store is read the same way: first row only, with the
                                // same three columns on the same positions per orientation.
                                SqlDataReader sqlReader = sqlcon.readFooters("Event Tree Analysis (ETA)");
                                if (sqlReader.Read())
                                {
                                    for (int i = 0; i < report.Pages.Count; i++)
                                    {
                                        page = report.Pages[i];
                                        if (page.Orientation == StiPageOrientation.Portrait)
                                        {

                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);
                                        }
                                        else if (page.Orientation == StiPageOrientation.Landscape)
                                        {
                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(3.2, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(6.5, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);

                                        }
                                    }
                                }
                                // Closed after the footers are placed, or right away when no row
                                // exists.
                                sqlReader.Close();

                            }

                            // The finished report is shown through a new viewer form.
                            frmstimulsoftReport frmsr = new frmstimulsoftReport();
                            frmsr.stiViewerControl1.Refresh();

                            frmsr.reportname = report.ReportName;
                            // Compilation is the calculation mode set for the report before it is
                            // shown.
                            report.CalculationMode = StiCalculationMode.Compilation;
                            // The viewer control is assigned before Show is called.
                            report.ViewerControl = frmsr.stiViewerControl1;
                            report.Show(false);

                            frmsr.stiViewerControl1.Focus();
                            // The viewer form is modal, so the handler ends only after it is
                            // closed.
                            frmsr.ShowDialog();
                        }
                        else
                        {
                            // This branch mirrors the titled report branch, but passes "Unknown"
                            // because a plain title has no part after '-'.
                            frmProbabilityofEndEvent frm = new frmProbabilityofEndEvent(tempnode, "Unknown", IscloudLogin);
                            // Replaces the report field with a fresh report for this run.
                            report = new StiReport();

                            StiPage page = report.Pages[0];

                            StiDataBand dataBand = new StiDataBand();
                            // The band for the title and logo, the same as in the titled branch.
                            dataBand.DataSourceName = "ETA Report";
                            dataBand.Height = 0.2;
                            dataBand.Name = "DataBand";
                            page.Components.Add(dataBand);

                            string head = "";
                            // The title includes the name read for the Tag's id. Without a Tag the
                            // title is the generic one.
                            if (this.Tag != null)
                            {
                                if (Properties.Settings.Default.Database == "AccessDB")
                                    head = con.getFEBName(Convert.ToInt32(this.Tag.ToString()));
                                else if (Properties.Settings.Default.Database == "SqlDB")
                                    head = sqlcon.getFEBName(Convert.ToInt32(this.Tag.ToString()));

                                report.ReportName = "Event Tree Analysis : " + head + " Report";
                            }
                            else
                                report.ReportName = "Event Tree Analysis Report";


                            // The centred bold title box at the top of the first page.
                            StiText headText = new StiText(new RectangleD(2, 0, 5, 0.5));
                            headText.Text = report.ReportName;
                            headText.HorAlignment = StiTextHorAlignment.Center;
                            headText.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            dataBand.Components.Add(headText);
                            //-------------------->
                            // Table generation
                            //<--------------------
                            Stimulsoft.Report.Components.Table.StiTable table = new Stimulsoft.Report.Components.Table.StiTable();
                            table.Name = "Table1";
                            table.AutoWidth = Stimulsoft.Report.Components.Table.StiTableAutoWidth.None;
                            table.ColumnCount = 4;
                            // Row count follows the grid, with one header row taken from grid row
                            // 0.
                            table.RowCount = frm.grid_PEE.Rows;
                            table.HeaderRowsCount = 1;
                            table.Width = page.Width;
                            table.Height = page.GridSize * 12;

                            page.Components.Add(table);
                            // Cells are read below by index in table.Components, row by row, with
                            // the first four forming the header.
                            table.CreateCell();
                            table.TableStyle = Stimulsoft.Report.Components.Table.StiTableStyle.Style11;

                            Stimulsoft.Report.Components.Table.StiTableCell stiTableCell = table.Components[0] as Stimulsoft.Report.Components.Table.StiTableCell;
                            stiTableCell.Text.Value = "Sr. No.";
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            stiTableCell = table.Components[1] as Stimulsoft.Report.Components.Table.StiTableCell;
                            // Header captions for the last three columns come from grid row 0.
                            stiTableCell.Text.Value = frm.grid_PEE.Cell(0, 1).Text;
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            stiTableCell = table.Components[2] as Stimulsoft.Report.Components.Table.StiTableCell;
                            stiTableCell.Text.Value = frm.grid_PEE.Cell(0, 2).Text;
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            stiTableCell = table.Components[3] as Stimulsoft.Report.Components.Table.StiTableCell;
                            stiTableCell.Text.Value = frm.grid_PEE.Cell(0, 3).Text;
                            stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                            stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                            stiTableCell.Brush = new StiSolidBrush(Color.LightGray);
                            stiTableCell.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);

                            //-------------------> 
                            // Reading logo from database
                            //<-------------------
                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                string logopath = "";

                                if (IscloudLogin == false)
                                {
                                    // A local login reads the path from the ini file. An empty
                                    // value adds no logo.
                                    logopath = ini.IniReadValue("Info", "companyLogoPath");
                                }
                                else if (IscloudLogin == true)
                                {
                                    // A cloud login takes the first file found in the "Company
                                    // Logo" folder, trying the extensions in the listed order.
                                    logopath = System.IO.Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
                                    string[] exts = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
                                    foreach (string ext in exts)
                                    {
                                        string[] files = Directory.Exists(logopath) ? Directory.GetFiles(logopath, ext) : new string[0];
                                        if (files.Length > 0)
                                        {
                                            logopath = files[0];
                                            break;
                                        }
                                    }
                                }

                                // When no file was found, the folder path fails File.Exists and
                                // the report gets no logo.
                                if (logopath != "" && File.Exists(logopath))
                                {
                                    Image logo;
                                    // The image read from disk is disposed when the block ends,
                                    // whatever logo is reassigned to inside.
                                    using (logo = Image.FromFile(logopath))
                                    {
                                        StiImage stiImage1 = new StiImage(new RectangleD(0, 0, 3, 0.6));
                                        stiImage1.Left = 0;
                                        stiImage1.Top = 0;

                                        double ht = logo.Height;
                                        double wd = logo.Width;

                                        Class_Image_Resize_AspectRatio c = new Class_Image_Resize_AspectRatio();
                                        // Always fitted with FixedSize at 200 by 50 on this path.
                                        logo = c.FixedSize(logo, 200, 50, false);

                                        stiImage1.Image = logo;
                                        dataBand.Components.Add(stiImage1);
                                    }
                                }
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {
                                Image img_logo;
                                // Only the first "companylogo" row is read, and its fldvalue must
                                // be a byte array.
                                SqlDataReader sqlDataReader = sqlcon.read_LogoDetails("companylogo");
                                if (sqlDataReader.Read())
                                {
                                    Stream stream;
                                    byte[] array = (byte[])sqlDataReader["fldvalue"];
                                    stream = new MemoryStream(array);


                                    // An empty byte array adds no logo.
                                    if (stream.Length != 0)
                                    {
                                        img_logo = Image.FromStream(stream);
                                        StiImage stiImage1 = new StiImage(new RectangleD(0, 0, 3, 0.5));
                                        stiImage1.Left = 0;
                                        stiImage1.Top = 0;

                                        double ht = img_logo.Height;
                                        double wd = img_logo.Width;

                                        // Resized only when wider than 200 or taller than 50.
                                        if (wd > 200 || ht > 50)
                                        {
                                            Class_Image_Resize_AspectRatio a = new Class_Image_Resize_AspectRatio();
                                            img_logo = a.FixedSize(img_logo, 200, 50, false);
                                        }

                                        stiImage1.Image = img_logo;
                                        dataBand.Components.Add(stiImage1);
                                    }
                                }
                                // The reader is released whether or not a logo row existed.
                                sqlDataReader.Close();
                                sqlDataReader.Dispose();

                            }


                            //---------------------------->
                            // Disiable the other Exports of stimulsoft 
                            //<----------------------------


                            StiConfig.Load();
                            // The same seven export types are switched off and the configuration
                            // is saved again.
                            var list = StiConfig.Services.GetServices(typeof(Stimulsoft.Report.Export.StiExportService));
                            foreach (Stimulsoft.Base.Services.StiService service in list)
                            {
                                if (service is Stimulsoft.Report.Export.StiTxtExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiOdsExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiOdtExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiCsvExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiDbfExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiDifExportService) service.ServiceEnabled = false;
                                if (service is Stimulsoft.Report.Export.StiSylkExportService) service.ServiceEnabled = false;
                            }

                            StiConfig.Save();


                            //---------------------> 
                            // For evaluation reporting
                            //<---------------------
                            if (!Properties.Settings.Default.Licensed)
                            {
                                // The demo watermark is added only when the Licensed setting is
                                // false.
                                report.Pages[0].Watermark.Font = new Font("Arial", 50);
                                report.Pages[0].Watermark.Angle = 45;
                                report.Pages[0].Watermark.Text = "FMEA Executive\nContoso Software\nDemo Copy";
                            }

                            // Data cells start at index 4, right after the header row.
                            int table_count = 4, sr_no = 1;

                            // Each grid row from 1 onward fills the next four cells in order.
                            for (int i = 1; i < frm.grid_PEE.Rows; i++)
                            {
                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;
                                stiTableCell.Text.Value = sr_no.ToString();
                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                table_count++;

                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                stiTableCell.Text.Value = frm.grid_PEE.Cell(i, 1).Text;
                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                table_count++;

                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                stiTableCell.Text.Value = frm.grid_PEE.Cell(i, 2).Text;
                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                table_count++;

                                stiTableCell = table.Components[table_count] as Stimulsoft.Report.Components.Table.StiTableCell;
                                stiTableCell.ProcessingDuplicates = Stimulsoft.Report.Components.StiProcessingDuplicatesType.GlobalMerge;

                                //--------------->
                                // Solving paging issue of table
                                //<---------------
                                if (frm.grid_PEE.Cell(i, 3).MergeCell == true && frm.grid_PEE.Cell(i, 3).Text == "")
                                {
                                    // A merged empty cell in column 3 is filled from the nearest
                                    // non-empty cell above, stopping at row 1.
                                    for (int kk = i; kk > 0; kk--)
                                    {
                                        if (frm.grid_PEE.Cell(kk, 3).Text != "")
                                        {
                                            stiTableCell.Text.Value = frm.grid_PEE.Cell(kk, 3).Text;
                                            break;
                                        }
                                    }
                                }
                                else
                                    stiTableCell.Text.Value = frm.grid_PEE.Cell(i, 3).Text;

                                stiTableCell.CanGrow = true;
                                stiTableCell.WordWrap = true;
                                stiTableCell.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                                stiTableCell.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                                table_count++;
                                sr_no++;

                            }

                            RectangleF mybounds = diagram1.Bounds;
                            int bpagecnt = 0;
                            // The same page count as in the titled branch: integer width divided
                            // by 300.
                            bpagecnt = (int)mybounds.Width / 300;

                            // Plus one page for the remaining part of the width.
                            bpagecnt = bpagecnt + 1;


                            float st_width = 0;
                            float end_width = 300;

                            //-------------------->
                            // for getting all the diagram as image and add it to the page horizontally
                            //<--------------------

                            for (int i = 0; i < bpagecnt; i++)
                            {
                                StiImage bstiImage1 = new StiImage();

                                bstiImage1.Left = 0;
                                bstiImage1.Top = 0;
                                bstiImage1.Width = 200;
                                bstiImage1.Height = 200;
                                diagram1.GridStyle = GridStyle.Points;

                                StiPage page1 = new StiPage(report);
                                // The page names follow the same "page2" plus index pattern and
                                // must be unique.
                                page1.Name = "page2" + i.ToString();
                                report.Pages.Add(page1);
                                if (!Properties.Settings.Default.Licensed)
                                {
                                    report.Pages[page1.Name].Watermark.Font = new Font("Arial", 50);
                                    report.Pages[page1.Name].Watermark.Angle = 45;
                                    report.Pages[page1.Name].Watermark.Text = "FMEA Executive\nContoso Software\nDemo Copy";
                                }

                                // The crop is three times the diagram height here, against one
                                // times in the titled branch.
                                RectangleF cropbounds = new RectangleF(st_width, 0, end_width, mybounds.Height * 3);
                                st_width = st_width + end_width;
                                // Every crop keeps a width of 300, as in the other
                                // branch.
                                end_width = 300;

                                // The slice image is taken with 100 as the second argument.
                                bstiImage1.Image = diagram1.CreateImage(cropbounds, 100);
                                diagram1.GridStyle = GridStyle.Lines;
                                // Diagram pages are landscape, so they receive the landscape
                                // footer positions below.
                                report.Pages[page1.Name].Orientation = StiPageOrientation.Landscape;
                                report.Pages[page1.Name].Components.Add(bstiImage1);
                            }


                            if (Properties.Settings.Default.Database == "AccessDB")
                            {
                                // Footers come from the first row of the Access store, once for
                                // all pages.
                                OleDbDataReader oleDb = con.readFooters("Event Tree Analysis (ETA)");
                                if (oleDb.Read())
                                {
                                    for (int i = 0; i < report.Pages.Count; i++)
                                    {
                                        page = report.Pages[i];
                                        // Portrait and landscape pages get different footer
                                        // coordinates, as in the titled branch.
                                        if (page.Orientation == StiPageOrientation.Portrait)
                                        {

                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);
                                        }
                                        else if (page.Orientation == StiPageOrientation.Landscape)
                                        {
                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(3.2, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(6.5, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = oleDb["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);

                                        }
                                    }

                                }
                                // Closed after all pages are handled.
                                oleDb.Close();
                            }
                            else if (Properties.Settings.Default.Database == "SqlDB")
                            {

                                // SQL footers follow the same first-row and per-orientation rules.
                                SqlDataReader sqlReader = sqlcon.readFooters("Event Tree Analysis (ETA)");
                                if (sqlReader.Read())
                                {
                                    for (int i = 0; i < report.Pages.Count; i++)
                                    {
                                        page = report.Pages[i];
                                        if (page.Orientation == StiPageOrientation.Portrait)
                                        {

                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(2.7, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(5.3, 10.3, 2.3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);
                                        }
                                        else if (page.Orientation == StiPageOrientation.Landscape)
                                        {
                                            StiText leftFooter;
                                            RectangleD headRect = new RectangleD(0.1, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "LeftFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["DocumentNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Left;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(3.2, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "CenterFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevisionNo"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Center;
                                            page.Components.Add(leftFooter);

                                            headRect = new RectangleD(6.5, 7.2, 3, 0.2);
                                            leftFooter = new StiText(headRect);
                                            leftFooter.Name = "RightFooter" + report.Pages[i].Name + i.ToString();
                                            leftFooter.Text = sqlReader["RevDate"].ToString();    //column name
                                            leftFooter.Font = new Font("Verdana", 8, FontStyle.Regular);
                                            leftFooter.VertAlignment = StiVertAlignment.Center;
                                            leftFooter.HorAlignment = StiTextHorAlignment.Right;
                                            page.Components.Add(leftFooter);

                                        }
                                    }
                                }
                                // Closed once the footers are placed, or straight away when no row
                                // exists.
                                sqlReader.Close();

                            }

                            frmstimulsoftReport frmsr = new frmstimulsoftReport();
                            frmsr.stiViewerControl1.Refresh();

                            // The viewer form is given the report name.
                            frmsr.reportname = report.ReportName;
                            report.CalculationMode = StiCalculationMode.Compilation;
                            report.ViewerControl = frmsr.stiViewerControl1;
                            // The report is shown after its viewer control and calculation mode
                            // are set.
                            report.Show(false);

                            frmsr.stiViewerControl1.Focus();
                            // The modal viewer keeps the handler waiting until it is closed.
                            frmsr.ShowDialog();
                        }

                    }

                }
                else
                {
                    // Shown when the diagram has two nodes or fewer, so there is no tree to
                    // evaluate.
                    MessageBox.Show("Can't Evaluate Probability.\n      Please add Events.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


            }
            catch (Exception ex)
            {
                // Any exception from the steps above is shown with its full text, stack trace
                // included. Nothing is rethrown, and whatever ran before the failure, such as
                // recolored links or a cleared setting, stays as it is.
                MessageBox.Show(ex.ToString());
            }

        }
        #endregion
	}
}
