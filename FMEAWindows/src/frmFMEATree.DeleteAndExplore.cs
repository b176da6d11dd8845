/*
 * Handles two toolbar actions on the FMEA tree: deleting the selected item, function, requirement
 * or failure mode, and opening the effects-and-causes form from a node below a failure mode. Both
 * turn a tree node into database ids by walking up its ancestors. Each ancestor's text is escaped
 * with ReplaceSingleQuotes_Underscore, then ids are resolved in the order item, function,
 * requirement, failure mode, each result feeding the next lookup. The Database setting picks the
 * OleDb connection con or the SqlClient connection sqlcon, and CloseConnection follows each lookup
 * or command. How the item id is found depends on the FMEA type shown in txt_FMEAtype.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace FMEAWindows
{
	public partial class frmFMEATree : System.Windows.Forms.Form
	{
		/// <summary>
		/// The selected node's depth decides what is deleted: top level is an item, depth two a
		/// function, depth three a requirement, depth four a failure mode. Deeper nodes match no
		/// branch, so nothing happens. Each branch asks for confirmation, deletes the row by its
		/// resolved id, then removes the node from the tree.
		/// </summary>
		private void tsbtnDeleteIFnRFm_Click(object sender, EventArgs e)
		{
			try
			{
				// A top-level node whose text equals that of the first top-level node is kept as
				// the root. Any other top-level node is treated as an item.
				if(tvFMEA.SelectedNode!=null)
				{
					// Delete the selected item.
					if(tvFMEA.SelectedNode.Parent == null && tvFMEA.Nodes[0].Text == tvFMEA.SelectedNode.Text)
					{
						//You cannot delete the root node. 
						return;
					}
					else if(tvFMEA.SelectedNode.Parent == null)
					{
						DialogResult dr = DialogResult.None;
						dr = MessageBox.Show("Are you sure you want to delete this Item?","FMEA Executive",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
						if(dr == DialogResult.Yes)
						{
							string fmeaid = Properties.Settings.Default.FmeaID.ToString();
							// Apostrophes become double underscores before lookup, so "Pump's
							// seal" is passed as "Pump__s seal".
							string pstep = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
							
							// Any FMEA type text other than the two checked leaves itemid at 0.
							int itemid =0;
							if(txt_FMEAtype.Text == "Design FMEA")
							{
								if(Properties.Settings.Default.Database == "AccessDB")
								{
									// FmeaID is turned into a string and then parsed back, so a
									// non-numeric setting throws FormatException, which lands in
									// the catch below.
									itemid = con.getItemID(int.Parse(fmeaid),pstep);
									con.CloseConnection();
								}
                                else if (Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid),pstep);
									sqlcon.CloseConnection();
								}
							}
							// Process FMEA trees carry the item id in the node's Tag, so no
							// database lookup is needed.
							if(txt_FMEAtype.Text == "Process FMEA")
								itemid = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());

                            if (Properties.Settings.Default.Database == "AccessDB")
							{
								OleDbCommand oCmd = con.deleteItem(itemid);
								oCmd.ExecuteNonQuery();
								con.CloseConnection();
							}
                            else if (Properties.Settings.Default.Database == "SqlDB")
							{
								SqlCommand oCmd = sqlcon.deleteItem(itemid);
								oCmd.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							// The node is removed only after ExecuteNonQuery returns, so a failing
							// delete jumps to the catch and leaves the tree unchanged.
							tvFMEA.SelectedNode.Remove();
						}
					}
					// Delete the selected function.
					else if(tvFMEA.SelectedNode.Parent.Parent == null)
					{
						DialogResult dr = DialogResult.None;
						dr = MessageBox.Show("Are you sure you want to delete this Function?","FMEA Executive",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
						if(dr == DialogResult.Yes)
						{
							string fmeaid = Properties.Settings.Default.FmeaID.ToString();
							// The parent node is the item that owns this function, so the item id
							// comes from the parent's text or Tag.
							string pstep = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
							string func = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
							int itemid = 0;
							if(txt_FMEAtype.Text == "Design FMEA")
							{
								if(Properties.Settings.Default.Database == "AccessDB")
								{
									itemid = con.getItemID(int.Parse(fmeaid),pstep);
									con.CloseConnection();
								}
                                else if (Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid),pstep);
									sqlcon.CloseConnection();
								}
							}
							if(txt_FMEAtype.Text == "Process FMEA")
                                itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag.ToString());
	
							int funcid = 0;
                            if (Properties.Settings.Default.Database == "AccessDB")
							{
								// The function is found by item id plus name, so the item must be
								// resolved before this call.
								funcid = con.getFuncID(itemid,func);
								con.CloseConnection();

								OleDbCommand oCmd = con.deleteFunction(funcid);
								oCmd.ExecuteNonQuery();
								con.CloseConnection();
							}
                            else if (Properties.Settings.Default.Database == "SqlDB")
							{
								funcid = sqlcon.getFuncID(itemid,func);
								sqlcon.CloseConnection();

								SqlCommand oCmd = sqlcon.deleteFunction(funcid);
								oCmd.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							tvFMEA.SelectedNode.Remove();
						}
					}
					// Delete the selected requirement.
					else if(tvFMEA.SelectedNode.Parent.Parent.Parent == null)
					{
						DialogResult dr = DialogResult.None;
						dr = MessageBox.Show("Are you sure you want to delete this Requirement?","FMEA Executive",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
						if(dr == DialogResult.Yes)
						{
							string fmeaid = Properties.Settings.Default.FmeaID.ToString();
							// Two levels up is the item and one level up is the function. Ids
							// resolve from item to function to requirement.
							string pstep = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
							string func = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
							string req = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
							int itemid = 0;
							if(txt_FMEAtype.Text == "Design FMEA")
							{
								if(Properties.Settings.Default.Database == "AccessDB")
								{
									itemid = con.getItemID(int.Parse(fmeaid),pstep);
									con.CloseConnection();
								}
                                else if (Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid),pstep);
									sqlcon.CloseConnection();
								}
							}
							if(txt_FMEAtype.Text == "Process FMEA")
                                itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Tag.ToString());
							
							int funcid = 0;
							int reqid = 0;
                            if (Properties.Settings.Default.Database == "AccessDB")
							{
								// Each lookup takes the id returned by the one before it; an id of
								// 0 from a failed step is passed on unchanged.
								funcid = con.getFuncID(itemid,func);
								con.CloseConnection();
								reqid = con.getReqID(funcid,req);
								con.CloseConnection();
								OleDbCommand oCmd = con.deleteRequirement(reqid);
								oCmd.ExecuteNonQuery();
								con.CloseConnection();
							}
                            else if (Properties.Settings.Default.Database == "SqlDB")
							{
								funcid = sqlcon.getFuncID(itemid,func);
								sqlcon.CloseConnection();
								reqid = sqlcon.getReqID(funcid,req);
								sqlcon.CloseConnection();
								SqlCommand oCmd = sqlcon.deleteRequirement(reqid);
								oCmd.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							tvFMEA.SelectedNode.Remove();
						}
					}
					// Delete the selected failure mode.
					else if(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent == null)
					{
						DialogResult dr = DialogResult.None;
						dr = MessageBox.Show("Are you sure you want to delete this Failure Mode?","FMEA Executive",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
						if(dr == DialogResult.Yes)
						{
							string fmeaid = Properties.Settings.Default.FmeaID.ToString();
							// Four ancestors are walked: item, function, requirement, then the
							// failure mode's own text.
							string pstep = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString());
							string func = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
							string req = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
							string fm = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());

							int itemid = 0;
							if(txt_FMEAtype.Text == "Design FMEA")
							{
                                if (Properties.Settings.Default.Database == "AccessDB")
								{
									itemid = con.getItemID(int.Parse(fmeaid),pstep);
									con.CloseConnection();
								}
                                else if (Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid),pstep);
									sqlcon.CloseConnection();
								}
							}
							if(txt_FMEAtype.Text == "Process FMEA")
								itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());
							
							int funcid = 0;
							int reqid = 0;
							int fmid = 0;
                            if (Properties.Settings.Default.Database == "AccessDB")
							{
								funcid = con.getFuncID(itemid,func);
								con.CloseConnection();
								reqid = con.getReqID(funcid,req);
								con.CloseConnection();
								// The failure mode is found by requirement id plus name,
								// completing the chain that started at the item.
								fmid = con.getFMID(reqid,fm);
								con.CloseConnection();
								OleDbCommand oCmd = con.deleteFailureMode(fmid);
								oCmd.ExecuteNonQuery();
								con.CloseConnection();
							}
                            else if (Properties.Settings.Default.Database == "SqlDB")
							{
								funcid = sqlcon.getFuncID(itemid,func);
								sqlcon.CloseConnection();
								reqid = sqlcon.getReqID(funcid,req);
								sqlcon.CloseConnection();
								fmid = sqlcon.getFMID(reqid,fm);
								sqlcon.CloseConnection();
								SqlCommand oCmd = sqlcon.deleteFailureMode(fmid);
								oCmd.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							tvFMEA.SelectedNode.Remove();
						}
					}
				}
				else
				{
					// Reached only when nothing is selected in the tree.
					MessageBox.Show("Please select a node to delete.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception err) 
			{
				// removemasterentry runs on any error raised in this handler, before the message
				// is shown.
				removemasterentry();
				MessageBox.Show(err.Message,"FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		
		/// <summary>
		/// Resolves the failure-mode chain above the selected node, records the failure-mode id and
		/// the node's index path, closes this tree and opens frmEffect_Cause with the resolved ids.
		/// </summary>
		private void tsbtnExplore_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Selection must be depth five, a child of a failure-mode node; depths one to four
				// throw NullReferenceException here, and no selection throws too. The catch opens
				// nothing, with no message, and leaves the edit lock to the open tree.
				if(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Parent == null)
				{
                    // The status bar text is cleared before the lookups run.
                    MDIFmea.tslblStatus.Text = "";

					// From a depth-five node, one level up is the failure mode, two the
					// requirement, three the function and four the item.
					string func = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString());
					string req = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
					string fm = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
					int itemid = 0;
					if(txt_FMEAtype.Text == "Design FMEA")
					{
                        if (Properties.Settings.Default.Database == "AccessDB")
						{
							// The item lookup uses the form's FMEAID field rather than the FmeaID
							// setting.
							itemid = con.getItemID(FMEAID,
							ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Text.ToString()));
							con.CloseConnection();
						}
                        else if(Properties.Settings.Default.Database == "SqlDB")
						{
							itemid = sqlcon.getItemID(FMEAID,
							ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Text.ToString()));
							sqlcon.CloseConnection();
						}
					}
					else
					{
						// Every type other than Design FMEA reads the item id from the item node's
						// Tag. A missing or non-numeric Tag throws into the silent catch.
						itemid = int.Parse(tvFMEA.SelectedNode.Parent.Parent.Parent.Parent.Tag.ToString());
					}

					int funcid =0, reqid=0, fmid = 0;
                    if (Properties.Settings.Default.Database == "AccessDB")
					{
						funcid = con.getFuncID(itemid,func);
						con.CloseConnection();
						reqid = con.getReqID(funcid,req);
						con.CloseConnection();
						fmid = con.getFMID(reqid,fm);
						con.CloseConnection();
						// The failure-mode id is kept in settings as a string.
						Properties.Settings.Default.FMID = fmid.ToString();
					}
                    else if (Properties.Settings.Default.Database == "SqlDB")
					{
						funcid = sqlcon.getFuncID(itemid,func);
						sqlcon.CloseConnection();
						reqid = sqlcon.getReqID(funcid,req);
						sqlcon.CloseConnection();
						fmid = sqlcon.getFMID(reqid,fm);
						sqlcon.CloseConnection();
						Properties.Settings.Default.FMID = fmid.ToString();
					}
					
					FmeaAttachDocsflag = false;

					// The index path is stored leaf first. For example, node 2 under failure mode
					// 0, requirement 1, function 0 and item 3 gives [2, 0, 1, 0, 3].
					selectedFMList.Clear();
					TreeNode node = tvFMEA.SelectedNode;
					while(node.Parent != null)
					{
						selectedFMList.Add(node.Index);
						node = node.Parent;
					}
					// The loop stops at the top-level node without adding it, so its index is
					// appended here.
					selectedFMList.Add(node.Index);
					Properties.Settings.Default.Nodelete = true;
					// Effects and causes takes this tree's read-only state, not that of the FMEA
					// opened last.
					Properties.Settings.Default.chkvieworeditclick = message.Contains("Read only");
					// res is 1 when lbl_erormsg shows any text and 0 when it is empty. It reaches
					// the new form through llb_arg.
					int res =0;
					if(lbl_erormsg.Text =="")
						res=0;
					else
						res = 1;
					// This tree form is closed before the new form is created. The values it hands
					// over are read from its fields and controls afterwards.
					this.Close();
					// The FmeaID setting is set from this tree's FMEAID before the new form is
					// constructed.
					FMEAWindows.Properties.Settings.Default.FmeaID = FMEAID.ToString();
					frmEffect_Cause fmea = new frmEffect_Cause(IscloudLogin);
					fmea.FMEAdesc = txt_FMEAdesc.Text;
					fmea.Processstepid = itemid;
					fmea.reqID = reqid;
					fmea.funcID = funcid;
					// The new form's MDI parent is whichever form is active once this one has
					// closed.
					fmea.MdiParent = Form.ActiveForm;
					fmea.llb_arg.Text = res.ToString();
					fmea.Tag = FMEAID;
					fmea.failurname = failuremode;
					fmea.itemname = itemname;
					fmea.FMEAType = FMEAType;
					fmea.Show();
					fmea.BringToFront();
					fmea.Dock = DockStyle.Fill;
				}
				else
				{
					// Reached only when the selected node is six or more levels deep.
					MessageBox.Show("Please select a Failure Mode to explore further.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception )
			{
			}
		}

		/// <summary>
		/// Every apostrophe becomes two underscores, for example "O'Brien's" becomes "O__Brien__s".
		/// The escaped text is what the lookups above receive.
		/// </summary>
		public string ReplaceSingleQuotes_Underscore(string value)
		{
			string str = value;
			str = str.Replace("'","__");
			return str;
		}
	
		/// <summary>
		/// This reverses the escaping by turning each "__" into an apostrophe, so "a__b" gives
		/// "a'b". Text that already held double underscores also gains apostrophes.
		/// </summary>
		public string ReplaceUnderscore_SingleQuotes(string value)
		{
			string str = value;
			str = str.Replace("__","'");
			return str;
		}
	}
}
