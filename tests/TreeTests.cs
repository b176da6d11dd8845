/*
 * Drives the main program's FMEA tree the way a user does. The test logs in, writes an FMEA
 * through the data layer, opens it from the home page, then runs the tree's private handlers by
 * name while a timer answers the dialogs and message boxes they open. Results are checked in the
 * tree view and by reading rows back through db, which holds AccessDB or SqlDBModule as dynamic so
 * both take the same calls. xUnit makes a new instance per test, so each test logs in anew, and
 * Dispose closes every form and resets the database choice.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FMEAWindows;
using Xunit;

namespace FMEA.Tests
{
    /// <summary>
    /// The FMEA tree (frmFMEATree) opened from the home page as a user does, on the Access file and on the SQL Server
    /// catalog; the tree's work is read back through the data layer (AccessDB or SqlDBModule, held as dynamic).
    /// </summary>
    [Collection("data layer")]
    public class TreeTests : IDisposable
    {
        /// <summary>
        /// The main program's Settings class is internal, so its Default instance is reached by
        /// reflection. Writes through the indexer change the running program's own values.
        /// </summary>
        static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)typeof(MDIFmea).Assembly
            .GetType("FMEAWindows.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// main, home and db are set by the first Open in each test and reused by its later calls.
        /// </summary>
        MDIFmea main;
        frmHomePage home;
        dynamic db;

        public void Dispose()
        {
            if (home != null && !home.IsDisposed)
                Ui.Field<DataGridView>(home, "dgvFMEA").Rows.Clear(); // its selection handler needs the main window
            // MDI children come first in the order, so they are disposed while their main window
            // still exists.
            foreach (Form f in Ui.OpenForms().OrderBy(f => f.IsMdiChild ? 0 : 1).ToList()) f.Dispose();
            // Every test starts on the Access file, whatever the previous one chose.
            Settings["Database"] = "AccessDB";
        }

        /// <summary>Logs in, writes a new FMEA with the administrator as owner and opens it from the home page.</summary>
        frmFMEATree Open(string database, string type, string number, params string[] items)
        {
            // The login happens only on the first call of a test; later calls add one more FMEA
            // and open it in the same main window.
            if (main == null)
            {
                Settings["Database"] = database;
                Settings["DemoMode"] = false; // a licensed copy (an earlier test may have chosen the demo)
                using (Form spend = new Form()) // an earlier test's Application.Exit leaves a quit that ends the next modal loop
                {
                    // The form closes itself as soon as it is shown, so its modal loop does
                    // nothing but use up the leftover quit.
                    spend.Shown += delegate { spend.Close(); };
                    spend.ShowDialog();
                }
                // The data layer must match the Database setting chosen above, so the program and
                // the test use the same store.
                db = database == "SqlDB" ? (object)new SqlModule.SqlDBModule() : new AccessModule.AccessDB();
                frmLogin login = new frmLogin(false);
                login.Show();
                login.txtUserName.Text = "symphony";
                login.txtPassword.Text = "symphony";
                // The login must show no message at all.
                Assert.Empty(Click(login, "btn_login_Click"));
                main = Ui.OpenForms().OfType<MDIFmea>().Single();
                home = main.MdiChildren.OfType<frmHomePage>().Single();
            }
            // Only type and number vary; the dates, team, author and status are fixed for every
            // FMEA.
            db.insertHeaderDetails(number, "Pump " + number, type, "Cooling", new DateTime(2024, 3, 5), new DateTime(2024, 6, 1),
                "Design team", "A. Writer", "MY2025", "Not Released").ExecuteNonQuery();
            int id = db.readNewFmeaID();
            // The logged-in user becomes owner "O" of the new FMEA; the tree shows this owner as
            // Administrator.
            db.insertCoreTeam(id, (int)Settings["UserID"], "O").ExecuteNonQuery();
            // Edit privilege starts at 0. HeaderAndEditPrivilegeAreUpdated changes it to 2.
            db.insertEditPriviledgeDetails(id, 0).ExecuteNonQuery();
            for (int i = 0; i < items.Length; i++)
            {
                // Process steps get ten times their position as the step id, for example 10 and 20
                // for two steps; design items get no id.
                db.insertNewItem(id, items[i], i + 1, type == "Process FMEA" ? (i + 1) * 10 + "" : "").ExecuteNonQuery();
                // Every item gets the same function, requirement and failure mode, so each branch
                // reads Hold parts, No leak, Cracked.
                db.insertNewFunc(db.readNewItemID(), "Hold parts", 1).ExecuteNonQuery();
                db.insertNewReq(db.readNewFuncID(), "No leak", 1).ExecuteNonQuery();
                db.insertNewFM(db.readNewReqID(), "Cracked", 1, "").ExecuteNonQuery();
            }
            db.CloseConnection();
            // The third filter choice and Show All refill the grid, so the FMEA just written is
            // listed.
            Ui.Field<ComboBox>(home, "cmbPDAll").SelectedIndex = 2;
            Ui.Click(home, "btn_ShowAll_Click");
            DataGridView grid = Ui.Field<DataGridView>(home, "dgvFMEA");
            // Single throws if the number is missing or listed twice, which is why every test uses
            // its own number with the database name added.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["FmeaNo"].Value.ToString() == number).Cells["FmeaNo"];
            // The home page makes the active form the tree's parent, so the main window must be
            // active before the FMEA is opened.
            Activate(main);
            Assert.Empty(Click(home, "rbtn_openeditfmea_Click"));
            // Each tree's Tag holds its FMEA id as text, and that is how the right child is found.
            return main.MdiChildren.OfType<frmFMEATree>().Single(f => f.Tag.ToString() == id.ToString());
        }

        /// <summary>
        /// Xvfb has no window manager: Form.ActiveForm, which the home page makes the tree's parent, falls back on the
        /// X input focus, so the main window is given it as a click would.
        /// </summary>
        static void Activate(Form form)
        {
            // The X11 backend types are internal to System.Windows.Forms, so they are reached by
            // reflection.
            Assembly swf = typeof(Form).Assembly;
            Type x11 = swf.GetType("System.Windows.Forms.XplatUIX11");
            // Hwnd maps the form's handle to the backend's window object; its whole_window field
            // is the X window that takes the focus.
            object hwnd = swf.GetType("System.Windows.Forms.Hwnd").GetMethod("ObjectFromHandle").Invoke(null, new object[] { form.Handle });
            MethodInfo focus = x11.GetMethod("XSetInputFocus", BindingFlags.NonPublic | BindingFlags.Static);
            // XSetInputFocus is called with the display, the window, a revert mode of 0 converted
            // to the parameter's own enum type, and a time of zero.
            focus.Invoke(null, new object[] { x11.GetField("DisplayHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null),
                hwnd.GetType().GetField("whole_window", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hwnd),
                Enum.ToObject(focus.GetParameters()[2].ParameterType, 0), IntPtr.Zero });
            // Pumping the message queue delivers the focus change before the home page asks which
            // form is active.
            Application.DoEvents();
        }

        /// <summary>
        /// Runs a handler as a click would. Each dialog it opens goes to the next answer (which fills it in and gives
        /// its result; none left: Cancel); message boxes are answered Yes or OK and their texts returned.
        /// </summary>
        static List<string> Click(object form, string handler, params Func<Form, DialogResult>[] answers)
        {
            List<string> said = new List<string>();
            Queue<Func<Form, DialogResult>> queue = new Queue<Func<Form, DialogResult>>(answers);
            HashSet<Form> answered = new HashSet<Form>(); // till hidden: a dialog shown again is answered again
            // Ticks every 30 ms. A Windows Forms timer ticks on the UI thread, so it keeps running
            // inside the modal loops of the dialogs the handler opens.
            Timer timer = new Timer { Interval = 30 };
            timer.Tick += delegate
            {
                // Only visible modal forms not yet answered are handled; ToList takes a snapshot
                // because answering closes forms.
                foreach (Form f in Ui.OpenForms().Where(f => f.Visible && f.Modal && !answered.Contains(f)).ToList())
                {
                    answered.Add(f);
                    // Once the form is hidden it leaves the set, so showing it again, for example
                    // after a duplicate-name message, gets the next answer.
                    f.VisibleChanged += delegate { if (!f.Visible) answered.Remove(f); };
                    // Forms with a private msgbox_text field are treated as message boxes; their
                    // text is recorded and they are answered. Any other modal form takes the next
                    // queued answer, or Cancel when the queue is empty.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        said.Add((string)text.GetValue(f));
                        string buttons = f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f).ToString();
                        // YesNo boxes are answered Yes, so deletions and renames go ahead; every
                        // other box is answered OK.
                        f.DialogResult = buttons.StartsWith("YesNo") ? DialogResult.Yes : DialogResult.OK;
                    }
                    else
                        f.DialogResult = queue.Count > 0 ? queue.Dequeue()(f) : DialogResult.Cancel;
                }
            };
            timer.Start();
            // The timer is stopped and disposed in finally, so no tick answers forms opened by the
            // next call.
            try { Ui.Click(form, handler); }
            finally { timer.Stop(); timer.Dispose(); }
            return said;
        }

        /// <summary>Runs a dialog's own button after the answer returns (it may open dialogs of its own).</summary>
        static DialogResult Later(Form dialog, Action click)
        {
            // BeginInvoke runs the click after the timer handler has returned. Returning None
            // leaves the dialog open until its own button closes it, and any dialogs that button
            // opens are answered by later ticks.
            dialog.BeginInvoke(click);
            return DialogResult.None;
        }

        static Func<Form, DialogResult> Add(string text, string id = "")
        {
            // Fills the add dialog's text and step id (empty for levels without an id) and closes
            // it with OK.
            return f => { ((frmAdd)f).txtAdd.Text = text; ((frmAdd)f).txt_processid.Text = id; return DialogResult.OK; };
        }

        static TreeView Tree(frmFMEATree tree) { return Ui.Field<TreeView>(tree, "tvFMEA"); }

        static string[] Texts(TreeNodeCollection nodes) { return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }

        /// <summary>
        /// Item descriptions of the tree's FMEA, in stored order.
        /// </summary>
        List<string> Items(frmFMEATree tree) { return Column(db.readItemDetails(int.Parse(tree.Tag.ToString())), "ItemDescription"); }

        /// <summary>Functions, requirements and failure modes under an item, read back level by level.</summary>
        List<string> Branch(frmFMEATree tree, string item)
        {
            List<string> found = new List<string>();
            // Each level's id is looked up by its parent's id and its description, and that id is
            // used to read the next level down.
            int itemId = db.getItemID(int.Parse(tree.Tag.ToString()), item);
            foreach (string func in Column(db.readFuncDetails(itemId), "FunctionDescription"))
            {
                int funcId = db.getFuncID(itemId, func);
                found.Add(func);
                foreach (string req in Column(db.readReqDetails(funcId), "ReqDescription"))
                {
                    found.Add(req);
                    found.AddRange(Column(db.readFMDetails(db.getReqID(funcId, req)), "FailureModeDescription"));
                }
            }
            // Column closes the connection after each read, but the get-id calls after it open it
            // again, so it is closed once more at the end.
            db.CloseConnection();
            return found;
        }

        static void RightClick(frmFMEATree tree)
        {
            // Runs the tree's private mouse handler with a right click at 5,5 and no sender, as a
            // user opens the context menu before pasting.
            tree.GetType().GetMethod("tvFMEA_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { null, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
        }

        /// <summary>
        /// Reads one column of every row as text, then closes the reader and the connection, so the
        /// reader cannot be used again afterwards.
        /// </summary>
        List<string> Column(dynamic reader, string column)
        {
            List<string> values = new List<string>();
            while (reader.Read()) values.Add(reader[column].ToString());
            reader.Close();
            db.CloseConnection();
            return values;
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void OpeningShowsHeaderOwnersLinkagesAndWritesTheAuditTrail(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-36" + database);
            Assert.Equal("T-36" + database, Ui.Field<TextBox>(tree, "txt_FMEANo").Text);
            Assert.Equal("Design FMEA", Ui.Field<TextBox>(tree, "txt_FMEAtype").Text);
            Assert.Equal("Administrator", Ui.Field<TextBox>(tree, "txt_procresp").Text);
            Assert.Equal("FMEA : Pump T-36" + database, Tree(tree).Nodes[0].Text);
            Assert.Contains("P-Diagrams", Ui.Field<TreeView>(tree, "tv_linkage").Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Opening the FMEA writes an audit row with action 2 for today. The range runs two
            // days ahead so the row's time of day falls inside it.
            Assert.Equal(new[] { "2" }, Column(db.readATFMEAVisitHistory(int.Parse(tree.Tag.ToString()), DateTime.Today, DateTime.Today.AddDays(2)), "AuditActionEvent"));
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void ItemsFunctionsRequirementsAndFailureModesAreAddedOnceEach(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-37" + database);
            TreeView tv = Tree(tree);
            // The first Housing goes in without a message.
            Assert.Empty(Click(tree, "tsbtnNewItem_Click", Add("Housing")));
            tv.SelectedNode = tv.Nodes[0];
            // A duplicate name shows the message and the add dialog comes back. The second answer,
            // Rotor, is then added at the end, since the root is selected.
            Assert.Equal(new[] { "Same Item already exists for this FMEA." }, Click(tree, "tsbtnNewItem_Click", Add("Housing"), Add("Rotor")));
            tv.SelectedNode = tv.Nodes[1];
            // With Housing selected, Seal goes directly after Housing, ahead of Rotor.
            Assert.Empty(Click(tree, "tsbtnNewItem_Click", Add("Seal")));
            Assert.Equal(new[] { "Housing", "Seal", "Rotor" }, tv.Nodes.Cast<TreeNode>().Skip(1).Select(n => n.Text));
            int id = int.Parse(tree.Tag.ToString());
            Assert.Equal(new[] { "Housing", "Seal", "Rotor" }, Column(db.readItemDetails(id), "ItemDescription"));
            // Node 3 is Rotor. Moving it up once swaps it with Seal, both in the tree and in the
            // stored order.
            tv.SelectedNode = tv.Nodes[3];
            Click(tree, "btn_moveup_Click");
            Assert.Equal(new[] { "Housing", "Rotor", "Seal" }, Items(tree));
            tv.SelectedNode = tv.Nodes[1];
            Assert.Empty(Click(tree, "tsbtnNewFunction_Click", Add("Hold parts")));
            tv.SelectedNode = tv.Nodes[1].Nodes[0];
            Assert.Empty(Click(tree, "tsbtnNewReq_Click", Add("No leak")));
            tv.SelectedNode = tv.Nodes[1].Nodes[0].Nodes[0];
            Assert.Empty(Click(tree, "tsbtnNewFM_Click", Add("Cracked")));
            Assert.Equal("Cracked", tv.Nodes[1].Nodes[0].Nodes[0].Nodes[0].Text);
            // Collapse folds the item nodes.
            Click(tree, "btn_collapse_Click");
            Assert.False(tv.Nodes[1].IsExpanded);
            Click(tree, "btn_Expand_Click");
            // Expand opens every level down to the requirements.
            Assert.True(tv.Nodes[1].Nodes[0].Nodes[0].IsExpanded);
            int item = db.getItemID(id, "Housing");
            int func = db.getFuncID(item, "Hold parts");
            db.CloseConnection();
            Assert.Equal(new[] { "Cracked" }, Column(db.readFMDetails(db.getReqID(func, "No leak")), "FailureModeDescription"));
            // nodes added in the session carry their ids: they move in stored order and copy with their rows
            tv.SelectedNode = tv.Nodes[1];
            // Guide flow is added after Hold parts and then moved above it, so Hold parts becomes
            // function 1.
            Assert.Empty(Click(tree, "tsbtnNewFunction_Click", Add("Guide flow")));
            Click(tree, "btn_moveup_Click");
            tv.SelectedNode = tv.Nodes[1].Nodes[1].Nodes[0];
            // Quiet is added under Hold parts after No leak, then moved above it.
            Assert.Empty(Click(tree, "tsbtnNewReq_Click", Add("Quiet")));
            Click(tree, "btn_moveup_Click");
            tv.SelectedNode = tv.Nodes[1].Nodes[1].Nodes[1];
            // With No leak selected, Worn is added after Cracked, then moved above it.
            Assert.Empty(Click(tree, "tsbtnNewFM_Click", Add("Worn")));
            Click(tree, "btn_moveup_Click");
            // Guide flow has no requirements and Quiet has no failure modes; No leak carries Worn
            // ahead of Cracked.
            Assert.Equal(new[] { "Guide flow", "Hold parts", "Quiet", "No leak", "Worn", "Cracked" }, Branch(tree, "Housing"));
            tv.SelectedNode = tv.Nodes[1].Nodes[1];
            // Hold parts is copied and pasted onto Rotor, which has no functions yet.
            Click(tree, "copyBranch_Click");
            tv.SelectedNode = tv.Nodes[2];
            Assert.Empty(Click(tree, "pasteBranch_Click"));
            // Rotor's branch is exactly the copy, in the order it was given by the moves.
            Assert.Equal(new[] { "Hold parts", "Quiet", "No leak", "Worn", "Cracked" }, Branch(tree, "Rotor"));
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void ProcessStepsAreAddedWithTheirIdOnceEach(string database)
        {
            frmFMEATree tree = Open(database, "Process FMEA", "T-37P" + database, "Cut");
            TreeView tv = Tree(tree);
            tv.SelectedNode = tv.Nodes[1];
            // Drill with id 10 clashes with Cut's id 10 and is refused. The second answer, Drill
            // with id 20, goes in.
            Assert.Equal(new[] { "Same Process Step Name or Process Step ID already exists for this FMEA." },
                Click(tree, "tsbtnNewProcessStep_Click", Add("Drill", "10"), Add("Drill", "20")));
            // Process steps show as their id, a colon and the description.
            Assert.Equal(new[] { "FMEA : Pump T-37P" + database, "10 : Cut", "20 : Drill" }, Texts(tv.Nodes));
            Assert.Equal(new[] { "10", "20" }, Column(db.readItemDetails(int.Parse(tree.Tag.ToString())), "ProcessStepID"));
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void NodesAreRenamedDeletedAndMovedInStoredOrder(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-38" + database, "Housing", "Rotor", "Seal", "Shaft");
            TreeView tv = Tree(tree);
            tv.SelectedNode = tv.Nodes[1];
            Func<Form, DialogResult> rotor = f => { ((frmEdit)f).txtEdit.Text = "Rotor"; return DialogResult.OK; };
            Func<Form, DialogResult> casing = f => { ((frmEdit)f).txtEdit.Text = "Casing"; return DialogResult.OK; };
            // Renaming Housing to Rotor clashes with the existing Rotor, so the second answer,
            // Casing, is taken.
            Assert.Equal(new[] { "Same Item already exists for this FMEA." }, Click(tree, "tsbtnEditIFnRFm_Click", rotor, casing));
            tv.SelectedNode = tv.Nodes[2];
            // Deleting Rotor asks for confirmation, which is answered Yes.
            Assert.Equal(new[] { "Are you sure you want to delete this Item?" }, Click(tree, "tsbtnDeleteIFnRFm_Click"));
            // Shaft is now the third item; two moves up bring it to the top in both the tree and
            // the stored order.
            tv.SelectedNode = tv.Nodes[3];
            Click(tree, "btn_moveup_Click");
            Click(tree, "btn_moveup_Click");
            Assert.Equal(new[] { "Shaft", "Casing", "Seal" }, Texts(tv.Nodes).Skip(1));
            Assert.Equal(new[] { "Shaft", "Casing", "Seal" }, Items(tree));
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void ListsCopiedFromASpreadsheetArePastedLevelByLevel(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-42" + database, "Housing");
            TreeView tv = Tree(tree);
            RightClick(tree);
            // Spreadsheet rows arrive as lines ending in CRLF; the trailing line break adds no
            // empty item.
            Clipboard.SetText("Rotor\r\nSeal\r\n");
            Assert.Empty(Click(tree, "PasteItems_ProcessStepsExcel_Click"));
            Assert.Equal(new[] { "Housing", "Rotor", "Seal" }, Items(tree));
            tv.SelectedNode = tv.Nodes[2];
            Clipboard.SetText("Spin\r\n");
            Assert.Empty(Click(tree, "PasteFunctionsExcel_Click"));
            tv.SelectedNode = tv.Nodes[2].Nodes[0];
            Clipboard.SetText("1000 rpm\r\nQuiet\r\n");
            Assert.Empty(Click(tree, "PasteRequirementsExcel_Click"));
            // Node 1 under Spin is Quiet, so Noisy goes under Quiet rather than under 1000 rpm.
            tv.SelectedNode = tv.Nodes[2].Nodes[0].Nodes[1];
            Clipboard.SetText("Noisy\r\n");
            Assert.Empty(Click(tree, "PasteFailureModesExcel_Click"));
            Assert.Equal(new[] { "Spin", "1000 rpm", "Quiet", "Noisy" }, Branch(tree, "Rotor"));
            // Pasting the same clipboard a second time is refused as a duplicate failure mode.
            Assert.Equal(new[] { "Same Failure Mode already exists for this FMEA." }, Click(tree, "PasteFailureModesExcel_Click"));
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void BranchesArePastedWholeOrInChosenPartsIntoAnFmeaOfTheSameType(string database)
        {
            frmFMEATree first = Open(database, "Design FMEA", "T-43" + database, "Housing");
            TreeView tv = Tree(first);
            tv.SelectedNode = tv.Nodes[1];
            Click(first, "copyBranch_Click");
            // The branch is pasted onto the root. Since Housing exists, the new item is named
            // "Copy of Housing" and brings the whole branch with it.
            tv.SelectedNode = tv.Nodes[0];
            // The paste-special dialog is closed with OK and every part left ticked.
            Func<Form, DialogResult> all = f => DialogResult.OK;
            Assert.Empty(Click(first, "pasteSpecialBranch_Click", all));
            Assert.Equal(new[] { "Housing", "Copy of Housing" }, Items(first));
            Assert.Equal(new[] { "Hold parts", "No leak", "Cracked" }, Branch(first, "Copy of Housing"));

            // A second FMEA in the same main window; the branch copied from the first is still on
            // hand for pasting.
            frmFMEATree second = Open(database, "Design FMEA", "T-44" + database);
            // Unticking Requirement drops the requirements and the failure modes under them, so
            // only the function is pasted.
            Func<Form, DialogResult> noRequirements = f =>
            {
                ((frmPasteSpecial)f).checkBoxSelected.First(c => c.Text == "Requirement").Checked = false;
                return DialogResult.OK;
            };
            Assert.Empty(Click(second, "pasteSpecialBranch_Click", noRequirements));
            Assert.Equal(new[] { "Housing" }, Items(second));
            Assert.Equal(new[] { "Hold parts" }, Branch(second, "Housing"));

            frmFMEATree process = Open(database, "Process FMEA", "T-44P" + database);
            // A process FMEA refuses a design branch and adds nothing.
            Assert.Equal(new[] { "Please select a Design FMEA to copy." }, Click(process, "pasteSpecialBranch_Click", all));
            Assert.Empty(Items(process));
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void TableViewListsEveryRowOfTheTree(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-49" + database, "Housing", "Rotor");
            int id = int.Parse(tree.Tag.ToString());
            // The id chain Housing, Hold parts, No leak, Cracked, walked down from the FMEA.
            int fm = db.getFMID(db.getReqID(db.getFuncID(db.getItemID(id, "Housing"), "Hold parts"), "No leak"), "Cracked");
            db.insertNewCause(fm, "Worn seal", "Hard seal", 3, "Leak test", 4, 96, 1).ExecuteNonQuery();
            // The target date and the year-1001 completion date are passed as text, year first.
            db.insertNewAction(db.readNewCauseID(fm), id, fm, "Fit a harder seal", 0, "2025/03/01", "", "1001/01/01", 0, 0, 0, 0, 1, 1).ExecuteNonQuery();
            db.insertNewCause(fm, "Overpressure", "Relief valve", 2, "Burst test", 3, 48, 2).ExecuteNonQuery();
            db.CloseConnection();
            string shown = null;
            // The viewer text is captured inside the answer, before OK closes the report dialog.
            Assert.Empty(Click(tree, "rbtnTableView_Click", f => { shown = ((frmstimulsoftReport)f).stiViewerControl1.Controls.OfType<TextBox>().Single().Text; return DialogResult.OK; }));
            Assert.Contains("\nHousing | Hold parts | No leak | Cracked |", shown);
            Assert.Contains("| Worn seal |", shown);
            Assert.Contains("| Fit a harder seal |", shown);
            Assert.Contains("| Overpressure |", shown);
            Assert.Contains("\nRotor |", shown); // the last row (same branch below: merged as duplicates)
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void SessionNotesAreKeptAndTheEditLockReleasedOnClose(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-56" + database);
            int id = int.Parse(tree.Tag.ToString());
            // Opening for editing writes a lock whose ToolID is this FMEA's id.
            Assert.Contains(id.ToString(), (List<string>)Column(db.Read_Alllock(0, id), "ToolID"));
            // The notes dialog is saved through its own button, which is clicked after the answer
            // returns.
            Click(tree, "btn_SessionNotes_Click", f =>
            {
                Ui.Field<TextBox>(f, "txt_notes").Text = "Seal supplier to be asked";
                return Later(f, () => Ui.Click(f, "btn_save_Click"));
            });
            // Closing removes the lock and keeps the notes in the FMEA's session rows.
            Assert.Empty(Click(tree, "btn_closeFMEA_Click"));
            Assert.DoesNotContain(id.ToString(), (List<string>)Column(db.Read_Alllock(0, id), "ToolID"));
            Assert.Equal(new[] { "Seal supplier to be asked" }, (List<string>)Column(db.ReadFMEASession(id), "Notes"));
        }
    

        [Fact]
        public void FindMarksTheNextAndPreviousMatch()
        {
            frmFMEATree tree = Open("AccessDB", "Design FMEA", "T-55", "Housing", "Rotor");
            TreeView tv = Tree(tree);
            Ui.Field<TextBox>(tree, "txtSearch").Text = "Crack";
            // A match is marked with this highlight colour. Only the Cracked node of each item is
            // checked, and Single fails if no node or both nodes are marked.
            Func<TreeNode> marked = () => tv.Nodes.Cast<TreeNode>().Skip(1).Select(n => n.Nodes[0].Nodes[0].Nodes[0])
                .Single(n => n.BackColor == System.Drawing.Color.FromArgb(36, 117, 177));
            // The first Next marks Housing's Cracked; the second marks Rotor's.
            Click(tree, "btn_SearchNxt_Click");
            Click(tree, "btn_SearchNxt_Click");
            Assert.Equal("Rotor", marked().Parent.Parent.Parent.Text);
            Click(tree, "btn_SearchPrevious_Click");
            Assert.Equal("Housing", marked().Parent.Parent.Parent.Text);
            // Previous from Housing's match, the first one, reports that there are no more
            // matches.
            Assert.Equal(new[] { "No more matches found." }, Click(tree, "btn_SearchPrevious_Click"));
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void HeaderAndEditPrivilegeAreUpdated(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-48" + database);
            Assert.Empty(Click(tree, "rbtnUpdate_Click", f =>
            {
                frmUpdateFMEADetails update = (frmUpdateFMEADetails)f;
                update.txtFmeaDesc.Text = "Pump's rotor";
                update.rdbReleased.Checked = true;
                // Index 2 shows as "Allow only Owners" and is stored as 2.
                update.cmbEditPriviledge.SelectedIndex = 2;
                return Later(f, () => Ui.Click(update, "btn_save_Click"));
            }));
            Assert.Equal("Pump's rotor", Ui.Field<TextBox>(tree, "txt_FMEAdesc").Text);
            Assert.Equal("Allow only Owners", Ui.Field<ComboBox>(tree, "cmbEditPriviledge").Text);
            int id = int.Parse(tree.Tag.ToString());
            Assert.Equal(new[] { "Released" }, (List<string>)Column(db.readSelectedFMEADetails(id), "FmeaStatus"));
            Assert.Equal(new[] { "2" }, (List<string>)Column(db.selectEditPriviledgeDetails(id), "EditPriviledge"));
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void EffectsAndCausesOpenOnTheChosenFailureMode(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-47" + database, "Housing");
            TreeView tv = Tree(tree);
            // The node one level below the failure mode Cracked under Housing.
            tv.SelectedNode = tv.Nodes[1].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Empty(Click(tree, "tsbtnExplore_Click"));
            int item = db.getItemID(int.Parse(tree.Tag.ToString()), "Housing");
            int func = db.getFuncID(item, "Hold parts");
            int fm = db.getFMID(db.getReqID(func, "No leak"), "Cracked");
            db.CloseConnection();
            // The Settings value carries the chosen failure mode's id as text.
            Assert.Equal(fm.ToString(), Settings["FMID"]);
            Assert.Contains(main.MdiChildren, f => f is frmEffect_Cause && f.Visible);
            // Exploring disposes the tree; Back then opens a new tree form.
            Assert.True(tree.IsDisposed);
            // Settles guards against an MDI layout that never stops; a false here fails the test
            // rather than hanging it.
            Assert.True(Settles(main));
            Assert.Empty(Click(main.MdiChildren.OfType<frmEffect_Cause>().Single(), "btn_back_Click"));
            Assert.True(Settles(main));
            Assert.Contains(main.MdiChildren, f => f is frmFMEATree && f.Visible);
        }

        [Fact]
        public void OpeningTheOpenFmeaAgainKeepsItsTree()
        {
            frmFMEATree tree = Open("AccessDB", "Design FMEA", "T-57", "Housing");
            // The same FMEA is opened again from the home page. Assert.Same shows the open tree
            // was kept rather than replaced by a second one.
            Activate(main);
            Assert.Empty(Click(home, "rbtn_openeditfmea_Click"));
            Assert.True(Settles(main));
            Assert.Same(tree, main.MdiChildren.OfType<frmFMEATree>().Single());
        }

        [Fact]
        public void EffectsAndCausesOpenAfterAFlowChartWasMaximized()
        {
            frmFMEATree tree = Open("AccessDB", "Process FMEA", "T-58", "Cut");
            // Opens a new process flow chart from the home page before going back to the tree.
            Assert.Empty(Click(home, "btn_NewPFC_Click"));
            Assert.True(Settles(main));
            tree.Activate(); // as the Window menu does: Mono maximizes it like the flow chart
            Tree(tree).SelectedNode = Tree(tree).Nodes[1].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Empty(Click(tree, "tsbtnExplore_Click"));
            Assert.True(Settles(main));
        }

        /// <summary>
        /// Handles the waiting messages; false when they don't run out within two seconds (Mono's MDI layout resizing a
        /// child without end), the children then undocked so the loop ends.
        /// </summary>
        static bool Settles(Form main)
        {
            // Runs one DoEvents pass with a two-second watchdog. The watchdog can tick only inside
            // that pass, and only if the queue has not run out by then.
            bool settled = true;
            Timer watchdog = new Timer { Interval = 2000 };
            watchdog.Tick += delegate
            {
                settled = false;
                watchdog.Stop();
                // Undocking every child stops the endless resizing, so DoEvents can return.
                foreach (Form f in main.MdiChildren) f.Dock = DockStyle.None;
            };
            watchdog.Start();
            Application.DoEvents();
            watchdog.Dispose();
            return settled;
        }
    

        /// <summary>
        /// Selects and returns the first linkage node with the text, searching the top-level nodes
        /// and their direct children only.
        /// </summary>
        static TreeNode Linkage(frmFMEATree tree, string text)
        {
            TreeView tv = Ui.Field<TreeView>(tree, "tv_linkage");
            return tv.SelectedNode = tv.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == text);
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void DocumentsAreAttachedRenamedOnAClashAndRemoved(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-52" + database);
            // A fresh pool holds an old drawing.txt, and a subfolder holds the new file to attach,
            // so the attachment clashes by name.
            string pool = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fmea-pool-" + Guid.NewGuid().ToString("N"));
            string source = System.IO.Path.Combine(pool, "in", "drawing.txt");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(source));
            System.IO.File.WriteAllText(source, "new");
            System.IO.File.WriteAllText(System.IO.Path.Combine(pool, "drawing.txt"), "old");
            // Access reads the pool path from the ini file beside the program; SqlDB reads it from
            // its commondatapool row.
            if (database == "AccessDB")
                new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini").IniWriteValue("Info", "datapoolPath", pool);
            else
                db.insertcommondatapool("commondatapool", pool).ExecuteNonQuery();
            Linkage(tree, "Attachments");
            Func<Form, DialogResult> pick = f =>
            {
                BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
                // The file dialog runs as a form whose private owner field holds the FileDialog;
                // its name box and open button are private fields of FileDialog, reached by
                // reflection.
                object dialog = typeof(CommonDialog).GetNestedType("DialogForm", own).GetField("owner", own).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", own).GetValue(dialog)).Text = source;
                return Later(f, () => ((Button)typeof(FileDialog).GetField("openSaveButton", own).GetValue(dialog)).PerformClick());
            };
            Func<Form, DialogResult> comment = f => { ((frmCheckInDocs)f).txtComments.Text = "Section view"; return Later(f, () => Ui.Field<Button>(f, "btn_Savecheckindoc").PerformClick()); };
            // The new name is given without extension and stored as drawing-2.txt.
            Func<Form, DialogResult> rename = f => { Ui.Field<TextBox>(f, "txtRenameFilename").Text = "drawing-2"; return Later(f, () => Ui.Field<Button>(f, "btn_OK").PerformClick()); };
            // The answers go in order: pick the file, comment the check-in, then after the clash
            // message rename the file.
            Assert.Equal(new[] { "File already exist in common data pool.\nDo you want to rename this file?" },
                Click(tree, "btn_showlinkage_Click", pick, comment, rename));
            int id = int.Parse(tree.Tag.ToString());
            Assert.Equal(new[] { "drawing-2.txt" }, (List<string>)Column(db.readFmeaAttachDR(id), "FileName"));
            // The renamed copy in the pool holds the new file's content.
            Assert.Equal("new", System.IO.File.ReadAllText(System.IO.Path.Combine(pool, "drawing-2.txt")));
            Linkage(tree, "drawing-2.txt");
            // Removal asks one confirmation, then deletes both the attachment row and the pool
            // file.
            Assert.Single(Click(tree, "btn_DeleteLink_Click"));
            Assert.Empty((List<string>)Column(db.readFmeaAttachDR(id), "FileName"));
            Assert.False(System.IO.File.Exists(System.IO.Path.Combine(pool, "drawing-2.txt")));
            System.IO.Directory.Delete(pool, true);
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void FlowChartIsLinkedItsStepsImportedOpenedAndUnlinked(string database)
        {
            frmFMEATree tree = Open(database, "Process FMEA", "T-45" + database);
            string chart = "Line " + database;
            // A flow chart with two steps, 10 Cut and 20 Weld, written straight through the data
            // layer.
            db.InsertMasterDataProcessFlowChart(chart, "Assembly", "Pump", 0, "2024-03-05", (int)Settings["UserID"]).ExecuteNonQuery();
            int pfc = db.getPFID(chart);
            db.InsertDataProcessFlowChart(pfc, "10", "", 1, "", 1, "Cut").ExecuteNonQuery();
            db.InsertDataProcessFlowChart(pfc, "20", "", 1, "", 2, "Weld").ExecuteNonQuery();
            db.CloseConnection();
            int id = int.Parse(tree.Tag.ToString());
            Linkage(tree, "Process Flow Charts");
            Assert.Empty(Click(tree, "btn_showlinkage_Click", f =>
            {
                CheckedListBox charts = ((frmAttachLink)f).clb_PDPFC;
                // The chart is ticked in the link dialog by its name, then saved through the
                // dialog's own button.
                charts.SetItemChecked(charts.Items.IndexOf(chart), true);
                return Later(f, () => Ui.Field<Button>(f, "btn_saveanclose").PerformClick());
            }));
            Assert.Contains(id.ToString(), (List<string>)Column(db.Read_PFCLinkage(pfc), "FMEAID"));

            Tree(tree).SelectedNode = Tree(tree).Nodes[0];
            // Import runs with the root selected and every row ticked, so both steps become items
            // with their ids.
            Assert.Empty(Click(tree, "importfrompfc_Click", f =>
            {
                foreach (DataGridViewRow row in ((frmPFCImport)f).dgvpfcdata.Rows) row.Cells["dgv_chk"].Value = true;
                return DialogResult.OK;
            }));
            Assert.Equal(new[] { "Cut", "Weld" }, Items(tree));
            Assert.Equal(new[] { "10 : Cut", "20 : Weld" }, Texts(Tree(tree).Nodes).Skip(1));

            Linkage(tree, chart);
            Assert.Empty(Click(tree, "btn_open_Click"));
            Assert.Contains(main.MdiChildren, f => f is frmPFC);
            Linkage(tree, chart);
            // Unlinking asks once and removes this FMEA's link row.
            Assert.Single(Click(tree, "btn_DeleteLink_Click"));
            Assert.DoesNotContain(id.ToString(), (List<string>)Column(db.Read_PFCLinkage(pfc), "FMEAID"));
        }
    

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void TraceabilityViewShowsTheStepWithItsFlowChartRows(string database)
        {
            frmFMEATree tree = Open(database, "Process FMEA", "T-50" + database, "Cut");
            string chart = "Cell " + database;
            db.InsertMasterDataProcessFlowChart(chart, "Assembly", "Pump", 0, "2024-03-05", (int)Settings["UserID"]).ExecuteNonQuery();
            int pfc = db.getPFID(chart);
            // One chart row for step 10 carrying the text Blade wear.
            db.InsertDataProcessFlowChart(pfc, "10", "Blade wear", 1, "Blank", 1, "Cut").ExecuteNonQuery();
            // The chart is linked directly, without going through the link dialog.
            db.Insert_PFCLinkage(pfc, int.Parse(tree.Tag.ToString())).ExecuteNonQuery();
            db.CloseConnection();
            Tree(tree).SelectedNode = Tree(tree).Nodes[1];
            TreeView shown = null;
            FlexCell.Grid flow = null;
            // The report dialog's tree and grid are kept from inside the answer so they can be
            // checked after the dialog closes.
            Assert.Empty(Click(tree, "btn_report_Click", f =>
            {
                shown = Ui.Field<TreeView>(f, "tvFMEA");
                flow = Ui.Field<FlexCell.Grid>(f, "grid_PFC");
                return DialogResult.OK;
            }));
            Assert.Equal("10 : Cut", shown.Nodes[1].Text);
            Assert.Equal("Hold parts", shown.Nodes[1].Nodes[0].Text);
            // Rows 1 to Rows−1 are searched, skipping row 0; column 2 of one of them must hold
            // Blade wear.
            Assert.Contains(Enumerable.Range(1, flow.Rows - 1), r => flow.Cell(r, 2).Text == "Blade wear");
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void ARenameOnCheckInIsTakenBesideStoredNamesWithoutADot(string database)
        {
            // No tree is opened in this test, so the database choice is set here; Dispose resets
            // it.
            Settings["Database"] = database;
            dynamic data = database == "SqlDB" ? (object)new SqlModule.SqlDBModule() : new AccessModule.AccessDB();
            // A unique name with no dot, stored as a guideline, a template, an FMEA attachment and
            // a failure-mode attachment.
            string readme = "README-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            data.insertGuidelineDocs(readme, "Notes", 1).ExecuteNonQuery();
            data.insertTemplate(readme, "Notes", 1).ExecuteNonQuery();
            data.insertHeaderDetails("T-27" + database, "Pump", "Design FMEA", "Cooling", new DateTime(2024, 3, 5), new DateTime(2024, 6, 1),
                "Design team", "A. Writer", "MY2025", "Not Released").ExecuteNonQuery();
            int id = data.readNewFmeaID();
            data.insertNewItem(id, "Housing", 1, "").ExecuteNonQuery();
            data.insertNewFunc(data.readNewItemID(), "Hold parts", 1).ExecuteNonQuery();
            data.insertNewReq(data.readNewFuncID(), "No leak", 1).ExecuteNonQuery();
            data.insertNewFM(data.readNewReqID(), "Cracked", 1, "").ExecuteNonQuery();
            int fm = data.readNewFMID();
            data.insertFmeaAttach(id, readme, "Notes", 1).ExecuteNonQuery();
            data.insertFMAttach(id, fm, readme, "Notes", "2024-03-05", 1).ExecuteNonQuery();
            data.CloseConnection();
            // The FMEA and failure mode ids are set as they would be while that FMEA and failure
            // mode are open.
            Settings["FmeaID"] = id.ToString();
            Settings["FMID"] = fm.ToString();
            // The dialog as each check-in shows it: guideline and template documents, FMEA and failure mode attachments.
            Action<bool>[] kinds = { on => frmAdminSettings.Guidelineflag = on, on => frmAdminSettings.Templateflag = on,
                on => frmFMEATree.FmeaAttachDocsflag = on, on => frmEffect_Cause.FmAttachDocsflag = on };
            // Each flag is turned on alone, as the matching check-in sets it, and turned off in
            // finally so no flag carries over to the next kind.
            foreach (Action<bool> kind in kinds)
            {
                kind(true);
                // replacedname is static, so it is cleared before each run and the check sees only
                // this run's value.
                frmRename.replacedname = "";
                frmRename rename = new frmRename(false);
                rename.Show();
                Ui.Field<TextBox>(rename, "txtRenameFilename").Text = "drawing-2";
                try { Assert.Empty(Ui.Run(() => Ui.Click(rename, "btn_OK_Click"))); }
                finally { kind(false); rename.Dispose(); }
                // drawing-2 is accepted as the new name for every kind, beside the stored name
                // that has no dot.
                Assert.Equal("drawing-2", frmRename.replacedname);
            }
            frmRename.replacedname = "";
            // The guideline and template rows added above are removed again. Each entry names the
            // read method, the id column and the delete method, all found by reflection.
            foreach (string[] list in new[] { new[] { "readGuidelineDocsDtls", "DocID", "deleteGuidelineDocs" }, new[] { "readTemplateDtls", "TemplateID", "deleteTemplate" } })
            {
                var docs = new System.Data.DataTable();
                // Type.EmptyTypes picks the read method's parameterless overload.
                docs.Load((System.Data.IDataReader)data.GetType().GetMethod(list[0], Type.EmptyTypes).Invoke(data, null));
                foreach (System.Data.DataRow r in docs.Select("FileName = '" + readme + "'"))
                    ((dynamic)data.GetType().GetMethod(list[2]).Invoke(data, new object[] { Convert.ToInt32(r[list[1]]), readme })).ExecuteNonQuery();
            }
            data.CloseConnection();
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void SessionNotesOfAnotherFmeaAreKeptWhenOneIsSavedAndClosed(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-60" + database);
            int id = int.Parse(tree.Tag.ToString());
            db.insertHeaderDetails("T-60B" + database, "Fan", "Design FMEA", "Cooling", DateTime.Today, DateTime.Today, "Team", "Me", "MY", "Not Released").ExecuteNonQuery();
            int other = db.readNewFmeaID();
            // Another FMEA's session notes are written directly.
            db.InsertCurrentSession(other, DateTime.Now.ToString(), "Fan blade to be checked").ExecuteNonQuery();
            db.CloseConnection();
            Click(tree, "btn_SessionNotes_Click", f =>
            {
                Ui.Field<TextBox>(f, "txt_notes").Text = "Seal supplier to be asked";
                return Later(f, () => Ui.Click(f, "btn_save_Click"));
            });
            // Saving this FMEA's notes leaves the other FMEA's row as it was, and closing the tree
            // must leave it too.
            Assert.Equal(new[] { "Fan blade to be checked" }, (List<string>)Column(db.ReadCurrentSession(other), "Notes"));
            Assert.Empty(Click(tree, "btn_closeFMEA_Click"));
            Assert.Equal(new[] { "Fan blade to be checked" }, (List<string>)Column(db.ReadCurrentSession(other), "Notes"));
            Assert.Equal(new[] { "Seal supplier to be asked" }, (List<string>)Column(db.ReadFMEASession(id), "Notes"));
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void DeleteLinkUnlinksTheDocumentFromThisFmeaOnly(string database)
        {
            string s = "T-61" + database;
            // The documents are written before the first Open; the lambdas below read the db field
            // each time they run, so they use whichever instance is current.
            db = database == "SqlDB" ? (object)new SqlModule.SqlDBModule() : new AccessModule.AccessDB();
            db.insertHeaderDetails(s + "B", "Fan", "Process FMEA", "Cooling", DateTime.Today, DateTime.Today, "Team", "Me", "MY", "Not Released").ExecuteNonQuery();
            int other = db.readNewFmeaID();
            // One document of each kind: a P-diagram, FEB diagrams of kinds 1 and 2, a flow chart
            // and a control plan.
            db.InsertMasterDataPDiagram("PD " + s, new byte[0], 1, 1, 1).ExecuteNonQuery();
            db.InsertMasterDataFEBDiagram(1, "FT " + s, "", 1, 1, 1).ExecuteNonQuery();
            db.InsertMasterDataFEBDiagram(2, "ET " + s, "", 1, 1, 1).ExecuteNonQuery();
            db.InsertMasterDataProcessFlowChart("PF " + s, "Assembly", "Pump", 0, "2024-03-05", 1).ExecuteNonQuery();
            string now = DateTime.Now.ToString();
            db.InsertMasterDataControlPlan("CP " + s, "Prototype", "P1", "Part", "Org", "OC", "Kim", now, now, now, now, now, now, 1, 1).ExecuteNonQuery();
            int pd = db.getPID("PD " + s), ft = db.getFEBID("FT " + s, 1), et = db.getFEBID("ET " + s, 2), pf = db.getPFID("PF " + s), cp = db.getCPID("CP " + s);
            Dictionary<string, Func<int, dynamic>> link = new Dictionary<string, Func<int, dynamic>>
            {
                { "PD ", f => db.Insert_PDLinkage(pd, f) }, { "FT ", f => db.Insert_FEBLinkage(ft, f) }, { "ET ", f => db.Insert_FEBLinkage(et, f) },
                { "PF ", f => db.Insert_PFCLinkage(pf, f) }, { "CP ", f => db.Insert_CPLinkage(cp, f) },
            };
            Dictionary<string, Func<dynamic>> read = new Dictionary<string, Func<dynamic>>
            {
                { "PD ", () => db.Read_PDLinkage(pd) }, { "FT ", () => db.Read_FEBLinkage(ft) }, { "ET ", () => db.Read_FEBLinkage(et) },
                { "PF ", () => db.Read_PFCLinkage(pf) }, { "CP ", () => db.Read_CPLinkage(cp) },
            };
            // Design FMEAs link the P-diagram and both FEB diagrams; process FMEAs link the flow
            // chart, the control plan and both FEB diagrams.
            foreach (string type in new[] { "Design FMEA", "Process FMEA" })
            {
                frmFMEATree tree = Open(database, type, s + type[0]);
                string[] docs = type == "Design FMEA" ? new[] { "PD ", "FT ", "ET " } : new[] { "PF ", "CP ", "FT ", "ET " };
                // Each document is linked to the opened FMEA and to the other one, so deleting a
                // link must keep the other FMEA's link.
                foreach (int fmea in new[] { int.Parse(tree.Tag.ToString()), other })
                    foreach (string doc in docs) link[doc](fmea).ExecuteNonQuery();
                db.CloseConnection();
                // The Load handler runs again, so the linkage view shows the links written after
                // the tree opened.
                Ui.Click(tree, "frmFMEATree_Load");
                foreach (string doc in docs)
                {
                    Linkage(tree, doc + s);
                    Assert.Equal(new[] { "Do you want to delete linked " + doc + s + " attachment ?" }, Click(tree, "btn_DeleteLink_Click"));
                    // Only the other FMEA's id may remain among the links.
                    Assert.Equal(new[] { other.ToString() }, ((List<string>)Column(read[doc](), "FMEAID")).Distinct());
                }
                Assert.Empty(Click(tree, "btn_closeFMEA_Click"));
            }
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void EditingAStepChangesThatStepOnlyWhenAnotherSharesItsDescription(string database)
        {
            frmFMEATree tree = Open(database, "Process FMEA", "T-62" + database, "Inspect", "Cut");
            TreeView tv = Tree(tree);
            Func<string, string, Func<Form, DialogResult>> edit = (text, id) => f => { ((frmEdit)f).txtEdit.Text = text; ((frmEdit)f).txt_processstepid.Text = id; return DialogResult.OK; };
            tv.SelectedNode = tv.Nodes[2];
            // A second step described Inspect but with id 50, added after Cut.
            Assert.Empty(Click(tree, "tsbtnNewProcessStep_Click", Add("Inspect", "50")));
            tv.SelectedNode = tv.Nodes[3];
            // Editing the new step renames only that step; the first Inspect stays unchanged.
            Assert.Empty(Click(tree, "tsbtnEditIFnRFm_Click", edit("Final inspect", "50")));
            Assert.Equal(new[] { "Inspect", "Cut", "Final inspect" }, Items(tree));
            tv.SelectedNode = tv.Nodes[3];
            Assert.Empty(Click(tree, "tsbtnNewProcessStep_Click", Add("Inspect", "60")));
            tv.SelectedNode = tv.Nodes[4];
            // The edit through editbranch_Click must likewise change only the step with id 60.
            Assert.Empty(Click(tree, "editbranch_Click", edit("Last inspect", "60")));
            Assert.Equal(new[] { "Inspect", "Cut", "Final inspect", "Last inspect" }, Items(tree));
            // The ids stay as they were written: 10 and 20 from Open, then 50 and 60.
            Assert.Equal(new[] { "10", "20", "50", "60" }, Column(db.readItemDetails(int.Parse(tree.Tag.ToString())), "ProcessStepID"));
        }

        [Fact]
        public void StepsImportedFromAFlowChartOnSqlDbTakeFunctionsUnderThemselves()
        {
            frmFMEATree tree = Open("SqlDB", "Process FMEA", "T-63");
            db.InsertMasterDataProcessFlowChart("Line T-63", "Assembly", "Pump", 0, "2024-03-05", 1).ExecuteNonQuery();
            int pfc = db.getPFID("Line T-63");
            db.InsertDataProcessFlowChart(pfc, "10", "", 1, "", 1, "Weld").ExecuteNonQuery();
            db.Insert_PFCLinkage(pfc, int.Parse(tree.Tag.ToString())).ExecuteNonQuery();
            // SqlDB will give the imported step an item id one above its current maximum.
            int next = db.getMaxItemID() + 1;
            db.CloseConnection();
            AccessModule.AccessDB access = new AccessModule.AccessDB(); // its last item id is not the one SqlDB gives the step
            // A spare Access FMEA is filled with items until Access's largest item id passes that
            // id by at least 10, so the two databases' last ids differ.
            access.insertHeaderDetails("T-63A", "Spare", "Process FMEA", "Cooling", DateTime.Today, DateTime.Today, "Team", "Me", "MY", "Not Released").ExecuteNonQuery();
            int spare = access.readNewFmeaID();
            while (access.getMaxItemID() < next + 10) access.insertNewItem(spare, "Spare", 1, "").ExecuteNonQuery();
            access.CloseConnection();
            Tree(tree).SelectedNode = Tree(tree).Nodes[0];
            Assert.Empty(Click(tree, "importfrompfc_Click", f =>
            {
                foreach (DataGridViewRow row in ((frmPFCImport)f).dgvpfcdata.Rows) row.Cells["dgv_chk"].Value = true;
                return DialogResult.OK;
            }));
            Tree(tree).SelectedNode = Tree(tree).Nodes[1];
            // The new function must land under the imported Weld step on SqlDB.
            Assert.Empty(Click(tree, "tsbtnNewFunction_Click", Add("Join plates")));
            Assert.Equal(new[] { "Join plates" }, Branch(tree, "Weld"));
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void StepWithAColonInItsDescriptionTakesNewFunctionsAndSteps(string database)
        {
            // The step's description itself contains a colon, like the tree's "id : description"
            // text.
            frmFMEATree tree = Open(database, "Process FMEA", "T-64" + database, "Inspect: visual");
            TreeView tv = Tree(tree);
            tv.SelectedNode = tv.Nodes[1];
            Assert.Empty(Click(tree, "tsbtnNewFunction_Click", Add("Find cracks")));
            tv.SelectedNode = tv.Nodes[1];
            Clipboard.SetText("Gauge size\r\n");
            Assert.Empty(Click(tree, "PasteFunctionsExcel_Click"));
            tv.SelectedNode = tv.Nodes[1];
            // Pack is added with the colon step selected and follows it.
            Assert.Empty(Click(tree, "tsbtnNewProcessStep_Click", Add("Pack", "20")));
            Assert.Equal(new[] { "Hold parts", "No leak", "Cracked", "Find cracks", "Gauge size" }, Branch(tree, "Inspect: visual"));
            Assert.Equal(new[] { "Inspect: visual", "Pack" }, Items(tree));
        }

        /// <summary>The user names under which the FMEA's edit lock is held (one row per lock).</summary>
        List<string> Holders(int id)
        {
            List<string> names = new List<string>();
            // The lock rows are read with 0 and the FMEA id, then kept only where ToolID is this
            // FMEA.
            dynamic r = db.Read_Alllock(0, id);
            while (r.Read())
                if (r["ToolID"].ToString() == id.ToString()) names.Add(r["ToolUserName"].ToString());
            r.Close();
            db.CloseConnection();
            return names;
        }

        /// <summary>Opens a listed FMEA again from the home page.</summary>
        frmFMEATree Reopen(string number, int id)
        {
            DataGridView grid = Ui.Field<DataGridView>(home, "dgvFMEA");
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["FmeaNo"].Value.ToString() == number).Cells["FmeaNo"];
            Activate(main);
            Assert.Empty(Click(home, "rbtn_openeditfmea_Click"));
            return main.MdiChildren.OfType<frmFMEATree>().Single(f => f.Tag.ToString() == id.ToString());
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void TreeAndEffectsAndCausesOpenedReadOnlyLeaveTheEditorsLock(string database)
        {
            string number = "T-70" + database;
            frmFMEATree tree = Open(database, "Design FMEA", number, "Housing");
            int id = int.Parse(tree.Tag.ToString());
            // After the first close, no lock of this user is left.
            Assert.Empty(Click(tree, "btn_closeFMEA_Click"));
            // Another user, A, edits the FMEA: it opens read-only here.
            db.InsertLockentry(id, 0, (int)Settings["UserID"], DateTime.Now.ToString(), "A").ExecuteNonQuery();
            db.CloseConnection();
            tree = Reopen(number, id);
            // The tree's message starts with the read-only text.
            Assert.StartsWith("Read only - FMEA being edited by", tree.message);
            Assert.Empty(Click(tree, "btn_closeFMEA_Click"));
            // Closing a read-only tree leaves A's lock alone.
            Assert.Equal(new[] { "A" }, Holders(id));

            tree = Reopen(number, id);
            Tree(tree).SelectedNode = Tree(tree).Nodes[1].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Empty(Click(tree, "tsbtnExplore_Click"));
            Assert.True(Settles(main));
            frmEffect_Cause effects = main.MdiChildren.OfType<frmEffect_Cause>().Single();
            effects.removemasterentry(); // what its handlers run on a failure
            // A's lock survives it.
            Assert.Equal(new[] { "A" }, Holders(id));
            Assert.Empty(Click(effects, "btn_back_Click"));
            Assert.True(Settles(main));
            // Back from effects and causes the tree is still read-only, and A's lock remains.
            Assert.StartsWith("Read only - FMEA being edited by", main.MdiChildren.OfType<frmFMEATree>().Single().message);
            Assert.Equal(new[] { "A" }, Holders(id));

            // An FMEA I edit, with this one opened read-only after it: its effects and causes take its own state and id.
            Assert.Empty(Click(main.MdiChildren.OfType<frmFMEATree>().Single(), "btn_closeFMEA_Click"));
            frmFMEATree mine = Open(database, "Design FMEA", "T-90" + database, "Seal");
            int mineId = int.Parse(mine.Tag.ToString());
            // This FMEA opens read-only after the test's own FMEA, so the effects and causes
            // opened from the test's own tree must not take its state or id.
            Reopen(number, id);
            Tree(mine).SelectedNode = Tree(mine).Nodes[1].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Empty(Click(mine, "tsbtnExplore_Click"));
            Assert.True(Settles(main));
            int func = db.getFuncID(db.getItemID(mineId, "Seal"), "Hold parts");
            int fm = db.getFMID(db.getReqID(func, "No leak"), "Cracked");
            db.CloseConnection();
            Assert.Equal(fm.ToString(), Settings["FMID"]);
            Assert.Empty(Click(main.MdiChildren.OfType<frmEffect_Cause>().Single(), "btn_back_Click"));
            Assert.True(Settles(main));
            mine = main.MdiChildren.OfType<frmFMEATree>().Single(f => f.Tag.ToString() == mineId.ToString());
            // Back on the test's own FMEA the edit message shows, and closing releases its lock.
            Assert.StartsWith("You have an Edit Privilege", mine.message);
            Assert.Empty(Click(mine, "btn_closeFMEA_Click"));
            Assert.Empty(Holders(mineId));
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void EffectsAndCausesAskedOnAnItemFunctionOrRequirementKeepTheEditLock(string database)
        {
            frmFMEATree tree = Open(database, "Design FMEA", "T-71" + database, "Housing");
            int id = int.Parse(tree.Tag.ToString());
            TreeNode item = Tree(tree).Nodes[1];
            // Exploring an item, function or requirement node leaves the tree open and keeps
            // exactly one lock.
            foreach (TreeNode node in new[] { item, item.Nodes[0], item.Nodes[0].Nodes[0] })
            {
                Tree(tree).SelectedNode = node;
                Click(tree, "tsbtnExplore_Click"); // a double-click on the tree runs the same
                Assert.False(tree.IsDisposed);
                Assert.Single(Holders(id));
            }
        }

        [Theory]
        [InlineData("AccessDB")]
        [InlineData("SqlDB")]
        public void AnotherTreeClosedAfterEffectsAndCausesReleasesItsLock(string database)
        {
            frmFMEATree first = Open(database, "Design FMEA", "T-72" + database, "Housing");
            frmFMEATree second = Open(database, "Design FMEA", "T-73" + database, "Rotor");
            int id = int.Parse(second.Tag.ToString());
            Tree(first).SelectedNode = Tree(first).Nodes[1].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Empty(Click(first, "tsbtnExplore_Click"));
            Assert.True(Settles(main));
            // The second tree closes while the first tree's effects and causes are open, and its
            // lock goes.
            Assert.Empty(Click(second, "btn_closeFMEA_Click"));
            Assert.Empty(Holders(id));
            // The first's effects and causes still work on the first FMEA, under its lock.
            Assert.Empty(Click(main.MdiChildren.OfType<frmEffect_Cause>().Single(), "tsbtnAddCause_Click"));
            Assert.Single(Holders(int.Parse(first.Tag.ToString())));
            // Reopening the second FMEA finds no lock left, so it opens with edit privilege.
            Assert.StartsWith("You have an Edit Privilege", Reopen("T-73" + database, id).message);
        }
    }
}
