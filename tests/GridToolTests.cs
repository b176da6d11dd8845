/*
 * Tests that drive the process flow chart, control plan and P-diagram forms through their private
 * handlers, on both the AccessDB and SqlDB data layers, and check what is saved, read back and
 * reported. Each test opens a form with Open, which sets the Database setting and the static name
 * fields the forms read. It then invokes handlers by name inside Run, which answers message boxes
 * and hands the first other modal dialog to a callback while collecting the message texts. Reopen
 * asks the data layer for a saved record's id by name and passes it as the new form's Tag. Tests
 * share the "data layer" xUnit collection, so they do not run in parallel with other classes in
 * that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AccessModule;
using FMEAWindows;
using Xunit;

namespace FMEA.Tests
{
    /// <summary>
    /// The grid tools (process flow chart, control plan, P-diagram) through their forms, kept in the database and
    /// read back, on AccessDB and SqlDB.
    /// </summary>
    [Collection("data layer")]
    public class GridToolTests : IDisposable
    {
        /// <summary>
        /// The settings object is reached by reflection through the form assembly's
        /// Properties.Settings.Default, so the tests write the same instance the forms read.
        /// </summary>
        static readonly object settings = typeof(frmPFC).Assembly.GetType("FMEAWindows.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// Writes one settings property by name; a misspelt name makes GetProperty return null and
        /// the call throws.
        /// </summary>
        static void Set(string name, object value) { settings.GetType().GetProperty(name).SetValue(settings, value); }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts as user 1 with DemoMode
        /// and flag switched off.
        /// </summary>
        public GridToolTests()
        {
            Set("UserID", 1);
            Set("DemoMode", false);
            Set("flag", false);
        }

        /// <summary>
        /// Runs after each test: the data layer goes back to AccessDB and every open form is
        /// disposed, including read-only copies and reopened forms a test left open. The list is
        /// copied first because disposing a form changes the set of open forms.
        /// </summary>
        public void Dispose()
        {
            Set("Database", "AccessDB");
            foreach (Form f in Ui.OpenForms().ToList()) f.Dispose();
        }

        /// <summary>Runs a handler; message boxes get the given answer, and the first other dialog goes to onDialog.</summary>
        static List<string> Run(Action action, DialogResult answer = DialogResult.OK, Action<Form> onDialog = null)
        {
            // Messages shown while the action runs, in the order they appeared; tests compare this
            // list exactly or check that it is empty.
            var said = new List<string>();
            // A Windows Forms timer ticks only while a message loop runs, which is the case inside
            // a modal dialog the handler shows. The 50 ms polling therefore lets the test answer
            // dialogs that would otherwise block the action.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The list is copied because answering a dialog closes it and changes the set of
                // open forms.
                foreach (Form f in Ui.OpenForms().ToList())
                {
                    // Hidden forms, such as a viewer already closed but not yet disposed, are
                    // skipped.
                    if (!f.Visible) continue;
                    // A form with a private msgbox_text field is treated as the application's
                    // message box: its text is recorded, and setting DialogResult closes it with
                    // the chosen answer.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) { said.Add((string)text.GetValue(f)); f.DialogResult = answer; }
                    else if (onDialog != null && f.Modal) { Action<Form> d = onDialog; onDialog = null; d(f); }
                }
            };
            // The else branch clears onDialog before calling it, so a later tick, even one that
            // fires while the callback is still running, never passes a second dialog to it.
            timer.Start();
            // The timer is stopped and disposed even if the action throws, so no later test gets
            // dialogs answered by a leftover timer.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            // The list is empty when the action showed no message box.
            return said;
        }

        /// <summary>
        /// A null name means a new, unsaved record, and cnt is set to 2; a given name sets cnt to 1
        /// and copies the name into all three forms' static name fields. Only the field of the form
        /// type being built is relevant, but all three are set.
        /// </summary>
        static T Open<T>(T form, string database, string name = null, object tag = null) where T : Form
        {
            // The database choice is written before Show, so the form's load code already uses the
            // right data layer.
            Set("Database", database);
            Set("cnt", name == null ? 2 : 1);
            if (name != null)
            {
                frmPFC.PFC_name = name;
                frmControlPlan.controlplan_num = name;
                frmPDiagram.pdiagramname = name;
            }
            // Tag carries the record id that Reopen looked up, or null for a new record.
            form.Tag = tag;
            form.Show();
            // Lets the messages queued by showing the form be handled before the test reads or
            // edits its controls.
            Application.DoEvents();
            return form;
        }

        /// <summary>Calls the data layer of the database; a command it returns is run.</summary>
        static object Call(string db, string method, params object[] args)
        {
            // Any name other than "AccessDB" selects the SQL module.
            object layer = db == "AccessDB" ? (object)new AccessDB() : new SqlModule.SqlDBModule();
            // The method is found by name alone and invoked with the given arguments.
            object r = layer.GetType().GetMethod(method).Invoke(layer, args);
            // A result that has an ExecuteNonQuery method is a command built by the data layer; it
            // is run and its count is returned. Other results, such as ids or readers, are
            // returned as they are.
            MethodInfo run = r == null ? null : r.GetType().GetMethod("ExecuteNonQuery");
            return run != null ? run.Invoke(r, null) : r;
        }

        static T Reopen<T>(Func<T> make, string db, string tool, string name) where T : Form
        {
            // The form is built first, then its id is looked up by name. Names with an apostrophe
            // are passed as "__" in place of the quote, as in "Line__s", while the form title
            // still shows "Line's".
            return Open(make(), db, name, Call(db, tool, name));
        }

        /// <summary>The text of the report a tool's report button shows.</summary>
        static string Report(Form form)
        {
            // Stays null if the report button shows no dialog other than message boxes.
            string text = null;
            // The first modal form that is not a message box is taken to be the report viewer. Its
            // first control's text is read, and carriage returns are dropped so assertions can use
            // "\n" alone.
            Run(() => Click(form, "btn_report_Click"), DialogResult.OK, f =>
            {
                text = ((frmstimulsoftReport)f).stiViewerControl1.Controls[0].Text.Replace("\r", "");
                f.Close();
            });
            return text;
        }

        /// <summary>Save As through the name dialog.</summary>
        static List<string> SaveAs(Form form, string name)
        {
            // The name dialog gets the new name and its OK handler is run; the returned messages
            // are those the form showed, which the tests expect to be none.
            return Run(() => Click(form, "btn_SaveAs_Click"), DialogResult.OK, f =>
            {
                ((frmCaption)f).txt_name.Text = name;
                Ui.Click(f, "btn_ok_Click");
            });
        }

        static void Click(Form form, string handler) { Ui.Click(form, handler); }
        static FlexCell.Grid Grid(Form form, string name) { return Ui.Field<FlexCell.Grid>(form, name); }
        static void Type(Form form, string box, string text) { Ui.Field<TextBox>(form, box).Text = text; }

        /// <summary>
        /// Focus moves to the row's first cell before writing; texts then fill columns 1, 2, … in
        /// order, and columns beyond the texts keep their contents.
        /// </summary>
        static void Row(FlexCell.Grid grid, int row, params string[] texts)
        {
            grid.Cell(row, 1).SetFocus();
            for (int i = 0; i < texts.Length; i++) grid.Cell(row, i + 1).Text = texts[i];
        }

        /// <summary>
        /// Each row from first to the grid's last row becomes its first cols cells joined by "|".
        /// An empty row of 5 columns reads "||||", which is how the blank spare row at the end
        /// appears.
        /// </summary>
        static List<string> Rows(FlexCell.Grid grid, int first, int cols)
        {
            var rows = new List<string>();
            for (int r = first; r < grid.Rows; r++)
                rows.Add(string.Join("|", Enumerable.Range(1, cols).Select(c => grid.Cell(r, c).Text)));
            return rows;
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void FlowChartRowOperationsAndSymbolsAreSavedAndReopened(string db)
        {
            // Rows start at 2, and column 4 holds the step's symbol image.
            var pfc = Open(new frmPFC(false), db);
            var grid = Grid(pfc, "grid_PFC");
            Type(pfc, "txt_PFCName", "Line's " + db);
            Row(grid, 2, "10", "Tool wear", "Turn", "", "Shaft");
            Click(pfc, "operationToolStripMenuItem_Click");
            Row(grid, 3, "30", "Gauge", "Measure");
            Click(pfc, "inspectionToolStripMenuItem_Click");
            // Inserting above row 3 moves the Gauge row to 4; after the insert below, it moves to
            // 5. Row 2 is then copied onto the new row 4 and renumbered 25.
            Click(pfc, "insertRowAboveToolStripMenuItem_Click");
            Row(grid, 3, "20", "Heat", "Harden");
            Click(pfc, "delayToolStripMenuItem_Click");
            Click(pfc, "removeImageToolStripMenuItem_Click");
            Click(pfc, "insertRowBelowToolStripMenuItem_Click");
            grid.Range(2, 1, 2, 5).SelectCells();
            Click(pfc, "copyRowToolStripMenuItem_Click");
            grid.Range(4, 1, 4, 5).SelectCells();
            Click(pfc, "pasteRowToolStripMenuItem_Click");
            grid.Cell(4, 1).Text = "25";
            grid.Range(5, 1, 5, 5).SelectCells();
            // The Gauge row at 5 is cut and the row deleted. The expected list is 10, 20 and 25,
            // followed by one blank spare row.
            Click(pfc, "cutRowToolStripMenuItem_Click");
            Click(pfc, "deleteRowToolStripMenuItem_Click");
            string[] rows = { "10|Tool wear|Turn||Shaft", "20|Heat|Harden||", "25|Tool wear|Turn||Shaft", "||||" };
            Assert.Equal(rows, Rows(grid, 2, 5));
            // Deleting the blank spare row does not cost the last step on save.
            grid.Range(5, 1, 5, 5).SelectCells();
            Click(pfc, "deleteRowToolStripMenuItem_Click");
            // Saving shows exactly one message box.
            Assert.Equal(new[] { "Data saved successfully." }, Run(() => Click(pfc, "btn_SavePFC_Click")));
            Click(pfc, "btn_Closewithoutsaving_Click");

            var again = Reopen(() => new frmPFC(false), db, "getPFID", "Line__s " + db);
            Assert.Equal("Process Flow Chart - Line's " + db, again.Text);
            Assert.Equal(rows, Rows(Grid(again, "grid_PFC"), 2, 5));
            // Only the first step keeps a symbol. The delay set on row 3 was removed, and the
            // pasted row 4 shows no symbol either.
            Assert.Equal(new[] { "operation", "white", "white", "white" }, Enumerable.Range(2, 4).Select(r => Grid(again, "grid_PFC").Cell(r, 4).ImageKey));
            string report = Report(again);
            Assert.Contains("Process Flow Chart : Line's " + db + " Report", report);
            // In the report, row 1 shows Operation, row 2 (symbol removed) shows None, and the
            // pasted row 3 shows nothing in that column.
            Assert.Contains("1 | 10 | Tool wear | Turn | Operation | Shaft\n2 | 20 | Heat | Harden | None | \n3 | 25 | Tool wear | Turn |  | Shaft", report);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void FlowChartIsLockedWhileOpenCopiedAndAsksBeforeClosingUnsaved(string db)
        {
            var pfc = Open(new frmPFC(false), db);
            Type(pfc, "txt_PFCName", "Cell " + db);
            Row(Grid(pfc, "grid_PFC"), 2, "10", "Wear", "Cut");
            // The first form stays open after saving, so it keeps the record locked while the
            // second one opens.
            Run(() => Click(pfc, "btn_SavePFC_Click"));
            frmPFC other = null;
            Assert.Equal(new[] { "This Process Flow Chart 'Cell " + db + "' is being edited by 'Administrator'.\nOpening read only..." },
                Run(() => other = Reopen(() => new frmPFC(false), db, "getPFID", "Cell " + db)));
            // A read-only copy refuses to save, and its message names the user holding the lock.
            Assert.StartsWith("Read only - Process Flow Chart being edited by Administrator Since ", Run(() => Click(other, "btn_SavePFC_Click")).Single());
            Click(other, "btn_Closewithoutsaving_Click");

            // Save As renames the open form; the later edit and save go to the copy, not the
            // original.
            Assert.Empty(SaveAs(pfc, "Cell copy " + db));
            Assert.Equal("Process Flow Chart - Cell copy " + db, pfc.Text);
            Grid(pfc, "grid_PFC").Cell(2, 3).Text = "Saw";
            // Answering Cancel to the save question leaves the form open; Yes saves and closes.
            Assert.Equal(new[] { "Do you want to save the changes?" }, Run(() => pfc.Close(), DialogResult.Cancel));
            Assert.True(pfc.Visible);
            Assert.Equal(new[] { "Do you want to save the changes?", "Data saved successfully." }, Run(() => pfc.Close(), DialogResult.Yes));

            var copy = Reopen(() => new frmPFC(false), db, "getPFID", "Cell copy " + db);
            // The copy holds the edited step, Saw.
            Assert.Equal(new[] { "10|Wear|Saw||", "||||" }, Rows(Grid(copy, "grid_PFC"), 2, 5));
            Assert.Empty(Run(() => copy.Close()));
            // A form with no changes shows no messages when it is disposed.
            Assert.Empty(Run(() => Reopen(() => new frmPFC(false), db, "getPFID", "Cell copy " + db).Dispose()));
            var first = Reopen(() => new frmPFC(false), db, "getPFID", "Cell " + db);
            // The original record still holds Cut, the value from before Save As.
            Assert.Equal(new[] { "10|Wear|Cut||", "||||" }, Rows(Grid(first, "grid_PFC"), 2, 5));
            Assert.Empty(Run(() => Click(first, "btn_SaveandClose_Click")));
            Assert.False(first.Visible);
        }

        /// <summary>
        /// Reads the given columns of each given row, row by row, joined by "|". For example, rows
        /// {16} and columns 1 and 2 give "10|Weld".
        /// </summary>
        static string Plan(Form cp, int[] rows, params int[] cols)
        {
            var g = Grid(cp, "grid_controlplan");
            return string.Join("|", rows.SelectMany(r => cols.Select(c => g.Cell(r, c).Text)));
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ControlPlanHeaderAndRowsAreSavedReopenedAndReported(string db)
        {
            var cp = Open(new frmControlPlan(false), db);
            var grid = Grid(cp, "grid_controlplan");
            // Header cells sit in column 3 of rows 3, 5, 7 and 9, with the date in row 5, column
            // 13. Steps start at row 16.
            grid.Cell(3, 3).Text = "1";
            grid.Cell(5, 3).Text = "CP's " + db;
            grid.Cell(7, 3).Text = "P-100";
            grid.Cell(9, 3).Text = "Bracket";
            grid.Cell(5, 13).Text = "3/4/2024";
            Row(grid, 16, "10", "Cut", "Saw", "1", "Length", "", "", "50 mm", "Rule", "5", "1/h", "SPC", "Stop line");
            Row(grid, 17, "30", "Drill");
            // Same sequence as the flow chart: Drill moves to row 19, row 16 is copied onto row 18
            // and renumbered 25, and Drill is then cut and its row deleted.
            Click(cp, "insertRowAboveToolStripMenuItem_Click");
            Row(grid, 17, "20", "Bend");
            Click(cp, "insertRowBelowToolStripMenuItem_Click");
            grid.Range(16, 1, 16, 13).SelectCells();
            Click(cp, "copyRowToolStripMenuItem_Click");
            grid.Range(18, 1, 18, 13).SelectCells();
            Click(cp, "pasteRowToolStripMenuItem_Click");
            grid.Cell(18, 1).Text = "25";
            grid.Range(19, 1, 19, 13).SelectCells();
            Click(cp, "cutRowToolStripMenuItem_Click");
            Click(cp, "deleteRowToolStripMenuItem_Click");
            int[] rows = { 16, 17, 18, 19 };
            // Columns 1, 2, 3 and 13 of the four rows. Row 17 (Bend) has only two cells filled,
            // and row 19 is the blank spare row.
            string saved = Plan(cp, rows, 1, 2, 3, 13);
            Assert.Equal("10|Cut|Saw|Stop line|20|Bend|||25|Cut|Saw|Stop line||||", saved);
            Assert.Equal(new[] { "Data saved successfully." }, Run(() => Click(cp, "btn_SaveCP_Click")));
            Click(cp, "btn_Closewithoutsaving_Click");

            var again = Reopen(() => new frmControlPlan(false), db, "getCPID", "CP__s " + db);
            Assert.Equal("Control Plan - CP's " + db, again.Text);
            Assert.Equal(saved, Plan(again, rows, 1, 2, 3, 13));
            // The header round-trips: row 3 reads "||1", and row 5, column 13 keeps the date text
            // while row 6, column 13 stays empty.
            Assert.Equal("||1|CP's " + db + "|P-100|Bracket|3/4/2024|", Plan(again, new[] { 3 }, 1, 2, 3) + "|" + Plan(again, new[] { 5, 7, 9 }, 3) + "|" + Plan(again, new[] { 5, 6 }, 13));
            string report = Report(again);
            Assert.Contains("Control Plan : CP's " + db + " Report", report);
            // The 1 written in row 3, column 3 appears in the report as the Production type.
            Assert.Contains("Control Plan Type :   Production", report);
            Assert.Contains("1 | 10 | Cut | Saw | 1 | Length |  |  | 50 mm | Rule | 5 | 1/h | SPC | Stop line\n2 | 20 | Bend |", report);
        }

        [Fact]
        public void ControlPlanWhoseDateSqlDbCannotReadPutsNoRowsUnderThePlanBeforeIt()
        {
            var cp = Open(new frmControlPlan(false), "SqlDB");
            var grid = Grid(cp, "grid_controlplan");
            grid.Cell(3, 3).Text = "1";
            grid.Cell(5, 3).Text = "CP bad date";
            grid.Cell(7, 3).Text = "P-200";
            // A date with month and day both 31 cannot be parsed in either order.
            grid.Cell(5, 13).Text = "31/31/2024";
            Row(grid, 16, "10", "Weld");
            // The highest plan id before the save, and the number of rows stored under it, are
            // recorded so the test can detect a partial save.
            int last = (int)Call("SqlDB", "getMaxCPID");
            Func<int> rows = () => { var t = new System.Data.DataTable(); t.Load((System.Data.IDataReader)Call("SqlDB", "Read_CPData", last)); return t.Rows.Count; };
            int before = rows();
            // The save must fail without reaching the success message. The highest id must stay
            // the same, and the previous plan must gain no rows from the failed one.
            Assert.DoesNotContain("Data saved successfully.", Run(() => Click(cp, "btn_SaveCP_Click")));
            Assert.Equal(last, (int)Call("SqlDB", "getMaxCPID"));
            Assert.Equal(before, rows());
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ControlPlanCoreTeamIsAssignedAndStepsImportedFromProcessFmea(string db)
        {
            // A second user and a process FMEA with two steps, 10 and 20, are created directly
            // through the data layer.
            Call(db, "insertNewUser", "Cora", "", "", "", "cora" + db, "pw", "Cora " + db, "User");
            Call(db, "insertHeaderDetails", "PF-" + db, "Press", "Process FMEA", "Line", DateTime.Today, DateTime.Today, "T", "W", "M", "Released");
            int fmea = (int)Call(db, "readNewFmeaID");
            Call(db, "insertNewItem", fmea, "Cut blank", 1, "10");
            Call(db, "insertNewItem", fmea, "Bend", 2, "20");
            var cp = Open(new frmControlPlan(false), db);
            var grid = Grid(cp, "grid_controlplan");
            grid.Cell(3, 1).Text = "1";
            grid.Cell(5, 3).Text = "CP-T " + db;
            grid.Cell(7, 3).Text = "P-1";
            // Importing steps is refused until the plan has been saved at least once.
            Assert.Equal(new[] { "This control plan needs to be saved before importing\n'Process step id' and 'Process step description' from PFMEA." },
                Run(() => Click(cp, "tsim_importfrompfmea_Click")));

            // The grid's button handler is invoked with null sender and arguments. In the dialog
            // it opens, Cora is ticked in column 1 and Administrator in column 2, and the dialog
            // is then saved.
            Run(() => cp.GetType().GetMethod("grid_controlplan_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cp, new object[] { null, null }), DialogResult.OK, d =>
            {
                foreach (DataGridViewRow r in Ui.Field<DataGridView>(d, "dgvUsers").Rows)
                {
                    if (r.Cells[0].Value.ToString() == "Cora " + db) r.Cells[1].Value = true;
                    if (r.Cells[0].Value.ToString() == "Administrator") r.Cells[2].Value = true;
                }
                Ui.Click(d, "btn_save_Click");
            });
            // The team cell in row 7, column 7 lists the chosen members joined by ", ".
            Assert.Equal("Administrator, Cora " + db, grid.Cell(7, 7).Text);
            Run(() => Click(cp, "btn_SaveCP_Click"));

            // The imported steps go below the focused row 16, which stays empty.
            grid.Cell(16, 1).SetFocus();
            Run(() => Click(cp, "tsim_importfrompfmea_Click"), DialogResult.OK, d =>
            {
                var import = (frmPFCImport)d;
                import.dgvFMEA.CurrentCell = import.dgvFMEA.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Tag == fmea).Cells[0];
                foreach (DataGridViewRow r in import.dgvpfcdata.Rows) r.Cells[0].Value = true;
                Ui.Field<Button>(import, "btn_import").PerformClick();
            });
            Assert.Equal("||10|Cut blank|20|Bend", Plan(cp, new[] { 16, 17, 18 }, 1, 2));
            // The plan's Tag holds its id after saving, and one linkage to the FMEA exists for it.
            Assert.Equal(1, Call(db, "getCPLinkage", Convert.ToInt32(cp.Tag)));
            Run(() => Click(cp, "btn_SaveandClose_Click"));

            var again = Reopen(() => new frmControlPlan(false), db, "getCPID", "CP-T " + db);
            // After saving and reopening, the empty row 16 is gone, the steps start at row 16, and
            // the team is kept.
            Assert.Equal("10|Cut blank|20|Bend|||Administrator, Cora " + db, Plan(again, new[] { 16, 17, 18 }, 1, 2) + "|" + Plan(again, new[] { 7 }, 7));
            // A plan made after it starts without that team.
            var next = NewPlan(db, "CP-U " + db);
            // A reader with no first row means the new plan has no core team.
            Assert.False(((System.Data.Common.DbDataReader)Call(db, "readCoreTeamCP", Convert.ToInt32(next.Tag))).Read());
        }

        /// <summary>
        /// Saves a minimal plan and returns the form still open, so it keeps the record locked for
        /// the caller.
        /// </summary>
        static frmControlPlan NewPlan(string db, string name)
        {
            var cp = Open(new frmControlPlan(false), db);
            var grid = Grid(cp, "grid_controlplan");
            grid.Cell(3, 2).Text = "1";
            grid.Cell(5, 3).Text = name;
            grid.Cell(7, 3).Text = "P-2";
            Row(grid, 16, "10", "Weld");
            Assert.Equal(new[] { "Data saved successfully." }, Run(() => Click(cp, "btn_SaveCP_Click")));
            return cp;
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void ControlPlanIsLockedWhileOpenCopiedAndAsksBeforeClosingClicked(string db)
        {
            // Here the type cell is row 3, column 2 (see NewPlan), in contrast to column 3 in the
            // round-trip test.
            var cp = NewPlan(db, "CP-L " + db);
            frmControlPlan other = null;
            Assert.Equal(new[] { "This Control Plan 'CP-L " + db + "' is being edited by 'Administrator'.\nOpening read only..." },
                Run(() => other = Reopen(() => new frmControlPlan(false), db, "getCPID", "CP-L " + db)));
            Assert.StartsWith("Read only - Control Plan being edited by Administrator Since ", Run(() => Click(other, "btn_SaveCP_Click")).Single());
            Click(other, "btn_Closewithoutsaving_Click");

            Assert.Empty(SaveAs(cp, "CP-M " + db));
            Assert.Equal("Control Plan - CP-M " + db, cp.Text);
            Grid(cp, "grid_controlplan").Cell(16, 2).Text = "Braze";
            // The grid click handler is run after the edit, and closing then asks about saving.
            Click(cp, "grid_controlplan_Click");
            Assert.Equal(new[] { "Do you want to save the changes?" }, Run(() => cp.Close(), DialogResult.Cancel));
            Assert.True(cp.Visible);
            // Answering No closes without saving, so the copy keeps Weld.
            Assert.Equal(new[] { "Do you want to save the changes?" }, Run(() => cp.Close(), DialogResult.No));

            var copy = Reopen(() => new frmControlPlan(false), db, "getCPID", "CP-M " + db);
            Assert.Equal("10|Weld", Plan(copy, new[] { 16 }, 1, 2));
            Assert.Empty(Run(() => copy.Close()));
            var first = Reopen(() => new frmControlPlan(false), db, "getCPID", "CP-L " + db);
            Grid(first, "grid_controlplan").Cell(16, 2).Text = "Braze";
            Assert.Empty(Run(() => Click(first, "btn_SaveandClose_Click")));
            Assert.Empty(Run(() => copy = Reopen(() => new frmControlPlan(false), db, "getCPID", "CP-M " + db)));
            // The original record, edited and saved through Save and Close, now reads Braze.
            Assert.Equal("10|Braze", Plan(Reopen(() => new frmControlPlan(false), db, "getCPID", "CP-L " + db), new[] { 16 }, 1, 2));
        }

        /// <summary>The factor tree rows below the title; a hidden row starts with ~.</summary>
        static string Tree(Form pd)
        {
            var g = Grid(pd, "grid1");
            // Row 0 is skipped; a row whose Visible is false is prefixed with "~", so collapsing a
            // group shows up in the string.
            return string.Join(",", Enumerable.Range(1, g.Rows - 1).Select(r => (g.Row(r).Visible ? "" : "~") + g.Cell(r, 1).Text));
        }

        static void Menu(Form pd, int row, string item)
        {
            // The focused row is the one the menu handler acts on, and the handler name is built
            // as "mnu" + item + "_Click".
            Grid(pd, "grid1").Cell(row, 1).SetFocus();
            Click(pd, "mnu" + item + "_Click");
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void DiagramFactorTreeKeepsLevelsAndOrderThroughSaveAndReport(string db)
        {
            var pd = Open(new frmPDiagram(false), db);
            var g = Grid(pd, "grid1");
            Menu(pd, 6, "Add");
            g.Cell(7, 1).Text = "Spring rate";
            Menu(pd, 6, "Add");
            g.Cell(8, 1).Text = "Damping";
            // Moving row 9 (Chemical) up jumps over the whole group above it: Mechanical keeps its
            // two new children, Damping and Spring rate, below it.
            Menu(pd, 8, "MoveUp");
            Menu(pd, 9, "MoveUp");
            Assert.StartsWith("P-Diagram Factors,Inputs,Signal,Energy,Control Factors,Chemical,Mechanical,Damping,Spring rate,Electrical,Noise", Tree(pd));
            Menu(pd, 10, "LevelDown");
            Menu(pd, 8, "LevelUp");
            Menu(pd, 6, "MoveDown");
            // Collapsing Control Factors hides every row under it down to Noise Factors, so all
            // five show with "~".
            Menu(pd, 5, "Collapse");
            Assert.Contains("Control Factors,~Mechanical,~Spring rate,~Electrical,~Chemical,~Damping,Noise", Tree(pd));
            Menu(pd, 5, "Expand");
            Menu(pd, 15, "Remove");
            Menu(pd, 18, "Add");
            g.Cell(21, 1).Text = "Leak";
            Menu(pd, 9, "Add");
            g.Cell(10, 1).Text = "pH";
            // A group moved down and back up keeps its categories in the order shown.
            Menu(pd, 5, "MoveDown");
            Menu(pd, 10, "MoveUp");
            string tree = "P-Diagram Factors,Inputs,Signal,Energy,Control Factors,Mechanical,Spring rate,Electrical,Chemical,pH,Damping,Noise Factors,"
                + "Changes Over Time/Mileage,External Environment,Piece to Piece Variation,System Interaction,Outputs,Response,Error States,Functional,Non-Functional,Leak";
            // Levels are not visible here; the report assertion shows them.
            Assert.Equal(tree, Tree(pd));
            Type(pd, "txt_pdiagramname", "Valve " + db);
            // The P-diagram's success text has no full stop, unlike the other two forms.
            Assert.Equal(new[] { "Data saved successfully" }, Run(() => Click(pd, "btn_SavePDiagram_Click")));
            Click(pd, "btn_Closewithoutsaving_Click");

            var again = Reopen(() => new frmPDiagram(false), db, "getPID", "Valve " + db);
            Assert.Equal(tree, Tree(again));
            string report = Report(again);
            Assert.Contains("P-Diagram : Valve " + db + " Report", report);
            // The number of tabs shows the level: groups have one, categories two and factors
            // four. pH stays under Chemical after the group moves.
            Assert.Contains("\tControl Factors\n\t\tMechanical\n\t\t\t\tSpring rate\n\t\t\t\tElectrical\n\t\tChemical\n\t\t\t\tpH\n\t\tDamping\n\tNoise Factors", report);
        }

        static PictureBox Picture(Form pd) { return Ui.Field<PictureBox>(pd, "pb_pdiagarmimage"); }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void DiagramPictureIsAttachedEnlargedAndRemoved(string db)
        {
            // A 40×30 PNG is written to a unique temp file for the browse dialog to pick.
            string png = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (var b = new System.Drawing.Bitmap(40, 30)) b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            var pd = Open(new frmPDiagram(false), db);
            Type(pd, "txt_pdiagramname", "Pump " + db);
            Run(() => Click(pd, "btn_browsefile_Click"), DialogResult.OK, d =>
            {
                // In the browse dialog, the only empty combo box takes the path and the Open
                // button confirms it.
                d.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = png;
                d.Controls.OfType<Button>().Single(c => c.Text == "Open").PerformClick();
            });
            // The file is deleted before saving, so the size checks after reopening show the image
            // was kept with the record, not read from the path.
            System.IO.File.Delete(png);
            Assert.Equal(new System.Drawing.Size(40, 30), Picture(pd).Image.Size);
            Click(pd, "btn_enlarge_Click");
            // The enlarge window shows the same Image instance as the form's picture box.
            Assert.Same(Picture(pd).Image, Ui.OpenForms().OfType<frmEnlargeImage>().Single().pb_viewimage.Image);
            Run(() => Click(pd, "btn_SavePDiagram_Click"));
            Assert.Contains("[image]", Report(pd));
            Click(pd, "btn_Closewithoutsaving_Click");

            var again = Reopen(() => new frmPDiagram(false), db, "getPID", "Pump " + db);
            Assert.Equal(new System.Drawing.Size(40, 30), Picture(again).Image.Size);
            Run(() => Click(again, "btn_SavePDiagram_Click"));
            // The image is removed only after the record has been saved with it; Save and Close
            // then stores the removal, and the reopened form has no image.
            Click(again, "btn_removeimage_Click");
            Assert.Null(Picture(again).Image);
            Run(() => Click(again, "btn_SaveandClose_Click"));
            Assert.Null(Picture(Reopen(() => new frmPDiagram(false), db, "getPID", "Pump " + db)).Image);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void DiagramIsLockedWhileOpenReadOnlyForOthersAndCopied(string db)
        {
            var pd = Open(new frmPDiagram(false), db);
            Type(pd, "txt_pdiagramname", "Seal " + db);
            // Privilege index 0 is chosen before the first save; the copy made by Save As is the
            // one tested with a second user.
            Ui.Field<ComboBox>(pd, "cb_priviledge").SelectedIndex = 0;
            Run(() => Click(pd, "btn_SavePDiagram_Click"));
            frmPDiagram other = null;
            Assert.Equal(new[] { "This Parameter Diagram 'Seal " + db + "' is being edited by 'Administrator'.\nOpening read only..." },
                Run(() => other = Reopen(() => new frmPDiagram(false), db, "getPID", "Seal " + db)));
            // The expected text, including its double space, is the read-only save message for
            // this form.
            Assert.StartsWith("Read only - Parameter Diagram  being edited by Administrator Since ", Run(() => Click(other, "btn_SavePDiagram_Click")).Single());
            Assert.Empty(Run(() => other.Close()));

            Assert.Empty(SaveAs(pd, "Seal copy " + db));
            Assert.Equal("Parameter Diagram - Seal copy " + db, pd.Text);
            Assert.Equal(new[] { "Do you want to save the changes?" }, Run(() => pd.Close(), DialogResult.Cancel));
            Assert.True(pd.Visible);
            Assert.Equal(new[] { "Do you want to save the changes?" }, Run(() => pd.Close(), DialogResult.No));

            Call(db, "insertNewUser", "Olga", "", "", "", "olga" + db, "pw", "Olga " + db, "User");
            // The current user is switched to Olga, and she opens the copy read-only without any
            // lock being held.
            Set("UserID", Call(db, "readUserID", "Olga " + db));
            Assert.Equal(new[] { "You do not have sufficient privileges for this 'Seal copy " + db + "'.\nOpening read only.." },
                Run(() => other = Reopen(() => new frmPDiagram(false), db, "getPID", "Seal copy " + db)));
            // The read-only state is also shown in the window title.
            Assert.Equal("Parameter Diagram - Seal copy " + db + "  [Read-Only].", other.Text);
            Assert.Empty(Run(() => other.Close()));
            Set("UserID", 1);
            // With user 1 back and every form on Seal closed, reopening it shows no message.
            Assert.Empty(Run(() => Reopen(() => new frmPDiagram(false), db, "getPID", "Seal " + db)));
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void FlowChartAsksBeforeClosingWithOnlyItsEditRightChanged(string db)
        {
            var pfc = Open(new frmPFC(false), db);
            Type(pfc, "txt_PFCName", "Press " + db);
            Row(Grid(pfc, "grid_PFC"), 2, "10", "Wear", "Press");
            Ui.Field<ComboBox>(pfc, "cb_priviledge").SelectedIndex = 0;
            Run(() => Click(pfc, "btn_SavePFC_Click"));
            Click(pfc, "btn_Closewithoutsaving_Click");
            var again = Reopen(() => new frmPFC(false), db, "getPFID", "Press " + db);
            // Only the privilege changes, yet closing asks to save; answering Yes stores index 1,
            // which the reopened form shows.
            Ui.Field<ComboBox>(again, "cb_priviledge").SelectedIndex = 1;
            Assert.Equal(new[] { "Do you want to save the changes?", "Data saved successfully." }, Run(() => again.Close(), DialogResult.Yes));
            Assert.Equal(1, Ui.Field<ComboBox>(Reopen(() => new frmPFC(false), db, "getPFID", "Press " + db), "cb_priviledge").SelectedIndex);
        }

        [Theory, InlineData("AccessDB"), InlineData("SqlDB")]
        public void DiagramPictureOfEachOfferedJpegNameIsSaved(string db)
        {
            // Each extension gets its own JPEG file and its own P-diagram, named after the
            // extension so the records stay apart.
            foreach (string extension in new[] { ".jpe", ".jfif" })
            {
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + extension);
                // A JPEG encoder keeps the pixel size, so 40×30 is expected to come back after
                // saving and reopening.
                using (var b = new System.Drawing.Bitmap(40, 30)) b.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
                var pd = Open(new frmPDiagram(false), db);
                Type(pd, "txt_pdiagramname", "Gear" + extension + " " + db);
                Run(() => Click(pd, "btn_browsefile_Click"), DialogResult.OK, d =>
                {
                    d.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = file;
                    d.Controls.OfType<Button>().Single(c => c.Text == "Open").PerformClick();
                });
                System.IO.File.Delete(file);
                Run(() => Click(pd, "btn_SavePDiagram_Click"));
                Click(pd, "btn_Closewithoutsaving_Click");
                var again = Reopen(() => new frmPDiagram(false), db, "getPID", "Gear" + extension + " " + db);
                Assert.Equal(new System.Drawing.Size(40, 30), Picture(again).Image.Size);
                Click(again, "btn_Closewithoutsaving_Click");
            }
        }
    }
}
