/*
 * Event handlers on the home page that start a new process FMEA and manage P-diagram and FTA
 * records. Most handlers branch on the Database setting. They run the same steps through the OLE
 * DB connection con for "AccessDB" or the SQL Server connection sqlcon for "SqlDB", calling
 * CloseConnection after each executed command. The new-FMEA handler saves the header, core team,
 * edit privilege and custom field values in that order, all keyed by the ID it stores in
 * Properties.Settings.Default.FmeaID, and then opens the FMEA tree on that ID. The P-diagram
 * handlers open, create, delete, search and list diagrams in dgv_DFMEApdiag, and rebuild the grid
 * from the full master list after a delete or search. The open handlers reuse an MDI child that
 * already shows the same record instead of creating a second window.
 */
using System;
using System.Windows.Forms;

namespace FMEAWindows
{
	public partial class frmHomePage : System.Windows.Forms.Form
	{
		//Following function takes care of clicking on SSI_FileNew Event
		//in HomePage
		//It opens up a new form that displays Create New FMEA Option
		public void rbtn_newprocessfmea_Click(object sender, System.EventArgs e)
		{
			// NewFMEAFlag stays true until the records are written. Both database branches set it
			// back to false after the core team is stored, so it remains true if the dialog is
			// cancelled or the save throws before that point.
			NewFMEAFlag = true;
			frmNewFMEA frm = new frmNewFMEA(IscloudLogin);
			frm.Text = "New Process FMEA";
			frm.txtFmeaType.Text = "Process FMEA";
			frm.lblDesignResp.Text = "Process Responsibility : ";
			frm.lblSystemName.Text = "Item : ";
			frm.txtFmeaType.ReadOnly = true;
			// Edit privilege defaults to the third item, which becomes priv 2 when the selection
			// is read back after saving.
			frm.cmbEditPriviledge.SelectedItem = frm.cmbEditPriviledge.Items[2];
			// Cleared so no earlier FMEA ID remains in the setting while the new record is being
			// created.
			Properties.Settings.Default.FmeaID = "";

			// The loop shows the same dialog instance again, with the user's entries still in it,
			// only when a required field is blank. Every other path, including Cancel, a
			// successful save and a caught exception, reaches the break at the end and leaves.
			while(true)
			{
			DialogResult dr_res = DialogResult.None;
			dr_res = frm.ShowDialog();

			try
			{
				if(dr_res == DialogResult.OK)
				{
					// Required text fields are the FMEA number, the design responsibility (read
					// from a static text box on frmNewFMEA) and prepared-by; a blank one shows the
					// error and goes back to the dialog.
					if(frm.txtFmeaNo.Text == "" || frm.dtpFmeaDate.Value == null || frm.dtpKeyDate.Value == null || frmNewFMEA.txtDesignResp.Text == "" || frm.txtPrepBy.Text == "")
					{
						MessageBox.Show("Fields marked * should not be blank...", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
						continue;
					}

					// Free-text values pass through ReplaceSingleQuotes_Underscore before they
					// reach the database. The listing handlers further down apply
					// ReplaceUnderscore_SingleQuotes to names read back for display.
					string fmeaNo = ReplaceSingleQuotes_Underscore(frm.txtFmeaNo.Text.ToString());
					string fmeaDesc = ReplaceSingleQuotes_Underscore(frm.txtFmeaDesc.Text.ToString());
					string processName = ReplaceSingleQuotes_Underscore(frm.txtSystemName.Text.ToString());
					string mypno = ReplaceSingleQuotes_Underscore(frm.txtMYP.Text.ToString());
					// release stays an empty string if neither radio button is checked.
					string release = "";
					if(frm.rdbReleased.Checked == true)
						release = "Released";
					else if(frm.rdbNotReleased.Checked == true)
						release = "Not Released";

					if(Properties.Settings.Default.Database == "AccessDB")
					{
						// The ID is read before the header insert and incremented, giving an
						// expected ID that is compared with a second read after the insert. For
						// example, a first read of 7 gives 8. If the second read returns 8, that
						// value is stored; if it returns 9, 9 is stored instead.
						int fmeaID = con.readNewFmeaID();
						fmeaID++;

						//Inserting the Headers Entered & Selected by the User before going into the
						//Analysis Table!
						con.insertHeadersDetails(fmeaNo, fmeaDesc, frm.txtFmeaType.Text, processName, frm.dtpFmeaDate.Value, frm.dtpKeyDate.Value, frmNewFMEA.txtDesignResp.Text, frm.txtPrepBy.Text, mypno, release);
						con.CloseConnection();

						// FmeaID is cleared and then set from the comparison below. Every later
						// insert in this branch parses it back with int.Parse, so it must hold a
						// number by then.
						Properties.Settings.Default.FmeaID = "";
						//Reading the new FMEAID So that it can be used in insertQueries
						int fmeaID1 = con.readNewFmeaID();
						if(fmeaID != fmeaID1)
							Properties.Settings.Default.FmeaID = fmeaID1.ToString();
						else
							Properties.Settings.Default.FmeaID = fmeaID.ToString();
						con.CloseConnection();

						//Deleting the Core Team for the FMEAID, if there is any
                        System.Data.OleDb.OleDbCommand Command1 = con.deleteCoreTeam(int.Parse(Properties.Settings.Default.FmeaID));
						// Existing core team rows for this ID are removed first, so the members
						// inserted next are not added alongside rows already stored under the same
						// ID.
						Command1.ExecuteNonQuery();
						con.CloseConnection();
						//Inserting the Core Team Member(s), Chosen by the User, before going into the
						//Analysis Table!
							for(int i = 0; i < frmNewFMEA.UserID.Length; i++)
							{
								// Inserts one row per entry of the static frmNewFMEA.UserID array,
								// each parsed to int and stored with the code "O"; an empty array
								// inserts no members.
								System.Data.OleDb.OleDbCommand Command2 = con.insertCoreTeam(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(frmNewFMEA.UserID[i]), "O");
								Command2.ExecuteNonQuery();
								con.CloseConnection();
							}

						//Raising the flag for existence of FMEA in the File
						NewFMEAFlag = false;
						
						// PriviViewOnly is cleared here and again just before the tree form opens.
						Properties.Settings.Default.PriviViewOnly = false;

						// Maps the combo position to a privilege number: item 0 gives 0, item 1
						// gives 1 and item 2 gives 2. The value stays 2 if the selection matches
						// none of them.
						int priv = 2;
						if(frm.cmbEditPriviledge.SelectedItem == frm.cmbEditPriviledge.Items[0])
							priv = 0;
						else if(frm.cmbEditPriviledge.SelectedItem == frm.cmbEditPriviledge.Items[1])
							priv = 1;
						else if(frm.cmbEditPriviledge.SelectedItem == frm.cmbEditPriviledge.Items[2])
							priv = 2;

						System.Data.OleDb.OleDbCommand Command4 = con.insertEditPriviledgeDetails(int.Parse(Properties.Settings.Default.FmeaID), priv);
						Command4.ExecuteNonQuery();
						con.CloseConnection();

						// Only rows whose colCustomFieldValues cell holds a non-empty value are
						// saved. The row's Tag carries the custom field's numeric ID and is parsed
						// with int.Parse, so a row without a numeric Tag throws into the catch
						// below.
						for(int i = 0; i < frm.dgvCustomFieldValues.Rows.Count; i++)
						{
							if(frm.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value != null && frm.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString() != "")
							{
								System.Data.OleDb.OleDbCommand Command5 = con.insertCustomFieldValues(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(frm.dgvCustomFieldValues.Rows[i].Tag.ToString()), ReplaceSingleQuotes_Underscore(frm.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString()));
								Command5.ExecuteNonQuery();
								con.CloseConnection();
							}
						}
					}
					else if(Properties.Settings.Default.Database == "SqlDB")
					{
						// Runs the same sequence as the AccessDB branch through sqlcon and
						// SqlCommand objects: header insert, ID check, core team replacement,
						// privilege, then custom field values.
						int fmeaID = sqlcon.readNewFmeaID();
						fmeaID++;
                        
						//Inserting the Headers Entered & Selected by the User before going into the
						//Analysis Table!
						sqlcon.insertHeadersDetails(fmeaNo, fmeaDesc, frm.txtFmeaType.Text, processName, frm.dtpFmeaDate.Value, frm.dtpKeyDate.Value, frmNewFMEA.txtDesignResp.Text, frm.txtPrepBy.Text, mypno, release);
						sqlcon.CloseConnection();
                        
						Properties.Settings.Default.FmeaID = "";
						//Reading the new FMEAID So that it can be used in insertQueries
						int fmeaID1 = sqlcon.readNewFmeaID();
						if(fmeaID != fmeaID1)
							Properties.Settings.Default.FmeaID = fmeaID1.ToString();
						else
							Properties.Settings.Default.FmeaID = fmeaID.ToString();
						sqlcon.CloseConnection();

						//Deleting the Core Team for the FMEAID, if there is any
						System.Data.SqlClient.SqlCommand Command1 = sqlcon.deleteCoreTeam(int.Parse(Properties.Settings.Default.FmeaID));
						Command1.ExecuteNonQuery();
						sqlcon.CloseConnection();
						

							for(int i = 0; i < frmNewFMEA.UserID.Length; i++)
							{
								System.Data.SqlClient.SqlCommand Command2 = sqlcon.insertCoreTeam(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(frmNewFMEA.UserID[i]), "O");
								Command2.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}

						NewFMEAFlag = false;
						Properties.Settings.Default.PriviViewOnly = false;

						int priv = 2;
						if(frm.cmbEditPriviledge.SelectedItem == frm.cmbEditPriviledge.Items[0])
							priv = 0;
						else if(frm.cmbEditPriviledge.SelectedItem == frm.cmbEditPriviledge.Items[1])
							priv = 1;
						else if(frm.cmbEditPriviledge.SelectedItem == frm.cmbEditPriviledge.Items[2])
							priv = 2;

						System.Data.SqlClient.SqlCommand Command4 = sqlcon.insertEditPriviledgeDetails(int.Parse(Properties.Settings.Default.FmeaID), priv);
						Command4.ExecuteNonQuery();
						sqlcon.CloseConnection();

						for(int i = 0; i < frm.dgvCustomFieldValues.Rows.Count; i++)
						{
							if(frm.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value != null && frm.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString() != "")
							{
								System.Data.SqlClient.SqlCommand Command5 = sqlcon.insertCustomFieldValues(int.Parse(Properties.Settings.Default.FmeaID), int.Parse(frm.dgvCustomFieldValues.Rows[i].Tag.ToString()), ReplaceSingleQuotes_Underscore(frm.dgvCustomFieldValues.Rows[i].Cells["colCustomFieldValues"].Value.ToString()));
								Command5.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
						}
					}

					// Runs after either branch. If Database matched neither branch, FmeaID is
					// still the empty string, so int.Parse throws and the catch reports a save
					// failure.
					Properties.Settings.Default.NewFMEA = true;
					string message = "You have an Edit Privilege to this FMEA.";
					// The tree form receives the new ID both as FMEAID and as its Tag, together
					// with a message telling the user they hold edit privilege.
					frmFMEATree frm3 = new frmFMEATree(this.IscloudLogin);
					frm3.FMEAID = int.Parse(Properties.Settings.Default.FmeaID);
					frm3.Tag = int.Parse(Properties.Settings.Default.FmeaID);
					frm3.message = message;

					// The currently active form becomes the MDI parent, and the child is docked to
					// fill it after it is shown.
					frm3.MdiParent = Form.ActiveForm;
					Properties.Settings.Default.chkvieworeditclick = false;
					Properties.Settings.Default.PriviViewOnly = false;

					frm3.Show();
					frm3.BringToFront();
					frm3.Dock = DockStyle.Fill;
				}
			}
			catch(Exception)
			{
				// Any exception from saving or from opening the tree is reported with one generic
				// message, and the loop still exits through the break that follows.
				MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			break;
		}
		}

		private void btn_OpenExistingPDiagram_Click(object sender, System.EventArgs e)
		{
			// Does nothing when the grid has no rows.
			if(dgv_DFMEApdiag.Rows.Count > 0)
			{
				// cnt is set to 1 here before an existing diagram form is created.
				// btn_NewPdiagram_Click and btn_NewFTA_Click set it to 2 instead.
				Properties.Settings.Default.cnt = 1;
				FMEAWindows.frmPDiagram frm = new FMEAWindows.frmPDiagram(this.IscloudLogin);
				// The selected name goes into the static frmPDiagram.pdiagramname. The diagram ID
				// returned by getPID for that name goes into the new form's Tag.
				frmPDiagram.pdiagramname = dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString();
				if(Properties.Settings.Default.Database == "AccessDB")
					frm.Tag = con.getPID(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()));
				else if(Properties.Settings.Default.Database == "SqlDB")
					frm.Tag = sqlcon.getPID(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()));
				// Open MDI children are scanned before the new form is shown. A frmPDiagram whose
				// Tag converts to the same integer is maximized, and the new instance is never
				// shown.
				Form[] frms = MdiParent.MdiChildren;

				foreach(Form f2 in frms)
				{
					if(f2.Name == "frmPDiagram")
					{
						if(f2.Tag != null)
						{
							if(Convert.ToInt32(frm.Tag.ToString()) == Convert.ToInt32(f2.Tag.ToString()))
							{
								f2.WindowState = FormWindowState.Maximized;
								return;
							}
						}
					}
				}
				frm.MdiParent = Form.ActiveForm;			
				frm.Show();
			}
		}

		private void btn_NewPdiagram_Click(object sender, System.EventArgs e)
		{
			Properties.Settings.Default.cnt = 2;
			FMEAWindows.frmPDiagram frm = new FMEAWindows.frmPDiagram(this.IscloudLogin);
			frm.MdiParent = Form.ActiveForm;
			frm.Show();
		}

		private void btn_deleteDFMEApdiag_Click(object sender, System.EventArgs e)
		{
			// Does nothing when the grid has no rows.
			if(dgv_DFMEApdiag.Rows.Count > 0)
			{
				int PID=0;
				int pdiagcnt=0;
				// PID identifies the selected diagram. pdiagcnt, from getPdiagLinkage, chooses the
				// confirmation path: above zero means the diagram is linked to FMEAs.
				if(Properties.Settings.Default.Database == "AccessDB")
				{
					PID = con.getPID(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()));
					pdiagcnt = con.getPdiagLinkage(PID);
				}
				else if(Properties.Settings.Default.Database == "SqlDB")
				{
					PID = sqlcon.getPID(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()));
					pdiagcnt = sqlcon.getPdiagLinkage(PID);
				}
				
				// count becomes 1 on the linked-warning path, which skips the plain confirmation
				// further down. On the plain path it starts at 0 and serves as the row index while
				// the grid is rebuilt.
				int choice1=0;
				int count=0;
				int k=0;
				int userid=0;
				
				// When the master record's Priviledge is 0, only the user whose ID is stored on
				// that record may delete; any other user is warned and the handler returns. Other
				// privilege values, or no master row at all, let deletion continue.
				if(Properties.Settings.Default.Database == "AccessDB")
				{
					System.Data.OleDb.OleDbDataReader pdiag = con.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()));
					if(pdiag.Read() == true)
					{	
						int priv = -1;
						int user = 0;
						priv = Convert.ToInt32(pdiag["Priviledge"].ToString());
						user = Convert.ToInt32(pdiag["UserID"].ToString());
						if(priv == 0)
						{
							if(user != Properties.Settings.Default.UserID)
							{
								MessageBox.Show("You do not have suffient privileges to delete '" + dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								return;
							}
						}
					}
				}
				else if(Properties.Settings.Default.Database == "SqlDB")
				{
					System.Data.SqlClient.SqlDataReader pdiag = sqlcon.Read_PdiagramMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()));
					if(pdiag.Read() == true)
					{	
						int priv = -1;
						int user = 0;
						priv = Convert.ToInt32(pdiag["Priviledge"].ToString());
						user = Convert.ToInt32(pdiag["UserID"].ToString());
						if(priv == 0)
						{
							if(user != Properties.Settings.Default.UserID)
							{
								MessageBox.Show("You do not have suffient privileges to delete '" + dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString() + "'.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								return;
							}
						}
					}
					pdiag.Close();
				}

				if(pdiagcnt > 0)
				{
					count=1;
					// A linked diagram needs an explicit Yes. Answering No leaves choice1 at 0,
					// and because count is already 1, nothing is deleted.
					switch(MessageBox.Show("Warning this '" + dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()+ "' is linked to FMEAs\nDo you still want to delete it?","FMEA Executive",MessageBoxButtons.YesNo,MessageBoxIcon.Warning))
					{
						case DialogResult.Yes:
							choice1 = 1;
							break;
						case DialogResult.No:
							choice1 = 0;
							break;
					}
				}
				
				// On the linked path deletePdiag runs first, then deleteDataPDiagram and
				// deleteMasterPDiagram, all keyed by PID. The unlinked path below runs only the
				// last two.
				if(choice1 == 1)
				{
					if(Properties.Settings.Default.Database == "AccessDB")
					{
						System.Data.OleDb.OleDbCommand Command1 = con.deletePdiag(PID);
						Command1.ExecuteNonQuery();
						con.CloseConnection();
						
						System.Data.OleDb.OleDbCommand Command2 = con.deleteDataPDiagram(PID);
						Command2.ExecuteNonQuery();
						con.CloseConnection();

						System.Data.OleDb.OleDbCommand Command3 = con.deleteMasterPDiagram(PID);
						Command3.ExecuteNonQuery();
						con.CloseConnection();
						
						// After the row is removed, the grid is cleared and refilled from
						// Read_AllPdiagramMaster, with k as the row index starting at 0.
						dgv_DFMEApdiag.Rows.RemoveAt(dgv_DFMEApdiag.CurrentRow.Index);

						System.Data.OleDb.OleDbDataReader alldiag = con.Read_AllPdiagramMaster();

						dgv_DFMEApdiag.Rows.Clear();
						while(alldiag.Read() == true)
						{
							dgv_DFMEApdiag.Rows.Add();
							dgv_DFMEApdiag.Rows[k].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(alldiag["PDiagramName"].ToString());
							userid = Convert.ToInt32(alldiag["Creator"].ToString());
							dgv_DFMEApdiag.Rows[k].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(Convert.ToInt32(alldiag["UserID"].ToString())));
							k++;
						}
					}
					else if(Properties.Settings.Default.Database == "SqlDB")
					{
						System.Data.SqlClient.SqlCommand Command1 = sqlcon.deletePdiag(PID);
						Command1.ExecuteNonQuery();
						sqlcon.CloseConnection();
						
						System.Data.SqlClient.SqlCommand Command2 = sqlcon.deleteDataPDiagram(PID);
						Command2.ExecuteNonQuery();
						sqlcon.CloseConnection();

						System.Data.SqlClient.SqlCommand Command3 = sqlcon.deleteMasterPDiagram(PID);
						Command3.ExecuteNonQuery();
						sqlcon.CloseConnection();
						
						dgv_DFMEApdiag.Rows.RemoveAt(dgv_DFMEApdiag.CurrentRow.Index);

						System.Data.SqlClient.SqlDataReader alldiag = sqlcon.Read_AllPdiagramMaster();

						// The SQL reader is loaded into a DataTable, so every row has been read
						// before readDisplayName is called for each one. The AccessDB branches
						// call it while their reader is still being read.
						System.Data.DataTable allDiag = new System.Data.DataTable();
						allDiag.Load(alldiag);

						dgv_DFMEApdiag.Rows.Clear();
						foreach (System.Data.DataRow row in allDiag.Rows)
						{
							dgv_DFMEApdiag.Rows.Add();
							dgv_DFMEApdiag.Rows[k].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PDiagramName"].ToString());
							userid = Convert.ToInt32(row["Creator"].ToString());
							dgv_DFMEApdiag.Rows[k].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(Convert.ToInt32(row["UserID"].ToString())));
							k++;
						}
						alldiag.Close();
					}
				}
				// Reached only for an unlinked diagram, where count is still 0; here the plain
				// Yes/No confirmation alone decides deletion.
				if(count == 0)
				{
					switch(MessageBox.Show("Are you sure you want to delete '" + dgv_DFMEApdiag.SelectedRows[0].Cells["toolname"].Value.ToString()+ "'?","FMEA Executive",MessageBoxButtons.YesNo,MessageBoxIcon.Warning))
					{
						case DialogResult.Yes:
							if(Properties.Settings.Default.Database == "AccessDB")
							{
								System.Data.OleDb.OleDbCommand Command2 = con.deleteDataPDiagram(PID);
								Command2.ExecuteNonQuery();
								con.CloseConnection();

								System.Data.OleDb.OleDbCommand Command3 = con.deleteMasterPDiagram(PID);
								Command3.ExecuteNonQuery();
								con.CloseConnection();
								
								dgv_DFMEApdiag.Rows.RemoveAt(dgv_DFMEApdiag.CurrentRow.Index);

								System.Data.OleDb.OleDbDataReader alldiag = con.Read_AllPdiagramMaster();

								dgv_DFMEApdiag.Rows.Clear();
								while(alldiag.Read() == true)
								{
									dgv_DFMEApdiag.Rows.Add();
									dgv_DFMEApdiag.Rows[count].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(alldiag["PDiagramName"].ToString());
									userid = Convert.ToInt32(alldiag["Creator"].ToString());
									dgv_DFMEApdiag.Rows[count].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(Convert.ToInt32(alldiag["UserID"].ToString())));
									count++;
								}
							}
							else if(Properties.Settings.Default.Database == "SqlDB")
							{
								System.Data.SqlClient.SqlCommand Command2 = sqlcon.deleteDataPDiagram(PID);
								Command2.ExecuteNonQuery();
								sqlcon.CloseConnection();

								System.Data.SqlClient.SqlCommand Command3 = sqlcon.deleteMasterPDiagram(PID);
								Command3.ExecuteNonQuery();
								sqlcon.CloseConnection();
								
								dgv_DFMEApdiag.Rows.RemoveAt(dgv_DFMEApdiag.CurrentRow.Index);

								System.Data.SqlClient.SqlDataReader alldiag = sqlcon.Read_AllPdiagramMaster();

								System.Data.DataTable allDiag = new System.Data.DataTable();
								allDiag.Load(alldiag);

								dgv_DFMEApdiag.Rows.Clear();
								foreach (System.Data.DataRow row in allDiag.Rows)
								{
									dgv_DFMEApdiag.Rows.Add();
									dgv_DFMEApdiag.Rows[count].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PDiagramName"].ToString());
									userid = Convert.ToInt32(row["Creator"].ToString());
									dgv_DFMEApdiag.Rows[count].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(Convert.ToInt32(row["UserID"].ToString())));
									count++;
								}
							}
							break;
						case DialogResult.No:
							break;
								
					}
				}
			}
		}

		private void btn_DFMEApdiagfindnow_Click(object sender, System.EventArgs e)
		{
			// cnt counts only the matching rows, so it is always the index of the row just added
			// to the cleared grid.
			int cnt=0;
			int userid=0;
			
			if(Properties.Settings.Default.Database == "AccessDB")
			{
				System.Data.OleDb.OleDbDataReader alldiag = con.Read_AllPdiagramMaster();
                dgv_DFMEApdiag.Rows.Clear();
			
				while(alldiag.Read() == true)
				{
					// The filter uses String.Contains on the stored name. The match is
					// case-sensitive, and an empty search box matches every diagram.
					if(alldiag["PDiagramName"].ToString().Contains(txt_DFMEApdiagsearch.Text))
					{
						dgv_DFMEApdiag.Rows.Add();
						dgv_DFMEApdiag.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(alldiag["PDiagramName"].ToString());
						userid = Convert.ToInt32(alldiag["Creator"].ToString());
						dgv_DFMEApdiag.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
						cnt++;
					}
				}
			}
			else if(Properties.Settings.Default.Database == "SqlDB")
			{
				System.Data.SqlClient.SqlDataReader alldiag = sqlcon.Read_AllPdiagramMaster();

				System.Data.DataTable allDiag = new System.Data.DataTable();
				// Loading the rows first lets the reader be consumed before readDisplayName is
				// called for each match, as in the delete handler.
				allDiag.Load(alldiag);

                dgv_DFMEApdiag.Rows.Clear();
			
				foreach (System.Data.DataRow row in allDiag.Rows)
				{
					if(row["PDiagramName"].ToString().Contains(txt_DFMEApdiagsearch.Text))
					{
						dgv_DFMEApdiag.Rows.Add();
						dgv_DFMEApdiag.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PDiagramName"].ToString());
						userid = Convert.ToInt32(row["UserID"].ToString());
						dgv_DFMEApdiag.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
						cnt++;
					}
				}
				alldiag.Close();
			}
		}

		private void btn_DFMEApdiagshowall_Click(object sender, System.EventArgs e)
		{
			// Clearing the search box keeps it in step with the unfiltered list that follows. The
			// rest works like Find Now without the Contains test.
			txt_DFMEApdiagsearch.Text = "";
			int cnt=0;
			int userid=0;
			
			if(Properties.Settings.Default.Database == "AccessDB")
			{
				System.Data.OleDb.OleDbDataReader alldiag = con.Read_AllPdiagramMaster();
                dgv_DFMEApdiag.Rows.Clear();
			
				while(alldiag.Read() == true)
				{
					dgv_DFMEApdiag.Rows.Add();
					dgv_DFMEApdiag.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(alldiag["PDiagramName"].ToString());
					userid = Convert.ToInt32(alldiag["Creator"].ToString());
					dgv_DFMEApdiag.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
					cnt++;
				}
			}
			else if(Properties.Settings.Default.Database == "SqlDB")
			{
				System.Data.SqlClient.SqlDataReader alldiag = sqlcon.Read_AllPdiagramMaster();

				System.Data.DataTable allDiag = new System.Data.DataTable();
				allDiag.Load(alldiag);

                dgv_DFMEApdiag.Rows.Clear();
			
				foreach (System.Data.DataRow row in allDiag.Rows)
				{
					dgv_DFMEApdiag.Rows.Add();
					dgv_DFMEApdiag.Rows[cnt].Cells["toolname"].Value = ReplaceUnderscore_SingleQuotes(row["PDiagramName"].ToString());
					userid = Convert.ToInt32(row["UserID"].ToString());
					dgv_DFMEApdiag.Rows[cnt].Cells["preparedby"].Value = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
					cnt++;
				}
				alldiag.Close();
			}
		}

		private void txt_DFMEApdiagsearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Pressing Return in the search box runs Find Now. Marking the key handled stops the
			// text box from processing the Return any further.
			if(e.KeyChar == (char)Keys.Return)
			{
				btn_DFMEApdiagfindnow_Click(sender,e);
				e.Handled = true;
			}
		}
			
		private void btn_NewFTA_Click(object sender, System.EventArgs e)
		{
			// A new FTA starts with cnt 2, the same as a new P-diagram.
			Properties.Settings.Default.cnt = 2;
			FMEAWindows.frmFTA frm = new FMEAWindows.frmFTA(this.IscloudLogin);
			frm.MdiParent = Form.ActiveForm;
			frm.Show();
		}

		private void btn_OpenFTA_Click(object sender, System.EventArgs e)
		{
			if(dgv_DFMEAFTA.Rows.Count > 0)
			{
				Properties.Settings.Default.cnt = 1;
				FMEAWindows.frmFTA frm = new FMEAWindows.frmFTA(this.IscloudLogin);
				// FTAName is static on frmFTA. The Tag comes from Read_FEBMaster with istop set to
				// 1, and it must convert to an int because it is compared with Convert.ToInt32
				// against the Tags of open frmFTA windows.
				frmFTA.FTAName = dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString();
				int istop = 1;
				if(Properties.Settings.Default.Database == "AccessDB")
					frm.Tag = con.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), istop);
				else if(Properties.Settings.Default.Database == "SqlDB")
					frm.Tag = sqlcon.Read_FEBMaster(ReplaceSingleQuotes_Underscore(dgv_DFMEAFTA.SelectedRows[0].Cells["toolname"].Value.ToString()), istop);
				Form[] frms = MdiParent.MdiChildren;

				foreach(Form f2 in frms)
				{
					if(f2.Name == "frmFTA")
					{
						if(f2.Tag != null)
						{
							if(Convert.ToInt32(frm.Tag.ToString()) == Convert.ToInt32(f2.Tag.ToString()))
							{
								f2.WindowState = FormWindowState.Maximized;
								return;
							}
						}
					}
				}
				// openfileflag is set only when a new FTA window is actually shown, not when an
				// existing one is maximized and the handler returns.
				MDIFmea.openfileflag = true;
				frm.MdiParent = Form.ActiveForm;			
				frm.Show();
			}
		}
	}
}
