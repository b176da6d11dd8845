/*
 * Drives the fault tree and event tree editors, and for the lock tests also the control plan, PFC
 * and P-diagram editors, through their own private handlers and simulated mouse and key input,
 * then checks diagram contents, message texts, report lines, exported PDFs and database locks. Run
 * is the hub: while an action runs, a 50 ms UI timer answers each message box and hands any other
 * new dialog to a callback, and it returns the texts the boxes showed. Settings such as cnt,
 * Database and UserID are written before a form is built. FaultTree, EventTree, OrOfAnds and Tools
 * build the documents the tests share, and the "data layer" collection keeps these tests from
 * running in parallel with the rest of that collection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FMEAWindows;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using Stimulsoft.Report.Export;
using Xunit;

namespace FMEA.Tests
{
    /// <summary>
    /// Fault tree (frmFTA) and event tree (frmETA) built through the forms' own handlers and mouse,
    /// with their dialogs answered the way a user would.
    /// </summary>
    [Collection("data layer")]
    public class DiagramTests
    {
        /// <summary>
        /// Writes one setting through the indexer of the Settings.Default instance, found by type
        /// name in the forms' assembly. The value only changes in memory, because Save is never
        /// called here.
        /// </summary>
        static void Set(string name, object value)
        {
            var s = (ApplicationSettingsBase)typeof(frmFTA).Assembly.GetType("FMEAWindows.Properties.Settings").GetProperty("Default").GetValue(null);
            s[name] = value;
        }

        /// <summary>Runs action; message boxes are answered with answer, any other new dialog is handed to dialog.</summary>
        static List<string> Run(Action action, Action<Form> dialog = null, DialogResult answer = DialogResult.Yes)
        {
            // Texts of the message boxes answered during the action, in the order they appeared.
            var messages = new List<string>();
            // Forms already open are remembered so that only windows the action opens are
            // answered. A handed-over dialog is added to this set as well, so its callback runs
            // once.
            var old = new HashSet<Form>(Ui.OpenForms());
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, that
            // is, inside the modal loop of a dialog the action shows or in DoEvents, so the
            // answers arrive while the action is blocked in ShowDialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Only new, visible forms are handled. The list is copied first because closing a
                // form changes the open-forms collection.
                foreach (Form f in Ui.OpenForms().Where(f => f.Visible && !old.Contains(f)).ToList())
                {
                    // A message box is recognised by its private msgbox_text field rather than by
                    // its type. Closing it with DialogResult set to answer returns that value from
                    // its ShowDialog.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) { messages.Add((string)text.GetValue(f)); f.DialogResult = answer; f.Close(); }
                    else if (dialog != null) { old.Add(f); dialog(f); }
                }
            };
            timer.Start();
            // DoEvents pumps once more after the action, so a dialog still pending can be
            // answered. The finally stops and disposes the timer even when the action throws, so
            // no stray tick answers a later test's dialogs.
            try { action(); Application.DoEvents(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }

        /// <summary>
        /// Finds the first public or non-public instance method with that name and argument count
        /// on the runtime type, which also reaches protected handlers such as a control's
        /// OnMouseDown. Overloads with the same count are not told apart. Exceptions come back
        /// wrapped by Invoke.
        /// </summary>
        static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(owner, args);
        }

        /// <summary>The data layer the forms use for the database named.</summary>
        static object Db(string database) { return database == "SqlDB" ? (object)new SqlModule.SqlDBModule() : new AccessModule.AccessDB(); }

        /// <summary>
        /// Read_Alllock returns a reader of lock rows for a document type and id, and any row means
        /// the document is locked. The type numbers used below are 1 fault tree, 2 event tree, 3
        /// control plan, 4 PFC and 5 P-diagram. The reader is closed before returning.
        /// </summary>
        static bool Locked(object db, int type, int id)
        {
            var r = (System.Data.Common.DbDataReader)Call(db, "Read_Alllock", type, id);
            bool locked = r.Read();
            r.Close();
            return locked;
        }

        /// <summary>Answers frmCaption with a name (checking the name it offers first, when given).</summary>
        static Action<Form> Caption(string name, string offered = null)
        {
            // The callback is meant for Run's dialog parameter. It casts the new form to
            // frmCaption, checks the suggested name first if one is expected, then types the name
            // and clicks OK.
            return f =>
            {
                var c = (frmCaption)f;
                if (offered != null) Assert.Equal(offered, c.txt_name.Text);
                c.txt_name.Text = name;
                Ui.Field<Button>(c, "btn_ok").PerformClick();
            };
        }

        /// <summary>Nodes (tip, text, tag) and links (ends by node position) of a diagram.</summary>
        static List<string> Shape(Diagram d)
        {
            // Links are written as the indexes of their end nodes in Nodes plus their text, for
            // example "0>1 Yes (P: 30%)". Two diagrams compare equal only if their nodes come back
            // in the same order.
            return d.Nodes.Select(n => n.ToolTip + "|" + ((ShapeNode)n).Text + "|" + n.Tag)
                .Concat(d.Links.Select(l => d.Nodes.IndexOf(l.Origin) + ">" + d.Nodes.IndexOf(l.Destination) + " " + l.Text)).ToList();
        }

        /// <summary>Opens a stored tree the way the home page does (cnt 1, the name, the id in Tag).</summary>
        static T Open<T>(string name, int id) where T : Form
        {
            // This mirrors how the home page opens a stored tree: cnt is 1 (new trees use 2) and
            // openfileflag is set. The static name and the id in Tag are filled after construction
            // but before Show, so whatever runs on Show already sees them.
            Set("cnt", 1);
            MDIFmea.openfileflag = true;
            var f = (T)Activator.CreateInstance(typeof(T), new object[] { false });
            typeof(T).GetField(typeof(T) == typeof(frmFTA) ? "FTAName" : "ETAName").SetValue(null, name);
            f.Tag = id;
            f.Show();
            return f;
        }

        /// <summary>A left mouse press and release on the view: from one diagram point to another, with a drag between.</summary>
        static void Mouse(DiagramView view, PointF from, PointF to)
        {
            // Document coordinates are turned into client pixels first. When both points are the
            // same, no move event is sent, so the call is a plain click that selects the node
            // there or places the current tool's shape.
            Point a = view.DocToClient(from), b = view.DocToClient(to);
            Call(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, a.X, a.Y, 0));
            if (a != b) Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, b.X, b.Y, 0));
            Call(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, b.X, b.Y, 0));
        }

        static void DoubleClick(DiagramView view, DiagramNode node)
        {
            // The double-click lands at the node's centre, which opens whatever the view does on a
            // double-click there.
            Point at = view.DocToClient(Mid(node));
            Call(view, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, at.X, at.Y, 0));
        }

        /// <summary>Types into the in-place edit box open on the view and presses Enter.</summary>
        static void Type(DiagramView view, string text)
        {
            // Single throws unless exactly one TextBox child exists, so an in-place editor must
            // already be open. Enter goes to the box's protected OnKeyDown.
            TextBox box = view.Controls.OfType<TextBox>().Single();
            box.Text = text;
            Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }

        /// <summary>
        /// For bounds X 10, Y 20, width 40 and height 10 this gives (30, 25).
        /// </summary>
        static PointF Mid(DiagramNode n) { return new PointF(n.Bounds.X + n.Bounds.Width / 2, n.Bounds.Y + n.Bounds.Height / 2); }

        /// <summary>
        /// Picks the index-th shape node with that tooltip in Nodes order, so indexes shift as
        /// nodes are added. ElementAt throws when there are fewer.
        /// </summary>
        static ShapeNode Node(Diagram d, string tip, int index = 0) { return d.Nodes.OfType<ShapeNode>().Where(n => n.ToolTip == tip).ElementAt(index); }

        /// <summary>A new fault tree: top = OR(AND(0.1, 0.2), 0.3), placed with the tool buttons, the insert menu, a
        /// dragged link and the property form.</summary>
        static frmFTA FaultTree(out Diagram d, bool probabilities = true)
        {
            // cnt 2 marks a new, unsaved tree. Clicking at (60, 20) with the OR gate tool places
            // the gate together with its output box, which has the tooltip "Output Event".
            Set("cnt", 2);
            var fta = new frmFTA(false);
            fta.Show();
            var view = Ui.Field<DiagramView>(fta, "diagramView1");
            d = Ui.Field<Diagram>(fta, "diagram1");
            Ui.Click(fta, "btn_orgate_Click");
            Mouse(view, new PointF(60, 20), new PointF(60, 20));
            ShapeNode top = Node(d, "Output Event");
            // The top box is selected so that the menu inserts the AND gate under it. The AND
            // gate's box is then the second "Output Event".
            Mouse(view, Mid(top), Mid(top));
            Ui.Click(fta, "insertANDGateToolStripMenuItem_Click");
            ShapeNode andBox = Node(d, "Output Event", 1);
            Ui.Click(fta, "insertPrimaryBasicEventToolStripMenuItem_Click");
            // The first insert leaves the selection elsewhere, so the AND box is selected again to
            // make the second primary event go under it too.
            andBox.Selected = true;
            Ui.Click(fta, "insertPrimaryBasicEventToolStripMenuItem_Click");
            // A secondary event placed on its own and attached by dragging from its box to the OR gate.
            Ui.Click(fta, "btn_secondarybasicevent_Click");
            // The secondary event is placed at (150, 80) and becomes the third "Output Event1"
            // box. The drag from its centre to the OR gate's centre creates the link that attaches
            // it.
            Mouse(view, new PointF(150, 80), new PointF(150, 80));
            Mouse(view, Mid(Node(d, "Output Event1", 2)), Mid(Node(d, "OR Gate")));
            // Each event box's first outgoing link ends at its event symbol. Double-clicking that
            // symbol opens frmPropertyForm, which gets "0.1", "0.2" and "0.3" in turn. When
            // probabilities is false, the loop does nothing.
            for (int i = 0; probabilities && i < 3; i++)
            {
                DoubleClick(view, Node(d, "Output Event1", i).OutgoingLinks[0].Destination);
                var prop = Ui.OpenForms().OfType<frmPropertyForm>().Single();
                Ui.Field<TextBox>(prop, "txt_probability").Text = "0." + (i + 1);
                Ui.Field<Button>(prop, "btn_ok").PerformClick();
            }
            return fta;
        }

        /// <summary>
        /// Clicks the node to select it, then presses Calculate and returns the message texts
        /// shown.
        /// </summary>
        static List<string> Calculate(frmFTA fta, ShapeNode at)
        {
            Mouse(Ui.Field<DiagramView>(fta, "diagramView1"), Mid(at), Mid(at));
            return Run(() => Ui.Click(fta, "btn_calculate_Click"));
        }

        [Fact]
        public void FaultTreeIsBuiltAndItsEventsCalculated()
        {
            // The first tree has no probabilities, so calculating is refused. The second tree gets
            // them and is checked for values.
            Diagram d;
            frmFTA fta = FaultTree(out d, false);
            ShapeNode top = Node(d, "Output Event"), orGate = Node(d, "OR Gate");
            Assert.Equal(10, d.Nodes.Count);
            Assert.Equal(9, d.Links.Count);
            // The OR gate's links run to the AND gate's box and to the dragged-in secondary
            // event's box, in that order.
            Assert.Equal(new[] { "Output Event", "Output Event1" }, orGate.OutgoingLinks.Select(l => l.Destination.ToolTip));
            Assert.Equal(new[] { "Primary and Secondary events must be assigned a probability of failure." }, Calculate(fta, top));
            fta.Dispose();

            fta = FaultTree(out d);
            top = Node(d, "Output Event");
            // The third event's symbol displays the probability typed into the property form.
            Assert.Equal("0.3", ((ShapeNode)Node(d, "Output Event1", 2).OutgoingLinks[0].Destination).Text);
            // AND multiplies, OR is 1 - (1 - 0.02)(1 - 0.3); the one-event answer is the event's own value.
            Assert.Equal(new[] { "probability of a fault tree upto selected node is  0.31400000." }, Calculate(fta, top));
            // The AND gate's box gives its own product: 0.1 * 0.2 = 0.02.
            Assert.Equal(new[] { "probability of a fault tree upto selected node is  0.02000000." }, Calculate(fta, Node(d, "Output Event", 1)));
            // A single event box gives a different message, showing the event's value as typed.
            Assert.Equal(new[] { "Probability of a selected node is 0.2." }, Calculate(fta, Node(d, "Output Event1", 1)));
            // Calculate from the menu on a gate does nothing, as the button is disabled there.
            Mouse(Ui.Field<DiagramView>(fta, "diagramView1"), Mid(Node(d, "AND Gate")), Mid(Node(d, "AND Gate")));
            // No message box appears when the calculate menu item is used with a gate selected.
            Assert.Empty(Run(() => Ui.Click(fta, "calculateToolStripMenuItem_Click")));
            // After the calculations the top box's Tag holds "ans".
            Assert.Equal("ans", top.Tag);
            fta.Dispose();
        }

        [Fact]
        public void FaultTreeRefusesGateLinksAndEmptyGatesAndDeletesAll()
        {
            Diagram d;
            // A lone AND gate with no inputs is added at (150, 150). This brings the tree to 12
            // nodes and 10 links, because the gate comes with its box and the link between them.
            frmFTA fta = FaultTree(out d);
            var view = Ui.Field<DiagramView>(fta, "diagramView1");
            Ui.Click(fta, "btn_andgate_Click");
            Mouse(view, new PointF(150, 150), new PointF(150, 150));
            ShapeNode lone = Node(d, "AND Gate", 1);
            // Calculating from the third "Output Event" box is refused, because some gate in the
            // diagram has nothing below it.
            Assert.Equal(new[] { "Every Gate should have atleast one downstream connection." }, Calculate(fta, Node(d, "Output Event", 2)));
            // A drag from a gate draws nothing; a gate-to-gate link the control reports is taken away again.
            Mouse(view, Mid(lone), Mid(Node(d, "OR Gate")));
            // The drag from the lone gate to the OR gate left the link count at 10.
            Assert.Equal(10, d.Links.Count);
            // The link is added directly, and the form's LinkCreated handler is then invoked as
            // the control would invoke it. The handler shows the refusal and removes the link
            // again.
            var link = new DiagramLink(d, lone, Node(d, "OR Gate"));
            d.Links.Add(link);
            Assert.Equal(new[] { "Gate to Gate Connection not Allowed." }, Run(() => Call(fta, "diagram1_LinkCreated_1", d, new LinkEventArgs(link))));
            Assert.Equal(10, d.Links.Count);
            // With the arrow tool, clicking the empty point (5, 250) clears the selection, so
            // Calculate has nothing to work on.
            Ui.Click(fta, "btn_cursorarrow_Click");
            Mouse(view, new PointF(5, 250), new PointF(5, 250));
            Assert.Equal(new[] { "Select Atleast one Node." }, Run(() => Ui.Click(fta, "btn_calculate_Click")));
            // Deleting an event box takes its symbol; Ctrl+A and Delete clear the rest.
            Node(d, "Output Event1").Selected = true;
            // Deleting the selected box removes its symbol too, taking the count from 12 to 10.
            Call(view, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Equal(10, d.Nodes.Count);
            // Ctrl+A is handled by the form's KeyDown handler, while Delete goes through the view
            // itself.
            Call(fta, "diagramView1_KeyDown", view, new KeyEventArgs(Keys.Control | Keys.A));
            Call(view, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Empty(d.Nodes);
            fta.Dispose();
        }
    
        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void FaultTreeIsSavedLockedAndReopenedTheSame(string database)
        {
            Set("Database", database);
            Set("UserID", 1);
            object db = Db(database);
            // The apostrophe in the name tests quoting. The master record is looked up with each
            // apostrophe replaced by two underscores.
            string name = "Pump's tree " + database;
            Diagram d;
            frmFTA fta = FaultTree(out d);
            List<string> shape = Shape(d);
            // The first save asks for a name through frmCaption and reports success.
            Assert.Equal(new[] { "Data saved successfully." }, Run(() => Ui.Click(fta, "btn_SaveFTA_Click"), Caption(name)));
            // Read_FEBMaster returns the stored id for a name and a document type (1 for fault
            // trees). The form keeps that id in Tag once it is saved.
            int id = (int)Call(db, "Read_FEBMaster", name.Replace("'", "__"), 1);
            Assert.Equal(id, Convert.ToInt32(fta.Tag));
            Assert.True(Locked(db, 1, id));
            // Closing a freshly saved tree shows no prompt, disposes the form and removes its
            // lock.
            Assert.Empty(Run(() => Ui.Click(fta, "btn_Close_Click")));
            Assert.True(fta.IsDisposed);
            Assert.False(Locked(db, 1, id));

            // Reopening the tree rebuilds the same nodes, texts, tags and links, and the window
            // title carries the name.
            frmFTA again = Open<frmFTA>(name, id);
            Assert.Equal(shape, Shape(Ui.Field<Diagram>(again, "diagram1")));
            Assert.Equal("Fault Tree Analysis - " + name, again.Text);
            frmFTA other = null;
            // A second open of a locked tree warns that someone is editing it. It still opens, but
            // read only, and Save is refused.
            Assert.Contains("is being edited by", Run(() => other = Open<frmFTA>(name, id)).Single());
            Assert.StartsWith("Read only - Fault Tree Analysis  being edited by", Run(() => Ui.Click(other, "btn_SaveFTA_Click")).Single());
            // Cancelling the read-only copy leaves the first editor's lock in place.
            Ui.Click(other, "btn_Cancel_Click");
            Assert.True(Locked(db, 1, id));

            // Save As suggests "Copy of" plus the current name. The form then points at the new
            // record, and the lock moves from the original to the copy.
            Run(() => Ui.Click(again, "btn_SaveAs_Click"), Caption("Copy 2", "Copy of " + name));
            int copy = (int)Call(db, "Read_FEBMaster", "Copy 2", 1);
            Assert.Equal(copy, Convert.ToInt32(again.Tag));
            Assert.False(Locked(db, 1, id));
            Assert.True(Locked(db, 1, copy));
            // After a click on the view, closing asks whether to save. Answering No still releases
            // the lock.
            Ui.Click(again, "diagramView1_Click");
            Assert.Equal(new[] { "Do you want to save the changes?" }, Run(() => again.Close(), null, DialogResult.No));
            Assert.False(Locked(db, 1, copy));
            // Reopened and closed unchanged: no prompt, and the lock goes.
            again = Open<frmFTA>("Copy 2", copy);
            Assert.True(Locked(db, 1, copy));
            Assert.Empty(Run(() => again.Close()));
            Assert.False(Locked(db, 1, copy));
        }
    
        /// <summary>A company logo picture in a file of its own.</summary>
        static string Logo()
        {
            // A blank 400 x 100 PNG in the temp folder, rewritten on every call. The bitmap is
            // disposed once it has been saved.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fmea-logo.png");
            using (var logo = new Bitmap(400, 100)) logo.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            return path;
        }

        /// <summary>Reads the report shown in frmstimulsoftReport and writes it to a PDF file as the viewer's Save does.</summary>
        static Action<Form> Report(List<string> lines, string pdf)
        {
            // The callback reads the report as the lines of the viewer's single text box. It then
            // exports the viewer's report to the given PDF path with Stimulsoft's PDF export and
            // closes the viewer.
            return f =>
            {
                var viewer = ((frmstimulsoftReport)f).stiViewerControl1;
                lines.AddRange(viewer.Controls.OfType<TextBox>().Single().Lines);
                new StiPdfExportService().Export(viewer.Report, pdf);
                f.Close();
            };
        }

        [Fact]
        public void FaultTreeIsLaidOutPreviewedAndReported()
        {
            // The report's company logo comes from the SQL database here, so any stored logo is
            // deleted before the new one is saved.
            Set("Database", "SqlDB");
            var sql = new SqlModule.SqlDBModule();
            sql.delete_companylogo("companylogo");
            sql.save_logoDetails("companylogo", "logo.png", File.ReadAllBytes(Logo()));
            Diagram d;
            frmFTA fta = FaultTree(out d);
            var view = Ui.Field<DiagramView>(fta, "diagramView1");
            // Each box is selected, double-clicked to open the in-place editor, and given a new
            // text with Enter. The top box and the first event box are renamed this way.
            foreach (var edit in new[] { Tuple.Create(Node(d, "Output Event"), "Pump stops"), Tuple.Create(Node(d, "Output Event1"), "Seal leaks") })
            {
                Mouse(view, Mid(edit.Item1), Mid(edit.Item1));
                DoubleClick(view, edit.Item1);
                Type(view, edit.Item2);
            }
            Ui.Click(fta, "btn_layout_Click");
            // After Layout, the AND gate's box lies wholly below the top box.
            Assert.True(Node(d, "Output Event", 1).Bounds.Top > Node(d, "Output Event").Bounds.Bottom);
            Image overview = null;
            // Preview opens a form whose overview picture is captured and closed. An image wider
            // than 100 pixels shows that the diagram was drawn.
            Run(() => Ui.Click(fta, "btn_preview_Click"), f => { overview = Ui.Field<PictureBox>(f, "pb_overview").Image; f.Close(); });
            Assert.True(overview.Width > 100);
            var lines = new List<string>();
            string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fta-report.pdf");
            Run(() => Ui.Click(fta, "btn_ExporttoExcel_Click"), Report(lines, pdf));
            // The first report line is skipped. The next lines are the title with its logo, the
            // column header and the first rows, with the top event carrying the 0.314 from
            // Calculate.
            Assert.Equal(new[] { "[image]  Fault Tree Analysis Report", "Sr. No. | Node Name | Probability", "1 | Pump stops | 0.314", "2 |  | 0.3" }, lines.Skip(1).Take(4));
            Assert.Contains("5 | Seal leaks | 0.1", lines);
            Assert.Contains("[image]", lines);
            // Tj is the PDF operator that shows a text string, so the row text appears literally
            // in the exported file.
            Assert.Contains("(1 | Pump stops | 0.314) Tj", File.ReadAllText(pdf));
            fta.Dispose();
        }
    
        /// <summary>Answers frmProbability: the event's text, the Yes and No percentages and the two outcomes.</summary>
        static Action<Form> Probability(string ev, string yes, string no, string yesText, string noText)
        {
            // Fills the branch dialog's five text boxes and presses OK. The percentages are typed
            // as whole numbers, such as "30" for 30%.
            return f =>
            {
                Ui.Field<TextBox>(f, "txt_nextevent").Text = ev;
                Ui.Field<TextBox>(f, "txt_probabilityofYes").Text = yes;
                Ui.Field<TextBox>(f, "txt_probabilityofNo").Text = no;
                Ui.Field<TextBox>(f, "txt_descriptionYes").Text = yesText;
                Ui.Field<TextBox>(f, "txt_descriptionNo").Text = noText;
                Ui.Field<Button>(f, "btn_Ok").PerformClick();
            };
        }

        /// <summary>
        /// Returns the first node with exactly that text. The comparison is case-sensitive, so
        /// "fire" and "Fire" are different nodes.
        /// </summary>
        static ShapeNode Text(Diagram d, string text) { return d.Nodes.OfType<ShapeNode>().First(n => n.Text == text); }

        /// <summary>A new event tree: "Pump runs", then "Power fails" Yes 30% "Trip" / No 70% "fire", then after
        /// "Trip" "Backup starts" Yes 40% "Safe" / No 60% "Fire".</summary>
        static frmETA EventTree(out Diagram d)
        {
            // A new event tree starts with nodes already present. Nodes[0] is given its text with
            // F2, which goes through the form's KeyDown handler, and a branch is added from
            // Nodes[1].
            Set("cnt", 2);
            var eta = new frmETA(false);
            eta.Show();
            var view = Ui.Field<DiagramView>(eta, "diagramView1");
            d = Ui.Field<Diagram>(eta, "diagram1");
            Mouse(view, Mid(d.Nodes[0]), Mid(d.Nodes[0]));
            Call(eta, "diagramView1_KeyDown", view, new KeyEventArgs(Keys.F2));
            Type(view, "Pump runs");
            Mouse(view, Mid(d.Nodes[1]), Mid(d.Nodes[1]));
            // The first branch: "Power fails" with Yes 30% to "Trip" and No 70% to "fire". The
            // second branch, from "Trip", is "Backup starts" with Yes 40% to "Safe" and No 60% to
            // "Fire".
            Run(() => Ui.Click(eta, "btn_Addbranch_Click"), Probability("Power fails", "30", "70", "Trip", "fire"));
            ShapeNode trip = Text(d, "Trip");
            Mouse(view, Mid(trip), Mid(trip));
            Run(() => Ui.Click(eta, "btn_Addbranch_Click"), Probability("Backup starts", "40", "60", "Safe", "Fire"));
            return eta;
        }

        [Fact]
        public void EventTreeIsBuiltEditedAndCut()
        {
            Diagram d;
            frmETA eta = EventTree(out d);
            var view = Ui.Field<DiagramView>(eta, "diagramView1");
            // Nodes come in creation order, and each branch adds its outcomes before its event
            // node.
            Assert.Equal(new[] { "Pump runs", "Power fails", "Trip", "fire", "Fire", "Safe", "Backup starts" }, d.Nodes.Select(n => ((ShapeNode)n).Text));
            // The links that lead into an event node carry no text. The outcome links are labelled
            // with their percentage.
            Assert.Equal(new[] { "", "Yes (P: 30%)", "No (P: 70%)", "", "Yes (P: 40%)", "No (P: 60%)" }, d.Links.Select(l => l.Text));
            Assert.Equal(Color.Black, Text(d, "Pump runs").TextColor);
            // A second branch on a node that has one is refused.
            Mouse(view, Mid(Text(d, "Trip")), Mid(Text(d, "Trip")));
            // "Trip" already branches to "Backup starts", so a second branch is refused with a
            // message.
            Assert.Equal(new[] { "Already Contain a Branch,You Cannot Add Another Branch." }, Run(() => Ui.Click(eta, "btn_Addbranch_Click")));

            // A first branch added in another tree leaves nothing behind for this edit.
            Set("cnt", 2);
            var other = new frmETA(false);
            other.Show();
            Diagram o = Ui.Field<Diagram>(other, "diagram1");
            Mouse(Ui.Field<DiagramView>(other, "diagramView1"), Mid(o.Nodes[1]), Mid(o.Nodes[1]));
            Run(() => Ui.Click(other, "btn_Addbranch_Click"), Probability("Leak", "10", "90", "Stop", "Run"));
            other.Dispose();
            ShapeNode backup = Text(d, "Backup starts");
            Mouse(view, Mid(backup), Mid(backup));
            var shown = new List<string>();
            Run(() => Ui.Click(eta, "btn_EditBranch_Click"), f =>
            {
                // The texts the edit dialog shows are recorded before the probabilities are
                // changed to 100 and 0.
                shown.AddRange(new[] { "txt_nextevent", "txt_probabilityofYes", "txt_probabilityofNo", "txt_descriptionYes", "txt_descriptionNo" }.Select(t => Ui.Field<TextBox>(f, t).Text));
                Probability("Backup starts", "100", "0", "Safe", "Fire")(f);
            });
            Assert.Equal(new[] { "Backup starts", "40", "60", "Safe", "Fire" }, shown);
            // The last link is the No outcome of "Backup starts", relabelled after the edit.
            Assert.Equal("No (P: 0%)", d.Links.Last().Text);
            // No branch after a 0% branch; a branch given up in the dialog is taken away again.
            Mouse(view, Mid(Text(d, "Fire")), Mid(Text(d, "Fire")));
            // "Fire" is now reached through a 0% link, so no branch may start from it.
            Assert.Equal(new[] { "Probability of Previous Branch is 0\nYou cannot add the Branch." }, Run(() => Ui.Click(eta, "btn_Addbranch_Click")));
            Mouse(view, Mid(Text(d, "Safe")), Mid(Text(d, "Safe")));
            object safe = Text(d, "Safe").Tag;
            // The branch dialog is cancelled, so the node count stays at 7 and the Tag on "Safe"
            // is unchanged.
            Run(() => Ui.Click(eta, "btn_Addbranch_Click"), f => Ui.Field<Button>(f, "btn_Cancel").PerformClick());
            Assert.Equal(7, d.Nodes.Count);
            Assert.Equal(safe, Text(d, "Safe").Tag);
            // A new branch whose Yes outcome is left empty: that outcome, not the new event, shows "Impact".
            Mouse(view, Mid(Text(d, "Safe")), Mid(Text(d, "Safe")));
            // An empty Yes outcome text shows as "Impact" on the Yes outcome node of "Valve
            // shuts".
            Run(() => Ui.Click(eta, "btn_Addbranch_Click"), Probability("Valve shuts", "50", "50", "", "Leak"));
            Assert.Equal("Impact", ((ShapeNode)Text(d, "Valve shuts").OutgoingLinks[0].Destination).Text);
            // A new branch whose event is left empty: that event shows "Next Event".
            Mouse(view, Mid(Text(d, "Leak")), Mid(Text(d, "Leak")));
            // An empty event text shows as "Next Event" on the node the new branch links to from
            // "Leak".
            Run(() => Ui.Click(eta, "btn_Addbranch_Click"), Probability("", "50", "50", "Shut", "Open"));
            Assert.Equal("Next Event", ((ShapeNode)Text(d, "Leak").OutgoingLinks[0].Destination).Text);


            // Copy Text takes the selected node's text, and Paste Text puts it on another selected
            // node, so "fire" now reads "Trip".
            Mouse(view, Mid(Text(d, "Trip")), Mid(Text(d, "Trip")));
            Ui.Click(eta, "copyTextToolStripMenuItem_Click");
            Mouse(view, Mid(Text(d, "fire")), Mid(Text(d, "fire")));
            Ui.Click(eta, "pasteTextToolStripMenuItem_Click");
            Assert.Equal(2, d.Nodes.Count(n => ((ShapeNode)n).Text == "Trip"));

            // Deleting a branching event takes it and all below it.
            Mouse(view, Mid(backup), Mid(backup));
            // Deleting "Backup starts" asks once, and the default answer is Yes. It removes
            // everything below it. Of the 13 nodes, 4 are left: the root, "Power fails" and the
            // two nodes now reading "Trip", joined by 3 links.
            Assert.Single(Run(() => Ui.Click(eta, "btn_deleteBranch_Click")));
            Assert.Equal(4, d.Nodes.Count);
            Assert.Equal(3, d.Links.Count);
            eta.Dispose();
        }
    
        [Fact]
        public void EventTreeGivesPathProductsOfItsEvents()
        {
            Diagram d;
            // The path to "Fire" is Yes 30% then No 60%, so 0.3 * 0.6 = 0.18, shown as 18 %.
            frmETA eta = EventTree(out d);
            var view = Ui.Field<DiagramView>(eta, "diagramView1");
            ShapeNode fire = Text(d, "Fire");
            Mouse(view, Mid(fire), Mid(fire));
            string said = null;
            var red = new List<string>();
            Run(() => Ui.Click(eta, "btn_EvaluateprobabilityofSelectedNode_Click"), f =>
            {
                said = Ui.Field<Label>(f, "lbl_probability").Text;
                // The red links are read while the result dialog is still open, because that is
                // when the path is highlighted.
                red.AddRange(d.Links.Where(l => l.Pen.Color == Color.Red).Select(l => l.Text));
                f.Close();
            });
            // 30% Yes, then 60% No: 0.3 * 0.6.
            Assert.Equal("Probability of the selected node : 18 %", said);
            // The links without text that lead into event nodes are filtered out before comparing.
            Assert.Equal(new[] { "Yes (P: 30%)", "No (P: 60%)" }, red.Where(t => t != ""));

            // End events: "fire" and "Fire" are one outcome (70% + 18%); the report reads the grid the same way.
            var grid = new List<string>();
            Run(() => Ui.Click(eta, "btn_EvaluateProbabilityofAllEndEvents_Click"), f =>
            {
                // Row 0 is the header and each end event has its own row. For "Safe", 0.3 * 0.4 =
                // 12%. The Total column of the "fire" and "Fire" rows is one merged cell holding
                // 70% + 18% = 88%.
                var g = ((frmProbabilityofEndEvent)f).grid_PEE;
                for (int r = 0; r < g.Rows; r++)
                    grid.Add(string.Join("|", Enumerable.Range(0, 4).Select(c => g.Cell(r, c).Text)) + (g.Cell(r, 3).MergeCell ? " merged" : ""));
                // Putting focus in row 2, the "Fire" row, before Show Path highlights that event's
                // path in red on the tree.
                g.Cell(2, 1).SetFocus();
                Ui.Click(f, "btn_showpath_Click");
            });
            Assert.Equal(new[] { "Sr. No.|End Event|Probability|Total Probability", "1|fire|70%|88% merged", "2|Fire|18%| merged", "3|Safe|12%|12%" }, grid);
            Assert.Equal(new[] { "Yes (P: 30%)", "No (P: 60%)" }, d.Links.Where(l => l.Pen.Color == Color.Red && l.Text != "").Select(l => l.Text));
            // Reset Tree removes the red from every link.
            Ui.Click(eta, "btn_ResettheTree_Click");
            Assert.DoesNotContain(d.Links, l => l.Pen.Color == Color.Red);
            eta.Dispose();
        }
    
        /// <summary>Answers a save-file dialog with a path, the way a user types it and presses Save.</summary>
        static Action<Form> SaveAs(string path)
        {
            return f =>
            {
                // The callback gets the dialog object behind the form through the private owner
                // field, then fills its private file name box and presses its private Save button.
                // The running Windows Forms implementation must have these field names.
                object dialog = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic).GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                ((ComboBox)field("fileNameComboBox")).Text = path;
                ((Button)field("openSaveButton")).PerformClick();
            };
        }

        [Fact]
        public void EventTreeIsReportedWithTheLogoAndExportedToPdf()
        {
            Set("Database", "AccessDB");
            // The event tree report takes its logo from an ini file value, which this test sets
            // and then clears.
            frmETA.ini.IniWriteValue("Info", "companyLogoPath", Logo());
            Diagram d;
            frmETA eta = EventTree(out d);
            var lines = new List<string>();
            string pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eta-report.pdf");
            Run(() => Ui.Click(eta, "btn_report_Click"), Report(lines, pdf));
            // The report's rows match the end-event grid, with the 88% total only on the first of
            // the two rows it covers.
            Assert.Equal(new[] { "[image]  Event Tree Analysis Report", "Sr. No. | End Event | Probability | Total Probability", "1 | fire | 70% | 88%",
                "2 | Fire | 18% | ", "3 | Safe | 12% | 12%" }, lines.Skip(1).Take(5));
            Assert.Contains("(1 | fire | 70% | 88%) Tj", File.ReadAllText(pdf));
            frmETA.ini.IniWriteValue("Info", "companyLogoPath", "");
            string diagramPdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eta.pdf");
            // The PDF file is deleted first, so the check reads a file written by this export.
            // "/Subtype /Image" in a PDF marks an embedded image, here the drawn diagram.
            File.Delete(diagramPdf);
            Run(() => Ui.Click(eta, "btn_ExportToExcel_Click"), SaveAs(diagramPdf));
            Assert.Contains("/Subtype /Image", File.ReadAllText(diagramPdf));
            eta.Dispose();
        }
    
        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void EventTreeIsSavedLockedAndReopenedTheSame(string database)
        {
            Set("Database", database);
            Set("UserID", 1);
            object db = Db(database);
            string name = "Power loss " + database;
            Diagram d;
            frmETA eta = EventTree(out d);
            List<string> shape = Shape(d);
            Assert.Equal(new[] { "Data saved successfully." }, Run(() => Ui.Click(eta, "btn_SaveETA_Click"), Caption(name)));
            // Event trees are stored as document type 2.
            int id = (int)Call(db, "Read_FEBMaster", name, 2);
            Assert.True(Locked(db, 2, id));
            // A second Save of a tree that is already stored asks for no name and still reports
            // success.
            Assert.Equal(new[] { "Data saved successfully." }, Run(() => Ui.Click(eta, "btn_SaveETA_Click")));
            Assert.Equal("Event Tree Analysis - [ " + name + " ]", eta.Text);
            // Close Without Saving disposes the form and removes the lock.
            Ui.Click(eta, "btn_Closewithoutsaving_Click");
            Assert.True(eta.IsDisposed);
            Assert.False(Locked(db, 2, id));

            // The reopened tree matches its saved shape and is locked again by this user.
            eta = Open<frmETA>(name, id);
            d = Ui.Field<Diagram>(eta, "diagram1");
            Assert.Equal(shape, Shape(d));
            Assert.True(Locked(db, 2, id));
            // The reopened root with its text cleared shows the root's placeholder again.
            var view = Ui.Field<DiagramView>(eta, "diagramView1");
            Mouse(view, Mid(d.Nodes[0]), Mid(d.Nodes[0]));
            Call(eta, "diagramView1_KeyDown", view, new KeyEventArgs(Keys.F2));
            // Typing an empty text on the root puts back its "Basic Event" placeholder.
            Type(view, "");
            Assert.Equal("Basic Event", ((ShapeNode)d.Nodes[0]).Text);
            Mouse(view, Mid(Text(d, "Fire")), Mid(Text(d, "Fire")));
            string said = null;
            // The probabilities survive the save and reload: the path to "Fire" still gives 18 %.
            Run(() => Ui.Click(eta, "btn_EvaluateprobabilityofSelectedNode_Click"), f => { said = Ui.Field<Label>(f, "lbl_probability").Text; f.Close(); });
            Assert.Equal("Probability of the selected node : 18 %", said);

            // Save As moves the lock to the copy. Save And Close then shows no message, closes the
            // form and releases the copy's lock.
            Run(() => Ui.Click(eta, "btn_SaveAs_Click"), Caption("Copy " + name, "Copy of " + name));
            int copy = (int)Call(db, "Read_FEBMaster", "Copy " + name, 2);
            Assert.False(Locked(db, 2, id));
            Assert.True(Locked(db, 2, copy));
            Assert.Empty(Run(() => Ui.Click(eta, "btn_SaveandClose_Click")));
            Assert.True(eta.IsDisposed);
            Assert.False(Locked(db, 2, copy));
            eta = Open<frmETA>("Copy " + name, copy);
            Assert.True(Locked(db, 2, copy));
            // A tree that is reopened and closed without changes gives no prompt and releases its
            // lock.
            Assert.Empty(Run(() => eta.Close()));
            Assert.False(Locked(db, 2, copy));
        }
    
        [Fact]
        public void EventTreeOverviewAndLibraryTextsGoOnTheSelectedNode()
        {
            Diagram d;
            frmETA eta = EventTree(out d);
            Image overview = null;
            // Preview on an event tree gives an overview image as well.
            Run(() => Ui.Click(eta, "btn_Preview_Click"), f => { overview = Ui.Field<PictureBox>(f, "pb_overview").Image; f.Close(); });
            Assert.True(overview.Width > 100);
            ShapeNode trip = Text(d, "Trip");
            Mouse(Ui.Field<DiagramView>(eta, "diagramView1"), Mid(trip), Mid(trip));
            var offered = new List<string>();
            Run(() => Ui.Click(eta, "btn_library_Click"), f =>
            {
                var g = Ui.Field<FlexCell.Grid>(f, "grid_ImpactEvent");
                // Row 0 is the header. The library offers each distinct text typed in the tree, in
                // the order the nodes were created.
                offered.AddRange(Enumerable.Range(1, g.Rows - 1).Select(r => g.Cell(r, 1).Text));
                // Row 6 is "Safe", the sixth text: Pump runs, Power fails, Trip, fire, Fire, Safe.
                // Assigning it renames the selected "Trip" node.
                g.Cell(6, 1).SetFocus();
                Ui.Field<Button>(f, "btn_Assigntoselectednode").PerformClick();
            });
            // The texts typed in the tree, each once.
            Assert.Equal(new[] { "Pump runs", "Power fails", "Trip", "fire", "Fire", "Safe", "Backup starts" }, offered);
            Assert.Equal("Safe", trip.Text);
            eta.Dispose();
        }

        [Fact]
        public void EventTreesOpenedTogetherEachEvaluateFromTheirOwnRoot()
        {
            Set("Database", "AccessDB");
            Set("UserID", 1);
            object db = Db("AccessDB");
            var names = new[] { "Flood north", "Flood south" };
            // Two identical trees are saved under different names and closed before the checks.
            foreach (string name in names)
            {
                Diagram made;
                frmETA eta = EventTree(out made);
                Run(() => Ui.Click(eta, "btn_SaveETA_Click"), Caption(name));
                Ui.Click(eta, "btn_Closewithoutsaving_Click");
            }
            // Selects "Fire" and returns the probability label of the result dialog.
            Func<frmETA, string> selected = eta =>
            {
                Diagram d = Ui.Field<Diagram>(eta, "diagram1");
                Mouse(Ui.Field<DiagramView>(eta, "diagramView1"), Mid(Text(d, "Fire")), Mid(Text(d, "Fire")));
                string said = null;
                Run(() => Ui.Click(eta, "btn_EvaluateprobabilityofSelectedNode_Click"), f => { said = Ui.Field<Label>(f, "lbl_probability").Text; f.Close(); });
                return said;
            };
            // Returns the probability cell in row 3, column 2 of the end-event grid, which is the
            // "Safe" row.
            Func<frmETA, string> endEvents = eta =>
            {
                string safe = null;
                Run(() => Ui.Click(eta, "btn_EvaluateProbabilityofAllEndEvents_Click"), f => { safe = ((frmProbabilityofEndEvent)f).grid_PEE.Cell(3, 2).Text; f.Close(); });
                return safe;
            };
            // Each evaluation, in the first tree opened and then in the second.
            foreach (var evaluate in new[] { Tuple.Create(selected, "Probability of the selected node : 18 %"), Tuple.Create(endEvents, "12%") })
            {
                // For each kind of evaluation, both trees are opened freshly and kept open
                // together, then evaluated in turn. Each must give the same result, computed from
                // its own root.
                List<frmETA> trees = names.Select(n => Open<frmETA>(n, (int)Call(db, "Read_FEBMaster", n, 2))).ToList();
                Assert.Equal(new[] { evaluate.Item2, evaluate.Item2 }, trees.Select(evaluate.Item1).ToArray());
                // Both trees are closed with No to any save prompt, which releases their locks
                // before the next round.
                foreach (frmETA eta in trees) Run(() => eta.Close(), null, DialogResult.No);
            }
        }

        /// <summary>An editor of stored documents: its lock type, a new unsaved one, how its name is typed (fault and
        /// event trees ask for it on Save), a stored one opened by name as the home page does, and its Save handler.</summary>
        class Tool
        {
            /// <summary>
            /// Type is the document type used in the lock table. Save and SaveAndClose are handler
            /// names. Blank builds a new unsaved form. Name enters the document's name on the form
            /// and does nothing for trees, which ask for it through frmCaption. Open opens a stored
            /// document by name.
            /// </summary>
            public int Type;
            public string Save, SaveAndClose = "btn_SaveandClose_Click";
            public Func<Form> Blank;
            public Action<Form, string> Name = (f, name) => { };
            public Func<string, Form> Open;
        }

        /// <summary>
        /// The data layer, user and the DemoMode and flag settings are set before any form is
        /// built.
        /// </summary>
        static List<Tool> Tools(string database)
        {
            Set("Database", database);
            Set("UserID", 1);
            Set("DemoMode", false);
            Set("flag", false);
            object db = Db(database);
            // For a new document name is null, and cnt becomes 2. For a stored one cnt becomes 1
            // and the name goes into all three static name fields. The stored id goes into Tag,
            // then the form is shown and pending messages are pumped.
            Func<Form, string, object, Form> show = (f, name, id) =>
            {
                Set("cnt", name == null ? 2 : 1);
                if (name != null) frmPFC.PFC_name = frmControlPlan.controlplan_num = frmPDiagram.pdiagramname = name;
                f.Tag = id;
                f.Show();
                Application.DoEvents();
                return f;
            };
            // The five editors in the order the lock tests run them. The fault tree closes through
            // btn_Close_Click instead of a Save And Close button, and its Blank is the whole
            // FaultTree above.
            return new List<Tool>
            {
                new Tool { Type = 3, Save = "btn_SaveCP_Click", Blank = () => show(new frmControlPlan(false), null, null),
                    Name = (f, name) => { var g = Ui.Field<FlexCell.Grid>(f, "grid_controlplan"); g.Cell(3, 2).Text = "1"; g.Cell(5, 3).Text = name; g.Cell(7, 3).Text = "P-2"; },
                    Open = name => show(new frmControlPlan(false), name, Call(db, "getCPID", name)) },
                new Tool { Type = 4, Save = "btn_SavePFC_Click", Blank = () => show(new frmPFC(false), null, null),
                    Name = (f, name) => Ui.Field<TextBox>(f, "txt_PFCName").Text = name,
                    Open = name => show(new frmPFC(false), name, Call(db, "getPFID", name)) },
                new Tool { Type = 5, Save = "btn_SavePDiagram_Click", Blank = () => show(new frmPDiagram(false), null, null),
                    Name = (f, name) => { Ui.Field<TextBox>(f, "txt_pdiagramname").Text = name; Ui.Field<ComboBox>(f, "cb_priviledge").SelectedIndex = 0; },
                    Open = name => show(new frmPDiagram(false), name, Call(db, "getPID", name)) },
                new Tool { Type = 2, Save = "btn_SaveETA_Click", Blank = () => show(new frmETA(false), null, null),
                    Open = name => Open<frmETA>(name, (int)Call(db, "Read_FEBMaster", name, 2)) },
                new Tool { Type = 1, Save = "btn_SaveFTA_Click", SaveAndClose = "btn_Close_Click", Blank = () => { Diagram d; return FaultTree(out d); },
                    Open = name => Open<frmFTA>(name, (int)Call(db, "Read_FEBMaster", name, 1)) },
            };
        }

        /// <summary>A new document of the tool saved under the name (it holds the document's lock).</summary>
        static Form Saved(Tool tool, string name)
        {
            // The name is entered on the form and also answered in frmCaption if a caption dialog
            // appears. After saving, the form holds the lock and its id in Tag.
            Form f = tool.Blank();
            tool.Name(f, name);
            Run(() => Ui.Click(f, tool.Save), Caption(name));
            return f;
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void SaveAndCloseOfADocumentOpenedReadOnlyKeepsTheEditorsLock(string database)
        {
            object db = Db(database);
            foreach (Tool tool in Tools(database))
            {
                // Each editor gets a distinct document name in each database, so the runs do not
                // collide.
                string name = "Held " + tool.Type + " " + database;
                Form mine = Saved(tool, name), other = null;
                // The second open gets the "being edited" warning and opens read only. Save And
                // Close is refused with a message and leaves the form open, and the first form
                // keeps its lock.
                Assert.Contains("is being edited by", Run(() => other = tool.Open(name)).Single());
                Assert.Contains("being edited by", Run(() => Ui.Click(other, tool.SaveAndClose)).Single());
                Assert.False(other.IsDisposed, tool.Save);
                Assert.True(Locked(db, tool.Type, Convert.ToInt32(mine.Tag)), tool.Save);
                // A plain Save refused the same way, then a copy saved as: one Save and Close stores the copy, drops its lock and closes.
                Assert.Contains("being edited by", Run(() => Ui.Click(other, tool.Save)).Single());
                // After a refused plain Save, Save As stores a copy that this form now owns. Save
                // And Close then saves it, closes the form and releases the copy's lock.
                Run(() => Ui.Click(other, "btn_SaveAs_Click"), Caption(name + " copy"));
                int copy = Convert.ToInt32(other.Tag);
                Run(() => Ui.Click(other, tool.SaveAndClose));
                Assert.True(other.IsDisposed, tool.Save);
                Assert.False(Locked(db, tool.Type, copy), tool.Save);
                // The first form is closed with No, which releases the original.
                Run(() => mine.Close(), null, DialogResult.No);
            }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void SaveAsOfADocumentOpenedReadOnlyGivesACopyItsUserEditsAndReleases(string database)
        {
            object db = Db(database);
            foreach (Tool tool in Tools(database))
            {
                string name = "Shared " + tool.Type + " " + database;
                Form mine = Saved(tool, name), other = null;
                // The read-only open's warning is answered without being checked here.
                Run(() => other = tool.Open(name));
                Run(() => Ui.Click(other, "btn_SaveAs_Click"), Caption(name + " copy"));
                int copy = Convert.ToInt32(other.Tag);
                Assert.True(Locked(db, tool.Type, copy), tool.Save);
                // The copy, unlike the original, can be saved by the user who made it.
                Assert.DoesNotContain(Run(() => Ui.Click(other, tool.Save)), m => m.Contains("being edited by"));
                Run(() => other.Close(), null, DialogResult.No);
                Assert.True(other.IsDisposed, tool.Save);
                Assert.False(Locked(db, tool.Type, copy), tool.Save);
                // Closing the copy leaves the original's lock with the first editor.
                Assert.True(Locked(db, tool.Type, Convert.ToInt32(mine.Tag)), tool.Save);
                Run(() => mine.Close(), null, DialogResult.No);
            }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void SaveAndCloseRefusedForTheNameKeepsTheLockTillTheEditorCloses(string database)
        {
            object db = Db(database);
            foreach (Tool tool in Tools(database))
            {
                // A stored one: refused with its name cleared, it stays open and locked (a tree asks no name once stored).
                string name = "Renamed " + tool.Type + " " + database;
                Form f = Saved(tool, name);
                int id = Convert.ToInt32(f.Tag);
                // Only types 3 to 5 have a name field to clear. Trees ask for no name once they
                // are stored, so they skip this part.
                if (tool.Type >= 3)
                {
                    tool.Name(f, "");
                    // Save And Close with an empty name is refused as mandatory, and the form
                    // stays open and locked.
                    Assert.Contains("mandatory", Run(() => Ui.Click(f, tool.SaveAndClose)).Single(), StringComparison.OrdinalIgnoreCase);
                    Assert.False(f.IsDisposed, tool.Save);
                    Assert.True(Locked(db, tool.Type, id), tool.Save);
                    // Closed with Yes to saving: refused the same way, the close is given up.
                    if (f is frmControlPlan) Ui.Click(f, "grid_controlplan_Click");
                    if (f is frmPFC) Ui.Field<TextBox>(f, "txt_Department").Text = "Paint";
                    Assert.Contains("mandatory", Run(() => f.Close()).Last(), StringComparison.OrdinalIgnoreCase);
                    Assert.False(f.IsDisposed, tool.Save);
                    Assert.True(Locked(db, tool.Type, id), tool.Save);
                    tool.Name(f, name);
                    // With the name restored, a normal Save succeeds.
                    Assert.StartsWith("Data saved successfully", Run(() => Ui.Click(f, tool.Save)).Single());
                }
                Run(() => f.Close(), null, DialogResult.No);
                Assert.False(Locked(db, tool.Type, id), tool.Save);

                // A new document: refused for its name (none, or a tree's taken one), then named and saved (saying so), then closed.
                f = tool.Blank();
                tool.Name(f, "");
                // On a new document, types 3 to 5 refuse an empty name. Trees ask for a name, are
                // given the taken one, and refuse it as already existing. Either way exactly one
                // message appears and the form stays open.
                Assert.Contains(tool.Type >= 3 ? "mandatory" : "already name exist", Run(() => Ui.Click(f, tool.SaveAndClose), Caption(name)).Single(), StringComparison.OrdinalIgnoreCase);
                Assert.False(f.IsDisposed, tool.Save);
                string late = "Named late " + tool.Type + " " + database;
                tool.Name(f, late);
                // A name not used yet is then accepted, and the form gets an id and the lock.
                Assert.StartsWith("Data saved successfully", Run(() => Ui.Click(f, tool.Save), Caption(late)).Single());
                id = Convert.ToInt32(f.Tag);
                Assert.True(Locked(db, tool.Type, id), tool.Save);
                if (tool.Type >= 3)
                {
                    // Renamed to the name another stored one has: refused, as a new one is.
                    tool.Name(f, name);
                    Assert.Contains("already name exist", Run(() => Ui.Click(f, tool.Save)).Single(), StringComparison.OrdinalIgnoreCase);
                    tool.Name(f, late);
                }
                Run(() => f.Close(), null, DialogResult.No);
                Assert.True(f.IsDisposed, tool.Save);
                Assert.False(Locked(db, tool.Type, id), tool.Save);
            }
        }

        /// <summary>A new fault tree: an OR gate over AND gates, each over two primary events of the probabilities given.</summary>
        static frmFTA OrOfAnds(out Diagram d, params string[] probabilities)
        {
            // Pairs of probabilities become AND gates under the top OR gate. The g-th AND box is
            // "Output Event" index g, because the top box is index 0.
            Set("cnt", 2);
            var fta = new frmFTA(false);
            fta.Show();
            var view = Ui.Field<DiagramView>(fta, "diagramView1");
            d = Ui.Field<Diagram>(fta, "diagram1");
            Ui.Click(fta, "btn_orgate_Click");
            Mouse(view, new PointF(60, 20), new PointF(60, 20));
            ShapeNode top = Node(d, "Output Event");
            for (int g = 1; g <= probabilities.Length / 2; g++)
            {
                // The top box is selected again before each insert, so every AND gate goes
                // directly under the OR gate.
                Mouse(view, Mid(top), Mid(top));
                Ui.Click(fta, "insertANDGateToolStripMenuItem_Click");
                ShapeNode andBox = Node(d, "Output Event", g);
                Ui.Click(fta, "insertPrimaryBasicEventToolStripMenuItem_Click");
                andBox.Selected = true;
                Ui.Click(fta, "insertPrimaryBasicEventToolStripMenuItem_Click");
            }
            // The i-th "Output Event1" box gets probabilities[i], in the order the events were
            // inserted.
            for (int i = 0; i < probabilities.Length; i++)
            {
                DoubleClick(view, Node(d, "Output Event1", i).OutgoingLinks[0].Destination);
                var prop = Ui.OpenForms().OfType<frmPropertyForm>().Single();
                Ui.Field<TextBox>(prop, "txt_probability").Text = probabilities[i];
                Ui.Field<Button>(prop, "btn_ok").PerformClick();
            }
            return fta;
        }

        [Fact]
        public void FaultTreeReportGivesAnOrOfGatesAsCalculateDoes()
        {
            // 1 - (1 - 0.1 * 0.2)(1 - 0.3 * 0.4), and an OR over one AND gate is that gate's value.
            foreach (var tree in new[] { Tuple.Create(new[] { "0.1", "0.2", "0.3", "0.4" }, "0.1376"), Tuple.Create(new[] { "0.1", "0.2" }, "0.02") })
            {
                Diagram d;
                frmFTA fta = OrOfAnds(out d, tree.Item1);
                List<string> said = Calculate(fta, Node(d, "Output Event"));
                var lines = new List<string>();
                Run(() => Ui.Click(fta, "btn_ExporttoExcel_Click"), Report(lines, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fta-or.pdf")));
                fta.Dispose();
                // Calculate shows eight decimals, so "0.1376" padded to ten characters becomes
                // "0.13760000". The report gives the top row the same value without padding.
                Assert.Equal(new[] { "probability of a fault tree upto selected node is  " + tree.Item2.PadRight(10, '0') + "." }, said);
                Assert.Contains("1 |  | " + tree.Item2, lines);
            }
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void PDiagramReportWithAPictureHasFootersOnEveryPageAndItsPreparer(string database)
        {
            // The display name is saved so the finally can restore it, and the report is expected
            // to show the preparer's name set here.
            Set("Database", database);
            var s = (ApplicationSettingsBase)typeof(frmFTA).Assembly.GetType("FMEAWindows.Properties.Settings").GetProperty("Default").GetValue(null);
            object name = s["DisplayName"];
            Set("DisplayName", "Pia Drawer");
            object db = Db(database);
            ((dynamic)Call(db, "updateReportDetails", "PD-DOC-9", "Rev B", "2025-01-02", "P-Diagram")).ExecuteNonQuery();
            var lines = new List<string>();
            try
            {
                Set("cnt", 2);
                var pd = new frmPDiagram(false);
                pd.Show();
                Ui.Field<TextBox>(pd, "txt_pdiagramname").Text = "Rig " + database;
                // Browse File is answered through the file dialog with the logo path, so the
                // report has a picture.
                Run(() => Ui.Click(pd, "btn_browsefile_Click"), SaveAs(Logo()));
                Run(() => Ui.Click(pd, "btn_report_Click"), Report(lines, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pdiagram.pdf")));
                pd.Dispose();
            }
            finally
            {
                ((dynamic)Call(db, "updateReportDetails", "", "", "", "P-Diagram")).ExecuteNonQuery();
                Call(db, "CloseConnection");
                Set("DisplayName", name);
            }
            Assert.Contains("Pia Drawer", string.Join("\n", lines));
            // The report text is split at the viewer's page break marker: it must give two pages.
            // Splitting each page at the document number must give two parts, so the footer
            // appears exactly once per page.
            string[] pages = string.Join("\n", lines).Split(new[] { "---------- page break ----------" }, StringSplitOptions.None);
            Assert.Equal(2, pages.Length);
            Assert.All(pages, p => Assert.Equal(2, p.Split(new[] { "PD-DOC-9" }, StringSplitOptions.None).Length));
        }
    }
}
