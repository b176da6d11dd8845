/*
 * Loads, edits, saves, copies and reports a parameter diagram made of five fixed groups with their
 * categories and descriptions, plus a picture and an edit privilege. Load builds a default tree,
 * or rebuilds one from stored rows in two passes over the same query: one pass counts nodes and
 * one adds grid rows. It then opens read-only or takes a lock row of process 5. Handlers find a
 * row's node as row - m_Row + 2, and Save, Save As and the report walk the tree by node index,
 * reading each node's text from the grid row one lower. The close paths use flagclosed and
 * opennewflag to decide on prompting and on lock release.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using FlexCell;
using Ini;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.IO;
using AccessModule;
using ReadRegisteryDLL;
using FMEAWindows.Properties;
using System.Threading;
using System.Data;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Base.Drawing;

namespace FMEAWindows
{
	/// <summary>
	/// Editing form for one parameter diagram: a FlexCell grid drawn as a tree whose rows are kept
	/// in step with m_Tree, stored through the Access or SQL module chosen by
	/// Settings.Default.Database.
	/// </summary>
	public class frmPDiagram : System.Windows.Forms.Form
	{

		#region "Stimulsoft Report Related declaration"
		/// <summary>
		/// Rebuilt on every Report click. page is the first page of that new report, and the table
		/// moves to a page of its own when a picture is shown.
		/// </summary>
		public StiReport report = null;
		public StiPage page = null;
		#endregion

		#region "decleration"
		/// <summary>
		/// Access module, created by the constructor. sqlcon below is created with the form
		/// whatever the database setting, but each call uses only one of the two, chosen by
		/// Settings.Default.Database.
		/// </summary>
		private AccessModule.AccessDB con = null;
		/// <summary>
		/// Image bytes passed to the master insert and update. Load Image fills it, encoded by file
		/// extension. Save of a stored diagram and Save As refill it as JPEG from the picture box,
		/// and Remove Image clears it. Opening a stored diagram puts its bytes in p_diagram, not
		/// here.
		/// </summary>
		public byte[] imagebyte = null;
		/// <summary>
		/// Next cell index in table1.Components while the report is filled. Index 0 is the header,
		/// and each written group, category or description takes the next index.
		/// </summary>
		public int dataindex = 0;
		/// <summary>
		/// Reassigned to each table cell as the report walk fills it.
		/// </summary>
		public StiTableCell dataCell = new StiTableCell();
		SqlModule.SqlDBModule sqlcon = new SqlModule.SqlDBModule();
		/// <summary>
		/// Extension of the last picked image file, with its leading dot, as Path.GetExtension
		/// returns it.
		/// </summary>
		public string getFileExtension = null;
		/// <summary>
		/// Folder of the running executable, taken from the app domain base directory.
		/// </summary>
		public string AppPath = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// True once the diagram has a master row and its PID is in Tag.
		/// </summary>
		public bool opennewflag = false;
		/// <summary>
		/// Set by Save and Close to suppress the success message.
		/// </summary>
		public bool flags = false;
		/// <summary>
		/// Set when Save stops early, so Save and Close does not close.
		/// </summary>
		public bool flagsaveandclose = false;
		/// <summary>
		/// Holds a fixed heading to restore in grid1_LeaveCell; empty means nothing to restore.
		/// </summary>
		public string globalvalue = "";
		/// <summary>
		/// True when the form is read-only or has already released its lock; FormClosing then
		/// neither prompts nor unlocks.
		/// </summary>
		public bool flagclosed = false;
		/// <summary>
		/// Read-only notice naming the lock holder and the lock time. It is built during Load and
		/// shown by Save when lockedpdiag is set.
		/// </summary>
		public string message = "";
		/// <summary>
		/// Set when another user's lock was found at load; blocks Save.
		/// </summary>
		public bool lockedpdiag = false;
		/// <summary>
		/// Set to true by every click on the grid.
		/// </summary>
		public bool changeflag = false;
		/// <summary>
		/// Bytes of the stored picture read during Load. A missing or empty picture leaves it null,
		/// because the assignment either receives null or is skipped by the exception.
		/// </summary>
		public byte[] p_diagram = null;
		/// <summary>
		/// Also chooses where an Access report looks for the company logo: the ini path when false,
		/// a folder under the user path when true.
		/// </summary>
		public bool IscloudLogin = false;
		#endregion

		#region "FormLoadEvenet"
		/// <summary>
		/// IsCloud only changes how the Access module is constructed; the SQL module is the same
		/// either way.
		/// </summary>
		public frmPDiagram(bool IsCloud)
		{
			InitializeComponent();
			IscloudLogin = IsCloud;
			if (!IscloudLogin)
				con = new AccessModule.AccessDB();
			else if (IscloudLogin)
				con = new AccessModule.AccessDB(IscloudLogin);
			
		}
		/// <summary>
		/// Load depends on Settings.Default.flag and cnt, which the opener sets: flag false builds
		/// the default tree, and cnt 1 loads a stored one. With flag false and cnt 1, the default
		/// tree is built first and then rebuilt from the database.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// switch on SizeMode and enable StretchImage property
			pb_pdiagarmimage.SizeMode = PictureBoxSizeMode.StretchImage;
            // Puts the button panel under both the picture panel and the grid panel.
            tableLayoutPanel1.SetColumnSpan(pnl_bottom, 2);
			// Settings.Default.flag false builds the default tree. The counts 2, 3, 5, 1, 2 equal
			// the item rows added below under Inputs, Control Factors, Noise Factors, Outputs and
			// Error States. A count that differs from its rows breaks the row-to-node mapping.
			if (!Settings.Default.flag)
			{
				// Redraw is suspended while rows are added and switched back on once the tree is
				// complete.
				grid1.AutoRedraw = false;
				// Row 1 is the first tree row and column 1 the only tree column; the handlers
				// ignore cells above or beside them.
				m_Row = 1; m_Col = 1;
				// m_Tree is a hidden root. Its single child noderoot is the "P-Diagram Factors"
				// row, and each group added under noderoot gets the given number of item children.
				m_Tree = new Node();
				Node noderoot = m_Tree.Nodes.Add();
				noderoot.Nodes.Add().Nodes.Add(2);
				noderoot.Nodes.Add().Nodes.Add(3);
				noderoot.Nodes.Add().Nodes.Add(5);
				noderoot.Nodes.Add().Nodes.Add(1);
				noderoot.Nodes.Add().Nodes.Add(2);
				grid1.AutoRedraw = false;
				// Column 0 is the narrow fixed column and column 1 holds the tree text. Rows = 1
				// leaves only header row 0, so the first AddItem lands on row 1 and each later one
				// on the next row.
				grid1.Cols = 2;
				grid1.Rows = 1;
				grid1.Cell(0, 1).Text = "P-Diagram";
				grid1.Cell(0, 1).FontBold = true;
				grid1.DisplayFocusRect = true;
				grid1.Range(0, 1, 0, 1).Alignment = FlexCell.AlignmentEnum.CenterCenter;
				grid1.Column(0).Width = 15;
				// Rows are added in tree order, each group directly before its items, so row r
				// matches node r + 1. For example, "Inputs" on row 2 is node 3 and "Signal" on row
				// 3 is node 4.
				grid1.AddItem("P-Diagram Factors", false);
				grid1.AddItem("Inputs", false);
				grid1.AddItem("Signal", false);
				grid1.AddItem("Energy", false);
				grid1.AddItem("Control Factors", false);
				grid1.AddItem("Mechanical", false);
				grid1.AddItem("Chemical", false);
				grid1.AddItem("Electrical", false);
				grid1.AddItem("Noise Factors", false);
				grid1.AddItem("Changes Over Time/Mileage", false);
				grid1.AddItem("External Environment", false);
				grid1.AddItem("Piece to Piece Variation", false);
				grid1.AddItem("Customer Usage", false);
				grid1.AddItem("System Interaction", false);
				grid1.AddItem("Outputs", false);
				grid1.AddItem("Response", false);
				grid1.AddItem("Error States", false);
				grid1.AddItem("Functional", false);
				grid1.AddItem("Non-Functional", false);
				grid1.ExtendLastCol = true;
				// OwnerDraw hands cell painting to grid1_OwnerDrawCell, which draws the tree
				// lines, boxes and text in column 1.
				grid1.DrawMode = FlexCell.DrawModeEnum.OwnerDraw;
				grid1.AutoRedraw = true;
				grid1.Refresh();
			}
			// cnt == 1 marks an existing diagram. pdiagramname and this.Tag (its PID) must be set
			// before Load runs. cnt is reset so the next form does not take this path.
			if (Settings.Default.cnt == 1)
			{
				// Marks the form as holding a stored diagram, so Save updates instead of inserting
				// and the close paths consider a lock.
				opennewflag = true;
				Settings.Default.cnt = 0;
				// pdiagramname is in stored form, with "__" for each quote. The text box shows it
				// with quotes, and each query below converts it back to the stored form.
				txt_pdiagramname.Text = ReplaceUnderscore_SingleQuotes(pdiagramname);
				if (Settings.Default.Database == "AccessDB")
				{
					// Privilege index 0 is "Owner can edit" and 1 is "All can edit", matching the
					// combo box items.
					OleDbDataReader dr = con.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(pdiagramname));
					// Every matching master row sets the combo, so the last row read decides.
					while (dr.Read())
					{
						// The stored number is used directly as the combo index.
						int priviledge = Convert.ToInt32(dr["Priviledge"].ToString());
						cb_priviledge.SelectedIndex = priviledge;
					}
					con.CloseConnection();
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					SqlDataReader dr = sqlcon.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(pdiagramname));
					while (dr.Read())
					{
						int priviledge = Convert.ToInt32(dr["Priviledge"].ToString());
						cb_priviledge.SelectedIndex = priviledge;
					}
					dr.Close();
					sqlcon.CloseConnection();
				}
				try
				{
					if (Settings.Default.Database == "AccessDB")
					{
						// ExecuteScalar returns the first column of the first row.
						OleDbCommand cmd = con.ReadImagePDiagramMaster(ReplaceSingleQuotes_Underscore(pdiagramname));
						// A missing or DBNull image throws on the cast or on b.Length and lands in
						// the catch, which leaves the picture box empty.
						byte[] b = (byte[])cmd.ExecuteScalar();
						p_diagram = b;
						// The stream is left open, because Image.FromStream needs its stream for
						// the lifetime of the image.
						Stream stmBLOBData = new MemoryStream();
						stmBLOBData.Write(b, 0, b.Length);
						pb_pdiagarmimage.Image = Image.FromStream(stmBLOBData);
						con.CloseConnection();
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						SqlCommand cmd = sqlcon.ReadImagePDiagramMaster(ReplaceSingleQuotes_Underscore(pdiagramname));
						byte[] b = (byte[])cmd.ExecuteScalar();
						p_diagram = b;
						Stream stmBLOBData = new MemoryStream();
						stmBLOBData.Write(b, 0, b.Length);
						pb_pdiagarmimage.Image = Image.FromStream(stmBLOBData);
						sqlcon.CloseConnection();
					}
				}
				catch (Exception )
				{
					pb_pdiagarmimage.Image = null;
				}
				// pid keys every detail read and lock query that follows.
				int pid = 0;
				// pid is looked up by name, while the privilege check further down reads the name
				// back from the PID in Tag; both need to refer to the same diagram.
				if (Settings.Default.Database == "AccessDB")
					pid = con.getPID(ReplaceSingleQuotes_Underscore(pdiagramname));
				else if (Settings.Default.Database == "SqlDB")
					pid = sqlcon.getPID(ReplaceSingleQuotes_Underscore(pdiagramname));
				grid1.AutoRedraw = false;
				m_Row = 1; m_Col = 1;
				m_Tree = new Node();
				Node noderoot = m_Tree.Nodes.Add();
				string pdiagram = "";
				// First pass: for each group, in the same fixed order as the default tree, it
				// counts categories and descriptions to shape the tree. The second pass runs the
				// same query again.
				for (int i = 0; i < 5; i++)
				{
					switch (i)
					{
						case 0:
							pdiagram = "Inputs";
							break;
						case 1:
							pdiagram = "Control Factors";
							break;
						case 2:
							pdiagram = "Noise Factors";
							break;
						case 3:
							pdiagram = "Outputs";
							break;
						case 4:
							pdiagram = "Error States";
							break;
					}
					// child counts the group's distinct non-empty categories, and childrow counts
					// its non-empty descriptions. childrow only decides whether category nodes get
					// children.
					int child = 0;
					int childrow = 0;
					// n[j] ends up holding the description count of the j-th distinct category. A
					// repeated category steps j back and raises b, so rows (A,d1),(A,d2),(B,"")
					// give n = {2, 0} and child = 2. This only holds when rows of one category
					// arrive one after another. The array has 100 slots, so a group with more than
					// 100 distinct categories throws IndexOutOfRangeException.
					int[] n = new int[100];
					int j = 0;
					int b = 1;
					// alist holds the category values already seen in this group, compared as read
					// from the database.
					ArrayList alist = new ArrayList();
					if (Settings.Default.Database == "AccessDB")
					{
						OleDbDataReader dr = con.Read_Pdiagram(ReplaceSingleQuotes_Underscore(pdiagram), pid);
						while (dr.Read())
						{
							// b counts consecutive rows of one category from 1, and stepping j
							// back keeps each row of that category on the same slot of n.
							if (alist.Contains(dr["Category"]))
							{
								j = j - 1;
								b++;
							}
							else
								b = 1;
							if (!alist.Contains(dr["Category"]))
							{
								alist.Add(dr["Category"]);
								string temps = ReplaceUnderscore_SingleQuotes(dr["Category"].ToString());
								// An empty category gets no node here and, in the second pass, no
								// grid row.
								if (temps != string.Empty)
									child++;
							}
							string temp = ReplaceUnderscore_SingleQuotes(dr["Description"].ToString());
							// A row with an empty description leaves n unchanged, so it adds no
							// description node.
							if (temp != string.Empty)
							{
								n[j] = b;
								childrow++;
							}
							// j moves to the next slot after every row, including rows with an
							// empty description.
							j = j + 1;
						}
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						SqlDataReader dr = sqlcon.Read_Pdiagram(ReplaceSingleQuotes_Underscore(pdiagram), pid);
						while (dr.Read())
						{
							if (alist.Contains(dr["Category"]))
							{
								j = j - 1;
								b++;
							}
							else
								b = 1;
							if (!alist.Contains(dr["Category"]))
							{
								alist.Add(dr["Category"]);
								string temps = ReplaceUnderscore_SingleQuotes(dr["Category"].ToString());
								if (temps != string.Empty)
									child++;
							}
							string temp = ReplaceUnderscore_SingleQuotes(dr["Description"].ToString());
							if (temp != string.Empty)
							{
								n[j] = b;
								childrow++;
							}
							j = j + 1;
						}
						dr.Close();
					}
					// Adds the group node with one child per non-empty category, then gives each
					// category node p with n[p] > 0 that many description children. This shape
					// must match the rows the second pass adds to the grid, because every handler
					// finds a row's node by its row number.
					if (childrow == 0)
						noderoot.Nodes.Add().Nodes.Add(child);
					else
					{
						noderoot.Nodes.Add().Nodes.Add(child);
						for (int p = 0; p < n.Length; p++)
						{
							if (n[p] > 0)
								noderoot.Nodes.GetByIndex(i).Nodes.GetByIndex(p).Nodes.Add(n[p]);
						}
					}
				}
				con.CloseConnection();
				// The grid is rebuilt with the same header and top row as the default tree.
				grid1.Cols = 2;
				grid1.Rows = 1;
				grid1.Cell(0, 1).Text = "P-Diagram";
				grid1.Range(0, 1, 0, 1).Alignment = FlexCell.AlignmentEnum.CenterCenter;
				grid1.Column(0).Width = 15;
				grid1.AddItem("P-Diagram Factors", false);
				// The second pass reads the same rows again and fills the grid in tree order:
				// group, then each new non-empty category, then each non-empty description. Its
				// skip rules must stay identical to the counting pass above, or grid rows and tree
				// nodes drift apart.
				for (int i = 0; i < 5; i++)
				{
					switch (i)
					{
						case 0:
							pdiagram = "Inputs";
							break;
						case 1:
							pdiagram = "Control Factors";
							break;
						case 2:
							pdiagram = "Noise Factors";
							break;
						case 3:
							pdiagram = "Outputs";
							break;
						case 4:
							pdiagram = "Error States";
							break;
					}
					// The group row comes first, then its categories and descriptions in query
					// order.
					grid1.AddItem(pdiagram, false);
					if (Settings.Default.Database == "AccessDB")
					{
						OleDbDataReader dr = con.Read_Pdiagram(ReplaceSingleQuotes_Underscore(pdiagram), pid);
						// temparray compares the displayed text of each category, so a category
						// gets one row however many descriptions it has.
						ArrayList temparray = new ArrayList();
						while (dr.Read())
						{
							if (!temparray.Contains(ReplaceUnderscore_SingleQuotes(dr["Category"].ToString())))
							{
								temparray.Add(ReplaceUnderscore_SingleQuotes(dr["Category"].ToString()));
								if (ReplaceUnderscore_SingleQuotes(dr["Category"].ToString()) != string.Empty)
									grid1.AddItem(ReplaceUnderscore_SingleQuotes(dr["Category"].ToString()), false);
							}
							// Each non-empty description gets its own row, directly after the rows
							// already added.
							if (ReplaceUnderscore_SingleQuotes(dr["Description"].ToString()) != string.Empty)
								grid1.AddItem(ReplaceUnderscore_SingleQuotes(dr["Description"].ToString()), false);
						}
						temparray.Clear();
						con.CloseConnection();
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						SqlDataReader dr = sqlcon.Read_Pdiagram(ReplaceSingleQuotes_Underscore(pdiagram), pid);
						ArrayList temparray = new ArrayList();
						while (dr.Read())
						{
							if (!temparray.Contains(ReplaceUnderscore_SingleQuotes(dr["Category"].ToString())))
							{
								temparray.Add(ReplaceUnderscore_SingleQuotes(dr["Category"].ToString()));
								if (ReplaceUnderscore_SingleQuotes(dr["Category"].ToString()) != string.Empty)
									grid1.AddItem(ReplaceUnderscore_SingleQuotes(dr["Category"].ToString()), false);
							}
							if (ReplaceUnderscore_SingleQuotes(dr["Description"].ToString()) != string.Empty)
								grid1.AddItem(ReplaceUnderscore_SingleQuotes(dr["Description"].ToString()), false);
						}
						dr.Close();
						temparray.Clear();
						sqlcon.CloseConnection();
					}
				}
				// Column 1 fills the remaining width, and owner drawing paints the rebuilt rows as
				// a tree.
				grid1.ExtendLastCol = true;
				grid1.DrawMode = FlexCell.DrawModeEnum.OwnerDraw;
				grid1.AutoRedraw = true;
				grid1.Refresh();
				if (Settings.Default.Database == "AccessDB")
				{
					// The owner check reads the master row again, this time through the name
					// stored for the PID in Tag, and compares its UserID with the signed-in user.
					OleDbDataReader dr = con.Read_PdiagramMaster(con.getPdiagName(Convert.ToInt32(this.Tag)));
					if (dr.Read())
					{
						int privilege = -1;
						int puserid = 0;
						privilege = Convert.ToInt32(dr["Priviledge"].ToString());
						puserid = Convert.ToInt32(dr["UserID"].ToString());
						if (puserid != Settings.Default.UserID)
						{
							// SelectedIndex was set from the stored privilege above. For a
							// non-owner, index 0 ("Owner can edit") opens read-only, and
							// flagclosed = true then skips taking a lock and skips the save prompt
							// on close.
							if (cb_priviledge.SelectedIndex == 0)
							{
								cb_priviledge.Enabled = false;
								this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(con.getPdiagName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
								MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(con.getPdiagName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "P-diagram", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								flagclosed = true;
							}
							else
							{
								cb_priviledge.Enabled = false;
								this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(con.getPdiagName(Convert.ToInt32(this.Tag)));
							}
						}
						else
						{
							// The owner keeps the privilege combo enabled and may change it; other
							// users see it disabled.
							cb_priviledge.Enabled = true;
							this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(con.getPdiagName(Convert.ToInt32(this.Tag)));
						}
					}
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					// The SQL branch loads every matching master row into a table. Each row sets
					// the title, and the last one decides it.
					SqlDataReader dr = sqlcon.Read_PdiagramMaster(sqlcon.getPdiagName(Convert.ToInt32(this.Tag)));
					DataTable dt = new DataTable();
					dt.Load(dr);
					foreach (DataRow dritem in dt.Rows)
					{
						int priviledge = -1;
						int puserid = 0;
						priviledge = Convert.ToInt32(dritem["Priviledge"].ToString());
						puserid = Convert.ToInt32(dritem["UserID"].ToString());
						if (puserid != Settings.Default.UserID)
						{
							if (cb_priviledge.SelectedIndex == 0)
							{
								cb_priviledge.Enabled = false;
								this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(Convert.ToInt32(this.Tag))) + "  [Read-Only].";
								MessageBox.Show("You do not have sufficient privileges for this '" + ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(Convert.ToInt32(this.Tag))) + "'.\nOpening read only..", "P-diagram", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								flagclosed = true;
							}
							else
							{
								cb_priviledge.Enabled = false;
								this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(Convert.ToInt32(this.Tag)));
							}
						}
						else
						{
							cb_priviledge.Enabled = true;
							this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(Convert.ToInt32(this.Tag)));
						}
					}
					dr.Close();
				}
				// Process 5 tags P-diagram locks. If a lock row carries this diagram's PID, the
				// diagram opens read-only and lockedpdiag makes Save refuse. Otherwise this user
				// inserts a lock. The first reader only tests whether any lock row exists; the
				// second is the one iterated.
				int process = 5;//pdiag
				// Skipped for a read-only opening, which then holds no lock and releases none on
				// close.
				if (flagclosed == false)
				{
					if (Settings.Default.Database == "AccessDB")
					{
						OleDbDataReader dr = con.Read_Alllock(process, pid);
						OleDbDataReader dr1 = con.Read_Alllock(process, pid);
						if (dr.Read())
						{
							// This int shadows the bool field flags. It records that some lock row
							// belongs to a different diagram; a row for this diagram clears it.
							int flags = 0;
							while (dr1.Read())
							{
								// Each lock row gives the locked diagram's id, when the lock was
								// taken and by which user. That user's display name goes into the
								// notice.
								int toolid = Convert.ToInt32(dr1["ToolID"].ToString());
								DateTime toolcreated = Convert.ToDateTime(dr1["ToolDateTime"].ToString());
								int tooluserid = Convert.ToInt32(dr1["ToolUserID"].ToString());
								string createdname = ReplaceUnderscore_SingleQuotes(con.readDisplayName(tooluserid));
								// A lock row for this diagram ends the scan: the form turns
								// read-only, flags goes back to 0, and no lock for this user is
								// added.
								if (toolid == pid)
								{
									flagclosed = true;
									lockedpdiag = true;
									MessageBox.Show("This Parameter Diagram '" + ReplaceUnderscore_SingleQuotes(con.getPdiagName(pid)) + "' is being edited by '" + createdname.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									message = "Read only - Parameter Diagram  being edited by " + createdname.ToString() + " Since " + toolcreated.ToShortDateString() + " " + toolcreated.ToShortTimeString() + ".";
									flags = 0;
									break;
								}
								else if (toolid != pid)
								{
									flags = 1;
								}
							}
							// A new lock is added when lock rows exist but none belongs to this
							// diagram. The else branch adds one when there are no lock rows at
							// all.
							if (flags == 1)
							{
								DateTime date = System.DateTime.Now;
								string username = Environment.UserName;
								// The lock records this diagram, process 5, the signed-in user,
								// the current time as text and the Windows user name.
								OleDbCommand cmd = con.InsertLockentry(pid, process, Settings.Default.UserID, date.ToString(), username);
								cmd.ExecuteNonQuery();
							}
						}
						else
						{
							DateTime date = System.DateTime.Now;
							string username = Environment.UserName;
							OleDbCommand cmd = con.InsertLockentry(pid, process, Settings.Default.UserID, date.ToString(), username);
							cmd.ExecuteNonQuery();
						}
						con.CloseConnection();
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						// The SQL branch reads the lock rows into dt1 and walks that table with
						// the same rules as the Access branch.
						SqlDataReader dr = sqlcon.Read_Alllock(process, pid);
						DataTable dt1 = new DataTable();
						dt1.Load(dr);
						SqlDataReader dr1 = sqlcon.Read_Alllock(process, pid);
						DataTable dt2 = new DataTable();
						dt2.Load(dr1);
						if (dt1.Rows.Count > 0)
						{
							int flags = 0;
							foreach (DataRow dritem in dt1.Rows)
							{
								int toolid = Convert.ToInt32(dritem["ToolID"].ToString());
								DateTime toolcreated = Convert.ToDateTime(dritem["ToolDateTime"].ToString());
								int tooluserid = Convert.ToInt32(dritem["ToolUserID"].ToString());
								string createdname = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(tooluserid));
								if (toolid == pid)
								{
									flagclosed = true;
									lockedpdiag = true;
									MessageBox.Show("This Parameter Diagram '" + ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(pid)) + "' is being edited by '" + createdname.ToString() + "'.\nOpening read only...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									message = "Read only - Parameter Diagram  being edited by " + createdname.ToString() + " Since " + toolcreated.ToShortDateString() + " " + toolcreated.ToShortTimeString() + ".";
									flags = 0;
									break;
								}
								else if (toolid != pid)
								{
									flags = 1;
								}
							}
							if (flags == 1)
							{
								DateTime date = System.DateTime.Now;
								string username = Environment.UserName;
								SqlCommand cmd = sqlcon.InsertLockentry(pid, process, Settings.Default.UserID, date.ToString(), username);
								cmd.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							dr.Close();
							dr1.Close();
						}
						else
						{
							DateTime date = System.DateTime.Now;
							string username = Environment.UserName;
							SqlCommand cmd = sqlcon.InsertLockentry(pid, process, Settings.Default.UserID, date.ToString(), username);
							cmd.ExecuteNonQuery();
						}
						sqlcon.CloseConnection();
					}
				}
			}
			// Heading style is chosen by text, so any row whose text equals a group name or
			// "P-Diagram Factors" turns bold blue. Rows added later are not restyled until the
			// next load.
			for (int i = 0; i < grid1.Rows; i++)
			{
				if ((grid1.Cell(i, 1).Text == "P-Diagram Factors") || (grid1.Cell(i, 1).Text == "Inputs") || (grid1.Cell(i, 1).Text == "Control Factors") || (grid1.Cell(i, 1).Text == "Noise Factors") || (grid1.Cell(i, 1).Text == "Outputs") || (grid1.Cell(i, 1).Text == "Error States"))
				{
					grid1.Cell(i, 1).FontBold = true;
					grid1.Cell(i, 1).ForeColor = Color.Blue;
				}
			}
			// Cleared again, so an opening with the default tree also leaves cnt at 0.
			Settings.Default.cnt = 0;
			if (Settings.Default.DemoMode) { btn_SavePDiagram.Enabled = false; btn_SaveAs.Enabled = false; btn_SaveandClose.Enabled = false; }
			// From here on, lock entries format their date with en-US through DateTime.ToString().
			// A lock inserted earlier in this method used the culture in effect before.
			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
		}
		#endregion

		#region "Treeviewrelated"
		/// <summary>
		/// Paints column 1 of tree rows: guide lines, the expand box and the text. Cells outside
		/// that area return without setting Handled, so the grid draws them normally.
		/// </summary>
		private void grid1_OwnerDrawCell(object Sender, FlexCell.Grid.OwnerDrawCellEventArgs e)
		{
			if (e.Row < m_Row || e.Col != m_Col)
				return;

			int i = 0;
			int level = 0;
			bool bLine = false;
			int j = 0;


			// Grid row r maps to tree node r - m_Row + 2. With m_Row = 1, row 1 ("P-Diagram
			// Factors") is node 2 and row 3 is node 4. Every tree handler below uses this same
			// mapping.
			Node node = m_Tree.FindNode(e.Row - m_Row + 2);
			// A row past the end of the tree also falls back to normal drawing.
			if (node == null) return;
			Node parentnode;

			// level is 0 for "P-Diagram Factors", 1 for groups, 2 for categories and 3 for
			// descriptions.
			level = node.Level - 1;

			// The indent is 10 px per level. For a level 2 row, the ancestor guide sits at x + 6,
			// the elbow at x + 16, the expand box spans x + 22 to x + 30, and the text starts at x
			// + 32.
			Pen pen = new Pen(Color.Gray, 1);
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			// One pass for each indent column, from column 0 out to the node's own column.
			for (i = 0; i <= level; i++)
			{
				// An ancestor column gets a full-height guide only while the ancestor at that
				// depth still has a later sibling.
				if (i < level - 1)
				{
					bLine = true;
					parentnode = node;
					for (j = i; j <= level - 2; j++)
						parentnode = parentnode.Parent;
					if (parentnode.NextNode == null)
						bLine = false;
					if (bLine == true)
						e.Graphics.DrawLine(pen, e.Bounds.Left + 6 + 10 * i, e.Bounds.Top - 1, e.Bounds.Left + 6 + 10 * i, e.Bounds.Bottom + 1);
				}
				else if (i == level - 1)
				{
					// In the parent's column, the elbow runs from the top to mid-height, and it
					// continues to the bottom only when a later sibling follows.
					e.Graphics.DrawLine(pen, e.Bounds.Left + 6 + 10 * i, e.Bounds.Top - 1, e.Bounds.Left + 6 + 10 * i, e.Bounds.Top + e.Bounds.Height / 2);
					if (node.NextNode != null)
						e.Graphics.DrawLine(pen, e.Bounds.Left + 6 + 10 * i, e.Bounds.Top + e.Bounds.Height / 2, e.Bounds.Left + 6 + 10 * i, e.Bounds.Bottom + 1);
				}
				else if (i == level)
				{
					// In the node's own column, a line runs from mid-height down only when
					// VisibleNodesCount is above 1.
					if (node.VisibleNodesCount > 1)
						e.Graphics.DrawLine(pen, e.Bounds.Left + 6 + 10 * i, e.Bounds.Top + e.Bounds.Height / 2, e.Bounds.Left + 6 + 10 * i, e.Bounds.Bottom + 1);
				}
				// The horizontal stroke joins the parent's guide to the node at mid-height. The
				// top row at level 0 has none.
				if (level > 0)
					e.Graphics.DrawLine(pen, e.Bounds.Left - 4 + 10 * level, e.Bounds.Top + e.Bounds.Height / 2, e.Bounds.Left + 6 + 10 * level, e.Bounds.Top + e.Bounds.Height / 2);
			}
			pen.Dispose();
			// Only nodes with children get an expand box.
			if (node.ChildrenCount > 0)
			{
				Rectangle rect = new Rectangle(e.Bounds.Left + 2 + level * 10, e.Bounds.Top + (e.Bounds.Height - 9) / 2, 8, 8);
				e.Graphics.FillRectangle(Brushes.White, rect);
				e.Graphics.DrawRectangle(Pens.Black, rect);
				// An expanded node shows a minus, and a collapsed one shows a plus.
				if (node.Expanded == true)
				{
					e.Graphics.DrawLine(Pens.Black, rect.Left + 2, rect.Top + 4, rect.Right - 2, rect.Top + 4);
				}
				else
				{
					e.Graphics.DrawLine(Pens.Black, rect.Left + 2, rect.Top + 4, rect.Right - 2, rect.Top + 4);
					e.Graphics.DrawLine(Pens.Black, rect.Left + 4, rect.Top + 2, rect.Left + 4, rect.Bottom - 2);
				}
			}
			cell = grid1.Cell(e.Row, e.Col);
			// Text starts 12 px right of the indent, so at level 0 it sits at Left + 12. It is
			// centred vertically by its measured height.
			e.Graphics.DrawString(cell.Text, cell.Font, Brushes.Black, e.Bounds.Left + 10 * level + 12, e.Bounds.Top + (e.Bounds.Height - e.Graphics.MeasureString(cell.Text, cell.Font).Height) / 2 + 1);
			// Handled stops the grid from drawing its own cell text over the tree drawing.
			e.Handled = true;
		}
		/// <summary>
		/// Toggles a node when the click falls inside its expand box; clicks elsewhere on the row
		/// only set changeflag.
		/// </summary>
		private void grid1_Click(object Sender, System.EventArgs e)
		{
			changeflag = true;
			// Click gives no coordinates, so the cursor position is converted to grid coordinates
			// instead.
			Point point = this.grid1.PointToClient(Cursor.Position);
			Cell cell;
			// Get the cell that contains the point.
			cell = this.grid1.HitTest(point.X, point.Y);
			if (cell == null)
				return;
			if (cell.Row < m_Row || cell.Col != m_Col)
				return;
			Node node = m_Tree.FindNode(cell.Row - m_Row + 2);
			if (node == null)
				return;
			// Must match the box drawn in grid1_OwnerDrawCell: Level - 1 there is level, so both
			// sit at Left + 2 + 10 * level and are 8 px square.
			Rectangle rect = new Rectangle(cell.Bounds.Left + 2 + (node.Level - 1) * 10, cell.Bounds.Top + (cell.Bounds.Height - 9) / 2, 8, 8);
			if (rect.Contains(point) == true)
			{
				if (node.Expanded == true)
				{
					// Collapse and Expand change only the tree; the grid rows are hidden or shown
					// separately afterwards.
					node.Collapse();
					grid1.AutoRedraw = false;
					// A node's descendant rows sit directly below it, so hiding Row + 1 to Row +
					// ChildrenCount hides the whole subtree.
					for (int i = 1; i <= node.ChildrenCount; i++)
						grid1.Row(cell.Row + i).Visible = false;
					grid1.AutoRedraw = true;
					grid1.Refresh();
				}
				else
				{
					node.Expand();
					grid1.AutoRedraw = false;
					for (int i = 1; i <= node.ChildrenCount; i++)
					{
						// Only descendants whose own ancestors are expanded are shown again.
						// node.FindNode(i + 1) is the node for row Row + i.
						if (node.FindNode(i + 1).Visible == true)
							grid1.Row(cell.Row + i).Visible = true;
					}
					grid1.AutoRedraw = true;
					grid1.Refresh();
				}
			}
		}
		/// <summary>
		/// A right click sets up the menu for the clicked row and then attaches ContextMenuStrip1;
		/// other buttons are ignored.
		/// </summary>
		private void grid1_MouseDown(object Sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				int currentrow;
				currentrow = grid1.ActiveCell.Row;
				this.grid1.ContextMenu = null;
				Cell cell;
				// Get the cell that contains the point.
				cell = this.grid1.HitTest(e.X, e.Y);
				if (cell == null)
					return;
				if (cell.Row < m_Row || cell.Col != m_Col)
					return;
				// Selecting the clicked cell moves ActiveCell there, and every menu handler reads
				// its row from ActiveCell.
				this.grid1.Range(cell.Row, cell.Col, cell.Row, cell.Col).SelectCells();
				Node node = m_Tree.FindNode(cell.Row - m_Row + 2);
				if (node == null)
					return;
				// Expand and Collapse are offered only for a node with children, and only the one
				// that would change its state.
				if (node.ChildrenCount > 0)
				{
					if (node.Expanded == true)
					{
						mnuExpand.Enabled = false;
						mnuCollapse.Enabled = true;
					}
					else
					{
						mnuExpand.Enabled = true;
						mnuCollapse.Enabled = false;
					}
				}
				else
				{
					mnuExpand.Enabled = false;
					mnuCollapse.Enabled = false;
				}
				// Level 1 is the "P-Diagram Factors" row; levels 2 to 4 are groups, categories and
				// descriptions. The top row can be neither removed nor pushed down.
				if (node.Level == 1)
				{
					mnuRemove.Enabled = false;
					mnuLevelDown.Enabled = false;
				}
				else
				{
					mnuRemove.Enabled = true;
					// Level down needs a previous sibling to become the new parent.
					if (node.PrevNode == null)
						mnuLevelDown.Enabled = false;
					else
						mnuLevelDown.Enabled = true;
				}
				// The top row and the groups cannot move up a level.
				if (node.Level <= 2)
					mnuLevelUp.Enabled = false;
				else
					mnuLevelUp.Enabled = true;
				// Moving up needs a previous sibling and moving down needs a next sibling; the top
				// row moves neither way.
				if (node.PrevNode == null)
					mnuMoveUp.Enabled = false;
				else
				{
					if (node.Level > 1)
						mnuMoveUp.Enabled = true;
					else
						mnuMoveUp.Enabled = false;
				}
				if (node.NextNode == null)
					mnuMoveDown.Enabled = false;
				else
				{
					if (node.Level > 1)
						mnuMoveDown.Enabled = true;
					else
						mnuMoveDown.Enabled = false;
				}
				// The label of Add and the visibility of Remove depend on the exact text of the
				// active row.
				int pdiagramrow = grid1.ActiveCell.Row;
				string pdiagramfactors = grid1.Cell(pdiagramrow, 1).Text;
				if (pdiagramfactors.Equals("P-Diagram Factor's"))
				{
					mnuAdd.Visible = false;
				}
				else
				{
					mnuAdd.Visible = true;
				}
				bool fixedelement = false;
				bool fixedelement1 = false;
				string[] fixedelements = { "Inputs", "Error States", "Outputs", "Control Factors", "Noise Factors" };
				string[] fixedelements1 = { "Input", "Output", "Error State", "Control Factor", "Noise Factor" };
				for (int i = 0; i < fixedelements1.Length; i++)
				{
					if (pdiagramfactors.Equals(fixedelements1[i]))
					{
						fixedelement1 = true;
						break;
					}
				}
				// "Add Category" appears only for a row whose text equals one of the singular
				// names; every other row gets "Add Description".
				if (fixedelement1.Equals(true))
					mnuAdd.Text = "Add Category";
				else
					mnuAdd.Text = "Add Description";
				for (int i = 0; i < fixedelements.Length; i++)
				{
					if (pdiagramfactors.Equals(fixedelements[i]))
					{
						fixedelement = true;
						break;
					}
				}
				if (fixedelement)
				{
					// Fixed group headings hide Remove, while the Enabled state set above stays as
					// it was.
					mnuRemove.Visible = false;
				}
				else
				{
					mnuRemove.Visible = true;
				}
				// ActiveCell.Row + 1 equals the usual Row - m_Row + 2 only while m_Row is 1. Level
				// 4 rows are descriptions, and hiding Add there keeps the tree within the three
				// levels the save and report walks read.
				Node nodetoadd = m_Tree.FindNode(grid1.ActiveCell.Row + 1);
				int leaveid = nodetoadd.Level;
				if (leaveid > 3)
					mnuAdd.Visible = false;
				// The strip is attached only after every item is set, so it opens with the state
				// of this row.
				this.grid1.ContextMenuStrip = this.ContextMenuStrip1;
			}
		}
		/// <summary>
		/// Same as expanding through the box, but for the active row.
		/// </summary>
		private void mnuExpand_Click(object sender, System.EventArgs e)
		{
			int row = grid1.ActiveCell.Row;
			Node node = m_Tree.FindNode(row - m_Row + 2);
			if (node == null) return;
			node.Expand();
			grid1.AutoRedraw = false;
			for (int i = 1; i <= node.ChildrenCount; i++)
			{
				if (node.FindNode(i + 1).Visible == true)
					grid1.Row(row + i).Visible = true;
			}
			grid1.AutoRedraw = true;
			grid1.Refresh();
		}

		private void mnuCollapse_Click(object sender, System.EventArgs e)
		{
			Node node = m_Tree.FindNode(grid1.ActiveCell.Row - m_Row + 2);
			if (node == null) return;
			node.Collapse();
			grid1.AutoRedraw = false;
			// Hides the active row's descendant rows, which sit directly below it.
			for (int i = grid1.ActiveCell.Row + 1; i <= grid1.ActiveCell.Row + node.ChildrenCount; i++)
				grid1.Row(i).Visible = false;
			grid1.AutoRedraw = true;
			grid1.Refresh();
		}
		/// <summary>
		/// Adds an empty last child under the active row's node, and a matching empty grid row
		/// after all of that node's descendant rows.
		/// </summary>
		private void mnuAdd_Click(object sender, System.EventArgs e)
		{
			int row = grid1.ActiveCell.Row;
			Node node = m_Tree.FindNode(row - m_Row + 2);
			if (node == null) return;
			// Row 1 is "P-Diagram Factors", which takes no new children from the menu.
			if (row == 1) return;
			node.Nodes.Add();
			// After the Add, ChildrenCount includes the new node, so row + ChildrenCount is the
			// new node's row. When that equals grid1.Rows, the row is appended instead of
			// inserted.
			if (row + node.ChildrenCount == grid1.Rows)
			{
				grid1.AutoRedraw = false;
				// For example, "Error States" on row 17 of the default tree gets a third item: 17
				// + 3 = 20 equals grid1.Rows, so the row is appended.
				grid1.AddItem("", false);
				// A child added under a collapsed node stays hidden.
				if (node.Expanded == false)
					grid1.Row(grid1.Rows - 1).Visible = false;
				grid1.AutoRedraw = true;
				grid1.Refresh();
			}
			else
			{
				// For example, "Inputs" on row 2 of the default tree gets a third item: 2 + 3 = 5
				// is below 20 rows, so a row is inserted at 5, above "Control Factors".
				grid1.InsertRow(row + node.ChildrenCount, 1);
				// An inserted row is shown only when the parent is both visible and expanded.
				if (node.Visible & node.Expanded)
					grid1.Row(row + node.ChildrenCount).Visible = true;
			}
		}

		/// <summary>
		/// Removes the active row's node with all its descendants and deletes the same block of
		/// rows.
		/// </summary>
		private void mnuRemove_Click(object sender, System.EventArgs e)
		{
			int row = grid1.ActiveCell.Row;
			Node node = m_Tree.FindNode(row - m_Row + 2);
			if (node == null) return;
			// Read before Remove, because the node's own row and all nchilds descendant rows are
			// deleted together. A category at row 5 with 2 descriptions deletes rows 5 to 7.
			int nchilds = node.ChildrenCount;
			node.Parent.Nodes.Remove(node.Key);
			grid1.Range(row, 1, row + nchilds, 1).DeleteByRow();
		}

		/// <summary>
		/// Moves the node one level up through Node.LevelUp, and moves its block of rows to the end
		/// of the following siblings' rows; top rows and groups are refused.
		/// </summary>
		private void mnuLevelUp_Click(object sender, System.EventArgs e)
		{
			int row = grid1.ActiveCell.Row;
			Node node = m_Tree.FindNode(row - m_Row + 2);
			if (node == null) return;
			if (node.Level <= 2)
				return;
			// display_row ends on the last row of the last following sibling's subtree, which is
			// where the node lands after LevelUp. For example, a node at row 5 with 1 child and
			// one later sibling with 2 children gives display_row = 6 + 3 = 9. Rows 5 and 6 are
			// then each moved to 9 in turn and end at 8 and 9.
			int nitems = node.ChildrenCount;
			int display_row = row + nitems;
			while (true)
			{
				if (node.NextNode != null)
				{
					node = node.NextNode;
					display_row = display_row + node.ChildrenCount + 1;
				}
				else
				{
					break;
				}
			}
			// node was advanced along the following siblings, so it is looked up again before
			// LevelUp.
			node = m_Tree.FindNode(row - m_Row + 2);
			node.LevelUp();
			// A node that is already its parent's last child has row == display_row - nitems, and
			// no rows move.
			if (row != display_row - nitems)
			{
				grid1.AutoRedraw = false;
				// Each pass moves whatever row is now at row to display_row. The rows below then
				// slide up, so the node and then each of its descendants are moved in order.
				for (int i = 1; i <= 1 + nitems; i++)
					grid1.Row(row).Position = ((display_row));
				grid1.AutoRedraw = true;
			}
			grid1.Refresh();
		}

		/// <summary>
		/// Makes the node a child of its previous sibling. Its rows stay where they are, and only
		/// their visibility can change.
		/// </summary>
		private void mnuLevelDown_Click(object sender, System.EventArgs e)
		{
			int row = grid1.ActiveCell.Row;
			Node node = m_Tree.FindNode(row - m_Row + 2);
			if (node == null) return;
			node.LevelDown();
			node = m_Tree.FindNode(grid1.ActiveCell.Row - m_Row + 2);
			// If the new parent is collapsed, the node and its descendants are hidden. For
			// example, a node at row 6 with 1 child hides rows 6 and 7 and moves the selection to
			// row 8, if that row exists.
			if (node.Visible == false)
			{
				int nitems = node.ChildrenCount;
				grid1.AutoRedraw = false;
				for (int i = row; i <= row + nitems; i++)
					grid1.Row(i).Visible = false;
				grid1.AutoRedraw = true;
				if (row + nitems + 1 < grid1.Rows)
					grid1.Range(row + nitems + 1, m_Col, row + nitems + 1, m_Col).SelectCells();
			}
			grid1.Refresh();
		}

		private void mnuMoveUp_Click(object sender, System.EventArgs e)
		{
			// Another row takes the active row's place, so no heading is restored into it.
			globalvalue = "";
			int row = grid1.ActiveCell.Row;
			Node node = m_Tree.FindNode(row - m_Row + 2);
			if (node == null) return;
			if (node.PrevNode == null) return;
			// Rows move up by the previous sibling's subtree size plus one. With a previous
			// sibling holding 2 descendants, a node at row 8 with 1 child moves rows 8 and 9 to 5
			// and 6.
			int nitems = node.PrevNode.ChildrenCount;
			int nitems2 = node.ChildrenCount;
			node.MoveUp();
			grid1.AutoRedraw = false;
			// The rows are moved in ascending order, so each one lands directly below the one
			// moved before it.
			for (int i = row; i <= row + nitems2; i++)
				grid1.Row(i).Position = ((i - nitems - 1));
			grid1.AutoRedraw = true;
			grid1.Refresh();

		}

		private void mnuMoveDown_Click(object sender, System.EventArgs e)
		{
			// Another row takes the active row's place, so no heading is restored into it.
			globalvalue = "";
			int row = grid1.ActiveCell.Row;
			Node node = m_Tree.FindNode(row - m_Row + 2);
			if (node == null) return;
			if (node.NextNode == null) return;
			// Moving down is done by moving the next sibling's block up past this one, by nitems +
			// 1 rows.
			int nitems = node.ChildrenCount;
			int nitems2 = node.NextNode.ChildrenCount;
			node.MoveDown();
			grid1.AutoRedraw = false;
			// For example, a node at row 5 with 1 child and a next sibling with 2 children: rows 7
			// to 9 move to 5 to 7, and this node's block ends up at rows 8 and 9.
			for (int i = row + nitems + 1; i <= row + nitems + 1 + nitems2; i++)
				grid1.Row(i).Position = ((i - nitems - 1));
			grid1.AutoRedraw = true;
			grid1.Refresh();
		}

		private void grid1_LeaveCell(object Sender, FlexCell.Grid.LeaveCellEventArgs e)
		{
			// globalvalue holds a fixed group name captured on entering the row or on F2. Writing
			// it back on leaving the cell undoes any edit to those headings.
			if (globalvalue != string.Empty)
			{
				grid1.Cell(e.Row, e.Col).Text = globalvalue;
				globalvalue = "";
			}
			// Text longer than 45 characters makes the row fit its content; shorter text leaves
			// the height unchanged.
			if ((grid1.Cell(e.Row, e.Col).Text.Length > 45) || (grid1.Cell(e.Row, e.Col).Text.Length > 75))
				grid1.Row(e.Row).AutoFit();
		}
		#endregion

		#region "SaveButtonandSaveandClose button Events"
		/// <summary>
		/// A new diagram is saved as a master row, its detail rows and a lock. A stored diagram
		/// goes through the lock, name and privilege checks, then a master update and a full
		/// rebuild of its detail rows.
		/// </summary>
		private void btn_SavePDiagram_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// Every early return sets flagsaveandclose so Save and Close keeps the form open.
			if (txt_pdiagramname.Text.Equals(string.Empty))
			{
				MessageBox.Show("* Fields are Mandatory.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				flagsaveandclose = true;
				this.Cursor = Cursors.Default;
				return;
			}
			// flag becomes 1 only if reading the name or the privilege throws.
			int flag = 0;
			try
			{
				string name = txt_pdiagramname.Text;
				int privelege = cb_priviledge.SelectedIndex;
			}
			catch (Exception sp)
			{
				MessageBox.Show(sp.Message);
				flag = 1;
				flagsaveandclose = true;
			}
			if (flag == 0)
			{
				string name = txt_pdiagramname.Text;
				int privelege = cb_priviledge.SelectedIndex;
				// opennewflag false means there is no master row yet, so the name must be unused
				// and a PID is created.
				if (opennewflag == false)
				{
					// A new name must not match a stored master name after quote replacement.
					if (Settings.Default.Database == "AccessDB")
					{
						OleDbDataReader dr = con.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(txt_pdiagramname.Text.Trim()));
						// Any matching row refuses the name, clears the box and stops the save.
						while (dr.Read())
						{
							MessageBox.Show("Already name exist", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							txt_pdiagramname.Text = "";
							txt_pdiagramname.Focus();
							flagsaveandclose = true;
							this.Cursor = Cursors.Default;
							return;
						}
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						SqlDataReader dr = sqlcon.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(txt_pdiagramname.Text.Trim()));
						while (dr.Read())
						{
							MessageBox.Show("Already name exist", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							txt_pdiagramname.Text = "";
							txt_pdiagramname.Focus();
							flagsaveandclose = true;
							this.Cursor = Cursors.Default;
							return;
						}
						dr.Close();
					}
					int userid = Settings.Default.UserID;
					int pid = 0;
					if (Settings.Default.Database == "AccessDB")
					{
						// getMaxPID takes the highest PID as the new diagram's id. Another insert
						// between these calls would hand back a different diagram's id.
						con.InsertMasterDataPD(ReplaceSingleQuotes_Underscore(name), imagebyte, Settings.Default.UserID, privelege, userid);
						con.CloseConnection();
						pid = con.getMaxPID();
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						sqlcon.InsertMasterDataPD(ReplaceSingleQuotes_Underscore(name), imagebyte, Settings.Default.UserID, privelege, userid);
						sqlcon.CloseConnection();
						pid = sqlcon.getMaxPID();
					}
					// Walks the tree by node index i and reads grid row i - 1; i = 3 is the first
					// group row. A category with descriptions gives one insert per description,
					// and a category without any gives one insert with an empty description.
					// Groups without children and blank rows insert nothing. orders keeps counting
					// across all groups, so it records the on-screen sequence. i jumps by
					// ChildrenCount + 1 to the next group, which relies on ChildrenCount covering
					// every descendant row.
					int i = 3;
					string inputname = "";
					string categoryname = "";
					string categorydesname = "";
					int orders = 1;
					// With the default tree, i = 3 is "Inputs" on row 2 with 2 children. j = 4
					// ("Signal") and j = 5 ("Energy") have no children and insert (Inputs, Signal,
					// "", 1) and (Inputs, Energy, "", 2). Then i = 3 + 2 + 1 = 6 is "Control
					// Factors" on row 5.
					while (i < grid1.Rows + 1)
					{
						Node node = m_Tree.FindNode(i);
						// Node i is on row i - 1, so the loop bound grid1.Rows + 1 lets i reach
						// the last row, Rows - 1.
						inputname = grid1.Cell(i - 1, 1).Text;
						if (inputname != "")
						{
							int count = node.ChildrenCount;
							if (node.HasChildren.Equals(true))
							{
								int j = (i + 1);
								while (j < count + (i + 1))
								{
									categoryname = grid1.Cell(j - 1, 1).Text;
									Node noder1 = m_Tree.FindNode(j);
									if (noder1.HasChildren.Equals(true))
									{
										for (int k = (j + 1); k < noder1.ChildrenCount + j + 1; k++)
										{
											categorydesname = grid1.Cell(k - 1, 1).Text;
											if (Settings.Default.Database == "AccessDB") 
											{
												OleDbCommand cmd = con.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
												cmd.ExecuteNonQuery();
												con.CloseConnection();
											}
											else if (Settings.Default.Database == "SqlDB")
											{
												SqlCommand cmd = sqlcon.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
												cmd.ExecuteNonQuery();
												sqlcon.CloseConnection();
											}
											// Clearing the description lets a following category
											// without descriptions save an empty one.
											categorydesname = "";
											orders = orders + 1;
										}
										j = j + noder1.ChildrenCount + 1;
									}
									else
									{
										if (Settings.Default.Database == "AccessDB")
										{
											OleDbCommand cmd = con.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
											cmd.ExecuteNonQuery();
											con.CloseConnection();
										}
										else if (Settings.Default.Database == "SqlDB")
										{
											SqlCommand cmd = sqlcon.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
											cmd.ExecuteNonQuery();
											sqlcon.CloseConnection();
										}
										// orders counts inserted rows rather than tree nodes, so
										// it grows by one per insert.
										orders = orders + 1;
										j = (j + 1);
										categorydesname = "";
									}
								}
							}
							i = i + count + 1;
						}
						else
							i = i + 1;
					}
					// The flags field is set by Save and Close to suppress this message.
					if (flags == false)
						MessageBox.Show("Data saved successfully", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// The new title shows the name as typed, with its quotes.
					this.Text = "Parameter Diagram - [ " + txt_pdiagramname.Text + " ]";
					// Tag now holds the PID and opennewflag is set, so later saves take the update
					// branch and closing releases this lock.
					this.Tag = pid.ToString();
					opennewflag = true;
					int process = 5;
					DateTime date = System.DateTime.Now;
					string username = Environment.UserName;
					if (Settings.Default.Database == "AccessDB")
					{
						// The lock uses the new PID in Tag, so the close paths later delete this
						// same lock.
						OleDbCommand cmd = con.InsertLockentry(Convert.ToInt32(this.Tag), process, Settings.Default.UserID, date.ToString(), username);
						cmd.ExecuteNonQuery();
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						SqlCommand cmd = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), process, Settings.Default.UserID, date.ToString(), username);
						cmd.ExecuteNonQuery();
						sqlcon.CloseConnection();
					}
					this.Cursor = Cursors.Default;
				}
				else if (opennewflag == true)
				{
					// Tag holds the PID set when the diagram was opened or first saved.
					int pid = Convert.ToInt32(this.Tag);
					// A diagram opened while someone else held its lock cannot be saved.
					if (lockedpdiag)
					{
						this.Cursor = Cursors.Default;
						// message was built during Load from the lock row found at that time.
						MessageBox.Show(message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						flagsaveandclose = true;
						return;
					}
					// A name that another stored diagram has is refused, as for a new diagram.
					IDataReader named = Settings.Default.Database == "AccessDB" ? (IDataReader)con.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(txt_pdiagramname.Text.Trim())) : sqlcon.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(txt_pdiagramname.Text.Trim()));
					while (named.Read())
					{
						// A row with this diagram's own PID is accepted, so saving under an
						// unchanged name passes.
						if (Convert.ToInt32(named["PID"]) != pid)
						{
							named.Close();
							this.Cursor = Cursors.Default;
							MessageBox.Show("Already name exist", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							flagsaveandclose = true;
							return;
						}
					}
					named.Close();
					// A non-owner is stopped only when the stored privilege is also 0.
					if (cb_priviledge.SelectedIndex == 0)
					{
						if (Settings.Default.Database == "AccessDB")
						{
							OleDbDataReader dr = con.Read_PdiagramMaster(con.getPdiagName(pid));
							if (dr.Read())
							{
								int privilege = -1;
								int puserid = 0;
								privilege = Convert.ToInt32(dr["Priviledge"].ToString());
								puserid = Convert.ToInt32(dr["UserID"].ToString());
								if (privilege == 0)
								{
									if (puserid != Settings.Default.UserID)
									{
										MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(con.getPdiagName(pid)) + "'", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
										flagsaveandclose = true;
										this.Cursor=Cursors.Default;
										return;
									}
								}
							}
							con.CloseConnection();
						}
						else if (Settings.Default.Database == "SqlDB")
						{
							SqlDataReader dr = sqlcon.Read_PdiagramMaster(sqlcon.getPdiagName(pid));
							DataTable dt = new DataTable();
							dt.Load(dr);
							foreach (DataRow dritem in dt.Rows)
							{
								int privilege = -1;
								int puserid = 0;
								privilege = Convert.ToInt32(dritem["Priviledge"].ToString());
								puserid = Convert.ToInt32(dritem["UserID"].ToString());
								if (privilege == 0)
								{
									if (puserid != Settings.Default.UserID)
									{
										MessageBox.Show("You do not have suffient privileges to save '" + ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(pid)) + "'", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
										flagsaveandclose = true;
										this.Cursor = Cursors.Default;
										return;
									}
								}
							}
							dr.Close();
							sqlcon.CloseConnection();
						}
					}
					// The current picture is re-encoded as JPEG into imagebyte. When the picture
					// box is empty, imagebyte stays null (a removed picture is not stored).
					if (pb_pdiagarmimage.Image != null)
					{
						Bitmap options;
						options = (Bitmap)pb_pdiagarmimage.Image;
						MemoryStream ms = new MemoryStream();
						// The picture is always re-encoded as JPEG here, whatever format it was
						// loaded in. The new-diagram branch above stores imagebyte as Load Image
						// encoded it.
						options.Save(ms, ImageFormat.Jpeg);
						imagebyte = ms.ToArray();
					}
					try
					{
						if (Settings.Default.Database == "AccessDB")
						{
							// Detail rows are deleted and rebuilt from the tree on every save. An
							// exception during the rebuild is shown, the rows inserted up to that
							// point remain, no success is shown, and Save and Close keeps the form open.
							OleDbCommand cmd = con.updateMasterPDiagram(pid, ReplaceSingleQuotes_Underscore(name), imagebyte, privelege);
							// The master row is updated before the detail rows are deleted and
							// rebuilt, with CloseConnection after each command.
							cmd.ExecuteNonQuery();
							con.CloseConnection();
							cmd = con.deleteDataPDiagram(pid);
							cmd.ExecuteNonQuery();
							con.CloseConnection();
						}
						else if (Settings.Default.Database == "SqlDB")
						{
							SqlCommand cmd = sqlcon.updateMasterPDiagram(pid, ReplaceSingleQuotes_Underscore(name), imagebyte, privelege);
							cmd.ExecuteNonQuery();
							sqlcon.CloseConnection();
							cmd = sqlcon.deleteDataPDiagram(pid);
							cmd.ExecuteNonQuery();
							sqlcon.CloseConnection();
						}
						// Same walk as the new-diagram branch; it must produce the same rows,
						// because the old detail rows were just deleted.
						int i = 3;
						string inputname = "";
						string categoryname = "";
						string categorydesname = "";
						int orders = 1;
						while (i < grid1.Rows + 1)
						{
							Node node = m_Tree.FindNode(i);
							inputname = grid1.Cell(i - 1, 1).Text;
							if (inputname != "")
							{
								int count = node.ChildrenCount;
								if (node.HasChildren.Equals(true))
								{
									int j = (i + 1);
									while (j < count + (i + 1))
									{
										categoryname = grid1.Cell(j - 1, 1).Text;
										Node noder1 = m_Tree.FindNode(j);
										if (noder1.HasChildren.Equals(true))
										{
											for (int k = (j + 1); k < noder1.ChildrenCount + j + 1; k++)
											{
												categorydesname = grid1.Cell(k - 1, 1).Text;
												if (Settings.Default.Database == "AccessDB")
												{
													OleDbCommand cmd = con.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
													cmd.ExecuteNonQuery();
													con.CloseConnection();
												}
												else if (Settings.Default.Database == "SqlDB")
												{
													SqlCommand cmd = sqlcon.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
													cmd.ExecuteNonQuery();
													sqlcon.CloseConnection();
												}
												categorydesname = "";
												orders = orders + 1;
											}
											j = j + noder1.ChildrenCount + 1;
										}
										else
										{
											if (Settings.Default.Database == "AccessDB")
											{
												OleDbCommand cmd = con.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
												cmd.ExecuteNonQuery();
												con.CloseConnection();
											}
											else if (Settings.Default.Database == "SqlDB")
											{
												SqlCommand cmd = sqlcon.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
												cmd.ExecuteNonQuery();
												sqlcon.CloseConnection();
											}
											orders = orders + 1;
											j = (j + 1);
											categorydesname = "";
										}
									}
								}
								i = i + count + 1;
							}
							else
								i = i + 1;
						}
					}
					catch (Exception sp)
					{
						MessageBox.Show(sp.Message);
						flagsaveandclose = true;
						this.Cursor = Cursors.Default;
						return;
					}
					if (Settings.Default.Database == "AccessDB")
						this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(con.getPdiagName(Convert.ToInt32(this.Tag)));
					else if (Settings.Default.Database == "SqlDB")
						this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(Convert.ToInt32(this.Tag)));
					if (flags == false)
						MessageBox.Show("Data saved successfully", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.Cursor = Cursors.Default;
				}
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Lets the user pick a picture, keeps an encoded copy in imagebyte and shows the file in
		/// the picture box. An error while opening or encoding is shown and leaves the earlier
		/// picture and bytes in place.
		/// </summary>
		private void btn_browsefile_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Filter = "All Picture Files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png|Bitmap Files (*.bmp)|*.bmp|JPEG (*.JPG;*.JPEG;*.JPE;*.JFIF) |*.jpg;*.jpeg;*.jpe;*.jfif|GIF (*.gif)|*.gif|PNG (*.PNG)|*.png|TIFF (*.TIFF)|*.tif;*.tiff|ICO (*.ICO)|*.ico";
				ofd.Title = "Open";
				if (ofd.ShowDialog() == DialogResult.OK)
				{
					string fileExtension = Path.GetExtension(ofd.FileName);
					getFileExtension = fileExtension;
					// The Bitmap reads the picked file; the extension test below only decides how
					// it is re-encoded.
					Bitmap bitmap = new Bitmap(ofd.FileName);
					MemoryStream strmImage = new MemoryStream();
					// The extension picks the encoder for imagebyte.
					switch (fileExtension.ToLowerInvariant())
					{
						case ".jpg":
						case ".jpe":
						case ".jfif":
							bitmap.Save(strmImage, ImageFormat.Jpeg);
							break;
						case ".gif":
							bitmap.Save(strmImage, ImageFormat.Gif);
							break;
						case ".png":
							bitmap.Save(strmImage, ImageFormat.Png);
							break;
						case ".bmp":
							bitmap.Save(strmImage, ImageFormat.Bmp);
							break;
						case ".tif":
						case ".tiff":
							bitmap.Save(strmImage, ImageFormat.Tiff);
							break;
						case ".ico":
							bitmap.Save(strmImage, ImageFormat.Icon);
							break;
						case ".jpeg":
							bitmap.Save(strmImage, ImageFormat.Jpeg);
							break;
						case ".exif":
							bitmap.Save(strmImage, ImageFormat.Exif);
							break;
						case ".emf":
							bitmap.Save(strmImage, ImageFormat.Emf);
							break;
						case ".wmf":
							bitmap.Save(strmImage, ImageFormat.Wmf);
							break;
					}
					// An extension missing from the switch writes nothing, so imagebyte becomes an
					// empty array.
					imagebyte = strmImage.ToArray();
					pb_pdiagarmimage.Size = new System.Drawing.Size(bitmap.Width, bitmap.Height);
					// The picture box gets a second Bitmap from the file, separate from the one
					// encoded above.
					pb_pdiagarmimage.Image = new Bitmap(ofd.FileName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		/// <summary>
		/// pdiagramname must be set before Load for an existing diagram; Save As reads the new name
		/// from Diagramname.
		/// </summary>
		public static string pdiagramname = "";
		/// <summary>
		/// Name that Save As reads after frmCaption closes. It is stored with quotes replaced and
		/// shown with them restored.
		/// </summary>
		public static string Diagramname = "";
		/// <summary>
		/// Non-cloud Access reports read companyLogoPath from FMEAEx6.ini beside the executable.
		/// </summary>
		public static Ini.IniFile ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");


		/// <summary>
		/// Builds a report in code and shows it in a modal viewer. It holds a title band with the
		/// name, preparer and logo, the picture if there is one, a one-column table written by the
		/// same walk as Save, and footers from the stored P-Diagram footer row.
		/// </summary>
		private void btn_report_Click(object sender, EventArgs e)
		{
			//The following Lines are Stimulsoft.
			#region "Code For Creating the Stimulsoft Report Designing the report page and Adding Content in the the Data rows"
			report = new StiReport();
			page = report.Pages[0];
			StiDataBand databand = new StiDataBand();
			databand.DataSourceName = "Pdiagram";
			databand.Height = 0.2;
			databand.Name = "DataBand";
			page.Components.Add(databand);
			// ReportName, which includes the typed name, is also the title text and the viewer's
			// report name.
			report.ReportName = "P-Diagram : " + txt_pdiagramname.Text + " Report";
			StiText textobj = new StiText(new RectangleD(1, 0, 5.5, 0.5));
			textobj.Text = report.ReportName;
			textobj.HorAlignment = StiTextHorAlignment.Center;
			textobj.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
			textobj.WordWrap = true;
			databand.Components.Add(textobj);
			textobj = new StiText(new RectangleD(0.8, 0.4, 5.0, .3));
			textobj.Text = "P-Diagram Name : ";
			textobj.Font = new Font("Microsoft Sans Serif", 9.0F);
			databand.Components.Add(textobj);
			textobj = new StiText(new RectangleD(1.9, 0.4, 5.0, .3));
			textobj.Text = txt_pdiagramname.Text;
			textobj.Font = new Font("Microsoft Sans Serif", 9.0F, FontStyle.Underline);
			databand.Components.Add(textobj);
			textobj = new StiText(new RectangleD(0.8, 0.6, 5.0, .3));
			textobj.Text = "Prepared By : ";
			textobj.Font = new Font("Microsoft Sans Serif", 9.0F);
			databand.Components.Add(textobj);
			if (Settings.Default.Database == "AccessDB")
			{
				string imgpath = "";
				if (!IscloudLogin)
				{ imgpath = ini.IniReadValue("Info", "companyLogoPath"); }
				else
				if (IscloudLogin)
				{
					// A cloud login looks for a logo file in a "Company Logo" folder under the
					// user path. When none is found, imgpath stays the folder path, which
					// File.Exists rejects below.
					imgpath = System.IO.Path.Combine(AccessDB.GlobalUserPath, "Company Logo");
					// Extensions are tried in this order and the first match wins, so a .jpg beats
					// a .png in the same folder.
					string[] imageExtensions = new string[] { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
					foreach (string ext in imageExtensions)
					{
						// GetFiles with a pattern such as *.jpg returns the matching file paths,
						// and the first one found is used.
						string[] imgFiles = Directory.Exists(imgpath) ? Directory.GetFiles(imgpath, ext) : new string[0];
						if (imgFiles.Length > 0)
						{
							imgpath = imgFiles[0];
							break;
						}
					}
				}

				if (imgpath != "" && File.Exists(imgpath))
				{
					System.Drawing.Image img;
					// The using statement disposes the image first loaded from the file, even
					// though img is then reassigned to what FixedSize returns.
					using (img = Image.FromFile(imgpath))
					{
						StiImage Image2 = new StiImage(new RectangleD(0, 0, 3, 0.5));
						Image2.Left = 0;
						Image2.Top = 0;
						double imgheight = img.Height;
						double imgwidth = img.Width;
						Class_Image_Resize_AspectRatio imgResize = new Class_Image_Resize_AspectRatio();
						img = imgResize.FixedSize(img, 200, 50, false);
						Image2.Image = img;
						databand.Components.Add(Image2);
					}
				}
			}
			else if (Settings.Default.Database == "SqlDB")
			{
				using (SqlDataReader dr = sqlcon.read_LogoDetails("companylogo"))
				{
					if (dr.Read())
					{
						// A logo value of zero bytes adds no image.
						byte[] logobytes = (byte[])dr["fldvalue"];
						Stream stmBLOBData = new MemoryStream(logobytes);
						if (stmBLOBData.Length != 0)
						{
						    System.Drawing.Image img = System.Drawing.Image.FromStream(stmBLOBData);
							StiImage Image2 = new StiImage(new RectangleD(0, 0, 3, 0.5));
							Image2.Left = 0;
							Image2.Top = 0;
							double imgheight = img.Height;
							double imgwidth = img.Width;
							// The SQL logo is resized only when it exceeds 200 x 50; the Access
							// path always passes through FixedSize.
							if (imgwidth > 200 || imgheight > 50)
							{
								Class_Image_Resize_AspectRatio imgResize = new Class_Image_Resize_AspectRatio();
								img = imgResize.FixedSize(img, 200, 50, false);
							}
							Image2.Image = img;
							databand.Components.Add(Image2);
						}
					}
					dr.Close();
					dr.Dispose();
				}
			}
			//To allow export in various formats disable the following code lines.
			StiConfig.Load();
			// The seven export services tested below are switched off, and StiConfig.Save then
			// stores that state.
			Stimulsoft.Base.Services.StiServiceContainer containerTxt = StiConfig.Services.GetServices(typeof(Stimulsoft.Report.Export.StiExportService));
			foreach (Stimulsoft.Base.Services.StiService serviceItems in containerTxt)
			{
				if (serviceItems is Stimulsoft.Report.Export.StiTxtExportService) serviceItems.ServiceEnabled = false;
				if (serviceItems is Stimulsoft.Report.Export.StiOdsExportService) serviceItems.ServiceEnabled = false;
				if (serviceItems is Stimulsoft.Report.Export.StiOdtExportService) serviceItems.ServiceEnabled = false;
				if (serviceItems is Stimulsoft.Report.Export.StiCsvExportService) serviceItems.ServiceEnabled = false;
				if (serviceItems is Stimulsoft.Report.Export.StiDbfExportService) serviceItems.ServiceEnabled = false;
				if (serviceItems is Stimulsoft.Report.Export.StiDifExportService) serviceItems.ServiceEnabled = false;
				if (serviceItems is Stimulsoft.Report.Export.StiSylkExportService) serviceItems.ServiceEnabled = false;
			}
			StiConfig.Save();
			//Report Data
			// Watermark for unlicensed copies
			if (!Settings.Default.Licensed)
			{
				// An unlicensed install gets a diagonal watermark on the first page here, and on
				// the table page below.
				report.Pages[0].Watermark.Font = new System.Drawing.Font("Arial", 50);
				report.Pages[0].Watermark.Angle = 45;
				report.Pages[0].Watermark.Text = "FMEA Executive" + "\nExample Vendor" + "\nDemo Copy";
			}

			// A diagram not yet saved credits the signed-in user; a stored one credits the user
			// whose id is in its master row.
			if (opennewflag == false)
			{
				textobj = new StiText(new RectangleD(1.4, 0.6, 5.0, 0.3));
				textobj.Text = Settings.Default.DisplayName;
				textobj.Font = new Font("Microsoft Sans Serif", 9.0F, FontStyle.Underline);
				databand.Components.Add(textobj);
			}
			else
			{
				textobj = new StiText(new RectangleD(1.6, 0.6, 5.0, 0.3));
				if (Settings.Default.Database == "AccessDB")
					textobj.Text = con.readDisplayName(con.getPuserid(Convert.ToInt32(this.Tag)));
				else if (Settings.Default.Database == "SqlDB")
				{
					// The owner id is read and the connection closed before the display name query
					// runs.
					int userid = sqlcon.getPuserid(Convert.ToInt32(this.Tag));
					sqlcon.CloseConnection();
					textobj.Text = sqlcon.readDisplayName(userid);
				}
				textobj.Font = new Font("Microsoft Sans Serif", 9.0F, FontStyle.Underline);
				databand.Components.Add(textobj);
			}

			bool imageadded = false;
			// Images larger than 200 px in either direction go through FixedSize with 800 x 800
			// before being placed.
			if (pb_pdiagarmimage.Image != null)
			{
				System.Drawing.Image img = pb_pdiagarmimage.Image;
				StiImage image = new StiImage();
				image.Left = 0;
				image.Top = 1;
				image.Width = 200;
				image.Height = 200;
				image.Image = pb_pdiagarmimage.Image;
				if (pb_pdiagarmimage.Image.Width > 200 || pb_pdiagarmimage.Image.Height > 200)
				{
					Class_Image_Resize_AspectRatio imgResize = new Class_Image_Resize_AspectRatio();
					img = imgResize.FixedSize(pb_pdiagarmimage.Image, 800, 800, false);
				}
				image.Image = img;
				report.Pages[0].Components.Add(image);
				imageadded = true;
			}
            //create table and add to databand
            StiTable table1 = new StiTable();
			table1.Name = "Table1";
			table1.AutoWidth = StiTableAutoWidth.None;
			table1.ColumnCount = 1;            
            // One header cell plus one cell for each grid row from row 2 on. grid1.Rows also
            // counts fixed row 0 and the "P-Diagram Factors" row, neither of which is written. The
            // default tree has 20 grid rows, which gives 19 table rows: the header plus 18.
            table1.RowCount = grid1.Rows - 1;
			table1.HeaderRowsCount = 1;
			table1.Width = page.Width;
			table1.Height = page.GridSize * 12;
			//Insert table and create cell
			if (!imageadded)
			{
				// Without a picture, the table sits on the first page under the band; with one, it
				// gets an A4 page of its own.
				page.Components.Add(table1);
				page.PaperSize = System.Drawing.Printing.PaperKind.A4;
				table1.CreateCell();
				table1.TableStyle = default(StiTableStyle);
			}
			else
			{
				// the table goes on its own page after the image
				StiPage tablepage = new StiPage(report);
				tablepage.PaperSize = System.Drawing.Printing.PaperKind.A4;
				report.Pages.Add(tablepage);
				// The page is named so the watermark code can find it in report.Pages by name.
				tablepage.Name = "pdiagram";
				if (!Settings.Default.Licensed)
				{
					report.Pages[tablepage.Name].Watermark.Font = new System.Drawing.Font("Arial", 50);
					report.Pages[tablepage.Name].Watermark.Angle = 45;
					report.Pages[tablepage.Name].Watermark.Text = "FMEA Executive" + "\nExample Vendor" + "\nDemo Copy";
				}
				tablepage.Components.Add(table1);
				table1.CreateCell();
				table1.TableStyle = default(StiTableStyle);
			}
			#region "Proceesing table data with tree format in table rows"
			dataindex = 0;
			// Cell 0 is the header; CreateCell has made one cell for each table row.
			StiTableCell headerCell = (StiTableCell)table1.Components[dataindex] as StiTableCell;
			setheader(headerCell, "P-Diagram", 7);
			headerCell.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
			dataindex++;
			#endregion
			//Until here it is Stimulsoft.

			#region "Data generation"
			int i = 3;
			// Unlike Save, this walk also writes a cell for each group row, even an empty one. A
			// group whose descendants are categories and descriptions takes 1 + ChildrenCount
			// cells, and an empty group row takes 1, which matches the RowCount set above.
			string inputname = "";
			string categoryname = "";
			string categorydesname = "";
			int orders = 1;
			while (i < grid1.Rows + 1)
			{
				Node node = m_Tree.FindNode(i);
				inputname = grid1.Cell(i - 1, 1).Text;
				dataCell = (StiTableCell)table1.Components[dataindex] as StiTableCell;
				dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
				// Tabs show depth: one for a group, two for a category and four for a description.
				dataCell.Text.Value = "\t" + inputname;
				dataCell.VertAlignment = StiVertAlignment.Center;
				dataCell.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
				dataCell.CanGrow = true;
				dataCell.WordWrap = true;
				dataCell.Width = 7;
                dataindex++;
				if (inputname != "")
				{
					int count = node.ChildrenCount;
					if (node.HasChildren.Equals(true))
					{
						int j = (i + 1);
						while (j < count + (i + 1))
						{
							categoryname = grid1.Cell(j - 1, 1).Text;
							dataCell = (StiTableCell)table1.Components[dataindex] as StiTableCell;
							dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
							dataCell.Text.Value = "\t\t" + categoryname;
							dataCell.VertAlignment = StiVertAlignment.Center;
							dataCell.Font = new Font("Microsoft Sans Serif", 9);
							dataCell.CanGrow = true;
							dataCell.WordWrap = true;
							dataCell.Width = 7;
							dataindex++;
							Node noder1 = m_Tree.FindNode(j);
							if (noder1.HasChildren.Equals(true))
							{
								for (int k = (j + 1); k < noder1.ChildrenCount + j + 1; k++)
								{
									categorydesname = grid1.Cell(k - 1, 1).Text;
									dataCell = (StiTableCell)table1.Components[dataindex] as StiTableCell;
									dataCell.ProcessingDuplicates = StiProcessingDuplicatesType.GlobalMerge;
									dataCell.Text.Value = "\t\t\t\t" + categorydesname;
									dataCell.VertAlignment = StiVertAlignment.Center;
									dataCell.Font = new Font("Microsoft Sans Serif", 9);
									dataCell.CanGrow = true;
									dataCell.WordWrap = true;
									dataCell.Width = 7;
									dataindex++;
									categorydesname = "";
									orders = orders + 1;
								}
								j = j + noder1.ChildrenCount + 1;
							}
							else
							{
								orders = orders + 1;
								j = (j + 1);
								categorydesname = "";
							}
						}
					}
					i = i + count + 1;
				}
				else
					i = i + 1;
			}
			#endregion

			if (Settings.Default.Database == "AccessDB")
			{
				// Only the first footer row is used. Its document number, revision number and date
				// go left, centre and right on each portrait page, in boxes 2.3 wide at 10.3 from
				// the top.
				OleDbDataReader dr = con.readFooters("P-Diagram");
				if (dr.Read())
				{
					// Footers are added to each page in the report. The page name in each
					// component name keeps the names distinct. Only portrait pages get footers.
					for (int j = 0; j < report.Pages.Count; j++)
					{
						if (report.Pages[j].Orientation == StiPageOrientation.Portrait)
						{
							//left text
							StiText text;
							RectangleD rect = new RectangleD(0.1, 10.3, 2.3, 0.2);
							text = new StiText(rect);
							text.Name = "LeftFooter" + report.Pages[j].Name + i;
							text.Text = dr["DocumentNo"].ToString();
							text.Font = new Font("Verdana", 8, FontStyle.Regular);
							text.VertAlignment = StiVertAlignment.Center;
							text.HorAlignment = StiTextHorAlignment.Left;
							report.Pages[j].Components.Add(text);
							//center text
							rect = new RectangleD(2.7, 10.3, 2.3, 0.2);
							text = new StiText(rect);
							text.Name = "CenterFooter" + report.Pages[j].Name + i;
							text.Text = dr["RevisionNo"].ToString();
							text.Font = new Font("Verdana", 8, FontStyle.Regular);
							text.VertAlignment = StiVertAlignment.Center;
							text.HorAlignment = StiTextHorAlignment.Center;
							report.Pages[j].Components.Add(text);
							//right text
							rect = new RectangleD(5.3, 10.3, 2.3, 0.2);
							text = new StiText(rect);
							text.Name = "RightFooter" + report.Pages[j].Name + i;
							text.Text = dr["RevDate"].ToString();
							text.Font = new Font("Verdana", 8, FontStyle.Regular);
							text.VertAlignment = StiVertAlignment.Center;
							text.HorAlignment = StiTextHorAlignment.Right;
							report.Pages[j].Components.Add(text);
						}
					}
				}
				dr.Close();
			}
			else if (Settings.Default.Database == "SqlDB")
			{
				SqlDataReader dr = sqlcon.readFooters("P-Diagram");
				if (dr.Read())
				{
					for (int j = 0; j < report.Pages.Count; j++)
					{
						if (report.Pages[j].Orientation == StiPageOrientation.Portrait)
						{
							//left text
							StiText text;
							RectangleD rect = new RectangleD(0.1, 10.3, 2.3, 0.2);
							text = new StiText(rect);
							text.Name = "LeftFooter" + report.Pages[j].Name + i;
							text.Text = dr["DocumentNo"].ToString();
							text.Font = new Font("Verdana", 8, FontStyle.Regular);
							text.VertAlignment = StiVertAlignment.Center;
							text.HorAlignment = StiTextHorAlignment.Left;
							report.Pages[j].Components.Add(text);
							//center text
							rect = new RectangleD(2.7, 10.3, 2.3, 0.2);
							text = new StiText(rect);
							text.Name = "CenterFooter" + report.Pages[j].Name + i;
							text.Text = dr["RevisionNo"].ToString();
							text.Font = new Font("Verdana", 8, FontStyle.Regular);
							text.VertAlignment = StiVertAlignment.Center;
							text.HorAlignment = StiTextHorAlignment.Center;
							report.Pages[j].Components.Add(text);
							//right text
							rect = new RectangleD(5.3, 10.3, 2.3, 0.2);
							text = new StiText(rect);
							text.Name = "RightFooter" + report.Pages[j].Name + i;
							text.Text = dr["RevDate"].ToString();
							text.Font = new Font("Verdana", 8, FontStyle.Regular);
							text.VertAlignment = StiVertAlignment.Center;
							text.HorAlignment = StiTextHorAlignment.Right;
							report.Pages[j].Components.Add(text);
						}
					}
				}
				dr.Close();
			}
			// The report renders into the viewer control of the new form, which then opens
			// modally.
			frmstimulsoftReport f = new frmstimulsoftReport();
			f.stiViewerControl1.Refresh();
			f.reportname = report.ReportName;
			// Interpretation mode runs the report without compiling it.
			report.CalculationMode = StiCalculationMode.Interpretation;
			report.ViewerControl = f.stiViewerControl1;
			report.Show(false);
			f.stiViewerControl1.Focus();
			f.ShowDialog();
			#endregion
		}
		private void btn_Closewithoutsaving_Click(object sender, System.EventArgs e)
		{
			// A lock exists to release only for a diagram that has a PID in Tag and was not opened
			// read-only.
			if (flagclosed == false && opennewflag)
			{
				int process = 5;//pdiag
				int pdiagid = Convert.ToInt32(this.Tag.ToString());
				if (Settings.Default.Database == "AccessDB")
				{
					OleDbCommand cmd = con.deletelock(pdiagid, process);
					cmd.ExecuteNonQuery();
					con.CloseConnection();
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					SqlCommand cmd = sqlcon.deletelock(pdiagid, process);
					cmd.ExecuteNonQuery();
					sqlcon.CloseConnection();
				}
			}
			// Set before Close, so FormClosing neither asks to save nor deletes the lock a second
			// time.
			flagclosed = true;
			Close();
		}
		private void btn_SaveandClose_Click(object sender, System.EventArgs e)
		{
			// Drops the lock after a save that went through. Setting flagclosed then stops
			// FormClosing from asking again, and flags suppresses the success message. A refusal
			// left by a plain Save is cleared first.
			flags = true;
			flagsaveandclose = false;
			btn_SavePDiagram_Click(sender, e);
			if (flagsaveandclose == false && opennewflag)
			{
				int process = 5;//pdiag
				int pdiagid = Convert.ToInt32(this.Tag.ToString());
				if (Settings.Default.Database == "AccessDB")
				{
					OleDbCommand cmd = con.deletelock(pdiagid, process);
					cmd.ExecuteNonQuery();
					con.CloseConnection();
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					SqlCommand cmd = sqlcon.deletelock(pdiagid, process);
					cmd.ExecuteNonQuery();
					sqlcon.CloseConnection();
				}
			}
			// A true flagsaveandclose means Save stopped early, so the form stays open with its
			// lock and flags is cleared for the next try.
			if (flagsaveandclose == false)
			{
				flagclosed = true;
				Close();
			}
			flags = false;
		}

		private void btn_SaveAs_Click(object sender, EventArgs e)
		{
			// Tag is null until the diagram has a PID, so an unsaved diagram goes through the
			// normal save.
			if (this.Tag == null)
			{
				btn_SavePDiagram_Click(sender, e);
				return;
			}
			int oldpid = Convert.ToInt32(this.Tag);
			// The caption dialog starts with "Copy of" followed by the original's name.
			frmCaption frm = new frmCaption();
			frm.label1.Text = "P-Diagram\nName : ";
			frm.Text = "Parameter Diagram";
			string oldpdiagname = "";
			if (Settings.Default.Database == "AccessDB")
				oldpdiagname = ReplaceUnderscore_SingleQuotes(con.getPdiagName(oldpid));
			else if (Settings.Default.Database == "SqlDB")
				oldpdiagname = ReplaceUnderscore_SingleQuotes(sqlcon.getPdiagName(oldpid));
			frm.txt_name.Text = "Copy of " + oldpdiagname;
			frm.ShowDialog();
			// Continues only when Settings.Default.flag is set after the dialog, with the new name
			// in Diagramname. Clearing it matters because Form1_Load builds the default tree only
			// while it is false.
			if (Settings.Default.flag)
			{
				Settings.Default.flag = false;
				// The copy takes the privilege currently chosen in the combo.
				int privelege = cb_priviledge.SelectedIndex;
				if (Settings.Default.Database == "AccessDB")
				{
					OleDbDataReader dr = con.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(Diagramname.Trim()));
					while (dr.Read())
					{
						MessageBox.Show("Already name exist", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						// A taken name ends Save As with nothing written; Settings.Default.flag
						// has already been cleared.
						return;
					}
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					SqlDataReader dr = sqlcon.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(Diagramname.Trim()));
					while (dr.Read())
					{
						MessageBox.Show("Already name exist", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					dr.Close();
				}				
				// The picture is re-encoded as JPEG for the copy, as in Save of a stored diagram.
				if (pb_pdiagarmimage.Image != null)
				{
					Bitmap options;
					options = (Bitmap)pb_pdiagarmimage.Image;
					MemoryStream ms = new MemoryStream();
					options.Save(ms, ImageFormat.Jpeg);
					imagebyte = ms.ToArray();
				}
				int userid = Settings.Default.UserID;
				int pid = 0;
				if (Settings.Default.Database == "AccessDB")
				{
					// As in the new save, the copy's PID is taken as the highest PID after the
					// insert.
					con.InsertMasterDataPD(ReplaceSingleQuotes_Underscore(Diagramname), imagebyte, Settings.Default.UserID, privelege, userid);
					con.CloseConnection();
					pid = con.getMaxPID();
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					sqlcon.InsertMasterDataPD(ReplaceSingleQuotes_Underscore(Diagramname), imagebyte, Settings.Default.UserID, privelege, userid);
					sqlcon.CloseConnection();
					pid = sqlcon.getMaxPID();
				}
				// Same walk as in btn_SavePDiagram_Click, writing the copy's rows under the new
				// PID.
				int i = 3;
				string inputname = "";
				string categoryname = "";
				string categorydesname = "";
				int orders = 1;
				while (i < grid1.Rows + 1)
				{
					Node node = m_Tree.FindNode(i);
					inputname = grid1.Cell(i - 1, 1).Text;
					if (inputname != "")
					{
						int count = node.ChildrenCount;
						if (node.HasChildren.Equals(true))
						{
							int j = (i + 1);
							while (j < count + (i + 1))
							{
								categoryname = grid1.Cell(j - 1, 1).Text;
								Node noder1 = m_Tree.FindNode(j);
								if (noder1.HasChildren.Equals(true))
								{
									for (int k = (j + 1); k < noder1.ChildrenCount + j + 1; k++)
									{
										categorydesname = grid1.Cell(k - 1, 1).Text;
										if (Settings.Default.Database == "AccessDB")
										{
											OleDbCommand cmd = con.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
											cmd.ExecuteNonQuery();
											con.CloseConnection();
										}
										else if (Settings.Default.Database == "SqlDB")
										{
											SqlCommand cmd = sqlcon.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
											cmd.ExecuteNonQuery();
											sqlcon.CloseConnection();
										}
										categorydesname = "";
										orders = orders + 1;
									}
									j = j + noder1.ChildrenCount + 1;
								}
								else
								{
									if (Settings.Default.Database == "AccessDB")
									{
										OleDbCommand cmd = con.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
										cmd.ExecuteNonQuery();
										con.CloseConnection();
									}
									else if (Settings.Default.Database == "SqlDB")
									{
										SqlCommand cmd = sqlcon.InsertDataPDiagram(pid, ReplaceSingleQuotes_Underscore(inputname), ReplaceSingleQuotes_Underscore(categoryname), ReplaceSingleQuotes_Underscore(categorydesname), orders);
										cmd.ExecuteNonQuery();
										sqlcon.CloseConnection();
									}
									orders = orders + 1;
									j = (j + 1);
									categorydesname = "";
								}
							}
						}
						i = i + count + 1;
					}
					else
						i = i + 1;
				}
				int process = 5;
				// The lock moves from the old PID to the copy. The old lock is left alone when
				// this form never held one.
				if (flagclosed == false)
				{
					// Tag still holds the original's PID at this point.
					int pdiagid = Convert.ToInt32(this.Tag.ToString());
					if (Settings.Default.Database == "AccessDB")
					{
						OleDbCommand cmd = con.deletelock(pdiagid, process);
						cmd.ExecuteNonQuery();
						con.CloseConnection();
					}
					else if (Settings.Default.Database == "SqlDB")
					{
						SqlCommand cmd = sqlcon.deletelock(pdiagid, process);
						cmd.ExecuteNonQuery();
						sqlcon.CloseConnection();
					}
				}
				txt_pdiagramname.Text = Diagramname;
				this.Text = "Parameter Diagram - " + ReplaceUnderscore_SingleQuotes(Diagramname);
				// From here on, the form edits the copy: its PID is in Tag, and a lock for this
				// user is added for it.
				this.Tag = pid.ToString();
				DateTime date = System.DateTime.Now;
				string username = Environment.UserName;
				if (Settings.Default.Database == "AccessDB")
				{
					OleDbCommand cmd = con.InsertLockentry(Convert.ToInt32(this.Tag), process, Settings.Default.UserID, date.ToString(), username);
					cmd.ExecuteNonQuery();
					con.CloseConnection();
				}
				else if (Settings.Default.Database == "SqlDB")
				{
					SqlCommand cmd = sqlcon.InsertLockentry(Convert.ToInt32(this.Tag), process, Settings.Default.UserID, date.ToString(), username);
					cmd.ExecuteNonQuery();
					sqlcon.CloseConnection();
				}
				// Cleared so the copy can be saved and its lock released on close, even when the
				// original was opened read-only.
				flagclosed = false;
				lockedpdiag = false;
			}
		}

		private void btn_removeimage_Click(object sender, EventArgs e)
		{
			if (pb_pdiagarmimage.Image != null) pb_pdiagarmimage.Image = null;
			imagebyte = null;
		}
		#region "Stimulsoft related settings"
		/// <summary>
		/// Formats the report's header cell with centred text, a height of 0.65 and the given
		/// width.
		/// </summary>
		private void setheader(StiTableCell headerCell, string headertext, double cellwidth)
		{
			headerCell.Text.Value = headertext;
			headerCell.Height = 0.65;
			headerCell.HorAlignment = StiTextHorAlignment.Center;
			headerCell.VertAlignment = StiVertAlignment.Center;
			headerCell.Width = cellwidth;
			headerCell.Font = new Font("Microsoft Sans Serif", 9.0F);
		}
		#endregion
		#region "Updating the grid data with global values and logs(in Access and MsSql)"
		private void grid1_EditRow(object Sender, FlexCell.Grid.EditRowEventArgs e)
		{
			int pdiagramrow = grid1.ActiveCell.Row;
			string pdiagramfactors = grid1.Cell(pdiagramrow, 1).Text;
		}
		private void grid1_EnterRow(object Sender, FlexCell.Grid.EnterRowEventArgs e)
		{
			int pdiagramrow = grid1.ActiveCell.Row;
			string pdiagramfactors = grid1.Cell(pdiagramrow, 1).Text;
			// Captures fixed headings so grid1_LeaveCell can restore them.
			if ((pdiagramfactors == "Inputs") || (pdiagramfactors == "Error States") || (pdiagramfactors == "Outputs") || (pdiagramfactors == "Control Factors") || (pdiagramfactors == "Noise Factors") || (pdiagramfactors == "P-Diagram Factors"))
				globalvalue = pdiagramfactors;
		}

		private void grid1_KeyDown(object Sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
			{
				int pdiagramrow = grid1.ActiveCell.Row;
				string pdiagramfactors = grid1.Cell(pdiagramrow, 1).Text;
				if ((pdiagramfactors == "Inputs") || (pdiagramfactors == "Error States") || (pdiagramfactors == "Outputs") || (pdiagramfactors == "Control Factors") || (pdiagramfactors == "Noise Factors"))
					globalvalue = pdiagramfactors;
			}
			// Opens the context menu from the keyboard, with the same enable rules as
			// grid1_MouseDown, placed beside the active cell.
			if (e.KeyCode == Keys.Apps)
			{
				int currentrow = grid1.ActiveCell.Row;
				// The strip is not attached here; it is shown directly at the active cell at the
				// end.
				this.grid1.ContextMenuStrip = null;
				Cell cell;
				cell = grid1.ActiveCell;
				Rectangle rectangle = grid1.ActiveCell.Bounds;
				if (cell == null)
					return;
				if (cell.Row < m_Row || cell.Col != m_Col)
					return;
				this.grid1.Range(cell.Row, cell.Col, cell.Row, cell.Col).SelectCells();
				Node node = m_Tree.FindNode(cell.Row - m_Row + 2);
				if (node == null)
					return;
				if (node.ChildrenCount > 0)
				{
					if (node.Expanded == true)
					{
						mnuExpand.Enabled = false;
						mnuCollapse.Enabled = true;
					}
					else
					{
						mnuExpand.Enabled = true;
						mnuCollapse.Enabled = false;
					}
				}
				else
				{
					mnuExpand.Enabled = false;
					mnuCollapse.Enabled = false;
				}
				if (node.Level == 1)
				{
					mnuRemove.Enabled = false;
					mnuLevelDown.Enabled = false;
				}
				else
				{
					mnuRemove.Enabled = true;
					if (node.PrevNode == null)
						mnuLevelDown.Enabled = false;
					else
						mnuLevelDown.Enabled = true;
				}
				if (node.Level <= 2)
					mnuLevelUp.Enabled = false;
				else
					mnuLevelUp.Enabled = true;
				if (node.PrevNode == null)
					mnuMoveUp.Enabled = false;
				else
				{
					if (node.Level > 1)
						mnuMoveUp.Enabled = true;
					else
						mnuMoveUp.Enabled = false;
				}
				if (node.NextNode == null)
					mnuMoveDown.Enabled = false;
				else
				{
					if (node.Level > 1)
						mnuMoveDown.Enabled = true;
					else
						mnuMoveDown.Enabled = false;
				}
				int pdiagramrow = grid1.ActiveCell.Row;
				string pdiagramfactors = grid1.Cell(pdiagramrow, 1).Text;
				if (pdiagramfactors.Equals("P-Diagram Factor's"))
				{
					mnuAdd.Visible = false;
				}
				else
				{
					mnuAdd.Visible = true;
				}
				bool fixedelement = false;
				bool fixedelement1 = false;
				string[] fixedelements = { "Inputs", "Error States", "Outputs", "Control Factors", "Noise Factors" };
				string[] fixedelements1 = { "Input", "Output", "Error State", "Control Factor", "Noise Factor" };
				for (int i = 0; i < fixedelements1.Length; i++)
				{
					if (pdiagramfactors.Equals(fixedelements1[i]))
					{
						fixedelement1 = true;
						break;
					}
				}
				if (fixedelement1.Equals(true))
					mnuAdd.Text = "Add Category";
				else
					mnuAdd.Text = "Add Description";
				for (int i = 0; i < fixedelements.Length; i++)
				{
					if (pdiagramfactors.Equals(fixedelements[i]))
					{
						fixedelement = true;
						break;
					}
				}
				if (fixedelement)
				{
					mnuRemove.Visible = false;
				}
				else
				{
					mnuRemove.Visible = true;
				}
				Node nodetoadd = m_Tree.FindNode(grid1.ActiveCell.Row + 1);
				int leaveid = nodetoadd.Level;
				if (leaveid > 3)
					mnuAdd.Visible = false;
				// Opens 35 px right of and 10 px below the active cell's top-left corner.
				this.ContextMenuStrip1.Show(grid1, rectangle.X + 35, rectangle.Y + 10);
			}
		}
		#endregion
		/// <summary>
		/// Single quotes are stored as a double underscore, so "O'Ring" becomes "O__Ring". The
		/// reverse turns every "__" back into a quote, so text typed with a double underscore comes
		/// back with a quote.
		/// </summary>
		public string ReplaceSingleQuotes_Underscore(string value)
		{
			return value.Replace("'", "__");
		}

		public string ReplaceUnderscore_SingleQuotes(string value)
		{
			return value.Replace("__", "'");
		}
		private void btn_enlarge_Click(object sender, EventArgs e)
		{
			frmEnlargeImage enlargeimgfrm = new frmEnlargeImage();
			// The enlarge form receives the picture box's own image object; no copy is made.
			enlargeimgfrm.MdiParent = Form.ActiveForm;
			enlargeimgfrm.bitmap = (Bitmap)pb_pdiagarmimage.Image;
			enlargeimgfrm.pb_viewimage.Image = pb_pdiagarmimage.Image;
			enlargeimgfrm.Show();
		}

		private void frmPDiagram_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Prompts only while this form holds a lock: a stored diagram that was not opened
			// read-only and whose lock no close button has released.
			if (flagclosed == false && opennewflag)
			{
				#region"Opened fmea transaction table Access"
				MemoryStream image = new MemoryStream();
				int process = 5;//pdiag
				int pdiagid = Convert.ToInt32(this.Tag.ToString());
				#endregion

				// Yes saves, then releases the lock. No releases it without saving. Cancel keeps
				// both the form and the lock.
				switch (MessageBox.Show("Do you want to save the changes?", "P-diagram", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
				{
					case DialogResult.Yes:
						flagsaveandclose = false;
						// Save runs with the closing event's arguments. flagsaveandclose is
						// cleared first, so only this save's result counts.
						btn_SavePDiagram_Click(sender, e);
						// A save that stopped keeps the form open with its lock and the edits.
						if (flagsaveandclose) { e.Cancel = true; break; }
						if (Settings.Default.Database == "AccessDB")
						{
							OleDbCommand cmd = con.deletelock(pdiagid, process);
							cmd.ExecuteNonQuery();
							con.CloseConnection();
						}
						else if (Settings.Default.Database == "SqlDB")
						{
							SqlCommand cmd = sqlcon.deletelock(pdiagid, process);
							cmd.ExecuteNonQuery();
							sqlcon.CloseConnection();
						}
						break;

					// No deletes the lock and lets the form close, dropping the unsaved edits.
					case DialogResult.No:
						if (Settings.Default.Database == "AccessDB")
						{
							OleDbCommand cmd = con.deletelock(pdiagid, process);
							cmd.ExecuteNonQuery();
							con.CloseConnection();
						}
						else if (Settings.Default.Database == "SqlDB")
						{
							SqlCommand cmd = sqlcon.deletelock(pdiagid, process);
							cmd.ExecuteNonQuery();
							sqlcon.CloseConnection();
						}
						break;

					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
			}

		}

		#region "Tree view component declaration"
		private System.ComponentModel.IContainer components = null;
		private FlexCell.Grid grid1;
		internal System.Windows.Forms.ContextMenuStrip ContextMenuStrip1;
		internal System.Windows.Forms.ToolStripMenuItem mnuExpand;
		internal System.Windows.Forms.ToolStripMenuItem mnuCollapse;
		internal System.Windows.Forms.ToolStripSeparator ToolStripMenuItem1;
		internal System.Windows.Forms.ToolStripMenuItem mnuAdd;
		internal System.Windows.Forms.ToolStripMenuItem mnuRemove;
		internal System.Windows.Forms.ToolStripSeparator ToolStripMenuItem2;
		internal System.Windows.Forms.ToolStripMenuItem mnuLevelUp;
		internal System.Windows.Forms.ToolStripMenuItem mnuLevelDown;
		internal System.Windows.Forms.ToolStripSeparator ToolStripMenuItem3;
		internal System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
		internal System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
		private System.Windows.Forms.PictureBox pb_pdiagarmimage;
		private System.Windows.Forms.Panel pnl_bottom;
		public System.Windows.Forms.Button btn_SavePDiagram;
		private System.Windows.Forms.Panel pnl_left;
		private System.Windows.Forms.TextBox txt_pdiagramname;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnl_right;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cb_priviledge;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btn_report;
		private System.Windows.Forms.Button btn_SaveandClose;
		private System.Windows.Forms.Button btn_Closewithoutsaving;
		public System.Windows.Forms.Button btn_SaveAs;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Button btn_removeimage;
		private System.Windows.Forms.Button btn_browsefile;
		private System.Windows.Forms.Button btn_enlarge;
		/// <summary>
		/// Hidden root of the tree. FindNode numbers the nodes so that grid row r is node r - m_Row
		/// + 2.
		/// </summary>
		private Node m_Tree;
		/// <summary>
		/// First grid row that belongs to the tree, set to 1 in both load paths.
		/// </summary>
		private int m_Row;
		/// <summary>
		/// The only column painted and hit-tested as a tree.
		/// </summary>
		private int m_Col;
		/// <summary>
		/// Reused by grid1_OwnerDrawCell for the cell being painted.
		/// </summary>
		private FlexCell.Cell cell;       
		#endregion
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMEAWindows.frmPDiagram));
			this.grid1 = new FlexCell.Grid();
			this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuExpand = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCollapse = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuLevelUp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLevelDown = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
			this.pb_pdiagarmimage = new System.Windows.Forms.PictureBox();
			this.pnl_bottom = new System.Windows.Forms.Panel();
			this.btn_SaveAs = new System.Windows.Forms.Button();
			this.btn_SaveandClose = new System.Windows.Forms.Button();
			this.btn_Closewithoutsaving = new System.Windows.Forms.Button();
			this.btn_report = new System.Windows.Forms.Button();
			this.btn_SavePDiagram = new System.Windows.Forms.Button();
			this.pnl_left = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.btn_enlarge = new System.Windows.Forms.Button();
			this.btn_removeimage = new System.Windows.Forms.Button();
			this.btn_browsefile = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_pdiagramname = new System.Windows.Forms.TextBox();
			this.cb_priviledge = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.pnl_right = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.ContextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_pdiagarmimage)).BeginInit();
			this.pnl_bottom.SuspendLayout();
			this.pnl_left.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.pnl_right.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// grid1
			// 
			this.grid1.BackColorFixed = System.Drawing.Color.LightGray;
			this.grid1.BackColorFixedSel = System.Drawing.Color.LightGray;
			this.grid1.BorderStyle = FlexCell.BorderStyleEnum.FixedSingle;
			this.grid1.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid1.CheckedImage")));
			this.grid1.DefaultFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.grid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.grid1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.grid1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.grid1.Location = new System.Drawing.Point(0, 0);
			this.grid1.Name = "grid1";
			this.grid1.Size = new System.Drawing.Size(509, 437);
			this.grid1.TabIndex = 4;
			this.grid1.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("grid1.UncheckedImage")));
			this.grid1.Click += new FlexCell.Grid.ClickEventHandler(this.grid1_Click);
			this.grid1.KeyDown += new FlexCell.Grid.KeyDownEventHandler(this.grid1_KeyDown);
			this.grid1.MouseDown += new FlexCell.Grid.MouseDownEventHandler(this.grid1_MouseDown);
			this.grid1.EditRow += new FlexCell.Grid.EditRowEventHandler(this.grid1_EditRow);
			this.grid1.EnterRow += new FlexCell.Grid.EnterRowEventHandler(this.grid1_EnterRow);
			this.grid1.LeaveCell += new FlexCell.Grid.LeaveCellEventHandler(this.grid1_LeaveCell);
			this.grid1.OwnerDrawCell += new FlexCell.Grid.OwnerDrawCellEventHandler(this.grid1_OwnerDrawCell);
			// 
			// ContextMenuStrip1
			// 
			this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExpand,
            this.mnuCollapse,
            this.ToolStripMenuItem1,
            this.mnuAdd,
            this.mnuRemove,
            this.ToolStripMenuItem2,
            this.mnuLevelUp,
            this.mnuLevelDown,
            this.ToolStripMenuItem3,
            this.mnuMoveUp,
            this.mnuMoveDown});
			this.ContextMenuStrip1.Name = "ContextMenuStrip1";
			this.ContextMenuStrip1.Size = new System.Drawing.Size(139, 198);
			// 
			// mnuExpand
			// 
			this.mnuExpand.Name = "mnuExpand";
			this.mnuExpand.Size = new System.Drawing.Size(138, 22);
			this.mnuExpand.Text = "Expand";
			this.mnuExpand.Click += new System.EventHandler(this.mnuExpand_Click);
			// 
			// mnuCollapse
			// 
			this.mnuCollapse.Name = "mnuCollapse";
			this.mnuCollapse.Size = new System.Drawing.Size(138, 22);
			this.mnuCollapse.Text = "Collapse";
			this.mnuCollapse.Click += new System.EventHandler(this.mnuCollapse_Click);
			// 
			// ToolStripMenuItem1
			// 
			this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
			this.ToolStripMenuItem1.Size = new System.Drawing.Size(135, 6);
			// 
			// mnuAdd
			// 
			this.mnuAdd.Name = "mnuAdd";
			this.mnuAdd.Size = new System.Drawing.Size(138, 22);
			this.mnuAdd.Text = "Add";
			this.mnuAdd.Click += new System.EventHandler(this.mnuAdd_Click);
			// 
			// mnuRemove
			// 
			this.mnuRemove.Name = "mnuRemove";
			this.mnuRemove.Size = new System.Drawing.Size(138, 22);
			this.mnuRemove.Text = "Remove";
			this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
			// 
			// ToolStripMenuItem2
			// 
			this.ToolStripMenuItem2.Name = "ToolStripMenuItem2";
			this.ToolStripMenuItem2.Size = new System.Drawing.Size(135, 6);
			// 
			// mnuLevelUp
			// 
			this.mnuLevelUp.Name = "mnuLevelUp";
			this.mnuLevelUp.Size = new System.Drawing.Size(138, 22);
			this.mnuLevelUp.Text = "Level Up";
			this.mnuLevelUp.Click += new System.EventHandler(this.mnuLevelUp_Click);
			// 
			// mnuLevelDown
			// 
			this.mnuLevelDown.Name = "mnuLevelDown";
			this.mnuLevelDown.Size = new System.Drawing.Size(138, 22);
			this.mnuLevelDown.Text = "Level Down";
			this.mnuLevelDown.Click += new System.EventHandler(this.mnuLevelDown_Click);
			// 
			// ToolStripMenuItem3
			// 
			this.ToolStripMenuItem3.Name = "ToolStripMenuItem3";
			this.ToolStripMenuItem3.Size = new System.Drawing.Size(135, 6);
			// 
			// mnuMoveUp
			// 
			this.mnuMoveUp.Name = "mnuMoveUp";
			this.mnuMoveUp.Size = new System.Drawing.Size(138, 22);
			this.mnuMoveUp.Text = "Move Up";
			this.mnuMoveUp.Click += new System.EventHandler(this.mnuMoveUp_Click);
			// 
			// mnuMoveDown
			// 
			this.mnuMoveDown.Name = "mnuMoveDown";
			this.mnuMoveDown.Size = new System.Drawing.Size(138, 22);
			this.mnuMoveDown.Text = "Move Down";
			this.mnuMoveDown.Click += new System.EventHandler(this.mnuMoveDown_Click);
			// 
			// pb_pdiagarmimage
			// 
			this.pb_pdiagarmimage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pb_pdiagarmimage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pb_pdiagarmimage.Location = new System.Drawing.Point(5, 5);
			this.pb_pdiagarmimage.Name = "pb_pdiagarmimage";
			this.pb_pdiagarmimage.Size = new System.Drawing.Size(496, 317);
			this.pb_pdiagarmimage.TabIndex = 5;
			this.pb_pdiagarmimage.TabStop = false;
			this.pb_pdiagarmimage.WaitOnLoad = true;
			this.pb_pdiagarmimage.Click += new System.EventHandler(this.pb_pdiagarmimage_Click);
			// 
			// pnl_bottom
			// 
			this.pnl_bottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnl_bottom.Controls.Add(this.btn_SaveAs);
			this.pnl_bottom.Controls.Add(this.btn_SaveandClose);
			this.pnl_bottom.Controls.Add(this.btn_Closewithoutsaving);
			this.pnl_bottom.Controls.Add(this.btn_report);
			this.pnl_bottom.Controls.Add(this.btn_SavePDiagram);
			this.pnl_bottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_bottom.Location = new System.Drawing.Point(3, 471);
			this.pnl_bottom.Name = "pnl_bottom";
			this.pnl_bottom.Size = new System.Drawing.Size(508, 30);
			this.pnl_bottom.TabIndex = 15;
			// 
			// btn_SaveAs
			// 
			this.btn_SaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SaveAs.Location = new System.Drawing.Point(210, 3);
			this.btn_SaveAs.Name = "btn_SaveAs";
			this.btn_SaveAs.Size = new System.Drawing.Size(60, 23);
			this.btn_SaveAs.TabIndex = 7;
			this.btn_SaveAs.Text = "Save &As";
			this.btn_SaveAs.UseVisualStyleBackColor = true;
			this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
			// 
			// btn_SaveandClose
			// 
			this.btn_SaveandClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SaveandClose.Location = new System.Drawing.Point(402, 3);
			this.btn_SaveandClose.Name = "btn_SaveandClose";
			this.btn_SaveandClose.Size = new System.Drawing.Size(102, 23);
			this.btn_SaveandClose.TabIndex = 9;
			this.btn_SaveandClose.Text = "&Save and Close";
			this.btn_SaveandClose.UseVisualStyleBackColor = true;
			this.btn_SaveandClose.Click += new System.EventHandler(this.btn_SaveandClose_Click);
			// 
			// btn_Closewithoutsaving
			// 
			this.btn_Closewithoutsaving.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Closewithoutsaving.Location = new System.Drawing.Point(276, 3);
			this.btn_Closewithoutsaving.Name = "btn_Closewithoutsaving";
			this.btn_Closewithoutsaving.Size = new System.Drawing.Size(120, 23);
			this.btn_Closewithoutsaving.TabIndex = 8;
			this.btn_Closewithoutsaving.Text = "&Close Without Saving ";
			this.btn_Closewithoutsaving.UseVisualStyleBackColor = true;
			this.btn_Closewithoutsaving.Click += new System.EventHandler(this.btn_Closewithoutsaving_Click);
			// 
			// btn_report
			// 
			this.btn_report.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_report.Location = new System.Drawing.Point(5, 3);
			this.btn_report.Name = "btn_report";
			this.btn_report.Size = new System.Drawing.Size(90, 23);
			this.btn_report.TabIndex = 5;
			this.btn_report.Text = "&Report";
			this.btn_report.UseVisualStyleBackColor = true;
			this.btn_report.Click += new System.EventHandler(this.btn_report_Click);
			// 
			// btn_SavePDiagram
			// 
			this.btn_SavePDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SavePDiagram.Location = new System.Drawing.Point(101, 3);
			this.btn_SavePDiagram.Name = "btn_SavePDiagram";
			this.btn_SavePDiagram.Size = new System.Drawing.Size(102, 23);
			this.btn_SavePDiagram.TabIndex = 6;
			this.btn_SavePDiagram.Text = "Save to &Database";
			this.btn_SavePDiagram.UseVisualStyleBackColor = true;
			this.btn_SavePDiagram.Click += new System.EventHandler(this.btn_SavePDiagram_Click);
			// 
			// pnl_left
			// 
			this.pnl_left.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnl_left.Controls.Add(this.panel5);
			this.pnl_left.Controls.Add(this.panel3);
			this.pnl_left.Controls.Add(this.panel2);
			this.pnl_left.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_left.Location = new System.Drawing.Point(3, 3);
			this.pnl_left.Name = "pnl_left";
			this.pnl_left.Size = new System.Drawing.Size(508, 462);
			this.pnl_left.TabIndex = 16;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.btn_enlarge);
			this.panel5.Controls.Add(this.btn_removeimage);
			this.panel5.Controls.Add(this.btn_browsefile);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(0, 426);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(506, 34);
			this.panel5.TabIndex = 19;
			// 
			// btn_enlarge
			// 
			this.btn_enlarge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_enlarge.Location = new System.Drawing.Point(240, 6);
			this.btn_enlarge.Name = "btn_enlarge";
			this.btn_enlarge.Size = new System.Drawing.Size(75, 23);
			this.btn_enlarge.TabIndex = 4;
			this.btn_enlarge.Text = "Enlarge";
			this.btn_enlarge.UseVisualStyleBackColor = true;
			this.btn_enlarge.Click += new System.EventHandler(this.btn_enlarge_Click);
			// 
			// btn_removeimage
			// 
			this.btn_removeimage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_removeimage.Location = new System.Drawing.Point(321, 6);
			this.btn_removeimage.Name = "btn_removeimage";
			this.btn_removeimage.Size = new System.Drawing.Size(91, 23);
			this.btn_removeimage.TabIndex = 2;
			this.btn_removeimage.Text = "Remove &Image";
			this.btn_removeimage.UseVisualStyleBackColor = true;
			this.btn_removeimage.Click += new System.EventHandler(this.btn_removeimage_Click);
			// 
			// btn_browsefile
			// 
			this.btn_browsefile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_browsefile.Location = new System.Drawing.Point(418, 6);
			this.btn_browsefile.Name = "btn_browsefile";
			this.btn_browsefile.Size = new System.Drawing.Size(83, 23);
			this.btn_browsefile.TabIndex = 3;
			this.btn_browsefile.Text = "&Load Image";
			this.btn_browsefile.UseVisualStyleBackColor = true;
			this.btn_browsefile.Click += new System.EventHandler(this.btn_browsefile_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.pb_pdiagarmimage);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 98);
			this.panel3.Name = "panel3";
			this.panel3.Padding = new System.Windows.Forms.Padding(5, 5, 5, 40);
			this.panel3.Size = new System.Drawing.Size(506, 362);
			this.panel3.TabIndex = 18;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txt_pdiagramname);
			this.panel2.Controls.Add(this.cb_priviledge);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(506, 98);
			this.panel2.TabIndex = 17;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 26);
			this.label1.TabIndex = 11;
			this.label1.Text = "P-Diagram \r\nName : ";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 13);
			this.label3.TabIndex = 12;
			this.label3.Text = "Privilege : ";
			// 
			// txt_pdiagramname
			// 
			this.txt_pdiagramname.Location = new System.Drawing.Point(80, 10);
			this.txt_pdiagramname.Multiline = true;
			this.txt_pdiagramname.Name = "txt_pdiagramname";
			this.txt_pdiagramname.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txt_pdiagramname.Size = new System.Drawing.Size(241, 29);
			this.txt_pdiagramname.TabIndex = 0;
			// 
			// cb_priviledge
			// 
			this.cb_priviledge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_priviledge.FormattingEnabled = true;
			this.cb_priviledge.Items.AddRange(new object[] {
            "Owner can edit",
            "All can edit"});
			this.cb_priviledge.Location = new System.Drawing.Point(80, 48);
			this.cb_priviledge.Name = "cb_priviledge";
			this.cb_priviledge.Size = new System.Drawing.Size(121, 21);
			this.cb_priviledge.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 85);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(97, 13);
			this.label4.TabIndex = 13;
			this.label4.Text = "P-Diagram Image : ";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.label7.ForeColor = System.Drawing.Color.Red;
			this.label7.Location = new System.Drawing.Point(202, 49);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(15, 20);
			this.label7.TabIndex = 16;
			this.label7.Text = "*";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.label5.ForeColor = System.Drawing.Color.Red;
			this.label5.Location = new System.Drawing.Point(322, 11);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(15, 20);
			this.label5.TabIndex = 14;
			this.label5.Text = "*";
			// 
			// pnl_right
			// 
			this.pnl_right.Controls.Add(this.panel1);
			this.pnl_right.Controls.Add(this.panel4);
			this.pnl_right.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_right.Location = new System.Drawing.Point(517, 3);
			this.pnl_right.Name = "pnl_right";
			this.pnl_right.Size = new System.Drawing.Size(509, 462);
			this.pnl_right.TabIndex = 20;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.grid1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(509, 437);
			this.panel1.TabIndex = 22;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.label2);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(0, 437);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(509, 25);
			this.panel4.TabIndex = 24;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.RoyalBlue;
			this.label2.Location = new System.Drawing.Point(6, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(273, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Note : Right click the tree to add and manage the nodes";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.pnl_bottom, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.pnl_left, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.pnl_right, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1029, 504);
			this.tableLayoutPanel1.TabIndex = 9;
			// 
			// frmPDiagram
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoSize = true;
			this.BackColor = System.Drawing.SystemColors.Menu;
			this.ClientSize = new System.Drawing.Size(1029, 504);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmPDiagram";
			this.ShowInTaskbar = false;
			this.Text = "Parameter Diagram";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPDiagram_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ContextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pb_pdiagarmimage)).EndInit();
			this.pnl_bottom.ResumeLayout(false);
			this.pnl_left.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.pnl_right.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void pb_pdiagarmimage_Click(object sender, EventArgs e)
		{
			string fname = pb_pdiagarmimage.ToString();
		}

	}
}
