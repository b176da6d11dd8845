/*
 * Deletes the record behind the node selected in tvFMEA, then removes that node from the tree. How
 * deep the node sits picks what is deleted: a top-level node other than the first root is an item,
 * and nodes at depths two, three and four are functions, requirements and failure modes. Each id
 * is found by walking up the ancestor chain: the item id comes from getItemID or from the node
 * Tag, then each lower id is looked up from its parent's id and the node text. The Database
 * setting picks between con and sqlcon, and CloseConnection is called after every lookup and
 * delete.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace FMEAWindows
{
	public partial class frmFMEATree : Form
	{
		private void deletebranch_Click(object sender, EventArgs e)
		{
			try
			{
				if (tvFMEA.SelectedNode != null)
				{
					// A top-level node whose text equals the first root node's text is skipped
					// without a prompt. The check compares text, so any other root with that same
					// text is skipped too.
					if (tvFMEA.SelectedNode.Parent == null && tvFMEA.Nodes[0].Text == tvFMEA.SelectedNode.Text)
					{
					}
					else if (tvFMEA.SelectedNode.Parent == null)
					{
						//Delete Item
						DialogResult concerns = DialogResult.None;
						// Only a Yes answer deletes anything; No leaves both the database and the
						// tree unchanged.
						concerns = MessageBox.Show("Are you sure you want to delete this Item?", "FMEA Executive",
											   MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (concerns == DialogResult.Yes)
						{
							// Delete item
							string fmeaid = Properties.Settings.Default.FmeaID.ToString();
							// Every name used as a lookup key at every level goes through
							// ReplaceSingleQuotes_Underscore first, so the keys are all formed the
							// same way.
							string item = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
				
							int itemid = 0;
							// For Design FMEA the item id is looked up by name within the current
							// FmeaID setting. If int.Parse fails on that setting, the exception
							// goes to the catch below.
							if (txt_FMEAtype.Text == "Design FMEA")
							{
								if (Properties.Settings.Default.Database == "AccessDB")
								{
									itemid = con.getItemID(int.Parse(fmeaid), item);
									con.CloseConnection();
								}
								else if (Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid), item);
									sqlcon.CloseConnection();
								}
							}
							// For Process FMEA the item id is parsed from the node Tag instead. If
							// the FMEA type text matches neither string, itemid stays 0 and the
							// delete is issued with 0.
							if (txt_FMEAtype.Text == "Process FMEA")
								itemid = Convert.ToInt32(tvFMEA.SelectedNode.Tag.ToString());
							// If the Database setting is neither "AccessDB" nor "SqlDB", no
							// command runs, but the node is still removed below.
							if (Properties.Settings.Default.Database == "AccessDB")
							{
								OleDbCommand deleteitem = con.deleteItem(itemid);
								deleteitem.ExecuteNonQuery();
								con.CloseConnection();
							}
							else if (Properties.Settings.Default.Database == "SqlDB")
							{
								SqlCommand deleteitem = sqlcon.deleteItem(itemid);
								deleteitem.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							// The node is removed only after ExecuteNonQuery returns. If the
							// delete throws, control goes to the catch and the node stays in the
							// tree.
							tvFMEA.SelectedNode.Remove();
						}
					}
					else if (tvFMEA.SelectedNode.Parent.Parent == null)
					{
						//Delete Function
						DialogResult concerns = DialogResult.None;
						concerns = MessageBox.Show("Are you sure you want to delete this Function?", "FMEA Executive",
											   MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (concerns == DialogResult.Yes)
						{
							string fmeaid = Properties.Settings.Default.FmeaID.ToString();
							string item = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
							string func = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
							int itemid = 0;
							if (txt_FMEAtype.Text == "Design FMEA")
							{
								if (Properties.Settings.Default.Database == "AccessDB")
								{
									itemid = con.getItemID(int.Parse(fmeaid), item); 
									con.CloseConnection();

								}
								else if (Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid), item);
									sqlcon.CloseConnection();
								}
							}
							if (txt_FMEAtype.Text == "Process FMEA")
								itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Tag.ToString());
							
							// The function id is resolved from the item id together with the
							// function text, so the item id must be found first.
							int funcid = 0;
							if (Properties.Settings.Default.Database == "AccessDB")
							{
								funcid = con.getFuncID(itemid, func);
								con.CloseConnection();
								OleDbCommand deletefunction = con.deleteFunction(funcid);
								deletefunction.ExecuteNonQuery();
								con.CloseConnection();
							}
							else if (Properties.Settings.Default.Database == "SqlDB")
							{
								funcid = sqlcon.getFuncID(itemid, func);
								sqlcon.CloseConnection();
								SqlCommand deletefunction = sqlcon.deleteFunction(funcid);
								deletefunction.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							tvFMEA.SelectedNode.Remove();
						}
					}
					else if (tvFMEA.SelectedNode.Parent.Parent.Parent == null)
					{
						//Delete requirements
						DialogResult concerns = DialogResult.None;
						concerns = MessageBox.Show("Are you sure you want to delete this Requirement?", "FMEA Executive",
											   MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (concerns == DialogResult.Yes)
						{
							string fmeaid = Properties.Settings.Default.FmeaID.ToString(); 
							string item = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
							string func = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
							string req = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
							int itemid =0;
							if (txt_FMEAtype.Text == "Design FMEA")
							{
								if (Properties.Settings.Default.Database == "AccessDB")
								{
									itemid = con.getItemID(int.Parse(fmeaid), item); 
									con.CloseConnection();
								}
								else if (Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid), item);
									sqlcon.CloseConnection();
								}
							}
							if (txt_FMEAtype.Text == "Process FMEA")
								itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Tag.ToString());

							int funcid = 0;
							// reqid depends on funcid, so the two lookups must keep this order.
							int reqid = 0;
							if (Properties.Settings.Default.Database == "AccessDB")
							{
								funcid = con.getFuncID(itemid, func);
								con.CloseConnection();
								reqid = con.getReqID(funcid, req);
								con.CloseConnection();
								OleDbCommand deleterequirement = con.deleteRequirement(reqid);
								deleterequirement.ExecuteNonQuery();
								con.CloseConnection();
							}
							else if (Properties.Settings.Default.Database == "SqlDB")
							{
								funcid = sqlcon.getFuncID(itemid, func);
								sqlcon.CloseConnection();
								reqid = sqlcon.getReqID(funcid, req);
								sqlcon.CloseConnection();
								SqlCommand deleterequirement = sqlcon.deleteRequirement(reqid);
								deleterequirement.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							tvFMEA.SelectedNode.Remove();
						}
					}
					else if (tvFMEA.SelectedNode.Parent.Parent.Parent.Parent == null)
					{
						//Delete Failuremode
						DialogResult concerns = DialogResult.None;
						concerns = MessageBox.Show("Are you sure you want to delete this Failure Mode?", "FMEA Executive",
											   MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (concerns == DialogResult.Yes)
						{
							string fmeaid = Properties.Settings.Default.FmeaID.ToString();
							string item = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Parent.Text.ToString());
							string func = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Parent.Text.ToString());
							string req = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Parent.Text.ToString());
							string fm = ReplaceSingleQuotes_Underscore(tvFMEA.SelectedNode.Text.ToString());
							int itemid = 0;
							if (txt_FMEAtype.Text == "Design FMEA")
							{
								if (Properties.Settings.Default.Database == "AccessDB")
								{
									itemid = con.getItemID(int.Parse(fmeaid), item);
									con.CloseConnection();
								}
								else if(Properties.Settings.Default.Database == "SqlDB")
								{
									itemid = sqlcon.getItemID(int.Parse(fmeaid), item);
									sqlcon.CloseConnection();
								}
							}
							if (txt_FMEAtype.Text == "Process FMEA")
								itemid = Convert.ToInt32(tvFMEA.SelectedNode.Parent.Parent.Parent.Tag.ToString());

							int funcid = 0;
							int reqid = 0;
							int failuremodeid = 0;
							// Trace for a failure mode node: getFuncID(itemid, func) gives funcid,
							// getReqID(funcid, req) gives reqid, then getFMID(reqid, fm) gives the
							// id passed to deleteFailureMode. The connection is closed after each
							// step.
							if (Properties.Settings.Default.Database == "AccessDB")
							{
								funcid = con.getFuncID(itemid, func);
								con.CloseConnection();
								reqid = con.getReqID(funcid, req);
								con.CloseConnection();
								failuremodeid = con.getFMID(reqid, fm);
								con.CloseConnection();
								OleDbCommand deletefailuremode = con.deleteFailureMode(failuremodeid);
								deletefailuremode.ExecuteNonQuery();
								con.CloseConnection();
							}
							else if (Properties.Settings.Default.Database == "SqlDB")
							{
								// This mirrors the OLE DB chain above step for step, with sqlcon
								// in place of con.
								funcid = sqlcon.getFuncID(itemid, func);
								sqlcon.CloseConnection();
								reqid = sqlcon.getReqID(funcid, req);
								sqlcon.CloseConnection();
								failuremodeid = sqlcon.getFMID(reqid, fm);
								sqlcon.CloseConnection();
								SqlCommand deletefailuremode = sqlcon.deleteFailureMode(failuremodeid);
								deletefailuremode.ExecuteNonQuery();
								sqlcon.CloseConnection();
							}
							tvFMEA.SelectedNode.Remove();
						}
					}
				}
				else
				{
					// Reached only when nothing is selected; nothing is changed.
					MessageBox.Show("Please select a node to delete.", "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exc)
			{
                // Any exception from a lookup, parse or delete lands here. removemasterentry is
                // called before the error message is shown.
                removemasterentry();
				MessageBox.Show(exc.Message.ToString(), "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

	}
}
