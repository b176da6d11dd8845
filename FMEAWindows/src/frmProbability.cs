/*
 * A WinForms dialog edits one Yes/No branch of a diagram event tree: the event's text, the
 * percentage for each outcome and a description for each outcome node. It reaches the graph
 * through static fields (current_node, previous_tag and the flags), which must be set before the
 * form loads, since Load splits previous_tag on '#' and reads the texts of the nodes around
 * current_node. Leaving either probability box, or pressing OK while it has focus, fills the other
 * box with 100 minus the entry. OK then picks one of three node layouts from where current_node
 * sits and from mainflag. It labels the two outgoing links, writes '#'-joined tags stamped with
 * ids drawn from the unique_id setting, and recolours and resizes nodes, putting gray placeholders
 * back for empty fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MindFusion.Diagramming;
using FMEAWindows.Properties;


namespace FMEAWindows
{
	/// <summary>
	/// Because the node references and flags are static, every instance reads and writes the same
	/// current_node, previous_tag and flag values.
	/// </summary>
	public class frmProbability : System.Windows.Forms.Form
	{
		private Label label4;
		private Label label3;
		private TextBox txt_probabilityofNo;
		private TextBox txt_probabilityofYes;
		private Button btn_Ok;
		private Button btn_Cancel;
		private Label label2;
		private Label label1;
		private TextBox txt_nextevent;
		private Label label7;
		private TextBox txt_descriptionYes;
		private Label label8;
		private TextBox txt_descriptionNo;
		private Label label9;
        private GroupBox groupBox2;
        private GroupBox groupBox1;

		/// <summary>
		/// Node the dialog edits; Load and OK read its outgoing links with index 0 as Yes and index
		/// 1 as No, and OK also reads its first incoming link, so it needs at least one.
		/// </summary>
		public static  MindFusion.Diagramming.ShapeNode current_node;
		/// <summary>
		/// Receives a "yes#no#id" tag only on OK's last path, taken when current_node's parent has
		/// a parent of its own and mainflag is not 1.
		/// </summary>
		public static  MindFusion.Diagramming.ShapeNode previousnode_nextnode;
		/// <summary>
		/// Load splits this on '#' and needs at least two fields: "30#70#12" fills Yes with 30 and
		/// No with 70, while a tag with no '#' makes str1[1] throw.
		/// </summary>
		public static  string previous_tag="";
		/// <summary>
		/// Written as the first field of every Yes/No child tag built in OK; nothing in this class
		/// changes it from 9.
		/// </summary>
		public   int unique_id= 9;
        /// <summary>
        /// colorflag is cleared once the OK handler has used it. mainflag is cleared on Cancel and
        /// after OK, so a later edit (in any event tree) does not take the add path.
        /// </summary>
        public static int flag = 0;
        /// <summary>
        /// When 1, OK re-colours and re-fits the edited event node a second time, turning it
        /// LightGray if its text is still "Next Event".
        /// </summary>
        public static int colorflag = 0;
        /// <summary>
        /// When 1 and current_node's parent is not a root, Load and OK treat current_node's first
        /// child as the edited event instead of current_node itself.
        /// </summary>
        public static int mainflag = 0;

		private System.ComponentModel.IContainer components = null;
		
		public frmProbability()
		{
			// Only builds the controls; the boxes are filled when Load runs, from the static node
			// state.
			InitializeComponent();
		}

		/// <summary>
		/// Also runs on Escape, since btn_Cancel is the form's CancelButton; no node or tag is
		/// touched.
		/// </summary>
		private void btn_Cancel_Click(object sender, EventArgs e)
		{
            Properties.Settings.Default.confrim = true;
            this.Close();
            mainflag = 0;
		}

                  
        

		/// <summary>
		/// Validates the probabilities, writes them onto the tree and closes the form; statements
		/// after this.Close() still run, so the placeholder resets at the end act on nodes already
		/// written.
		/// </summary>
		private void btn_Ok_Click(object sender, EventArgs e)
		{

          // Set to 1 by any failed parse or negative entry, which skips every graph change below.
          int check=0;

          
			
			// When OK comes from the Enter key (AcceptButton), focus stays in this box and its
			// Leave handler has not run, so the complement is computed here; e.g. 30 makes No
			// "70".
			if(txt_probabilityofYes.Focused==true)
			{
				try
				{
					double probyes= Convert.ToDouble(txt_probabilityofYes.Text.ToString());
					if(probyes < 0)
					{
						check=1;
						MessageBox.Show("Probability should be non negative.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					}
					else
						txt_probabilityofNo.Text=Convert.ToString(100 - probyes);
									
				}
				catch(FormatException)
				{
					check=1;
					MessageBox.Show("Input only Numbers.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					txt_probabilityofYes.Text="";
					txt_probabilityofYes.Focus();
				}
			}

			// Same as above for the No box; only one box can hold focus, so at most one of these
			// blocks runs.
			if(txt_probabilityofNo.Focused==true)
			{
				try
				{
					double probno= Convert.ToDouble(txt_probabilityofNo.Text.ToString());
					if(probno < 0)
					{
						check=1;
						MessageBox.Show("Probability should be non negative.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					}
					else
						txt_probabilityofYes.Text=Convert.ToString(100 - probno);
				}
				catch(FormatException)
				{
					check=1;
					MessageBox.Show("Input only Numbers.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					txt_probabilityofNo.Text="";
					txt_probabilityofNo.Focus();
				}				
			}
				
		if(check != 1)
		{	
			double temp1=Convert.ToDouble(txt_probabilityofYes.Text.ToString());
			double temp2=Convert.ToDouble(txt_probabilityofNo.Text.ToString());
			double temp3=temp1 - temp2;

			// The range test uses the difference Yes minus No: 120 and -20 give 140 and are
			// rejected, while 60 and 40 give 20 and pass.
			if(temp3 > 100)
			{
				 MessageBox.Show("Probability must be between 0 - 100%.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				 txt_probabilityofNo.Text="";
				 txt_probabilityofYes.Text="";
				 // Clears both boxes and keeps the form open; the placeholder checks after this
				 // if/else still run.
				 txt_probabilityofYes.Focus();
			}
			else
			{

                // current_node must have at least one incoming link; if the origin of the first
                // one has no parent of its own, current_node sits directly below the root and the
                // first path is taken.
                DiagramLinkCollection d2collection = current_node.GetAllIncomingLinks();
                ShapeNode backup = d2collection[0].Origin as ShapeNode;

                if (backup.GetAllIncomingLinks().Count == 0)
                {
                    DiagramLinkCollection d1collection = current_node.GetAllOutgoingLinks();
                    // Link index 0 is the Yes branch and 1 the No branch; a Yes of 30 gives the
                    // label "Yes (P: 30%)".
                    d1collection[0].Text = "Yes (P: " + Convert.ToString(txt_probabilityofYes.Text) + "%)";
                    d1collection[1].Text = "No (P: " + Convert.ToString(txt_probabilityofNo.Text) + "%)";

                    // With the unique_id setting at 12 and 30/70 entered, backup gets "30#70#12"
                    // and current_node "30#70#121", since 1.ToString() is appended as text rather
                    // than added.
                    backup.Tag = txt_probabilityofYes.Text + "#" + txt_probabilityofNo.Text + "#" + Properties.Settings.Default.unique_id.ToString();
                    current_node.Tag = txt_probabilityofYes.Text + "#" + txt_probabilityofNo.Text + "#" + Properties.Settings.Default.unique_id.ToString()+1.ToString();
                   
					current_node.Text = txt_nextevent.Text;
                    

						ShapeNode tempYes = d1collection[0].Destination as ShapeNode;
						ShapeNode tempNo = d1collection[1].Destination as ShapeNode;
						tempYes.Text = txt_descriptionYes.Text;
						tempNo.Text = txt_descriptionNo.Text;
                        // Each child takes the next id: continuing from 12, tempYes gets "9#30#13"
                        // and tempNo "9#70#14", leaving the setting at 14.
                        Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;

						 tempYes.Tag= unique_id.ToString() + "#" + txt_probabilityofYes.Text.ToString()+ "#" + Properties.Settings.Default.unique_id.ToString();
                         Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;

						 tempNo.Tag= unique_id.ToString() + "#" + txt_probabilityofNo.Text.ToString()+ "#" + Properties.Settings.Default.unique_id.ToString();

						// The placeholder text "Impact" keeps its existing colour; any real
						// description is shown in black.
						if(txt_descriptionYes.Text!="Impact")
							tempYes.TextColor=Color.Black;
						if(txt_descriptionNo.Text!="Impact")
							tempNo.TextColor=Color.Black;

						if(current_node.Text!="Next Event")
						{
							current_node.TextColor=Color.Black;
							// r keeps the node's top-left corner, captured before ResizeToFitText,
							// as a 15 by 10 fallback for when the fitted height drops below 10.
							RectangleF r=new RectangleF();
							r.X=current_node.Bounds.Left;
							r.Y=current_node.Bounds.Top;
							r.Height=10;
							r.Width=15;
							current_node.ResizeToFitText(FitSize.KeepHeight);
							if(current_node.Bounds.Height < 10)
								current_node.Bounds=r;
						}

						// Fits the node again even when it reads "Next Event", which the block
						// above skips, then grays that placeholder and clears colorflag.
						if(colorflag == 1)
						{


							current_node.TextColor = Color.Black;
							RectangleF r = new RectangleF();
							r.X=current_node.Bounds.Left;
							r.Y=current_node.Bounds.Top;
							r.Height=10;
							r.Width=15;
							current_node.ResizeToFitText(FitSize.KeepHeight);

							if(current_node.Text == "Next Event")
							{
								current_node.TextColor = Color.LightGray;

								if(current_node.Bounds.Height < 10)
									current_node.Bounds=r;
							}
				
							if(current_node.Bounds.Height < 10)
								current_node.Bounds=r;
							colorflag = 0;
						}		
						
			          this.Close();
			          mainflag = 0;
					}
					else if (mainflag== 1)
					{

                        // Here the edited event is current_node's first child backup1, and the
                        // Yes/No links hang from backup1 rather than from current_node.
                        DiagramLinkCollection d1collectiona = current_node.GetAllOutgoingLinks();
                        ShapeNode backup1 = d1collectiona[0].Destination as ShapeNode;

                        DiagramLinkCollection d1collection = backup1.GetAllOutgoingLinks();
                        d1collection[0].Text = "Yes (P: " + Convert.ToString(txt_probabilityofYes.Text) + "%)";
                        d1collection[1].Text = "No (P: " + Convert.ToString(txt_probabilityofNo.Text) + "%)";

                        // Four ids are drawn on this path: from 12, current_node gets 13, backup1
                        // 14, tempYes 15 and tempNo 16, each tag stamped after its increment.
                        Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;

                         current_node.Tag = txt_probabilityofYes.Text + "#" + txt_probabilityofNo.Text + "#" + Properties.Settings.Default.unique_id.ToString();
                         Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;
						backup1.Tag = txt_probabilityofYes.Text + "#" + txt_probabilityofNo.Text + "#" + Properties.Settings.Default.unique_id.ToString();
						backup1.Text = txt_nextevent.Text;

							ShapeNode tempYes = d1collection[0].Destination as ShapeNode;
							ShapeNode tempNo = d1collection[1].Destination as ShapeNode;
							tempYes.Text = txt_descriptionYes.Text;
							tempNo.Text = txt_descriptionNo.Text;
                            Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;

							 tempYes.Tag= unique_id.ToString() + "#" + txt_probabilityofYes.Text.ToString() + "#" + Properties.Settings.Default.unique_id.ToString();
                             Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;

							 tempNo.Tag= unique_id.ToString() + "#" + txt_probabilityofNo.Text.ToString() + "#" + Properties.Settings.Default.unique_id.ToString(); 

							if(txt_descriptionYes.Text!="Impact")
								tempYes.TextColor=Color.Black;
							if(txt_descriptionNo.Text!="Impact")
								tempNo.TextColor=Color.Black;
    
							if(backup1.Text!="Next Event")
							{
								backup1.TextColor=Color.Black;
								RectangleF r=new RectangleF();
								r.X=backup1.Bounds.Left;
								r.Y=backup1.Bounds.Top;
								r.Height=10;
								r.Width=15;
								backup1.ResizeToFitText(FitSize.KeepHeight);
								if(backup1.Bounds.Height < 10)
									backup1.Bounds=r;//Enlarge
							}

							if(colorflag == 1)
							{
								backup1.TextColor = Color.Black;
								RectangleF r = new RectangleF();
								r.X=backup1.Bounds.Left;
								r.Y=backup1.Bounds.Top;
								r.Height=10;
								r.Width=15;
								backup1.ResizeToFitText(FitSize.KeepRatio);

								if(backup1.Text == "Next Event")
								{
									backup1.TextColor = Color.LightGray;

									if(backup1.Bounds.Height < 10)
										backup1.Bounds=r;
								}
				
								if(backup1.Bounds.Height < 10)
									backup1.Bounds=r;
								colorflag = 0;
							}		

							this.Close();
							mainflag = 0;
						}
						else
						{
                            // Here current_node holds the links and previousnode_nextnode takes
                            // the parent-style tag; with the setting at 12 it gets 13,
                            // current_node 14, tempYes 15 and tempNo 16.
                            DiagramLinkCollection d1collection = current_node.GetAllOutgoingLinks();
                            d1collection[0].Text = "Yes (P: " + Convert.ToString(txt_probabilityofYes.Text) + "%)";
                            d1collection[1].Text = "No (P: " + Convert.ToString(txt_probabilityofNo.Text) + "%)";

                            Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;
							previousnode_nextnode.Tag = txt_probabilityofYes.Text + "#" + txt_probabilityofNo.Text + "#" + Properties.Settings.Default.unique_id.ToString();
                            Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;
							current_node.Tag = txt_probabilityofYes.Text + "#" + txt_probabilityofNo.Text + "#" + Properties.Settings.Default.unique_id.ToString();
							current_node.Text = txt_nextevent.Text;


							ShapeNode tempYes = d1collection[0].Destination as ShapeNode;
							ShapeNode tempNo = d1collection[1].Destination as ShapeNode;
							tempYes.Text = txt_descriptionYes.Text;
							tempNo.Text = txt_descriptionNo.Text;
                            Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;

							tempYes.Tag= unique_id.ToString() + "#" + txt_probabilityofYes.Text.ToString()+ "#" + Properties.Settings.Default.unique_id.ToString();
                            Properties.Settings.Default.unique_id = Properties.Settings.Default.unique_id + 1;

							 tempNo.Tag= unique_id.ToString() + "#" + txt_probabilityofNo.Text.ToString()+ "#" + Properties.Settings.Default.unique_id.ToString();
						 
							if(txt_descriptionYes.Text!="Impact")
								tempYes.TextColor=Color.Black;
							if(txt_descriptionNo.Text!="Impact")
								tempNo.TextColor=Color.Black;

							if(current_node.Text!="Next Event")
							{
								current_node.TextColor=Color.Black;
								RectangleF r=new RectangleF();
								r.X=current_node.Bounds.Left;
								r.Y=current_node.Bounds.Top;
								r.Height=10;
								r.Width=15;
								current_node.ResizeToFitText(FitSize.KeepRatio);
								if(current_node.Bounds.Height < 10)
									current_node.Bounds=r;
							}

							if(colorflag == 1)
							{
								current_node.TextColor = Color.Black;
								RectangleF r = new RectangleF();
								r.X=current_node.Bounds.Left;
								r.Y=current_node.Bounds.Top;
								r.Height=10;
								r.Width=15;
								current_node.ResizeToFitText(FitSize.KeepRatio);

								if(current_node.Text == "Next Event")
								{
									current_node.TextColor = Color.LightGray;

									if(current_node.Bounds.Height < 10)
										current_node.Bounds=r;
								}
				
								if(current_node.Bounds.Height < 10)
									current_node.Bounds=r;
								colorflag = 0;
							}		
						this.Close();
						}

			}
			
			// Trimming comes after the node text was set, so a whitespace-only entry is written
			// first and then replaced by a placeholder below.
			txt_nextevent.Text=txt_nextevent.Text.Trim();			
						
			if(txt_nextevent.Text=="")
			{
                // A node with no parent is the root and gets the "Basic Event" placeholder; a node
                // with exactly two outgoing links gets "Next Event".
                if (current_node.GetAllIncomingLinks().Count == 0)
                {
                    current_node.Text = "Basic Event";
                    current_node.TextColor = Color.LightGray;
                }

                if (current_node.GetAllOutgoingLinks().Count == 2)
                {
                    current_node.Text = "Next Event";
                    current_node.TextColor = Color.LightGray;
                }

                // After a new branch the edited event is current_node's only child.
                if (current_node.GetAllOutgoingLinks().Count == 1)
                {
                    ShapeNode eventnode = current_node.GetAllOutgoingLinks()[0].Destination as ShapeNode;
                    eventnode.Text = "Next Event";
                    eventnode.TextColor = Color.LightGray;
                }

				
			}
			// An empty description puts "Impact" back on that branch's child. After a new branch
			// current_node's only link leads to the edited event, whose links lead to Yes and No.
			if(txt_descriptionYes.Text=="")
			{
                DiagramLinkCollection d1collection = current_node.GetAllOutgoingLinks();
                if (d1collection.Count == 1) d1collection = (d1collection[0].Destination as ShapeNode).GetAllOutgoingLinks();
                ShapeNode tempYes = d1collection[0].Destination as ShapeNode;
				tempYes.Text="Impact";
				tempYes.TextColor=Color.LightGray;
			}

			if(txt_descriptionNo.Text=="")
			{
                DiagramLinkCollection d1collection = current_node.GetAllOutgoingLinks();
                if (d1collection.Count == 1) d1collection = (d1collection[0].Destination as ShapeNode).GetAllOutgoingLinks();
                ShapeNode tempNo = d1collection[1].Destination as ShapeNode;
				tempNo.Text="Impact";
				tempNo.TextColor=Color.LightGray;
			}


			}
			 

			
		}

		/// <summary>
		/// Fills the boxes from previous_tag and the node texts; with mainflag 1 under a non-root
		/// parent, only the probabilities and event text are loaded and the description boxes keep
		/// their "Impact" defaults.
		/// </summary>
		private void Probability_Load(object sender, EventArgs e)
		{
                if (mainflag == 1)
                {
                    DiagramLinkCollection d2collection = current_node.GetAllIncomingLinks();
                    // current_node needs an incoming link here too whenever mainflag is 1.
                    ShapeNode backup = d2collection[0].Origin as ShapeNode;

					if(backup.GetAllIncomingLinks().Count == 0)
					{
						string temp;
						temp = previous_tag.ToString();
						char[] seperator={'#'};
						string[] str1 = new string[10];
						str1 = temp.Split(seperator);

						txt_probabilityofYes.Text=str1[0].ToString();
						txt_probabilityofNo.Text=str1[1].ToString();
						txt_nextevent.Text=current_node.Text;
                        DiagramLinkCollection d1collection = current_node.GetAllOutgoingLinks();
						ShapeNode tempYes = d1collection[0].Destination as ShapeNode;
						ShapeNode tempNo = d1collection[1].Destination as ShapeNode;
						txt_descriptionYes.Text = tempYes.Text;
						txt_descriptionNo.Text = tempNo.Text;
					}
					else
					{
                        DiagramLinkCollection d1collectiona = current_node.GetAllOutgoingLinks();
                        // The event text comes from current_node's first child, the same node OK
                        // writes to on this path.
                        ShapeNode backup1 = d1collectiona[0].Destination as ShapeNode;

                        DiagramLinkCollection d1collection = backup1.GetAllOutgoingLinks();
						string temp;
						temp = previous_tag.ToString();
						char[] seperator={'#'};
						string[] str1 = new string[10];
						str1 = temp.Split(seperator);

						txt_probabilityofYes.Text=str1[0].ToString();
						txt_probabilityofNo.Text=str1[1].ToString();
						txt_nextevent.Text=backup1.Text;
					}
				}
				else
				{
					string temp;
					temp = previous_tag.ToString();
					char[] seperator={'#'};
					string[] str1 = new string[10];
					str1 = temp.Split(seperator);

					txt_probabilityofYes.Text=str1[0].ToString();
					txt_probabilityofNo.Text=str1[1].ToString();
                    txt_nextevent.Text = current_node.Text;

                    DiagramLinkCollection d1collection = current_node.GetAllOutgoingLinks();
					ShapeNode tempYes = d1collection[0].Destination as ShapeNode;
					ShapeNode tempNo = d1collection[1].Destination as ShapeNode;
					txt_descriptionYes.Text = tempYes.Text;
					txt_descriptionNo.Text = tempNo.Text;
				}
			
		}
		
		
		private void txt_probabilityofNo_Leave(object sender, System.EventArgs e)
		{
			try
			{
			double test= Convert.ToDouble(txt_probabilityofNo.Text.ToString());
				if(test < 0)
				{
					MessageBox.Show("Probability should be non negative i.e from 0 - 100%.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					// A negative entry keeps its text and only takes focus back; the Yes box is
					// not changed.
					txt_probabilityofNo.Focus();
				}
				else
					txt_probabilityofYes.Text=Convert.ToString(100 - test);
			}
			catch(FormatException)
			{
				MessageBox.Show("Input only Numbers.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				txt_probabilityofNo.Text="";
				txt_probabilityofNo.Focus();
			}
			
		}

		/// <summary>
		/// Mirror of the No handler: 25 sets No to "75", and a negative value leaves No untouched.
		/// </summary>
		private void txt_probabilityofYes_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double test= Convert.ToDouble(txt_probabilityofYes.Text.ToString());
	
				if(test < 0)
				{
					MessageBox.Show("Probability should be non negative.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					txt_probabilityofYes.Focus();
				}
				else
					txt_probabilityofNo.Text=Convert.ToString(100 - test);
			
			}
			catch(FormatException)
			{
				MessageBox.Show("Input only Numbers.","FMEA Executive",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				txt_probabilityofYes.Text="";
				txt_probabilityofYes.Focus();
			}
		}
		

		
		/// <summary>
		/// Releases the component container, if one exists, before the base form disposes its
		/// controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        /// <summary>
        /// The Yes and No boxes share local coordinates because each sits in its own group box;
        /// both description boxes start with the "Impact" placeholder, and AcceptButton and
        /// CancelButton route Enter and Escape to the OK and Cancel handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProbability));
            this.txt_descriptionNo = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_descriptionYes = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_nextevent = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_probabilityofNo = new System.Windows.Forms.TextBox();
            this.txt_probabilityofYes = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txt_descriptionNo
            // 
            this.txt_descriptionNo.Location = new System.Drawing.Point(22, 32);
            this.txt_descriptionNo.Multiline = true;
            this.txt_descriptionNo.Name = "txt_descriptionNo";
            this.txt_descriptionNo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_descriptionNo.Size = new System.Drawing.Size(233, 52);
            this.txt_descriptionNo.TabIndex = 3;
            this.txt_descriptionNo.Text = "Impact";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(98, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "Description for No :";
            // 
            // txt_descriptionYes
            // 
            this.txt_descriptionYes.Location = new System.Drawing.Point(22, 32);
            this.txt_descriptionYes.Multiline = true;
            this.txt_descriptionYes.Name = "txt_descriptionYes";
            this.txt_descriptionYes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_descriptionYes.Size = new System.Drawing.Size(233, 52);
            this.txt_descriptionYes.TabIndex = 1;
            this.txt_descriptionYes.Text = "Impact";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(102, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Description for Yes :";
            // 
            // txt_nextevent
            // 
            this.txt_nextevent.Location = new System.Drawing.Point(32, 25);
            this.txt_nextevent.Multiline = true;
            this.txt_nextevent.Name = "txt_nextevent";
            this.txt_nextevent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_nextevent.Size = new System.Drawing.Size(240, 52);
            this.txt_nextevent.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(12, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Event Description :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(138, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(15, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "%";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(138, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "%";
            // 
            // txt_probabilityofNo
            // 
            this.txt_probabilityofNo.Location = new System.Drawing.Point(102, 92);
            this.txt_probabilityofNo.Name = "txt_probabilityofNo";
            this.txt_probabilityofNo.Size = new System.Drawing.Size(34, 20);
            this.txt_probabilityofNo.TabIndex = 4;
            this.txt_probabilityofNo.Leave += new System.EventHandler(this.txt_probabilityofNo_Leave);
            // 
            // txt_probabilityofYes
            // 
            this.txt_probabilityofYes.Location = new System.Drawing.Point(102, 92);
            this.txt_probabilityofYes.Name = "txt_probabilityofYes";
            this.txt_probabilityofYes.Size = new System.Drawing.Size(34, 20);
            this.txt_probabilityofYes.TabIndex = 2;
            this.txt_probabilityofYes.Leave += new System.EventHandler(this.txt_probabilityofYes_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Probability of No :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Probability of Yes :";
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(151, 335);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(55, 23);
            this.btn_Ok.TabIndex = 5;
            this.btn_Ok.Text = "&Ok";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(212, 335);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(55, 23);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txt_descriptionYes);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txt_probabilityofYes);
            this.groupBox2.Location = new System.Drawing.Point(10, 83);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(261, 120);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Yes : Probability of the event occuring";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.txt_descriptionNo);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txt_probabilityofNo);
            this.groupBox1.Location = new System.Drawing.Point(8, 209);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(261, 120);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "No : Probability of the event not occuring";
            // 
            // frmProbability
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(280, 363);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txt_nextevent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmProbability";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Assign Event Probabilities";
            this.Load += new System.EventHandler(this.Probability_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
	}
} 
