/*
 * Handles the button and keyboard actions of the effect-and-cause form. These are returning to the
 * FMEA tree, opening the database search, and keyboard shortcuts on the effect grid, the
 * cause/action grid and the attachment list. Before reopening the tree, the back button decides
 * whether the user may edit this FMEA. It reads the user's role, checks the lock rows for one
 * naming this FMEA, and either inserts a lock for the user or settles on read only. The outcome
 * goes into the shared settings chkvieworeditclick and PriviViewOnly, which the Enter-key handlers
 * here read before allowing an edit, and into a message for the new tree form. Each database step
 * is written twice, once for the OleDb store and once for the SQL Server store, chosen by the
 * Database setting.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace FMEAWindows
{
	public partial class frmEffect_Cause : System.Windows.Forms.Form
	{
		/// <summary>
		/// Closes this form, works out the edit or read-only state for the FMEA held in Tag, and
		/// opens a new frmFMEATree carrying that state. The role from readFmeaPriviledges picks the
		/// branch: 0 goes straight to the lock check, 1 first requires this FMEA among the user's
		/// FMEAs from searchFMEAId, and 2 further requires readUserRole to return "O". Any other
		/// role value runs no branch and leaves message empty. Any exception ends in the catch, so
		/// no tree form is opened.
		/// </summary>
		private void btn_back_Click(object sender, System.EventArgs e)
		{
				try
				{
					backclick = true;
					// Convert.ToInt32 on a null Tag gives 0; a non-numeric Tag throws and lands in
					// the catch below.
					int fmeaid = System.Convert.ToInt32(this.Tag);
					FmAttachDocsflag = false;
					// EffCauBackClick is set here and again just before the tree form is built, so
					// it ends true on every path that reaches the end of the try.
					Properties.Settings.Default.EffCauBackClick = true;
					// Stays empty unless a branch below sets it; the tree form receives whatever
					// it holds at the end.
					string message = "";
					// The form closes before the lock work, and the rest of this handler still
					// runs after Close returns, using fmeaid, the connections and llb_arg.
					Close();

					// a is passed as the first argument of every Read_Alllock call and is never
					// changed.
					int a = 0;
					// Stays 0 if Database is neither AccessDB nor SqlDB; the role 0 branch then
					// takes neither database path, so message stays empty.
					int role = 0;

					if (Properties.Settings.Default.Database == "AccessDB")
						role = con.readFmeaPriviledges(fmeaid);
					else if (Properties.Settings.Default.Database == "SqlDB")
						role = sqlcon.readFmeaPriviledges(fmeaid);
					// Role 0 skips the membership checks and goes straight to the lock rows.
					if (role == 0)
					{
						if (Properties.Settings.Default.Database == "AccessDB")
						{
							// Two readers over the same lock query: rdr only tests whether any row
							// exists, which consumes its first row, so rdr2 is the one scanned
							// from the start and the first lock row is still examined.
							OleDbDataReader rdr = con.Read_Alllock(a, fmeaid);
							OleDbDataReader rdr2 = con.Read_Alllock(a, fmeaid);

							if (rdr.Read())
							{
								int f1 = 0;
								// Scans lock rows until one names this FMEA. With fmeaid 9 and
								// rows with ToolID 7 then 9, row 7 sets f1 to 1, then row 9 resets
								// it to 0 and breaks, giving read only. With rows 7 and 8, f1 ends
								// at 1 and a lock is inserted.
								while (rdr2.Read())
								{
									int check_id = System.Convert.ToInt32(rdr2["ToolID"].ToString());
									DateTime projected_time = System.Convert.ToDateTime(rdr2["ToolDateTime"].ToString());
									int userid = System.Convert.ToInt32(rdr2["ToolUserID"].ToString());
									// The display name is looked up for every row scanned, but it
									// is used only in the read-only message.
									string userName = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
									if (check_id == System.Convert.ToInt32(fmeaid))
									{
										// chkvieworeditclick true is the read-only state that the
										// Enter-key handlers in this file test before editing.
										Properties.Settings.Default.chkvieworeditclick = true;
										// ToShortDateString follows the current culture, so the
										// date format in this message depends on the machine's
										// settings.
										message = "Read only - FMEA being edited by " + userName.ToString() + " Since " + projected_time.ToShortDateString();
										f1 = 0;
										break;
									}
									else
									{
										if (check_id != System.Convert.ToInt32(fmeaid))
										{
											f1 = 1;
										}

									}
								}
								// f1 is cleared when a row belongs to this FMEA, so no lock is
								// inserted on top of another user's lock.
								if (f1 == 1)
								{
									DateTime addedon_time = System.DateTime.Now;
									String User_name = Environment.UserName.ToString();
									// Records a lock for this FMEA under the current UserID, with
									// the local time as text in the current culture and the
									// Windows login name. The second argument is 0 in every insert
									// in this handler.
									OleDbCommand cmd = con.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
									cmd.ExecuteNonQuery();
									// Both flags false is the editable state read by the Enter-key
									// handlers.
									Properties.Settings.Default.chkvieworeditclick = false;
									Properties.Settings.Default.PriviViewOnly = false;
									message = "You have an Edit Privilege to this FMEA.";
								}

							}
							else
							{
								// No lock rows at all, so a lock for this user is inserted at
								// once.
								DateTime addedon_time = System.DateTime.Now;
								String User_name = Environment.UserName.ToString();
								OleDbCommand cmd = con.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
								cmd.ExecuteNonQuery();
								Properties.Settings.Default.chkvieworeditclick = false;
								Properties.Settings.Default.PriviViewOnly = false;
								message = "You have an Edit Privilege to this FMEA.";
							}
							con.CloseConnection();
						}
						else if (Properties.Settings.Default.Database == "SqlDB")
						{
							// The SQL path loads the lock rows into a DataTable, so one in-memory
							// table serves both the emptiness test and the scan, where the OleDb
							// path opens two readers.
							SqlDataReader rdr = sqlcon.Read_Alllock(a, fmeaid);
							DataTable dtbl=new DataTable();
							dtbl.Load(rdr);

							if (dtbl.Rows.Count>0)
							{
								int f1 = 0;
								// Same decision as the OleDb loop: a row whose ToolID equals
								// fmeaid means read only and stops the scan, and only rows for
								// other FMEAs leave f1 at 1.
								foreach (DataRow lockRow in dtbl.Rows)
								{
									int check_id = System.Convert.ToInt32(lockRow["ToolID"].ToString());
									DateTime projected_time = System.Convert.ToDateTime(lockRow["ToolDateTime"].ToString());
									int userid = System.Convert.ToInt32(lockRow["ToolUserID"].ToString());
									string userName = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
									if (check_id == System.Convert.ToInt32(fmeaid))
									{
										Properties.Settings.Default.chkvieworeditclick = true;
										message = "Read only - FMEA being edited by " + userName.ToString() + " Since " + projected_time.ToShortDateString();
										f1 = 0;
										break;
									}
									else
									{
										if (check_id != System.Convert.ToInt32(fmeaid))
										{
											f1 = 1;
										}
									}
								}
								rdr.Close();
								if (f1 == 1)
								{
									DateTime addedon_time = System.DateTime.Now;
									String User_name = Environment.UserName.ToString();
									SqlCommand cmd = sqlcon.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
									cmd.ExecuteNonQuery();
									Properties.Settings.Default.chkvieworeditclick = false;
									Properties.Settings.Default.PriviViewOnly = false;
									message = "You have an Edit Privilege to this FMEA.";
								}

							}
							else
							{
								DateTime addedon_time = System.DateTime.Now;
								String User_name = Environment.UserName.ToString();
								SqlCommand cmd = sqlcon.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
								cmd.ExecuteNonQuery();
								Properties.Settings.Default.chkvieworeditclick = false;
								Properties.Settings.Default.PriviViewOnly = false;
								message = "You have an Edit Privilege to this FMEA.";
							}
							sqlcon.CloseConnection();
						}
					}
					// Edit access is considered only when this FMEA appears among the FmeaID
					// values that searchFMEAId returns for the current UserID.
					if (role == 1) //Priviledged user
					{
						int FRMTeamid = System.Convert.ToInt32(fmeaid);
						int id1 = 0;
						// id2 becomes 1 once a lock decision has been made for a matching FmeaID,
						// whether read only or edit. If it is still 0 after the loop, the FMEA was
						// not in the user's list.
						int id2 = 0;
						if (Properties.Settings.Default.Database == "AccessDB")
						{
							OleDbDataReader rdr = con.searchFMEAId(Properties.Settings.Default.UserID);

							// The lock check runs once for every returned row whose FmeaID matches
							// this FMEA.
							while (rdr.Read())
							{
								id1 = System.Convert.ToInt32(rdr["FmeaID"].ToString());
								if (FRMTeamid == id1)
								{
									// Same two-reader pattern as role 0: rdr1 tests for any row,
									// and rdr2 is scanned.
									OleDbDataReader rdr1 = con.Read_Alllock(a, fmeaid);
									OleDbDataReader rdr2 = con.Read_Alllock(a, fmeaid);

									if (rdr1.Read())
									{
										int f1 = 0;
										while (rdr2.Read())
										{
											int check_id = System.Convert.ToInt32(rdr2["ToolID"].ToString());
											DateTime projected_time = System.Convert.ToDateTime(rdr2["ToolDateTime"].ToString());
											int userid = System.Convert.ToInt32(rdr2["ToolUserID"].ToString());
											string userName = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
											if (check_id == System.Convert.ToInt32(fmeaid))
											{
												Properties.Settings.Default.chkvieworeditclick = true;
												message = "Read only - FMEA being edited by " + userName.ToString() + " Since " + projected_time.ToShortDateString();
												f1 = 0;
												id2 = 1;
												break;
											}
											else
											{
												if (check_id != System.Convert.ToInt32(fmeaid))
												{
													// A row for another FMEA still counts as a decision
													// for id2, since it leads to an insert unless a
													// later row names this FMEA.
													id2 = 1;
													f1 = 1;
												}

											}
										}
										if (f1 == 1)
										{
											DateTime addedon_time = System.DateTime.Now;
											String User_name = Environment.UserName.ToString();
											OleDbCommand cmd = con.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
											cmd.ExecuteNonQuery();
											Properties.Settings.Default.chkvieworeditclick = false;
											Properties.Settings.Default.PriviViewOnly = false;
											message = "You have an Edit Privilege to this FMEA.";
										}
									}
									else
									{
										id2 = 1;
										DateTime addedon_time = System.DateTime.Now;
										String User_name = Environment.UserName.ToString();
										OleDbCommand cmd = con.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
										cmd.ExecuteNonQuery();
										Properties.Settings.Default.chkvieworeditclick = false;
										Properties.Settings.Default.PriviViewOnly = false;
										message = "You have an Edit Privilege to this FMEA.";
									}
								}
							}
							// The FMEA was not in the user's list, so the result is read only and
							// no lock row is written.
							if (id2 == 0)
							{
								Properties.Settings.Default.chkvieworeditclick = true;
								message = "User privilege - Read only";
							}
							con.CloseConnection();
						}
						else if (Properties.Settings.Default.Database == "SqlDB")
						{
							// The user's FMEA list is loaded into a DataTable, and for a match the
							// lock rows go into a second table, following the same steps as the
							// OleDb path.
							SqlDataReader rdr = sqlcon.searchFMEAId(Properties.Settings.Default.UserID);
							DataTable dtbl=new DataTable();
							dtbl.Load(rdr);
							foreach (DataRow row in dtbl.Rows)
							{
								id1 = System.Convert.ToInt32(row["FmeaID"].ToString());
								if (FRMTeamid == id1)
								{
									SqlDataReader rdr1 = sqlcon.Read_Alllock(a, fmeaid);
									DataTable dtbl1=new DataTable();
									dtbl1.Load(rdr1);
									if (dtbl1.Rows.Count>0)
									{
										int f1 = 0;
										foreach (DataRow lockRow in dtbl1.Rows)
										{
											int check_id = System.Convert.ToInt32(lockRow["ToolID"].ToString());
											DateTime projected_time = System.Convert.ToDateTime(lockRow["ToolDateTime"].ToString());
											int userid = System.Convert.ToInt32(lockRow["ToolUserID"].ToString());
											string userName = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
											if (check_id == System.Convert.ToInt32(fmeaid))
											{
												Properties.Settings.Default.chkvieworeditclick = true;
												message = "Read only - FMEA being edited by " + userName.ToString() + " Since " + projected_time.ToShortDateString();
												f1 = 0;
												id2 = 1;
												break;
											}
											else
											{
												if (check_id != System.Convert.ToInt32(fmeaid))
												{
													id2 = 1;
													f1 = 1;
												}

											}
										}
										rdr1.Close();
										if (f1 == 1)
										{
											DateTime addedon_time = System.DateTime.Now;
											String User_name = Environment.UserName.ToString();
											SqlCommand cmd = sqlcon.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
											cmd.ExecuteNonQuery();
											Properties.Settings.Default.chkvieworeditclick = false;
											Properties.Settings.Default.PriviViewOnly = false;
											message = "You have an Edit Privilege to this FMEA.";
										}
									}
									else
									{
										id2 = 1;
										DateTime addedon_time = System.DateTime.Now;
										String User_name = Environment.UserName.ToString();
										SqlCommand cmd = sqlcon.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
										cmd.ExecuteNonQuery();
										Properties.Settings.Default.chkvieworeditclick = false;
										Properties.Settings.Default.PriviViewOnly = false;
										message = "You have an Edit Privilege to this FMEA.";
									}
								}
							}
							if (id2 == 0)
							{
								Properties.Settings.Default.chkvieworeditclick = true;
								message = "User privilege - Read only";
							}
							sqlcon.CloseConnection();
						}
					}

					// The FMEA must be in the user's list and readUserRole must return "O" for
					// this FMEA and user. Any other flag leaves x at 0 and ends in read only.
					if (role == 2) //Non-Priviledged user
					{
						int FRMTeamid = System.Convert.ToInt32(fmeaid);
						int id1 = 0;
						// x plays the same part here that id2 plays in the role 1 branch.
						int x = 0;
						if (Properties.Settings.Default.Database == "AccessDB")
						{
							OleDbDataReader rdr = con.searchFMEAId(Properties.Settings.Default.UserID);

							while (rdr.Read())
							{
								id1 = System.Convert.ToInt32(rdr["FmeaID"].ToString());
								if (FRMTeamid == id1)
								{
									// The flag is compared with string ==, so a value differing
									// from "O" in case or by added spaces does not match.
									string role_flag = con.readUserRole(FRMTeamid, Properties.Settings.Default.UserID);
									if (role_flag == "O")
									{
										OleDbDataReader rdr1 = con.Read_Alllock(a, fmeaid);
										OleDbDataReader rdr2 = con.Read_Alllock(a, fmeaid);

										if (rdr1.Read())
										{
											int f1 = 0;
											while (rdr2.Read())
											{
												int check_id = System.Convert.ToInt32(rdr2["ToolID"].ToString());
												DateTime projected_time = System.Convert.ToDateTime(rdr2["ToolDateTime"].ToString());
												int userid = System.Convert.ToInt32(rdr2["ToolUserID"].ToString());
												string userName = ReplaceUnderscore_SingleQuotes(con.readDisplayName(userid));
												if (check_id == System.Convert.ToInt32(fmeaid))
												{
													Properties.Settings.Default.chkvieworeditclick = true;
													message = "Read only - FMEA being edited by " + userName.ToString() + " Since " + projected_time.ToShortDateString();
													f1 = 0;
													x = 1;
													break;
												}
												else
												{
													if (check_id != System.Convert.ToInt32(fmeaid))
													{
														x = 1;
														f1 = 1;
													}

												}
											}
											if (f1 == 1)
											{
												DateTime addedon_time = System.DateTime.Now;
												String User_name = Environment.UserName.ToString();
												OleDbCommand cmd = con.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
												cmd.ExecuteNonQuery();
												Properties.Settings.Default.chkvieworeditclick = false;
												Properties.Settings.Default.PriviViewOnly = false;
												message = "You have an Edit Privilege to this FMEA.";
											}
										}
										else
										{
											x = 1;
											DateTime addedon_time = System.DateTime.Now;
											String User_name = Environment.UserName.ToString();
											OleDbCommand cmd = con.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
											cmd.ExecuteNonQuery();
											Properties.Settings.Default.chkvieworeditclick = false;
											Properties.Settings.Default.PriviViewOnly = false;
											message = "You have an Edit Privilege to this FMEA.";
										}
									}
								}
							}
							// Reached when the FMEA was not in the user's list or its role flag
							// was not "O".
							if (x == 0)
							{
								Properties.Settings.Default.chkvieworeditclick = true;
								message = "User privilege - Read only";
							}
							con.CloseConnection();
						}
						else if (Properties.Settings.Default.Database == "SqlDB")
						{
							SqlDataReader rdr = sqlcon.searchFMEAId(Properties.Settings.Default.UserID);
							DataTable dtbl=new DataTable();
							dtbl.Load(rdr);
							foreach (DataRow row in dtbl.Rows)
							{
								id1 = System.Convert.ToInt32(row["FmeaID"].ToString());
								if (FRMTeamid == id1)
								{
									// Same role-flag test as the OleDb path, read through sqlcon.
									string role_flag = sqlcon.readUserRole(FRMTeamid, Properties.Settings.Default.UserID);
									if (role_flag == "O")
									{
										SqlDataReader rdr1 = sqlcon.Read_Alllock(a, fmeaid);
										DataTable dtbl1=new DataTable();
										dtbl1.Load(rdr1);
										if (dtbl1.Rows.Count>0)
										{
											int f1 = 0;
											foreach (DataRow lockRow in dtbl1.Rows)
											{
												int check_id = System.Convert.ToInt32(lockRow["ToolID"].ToString());
												DateTime projected_time = System.Convert.ToDateTime(lockRow["ToolDateTime"].ToString());
												int userid = System.Convert.ToInt32(lockRow["ToolUserID"].ToString());
												string userName = ReplaceUnderscore_SingleQuotes(sqlcon.readDisplayName(userid));
												if (check_id == System.Convert.ToInt32(fmeaid))
												{
													Properties.Settings.Default.chkvieworeditclick = true;
													message = "Read only - FMEA being edited by " + userName.ToString() + " Since " + projected_time.ToShortDateString();
													f1 = 0;
													x = 1;
													break;
												}
												else
												{
													if (check_id != System.Convert.ToInt32(fmeaid))
													{
														x = 1;
														f1 = 1;
													}

												}
											}
											rdr1.Close();
											if (f1 == 1)
											{
												DateTime addedon_time = System.DateTime.Now;
												String User_name = Environment.UserName.ToString();
												SqlCommand cmd = sqlcon.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
												cmd.ExecuteNonQuery();
												Properties.Settings.Default.chkvieworeditclick = false;
												Properties.Settings.Default.PriviViewOnly = false;
												message = "You have an Edit Privilege to this FMEA.";
											}
										}
										else
										{
											x = 1;
											DateTime addedon_time = System.DateTime.Now;
											String User_name = Environment.UserName.ToString();
											SqlCommand cmd = sqlcon.InsertLockentry(System.Convert.ToInt32(fmeaid), 0, Properties.Settings.Default.UserID, addedon_time.ToString(), User_name);
											cmd.ExecuteNonQuery();
											Properties.Settings.Default.chkvieworeditclick = false;
											Properties.Settings.Default.PriviViewOnly = false;
											message = "You have an Edit Privilege to this FMEA.";
										}
									}
								}
							}
							if (x == 0)
							{
								Properties.Settings.Default.chkvieworeditclick = true;
								message = "User privilege - Read only";
							}
							sqlcon.CloseConnection();
						}
					}

					// When llb_arg shows "0", the lock result is overridden: the read-only flag is
					// cleared and no message is passed on, though any lock row inserted above
					// remains.
					if (llb_arg.Text == "0")
					{
						Properties.Settings.Default.chkvieworeditclick = false;
						message = "";
					}
					Properties.Settings.Default.EffCauBackClick = true;
					// IscloudLogin is passed through to the new tree form unchanged.
					frmFMEATree obj = new frmFMEATree(IscloudLogin);
					// Form.ActiveForm is read after this form has been closed, so the parent is
					// whichever form is active at that moment.
					obj.MdiParent = Form.ActiveForm;
					obj.FMEAID = fmeaid;
					obj.Tag = fmeaid;
					// The tree form receives the edit, read-only or empty text built above.
					obj.message = message;
					obj.Show();
					obj.BringToFront();
					obj.Dock = DockStyle.Fill;
				}
				catch (Exception ex)
				{
					// On any failure removemasterentry runs and a fixed error text is shown; the
					// exception's own message is not displayed.
					removemasterentry();
					MessageBox.Show("Unable to save data.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
		}

		/// <summary>
		/// Opens the database search dialog modally for this FMEA. Tag.ToString() throws on a null
		/// Tag, and this handler has no catch.
		/// </summary>
		private void btn_DBSearch_Click(object sender, System.EventArgs e)
		{
			frmDBSearch obj = new frmDBSearch(IscloudLogin);
			obj.frmwhere = "FMEA";
			obj.FMEAID = Convert.ToInt32(this.Tag.ToString());
			obj.ShowDialog();
		}

		/// <summary>
		/// Keyboard handling for the cause/action grid. Enter edits the current row, the
		/// context-menu key builds a menu, and Left or Right expands or collapses the actions under
		/// a cause row.
		/// </summary>
		private void dgvCauseAction_KeyDown(object sender, KeyEventArgs e)
		{

			if (e.KeyCode == Keys.Return)
			{
				// Editing on Enter needs all three settings false: not read only from the lock
				// check, not demo mode, and not view only.
				if (!Properties.Settings.Default.chkvieworeditclick)
				{
					if (!Properties.Settings.Default.DemoMode)
					{
						if (!Properties.Settings.Default.PriviViewOnly)
						{
							if (dgvCauseAction.SelectedRows.Count > 0)
							{
								// A value in the column at index 1 marks a cause row; a row where
								// it is null is treated as an action row.
								if (dgvCauseAction.CurrentRow.Cells[1].Value != null)
									tsbtnEditCause_Click(sender, e);
								else
									tsbtnEditAction_Click(sender, e);
							}
							else
							{
								MessageBox.Show("Please select a Cause or an Action to edit.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}
				}
			}

			// Keys.Apps is the context-menu key. It builds at the keyboard the same menu
			// a right-click would show, at the current cell; an empty grid has none.
			if (e.KeyCode == Keys.Apps && dgvCauseAction.CurrentCell != null)
			{
				ContextMenuStrip contextmenu = new ContextMenuStrip();                   

				System.Drawing.Image img1;
				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("addDocument");
				
				ToolStripMenuItem tsb_addcause = new ToolStripMenuItem("Add Cause", img1);
				tsb_addcause.Click += new System.EventHandler(addcause_Click);

				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("edit");
				ToolStripMenuItem tsb_editcause = new ToolStripMenuItem("Edit Cause", img1);
				tsb_editcause.Click += new System.EventHandler(editcause_Click);

				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
				ToolStripMenuItem tsb_deletecause = new ToolStripMenuItem("Delete Cause", img1);
				tsb_deletecause.Click += new System.EventHandler(deletecause_Click);

				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("addDocument");
				ToolStripMenuItem tsb_addaction = new ToolStripMenuItem("Add Action", img1);
				tsb_addaction.Click += new System.EventHandler(addaction_Click);

				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("edit");
				ToolStripMenuItem tsb_editaction = new ToolStripMenuItem("Edit Action", img1);
				tsb_editaction.Click += new System.EventHandler(editaction_Click);

				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
				ToolStripMenuItem tsb_deleteaction = new ToolStripMenuItem("Delete Action", img1);
				tsb_deleteaction.Click += new System.EventHandler(deleteaction_Click);

				// Images 11 and 12 of imglstTree are the move up and move down icons, the same
				// ones the effect grid menu uses.
				img1 = imglstTree.Images[11];
				ToolStripMenuItem tsb_moveup = new ToolStripMenuItem("Move Up", img1);
				tsb_moveup.Click += new System.EventHandler(moveup_cause_Click);

				img1 = imglstTree.Images[12];
				ToolStripMenuItem tsb_movedown = new ToolStripMenuItem("Move Down", img1);
				tsb_movedown.Click += new System.EventHandler(movedown_cause_Click);

				// The probe point is 10 pixels right of and below the current cell's top-left
				// corner, so the hit test below normally lands inside that cell.
				System.Drawing.Rectangle rect_m = dgvCauseAction.GetCellDisplayRectangle(dgvCauseAction.CurrentCell.ColumnIndex, dgvCauseAction.CurrentCell.RowIndex, true);
                rect_m.X = rect_m.X + 10;
                rect_m.Y = rect_m.Y + 10;
                
               
                    // The menu is shown only when the probe point hits a data row; a header hit
                    // gives RowIndex -1 and no menu.
                    DataGridView.HitTestInfo hitTest = dgvCauseAction.HitTest(rect_m.X, rect_m.Y);

                    if (hitTest.RowIndex != -1)
                    {
                        dgvCauseAction.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex].Selected = true;

                        // Cause rows get add cause, edit and delete cause, and add action. Action
                        // rows get add action, and edit and delete action. Both menus end with
                        // move up and move down.
                        if (dgvCauseAction.CurrentRow.Cells[1].Value != null)
                        {
                            contextmenu.Items.Add(tsb_addcause);
                            contextmenu.Items.Add(new ToolStripSeparator());
                            contextmenu.Items.Add(tsb_editcause);
                            contextmenu.Items.Add(tsb_deletecause);
                            contextmenu.Items.Add(new ToolStripSeparator());
                            contextmenu.Items.Add(tsb_addaction);
                        }
                        else
                        {
                            contextmenu.Items.Add(tsb_addaction);
                            contextmenu.Items.Add(new ToolStripSeparator());
                            contextmenu.Items.Add(tsb_editaction);
                            contextmenu.Items.Add(tsb_deleteaction);
                        }
                        contextmenu.Items.Add(new ToolStripSeparator());
                        contextmenu.Items.Add(tsb_moveup);
                        contextmenu.Items.Add(tsb_movedown);
                        contextmenu.Show(dgvCauseAction, new System.Drawing.Point(rect_m.X, rect_m.Y));
                    }
                }

			// Left and Right both toggle the current row's BtnPlusMinus between + and -. Example:
			// with a cause at row 0 showing +, actions at rows 1 and 2, and the next cause at row
			// 3, either key sets row 0 to - and shows rows 1 and 2, stopping at row 3 because its
			// CauseDescription is set.
			if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
			{
				try
				{
					bool check_flag = false;
					// With no current cell this line throws, and the catch below reports the
					// error.
					int current_row = dgvCauseAction.CurrentCell.RowIndex;
					int current_col = dgvCauseAction.CurrentCell.ColumnIndex;
					// Rows with a null BtnPlusMinus, such as action rows, are left unchanged.
					if (dgvCauseAction.Rows[current_row].Cells["BtnPlusMinus"].Value != null)
					{
						if (dgvCauseAction.Rows[current_row].Cells["BtnPlusMinus"].Value.ToString().Equals("+"))
						{
							// Expanding also makes the ten action columns visible; collapsing,
							// below, hides rows only and leaves these columns shown.
							dgvCauseAction.Columns["RecAction"].Visible = true;
							dgvCauseAction.Columns["RespPerson"].Visible = true;
							dgvCauseAction.Columns["TargetDate"].Visible = true;
							dgvCauseAction.Columns["ActionTaken"].Visible = true;
							dgvCauseAction.Columns["ActionDate"].Visible = true;
							dgvCauseAction.Columns["Severity"].Visible = true;
							dgvCauseAction.Columns["Occurance"].Visible = true;
							dgvCauseAction.Columns["Detection"].Visible = true;
							dgvCauseAction.Columns["RPN"].Visible = true;
							dgvCauseAction.Columns["Status"].Visible = true;
							dgvCauseAction.Rows[current_row].Cells["BtnPlusMinus"].Value = "-";
							// Stops at the next row that has a CauseDescription, so only the
							// actions under this cause change; for the last cause it runs to the
							// end of the grid.
							for (int i1 = current_row + 1; i1 < dgvCauseAction.Rows.Count; i1++)
							{
								if (dgvCauseAction.Rows[i1].Cells["CauseDescription"].Value != null)
								{
									break;
								}
								dgvCauseAction.Rows[i1].Visible = true;
							}
						}
						else
						{
							dgvCauseAction.Rows[current_row].Cells["BtnPlusMinus"].Value = "+";
							for (int i1 = current_row + 1; i1 < dgvCauseAction.Rows.Count; i1++)
							{
								if (dgvCauseAction.Rows[i1].Cells["CauseDescription"].Value != null)
								{
									break;
								}
								dgvCauseAction.Rows[i1].Visible = false;
							}
						}
						// Sets check_flag when any row in the grid is still expanded.
						for (int i = 0; i < dgvCauseAction.Rows.Count; i++)
						{
							if (dgvCauseAction.Rows[i].Cells["BtnPlusMinus"].Value != null)
							{
								if (dgvCauseAction.Rows[i].Cells["BtnPlusMinus"].Value.ToString().Equals("-"))
								{
									check_flag = true;
									break;
								}
							}
						}

					}
				}
				catch (Exception ex)
				{
					// Errors here also run removemasterentry, and the exception text is shown to
					// the user.
					removemasterentry();
					MessageBox.Show(ex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		
		}

		/// <summary>
		/// The menu item forwards to the toolbar's move-down handler, so the keyboard menu and the
		/// toolbar share one implementation.
		/// </summary>
		private void movedown_cause_Click(object sender, EventArgs e)
		{
			tsb_movedowncause_Click(sender, e);
		}

		/// <summary>
		/// The menu item forwards to the toolbar's move-up handler.
		/// </summary>
		private void moveup_cause_Click(object sender, EventArgs e)
		{
			tsb_moveupcause_Click(sender, e);

		}

		

		/// <summary>
		/// Enter opens the selected attachment through btn_viewattach_Click, and the context-menu
		/// key shows Open and Delete at the first selected item.
		/// </summary>
		private void lvFMAttach_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				btn_viewattach_Click(sender, e);

			if (e.KeyCode == Keys.Apps)
			{
				try
				{
					ContextMenuStrip contextmenu = new ContextMenuStrip();

					System.Drawing.Image img1;

					img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("edit");

					ToolStripMenuItem menu5 = new ToolStripMenuItem("Open", img1);
					menu5.Click += new System.EventHandler(openfma_Click);

					img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
					ToolStripMenuItem menu6 = new ToolStripMenuItem("Delete", img1);
					menu6.Click += new System.EventHandler(deletefma_Click);

					// With no selected item, SelectedItems[0] throws, the empty catch swallows it,
					// and no menu appears.
					System.Drawing.Rectangle rect_m = lvFMAttach.SelectedItems[0].Bounds;
					rect_m.X = rect_m.X + 10;
					rect_m.Y = rect_m.Y + 10;

					contextmenu.Items.Add(menu5);
					contextmenu.Items.Add(menu6);
					contextmenu.Show(lvFMAttach, new System.Drawing.Point(rect_m.X, rect_m.Y));
				}

				catch (Exception ex)
				{
				}
			}
		}

		/// <summary>
		/// Empty handler: changes to the failure mode text trigger nothing here.
		/// </summary>
		private void txtFailureMode_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Keyboard handling for the effect grid. Enter opens the effect editor under the same
		/// three-setting check as the cause grid, and the context-menu key shows a fixed effect
		/// menu.
		/// </summary>
		private void dgvEffect_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (!Properties.Settings.Default.chkvieworeditclick)
				{
					if (!Properties.Settings.Default.DemoMode)
					{
						// Unlike the cause grid, Enter here does not check for a selected row
						// before calling the edit handler.
						if (!Properties.Settings.Default.PriviViewOnly)
							tsbtnEditEffect_Click(sender, e);
					}
				}
			}

			// The effect menu is always the same. It does not depend on which row is current, but
			// it opens at the current cell, so an empty grid shows none.
			if (e.KeyCode == Keys.Apps && dgvEffect.CurrentCell != null)
			{
				ContextMenuStrip contextmenu = new ContextMenuStrip();
                     
				System.Drawing.Image img1;
				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("addDocument");
				ToolStripMenuItem tsb_addeffect = new ToolStripMenuItem("Add Effect", img1);
				tsb_addeffect.Click += new System.EventHandler(addeffect_Click);

				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("edit");
				ToolStripMenuItem tsb_editeffect = new ToolStripMenuItem("Edit Effect", img1);
				tsb_editeffect.Click += new System.EventHandler(editeffect_Click);

				img1 = (System.Drawing.Image)Properties.Resources.ResourceManager.GetObject("deleteDocument");
				ToolStripMenuItem tsb_deleteeffect = new ToolStripMenuItem("Delete Effect", img1);
				tsb_deleteeffect.Click += new System.EventHandler(deleteeffect_Click);

				img1 = imglstTree.Images[11];
				ToolStripMenuItem tsb_moveup = new ToolStripMenuItem("Move Up", img1);
				tsb_moveup.Click += new System.EventHandler(moveup_effect_Click);

				img1 = imglstTree.Images[12];
				ToolStripMenuItem tsb_movedown = new ToolStripMenuItem("Move Down", img1);
				tsb_movedown.Click += new System.EventHandler(movedown_effect_Click);

				// Offsets the menu 10 pixels into the current cell; unlike the cause grid, there
				// is no hit test or cell selection here.
				System.Drawing.Rectangle rect_m = dgvEffect.GetCellDisplayRectangle(dgvEffect.CurrentCell.ColumnIndex, dgvEffect.CurrentCell.RowIndex, true);
                rect_m.X = rect_m.X + 10;
                rect_m.Y = rect_m.Y + 10;

				contextmenu.Items.Add(tsb_addeffect);
				contextmenu.Items.Add(new ToolStripSeparator());
				contextmenu.Items.Add(tsb_editeffect);
				contextmenu.Items.Add(tsb_deleteeffect);
				contextmenu.Items.Add(new ToolStripSeparator());
				contextmenu.Items.Add(tsb_moveup);
				contextmenu.Items.Add(tsb_movedown);
				contextmenu.Show(dgvEffect, new System.Drawing.Point(rect_m.X, rect_m.Y));
			}
		}

  }

}
