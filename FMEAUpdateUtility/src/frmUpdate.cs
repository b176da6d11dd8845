/*
 * Checks for and installs updates to an installed application from a web server. On load the form
 * reads the local ClientUpdate.xml and a freshly downloaded ServerUpdate.xml as flat lists of text
 * values. It compares them in name/version pairs and records what changed in Change_list. A
 * one-second timer then reports connectivity and enables Continue when that list is non-empty.
 * Continue downloads a cab archive, unpacks it under an Extraction folder beside the executable,
 * moves its folders and selected files into the install directory, logs each copied file and shows
 * release notes.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using CabLib;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace FMEAUpdateUtility
{
	public class frmUpdate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.RichTextBox rtb_update;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lbl_message;
		private System.Windows.Forms.Button btn_forceclose;
		private System.Windows.Forms.Label lbl_dfile;
		private System.Windows.Forms.PictureBox pb_download;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public System.Collections.ArrayList ExeName_server = new System.Collections.ArrayList();
		public System.Collections.ArrayList ExeVersion_server = new System.Collections.ArrayList();
		/// <summary>
		/// Text values read from the downloaded server XML, in document order. CheckUpdates expects
		/// them to alternate file name then version, matching OldFile entry for entry.
		/// </summary>
		public System.Collections.ArrayList Server_Details = new System.Collections.ArrayList();

		/// <summary>
		/// Install directory, set from the application base directory in Form1_Load. File names are
		/// appended to it directly, so paths rely on the separator that BaseDirectory ends with.
		/// </summary>
		public string SourceFile="";

		public System.Collections.ArrayList Oldversioninfo = new System.Collections.ArrayList();
		/// <summary>
		/// Text values of the local ClientUpdate.xml, in the same name/version layout as
		/// Server_Details.
		/// </summary>
		public System.Collections.ArrayList OldFile = new System.Collections.ArrayList();
		/// <summary>
		/// Names found newer on the server. CheckUpdates clears it, and only a non-empty list
		/// enables the Continue button.
		/// </summary>
		public System.Collections.ArrayList Change_list = new System.Collections.ArrayList();
		public System.Collections.ArrayList OtherFiles = new System.Collections.ArrayList();
		public frmUpdate()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdate));
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.rtb_update = new System.Windows.Forms.RichTextBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.lbl_message = new System.Windows.Forms.Label();
			this.btn_forceclose = new System.Windows.Forms.Button();
			this.lbl_dfile = new System.Windows.Forms.Label();
			this.pb_download = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pb_download)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnUpdate
			// 
			this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdate.Enabled = false;
			this.btnUpdate.Location = new System.Drawing.Point(283, 215);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnUpdate.TabIndex = 0;
			this.btnUpdate.Text = "Continue";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(364, 215);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// rtb_update
			// 
			this.rtb_update.Location = new System.Drawing.Point(8, 85);
			this.rtb_update.Name = "rtb_update";
			this.rtb_update.Size = new System.Drawing.Size(431, 115);
			this.rtb_update.TabIndex = 2;
			this.rtb_update.Text = "";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Checking For Update....";
			// 
			// lbl_message
			// 
			this.lbl_message.AutoSize = true;
			this.lbl_message.ForeColor = System.Drawing.Color.Red;
			this.lbl_message.Location = new System.Drawing.Point(5, 55);
			this.lbl_message.Name = "lbl_message";
			this.lbl_message.Size = new System.Drawing.Size(443, 26);
			this.lbl_message.TabIndex = 5;
			this.lbl_message.Text = "Before you proceed further for updating your \"FMEA Executive\" copy, it needs to b" +
					"e closed. \r\nPlease close the \"FMEA Executive\" software and click on continue";
			this.lbl_message.Visible = false;
			// 
			// btn_forceclose
			// 
			this.btn_forceclose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_forceclose.Location = new System.Drawing.Point(202, 215);
			this.btn_forceclose.Name = "btn_forceclose";
			this.btn_forceclose.Size = new System.Drawing.Size(75, 23);
			this.btn_forceclose.TabIndex = 6;
			this.btn_forceclose.Text = "Force Close";
			this.btn_forceclose.UseVisualStyleBackColor = true;
			this.btn_forceclose.Visible = false;
			this.btn_forceclose.Click += new System.EventHandler(this.btn_forceclose_Click);
			// 
			// lbl_dfile
			// 
			this.lbl_dfile.AutoSize = true;
			this.lbl_dfile.Location = new System.Drawing.Point(50, 225);
			this.lbl_dfile.Name = "lbl_dfile";
			this.lbl_dfile.Size = new System.Drawing.Size(119, 13);
			this.lbl_dfile.TabIndex = 7;
			this.lbl_dfile.Text = "Updation in progress.....";
			// 
			// pb_download
			// 
			this.pb_download.Image = global::FMEAUpdateUtility.Properties.Resources.downloader;
			this.pb_download.Location = new System.Drawing.Point(8, 202);
			this.pb_download.Name = "pb_download";
			this.pb_download.Size = new System.Drawing.Size(36, 36);
			this.pb_download.TabIndex = 8;
			this.pb_download.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(376, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 50);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// frmUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Menu;
			this.ClientSize = new System.Drawing.Size(445, 243);
			this.Controls.Add(this.pb_download);
			this.Controls.Add(this.lbl_dfile);
			this.Controls.Add(this.btn_forceclose);
			this.Controls.Add(this.lbl_message);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rtb_update);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUpdate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUpdate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FMEA Update Utility";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.pb_download)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region  Definition of variables and articles
	
		public void timer1_Tick(object sender, System.EventArgs e)
		{
			
			// Pings on every tick. While there are no changes the timer is never stopped, so this
			// check and the label update repeat each second.
			if(!isConnectionAvailable())
			{
				label1.Text = "No Internet Connection Available";
				pictureBox1.Visible=false;
			}
			else
			{
				// Change_list was filled once during load; the tick only reports it.
				if(Change_list.Count > 0)
				{
					timer1.Interval = 1000;
					label1.Text = "FMEA 2012 Updates are Available..";
					lbl_message.Visible = true;
					btnUpdate.Enabled=true;
					pictureBox1.Visible=false;
					// Stopping here leaves Continue enabled and the message visible for the rest
					// of the session.
					timer1.Stop();
				}
				else
				{
					label1.Text = "No Updates are  Available..";
					pictureBox1.Visible=false;
				}

			}
		}

		public void Form1_Load(object sender, System.EventArgs e)
		{
			// SourceFile must be set before CheckUpdates, because GetNewDetails builds its
			// download path from it.
			SourceFile = System.AppDomain.CurrentDomain.BaseDirectory;
			// CheckUpdates runs synchronously before the timer starts, so the form waits for the
			// remote checks and the XML download.
			CheckUpdates();
			label1.Text = "Checking For Internet Connection...";
			timer1.Interval = 1000;
			timer1.Enabled=true;
			timer1.Start();

			// Sets formatting for the next inserted text, which the release notes use later.
			Font bld = new Font("Tahoma",8,FontStyle.Bold);

			rtb_update.SelectionFont = bld;
			rtb_update.SelectionColor = Color.Black;

			pb_download.Visible=false;
			lbl_dfile.Visible=false;
		}

		/// <summary>
		/// Downloads the server XML and returns every text node value in document order. Element
		/// names are discarded, so only the order of the values carries meaning. Without a
		/// connection it shows a message, closes the form and returns an empty list.
		/// </summary>
		public ArrayList GetNewDetails()
		{
			bool ischecking = isConnectionAvailable();
			ArrayList newdata = new ArrayList();
			
			if(ischecking)
			{
			
				WebClient w = new WebClient();
				string sStarting = SourceFile + @"\ServerUpdate.xml";
				if(File.Exists(sStarting))File.Delete(sStarting);
			
				w.DownloadFile("http://www.updates.example/update/FMEA/FMEA6/ServerUpdate.xml",sStarting);
				FileStream originalFileStream = new FileStream(sStarting, FileMode.Open);
				XmlTextReader xmlReader = new XmlTextReader(originalFileStream);

				while (xmlReader.Read())
				{
					// Only text nodes are kept. For an element holding a.exe followed by one
					// holding 1.2, the list gains "a.exe" then "1.2".
					if(xmlReader.NodeType == XmlNodeType.Text) 
					{
						newdata.Add(xmlReader.Value);
					}
				}
				originalFileStream.Flush();
				originalFileStream.Close();
			}
			else
			{

				System.Windows.Forms.MessageBox.Show("There does'nt seem to be a network/internet connection.\r\nPlease contact your system administrator","FMEA Update Utility",MessageBoxButtons.OK,MessageBoxIcon.Information);
				this.Close();
			}
			return newdata;
		}

		public bool CheckUpdates()
		{
			
			Change_list.Clear();
			try{

				// All three remote files must answer a GET. If any is missing, no comparison runs
				// and the list stays empty.
				bool download_url = CheckIfFtpFileExists("http://www.updates.example/update/FMEA/FMEA6/FMEAUpdate.cab");
				bool tb_kfmea_pur = CheckIfFtpFileExists("http://www.updates.example/update/FMEA/FMEA6/ServerUpdate.xml");
				bool download_url1 = CheckIfFtpFileExists("http://www.updates.example/update/FMEA/FMEA6/versiondetails.txt");
				if(!(download_url && tb_kfmea_pur && download_url1))
				{
					return false;
				}

				// FileMode.Open throws if ClientUpdate.xml is missing, and the catch then returns
				// false.
				FileStream originalFileStream1 = new FileStream(System.AppDomain.CurrentDomain.BaseDirectory+"ClientUpdate.xml",FileMode.Open);
				XmlTextReader xmlReader1= new XmlTextReader(originalFileStream1);
				while (xmlReader1.Read())
				{
					if(xmlReader1.NodeType == XmlNodeType.Text) 
					{
						OldFile.Add(xmlReader1.Value);
					}
				}
				originalFileStream1.Flush();
				originalFileStream1.Close();

				Server_Details = GetNewDetails();
				
				// When the counts differ the pairs can't be matched, so a marker entry is added
				// only to make the list non-empty and offer the update.
				if(Server_Details.Count !=  OldFile.Count)
				{
					Change_list.Add("count not same");
				}
				else
				{
					// Steps by two: even indexes hold names, and the following odd index holds
					// that name's version.
					for(int i=0; i<Server_Details.Count;i+=2)
					{
						string Oldkeyvalue = OldFile[i].ToString();
						string serverkeyvalue = Server_Details[i].ToString();

						if(Oldkeyvalue.Contains(".exe") || Oldkeyvalue.Contains(".dll"))

						{
							// With an odd count, the last name has no partner, so the lookup at
							// i+1 throws and the catch returns false.
							int index = i+1;
							string oldverurl = OldFile[index].ToString();
							string oldversion = oldverurl.Replace(".",string.Empty);
							string newverurl = Server_Details[index].ToString();
							string newversion = newverurl.Replace(".",string.Empty);
							if(!oldversion.Equals(newversion))
							{
								// A version change counts only if the names at the same position
								// are identical on both sides.
								if(Oldkeyvalue.Equals(serverkeyvalue))
								{
									// new Version throws on text that isn't a dotted number, which
									// lands in the catch and makes the whole check return false.
									if(new Version(oldverurl) < new Version(newverurl))
									{
										Change_list.Add(serverkeyvalue);
									}
								}
							}
						}
						else
						{
							// Entries other than .exe and .dll are added only once a binary has
							// already been listed, so changed documents alone never trigger an
							// update.
							if(Change_list.Count > 0)
								Change_list.Add(serverkeyvalue);
						}
					}
				}
				if(Change_list.Count>0)
					return true;
				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Pings three public hosts with a 10 ms timeout each and returns true unless every one
		/// fails. hostAddress counts failures; the exception thrown when it reaches three only ends
		/// the loop, leaving isUp false.
		/// </summary>
		public bool isConnectionAvailable()
		{

			//List down the sites you want to check against
			string[] arrayHosts = { "www.google.com",
									"www.microsoft.com",
									"www.updates.example" };

			//Create the ping object to do ping operation
			Ping testPing = new Ping();
			//This Boolean value will change if there is no internet connection available
			bool isUp  = false;
			int hostAddress=0;
			try
			{ 
				
				
				//Start the loop
				for(int i=0; i < arrayHosts.Length; i++)
				{
					// Send throws for a host name that can't be resolved. The catch then keeps
					// whatever isUp held: a throw on the first host yields false, and a throw
					// after a success yields true.
					PingReply reply = testPing.Send(arrayHosts[i],10);
					

					if(reply.Status != IPStatus.Success)
					{
						hostAddress++;
					}

					if(hostAddress == arrayHosts.Length)
					{
						isUp = false;
						
						//Break the loop
						throw new Exception("There does'nt seem to be a network/internet connection.\\r\\nPlease contact your system administrator");
						
					}

					
					isUp = true;


				}


			}
			catch (Exception ex)
			{
				string msg = ex.Message;


			}
			return isUp;
		}

		public void btnUpdate_Click(object sender, System.EventArgs e)
		{
			// Refuses to continue while a process with the listed name runs and shows Force Close
			// instead, because a running executable's files can't be replaced.
			Process [] myProceses = Process.GetProcesses();
			ArrayList ProcessNames  = new ArrayList();
			foreach(Process pr in myProceses)
			{
				if(pr.ProcessName=="FMEAExe6")
				{
					btn_forceclose.Visible=true;
					MessageBox.Show("FMEA Executive software is still running\nClick Force Close to stop FMEA Executive software.","FMEA Update Utility",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}

			pb_download.Visible = true;
			lbl_dfile.Visible=true;
			// Both buttons stay disabled until the outcome is known; every failure path re-enables
			// Cancel.
			btnUpdate.Enabled=false;
			btnCancel.Enabled=false;

			//--------remove extraction---
			string Extraction = System.AppDomain.CurrentDomain.BaseDirectory +@"\Extraction";
			string updatecabfile = System.AppDomain.CurrentDomain.BaseDirectory+@"FMEAUpdate.cab";
			// Removes leftovers from an earlier run so the download and extraction start clean.
			if(Directory.Exists(Extraction))Directory.Delete(Extraction,true);
			if(File.Exists(updatecabfile))File.Delete(updatecabfile);

			//-------copy the release cab to client server
			string source = SourceFile +@"\"+@"FMEAUpdate.cab";
			string source1 = "http://www.updates.example/update/FMEA/FMEA6/FMEAUpdate.cab";
			this.Refresh();
			try
			{
				// A failed download restores the buttons and returns before the log file is
				// opened.
				download(source1,source);
			}
			catch(Exception ex)
			{
				pb_download.Visible = false;
				lbl_dfile.Visible=false;
				btnCancel.Enabled=true;
				btnUpdate.Enabled=true;
				System.Windows.Forms.MessageBox.Show(ex.Message,"FMEA Update Utility",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			// All work runs on the UI thread; DoEvents lets the progress image and label repaint.
			System.Windows.Forms.Application.DoEvents();
			
			//----------------Initialte Log File--------
			string filename = SourceFile+"logfile.txt";
			FileStream log_file;
			if(File.Exists(filename))
			{
				log_file  = new FileStream(filename,FileMode.Append);
			}
			else
			{
				log_file = new FileStream(filename,FileMode.Create);
			}
			StreamWriter wr=new StreamWriter(log_file);
			wr.WriteLine("---------------"+DateTime.Now.ToShortDateString()+"---------------");
			try
			{
				bool extcheck = System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory+"Extraction");
				if(extcheck.Equals(true))System.IO.Directory.Delete(System.AppDomain.CurrentDomain.BaseDirectory+"Extraction",true);
				System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory+@"Extraction");
				System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory+@"Extraction\FMEAUpdate");
				// Unpacks the whole cab into Extraction\FMEAUpdate; everything below copies out of
				// that folder.
				CabLib.Extract val = new Extract();
				val.ExtractFile(source,System.AppDomain.CurrentDomain.BaseDirectory+@"Extraction\FMEAUpdate");

				DirectoryInfo dir  = new DirectoryInfo(SourceFile+@"\Extraction\FMEAUpdate");
				DirectoryInfo[] subs = dir.GetDirectories("*.*");

				// Each top-level folder in the archive wholesale replaces the install directory's
				// folder of the same name, after the old one is deleted.
				foreach(DirectoryInfo sb in subs)
				{
					if(System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory+sb.Name))System.IO.Directory.Delete(System.AppDomain.CurrentDomain.BaseDirectory+sb.Name,true);
					System.IO.Directory.Move(System.AppDomain.CurrentDomain.BaseDirectory+@"Extraction\FMEAUpdate\"+sb.Name,System.AppDomain.CurrentDomain.BaseDirectory+sb.Name);
				}

				// dir still points at the extraction folder, so only its top-level files are
				// handled here; the folders were already moved.
				FileInfo[] files = dir.GetFiles("*.*");

				foreach(FileInfo file in files)
				{
					string fname = file.Name;
					string ext = file.Extension;

					if(System.IO.File.Exists(SourceFile+fname))
					{
						// An existing binary is replaced only when the archive's file version is
						// newer. An equal or older one is left alone and not logged.
						if(ext.Equals(".exe") || ext.Equals(".dll"))
						{
							FileVersionInfo oldsrcfile = FileVersionInfo.GetVersionInfo(Path.Combine(SourceFile,fname)); 
							FileVersionInfo newsrcfile = FileVersionInfo.GetVersionInfo(Path.Combine(SourceFile+@"Extraction\FMEAUpdate",fname)); 
							string ReleaseVer = newsrcfile.FileVersion;
							string clientver = oldsrcfile.FileVersion;
					
							string Clientver = clientver.ToString();
							string CIver = Clientver.Replace(".",string.Empty);
							string Releasever = ReleaseVer.ToString();
							string Relver = Releasever.Replace(".",string.Empty);
							if(!CIver.Equals(Relver))
							{
								if(new Version(Clientver) < new Version(Releasever))
								{
									File.Delete(SourceFile+fname);
									File.Copy(SourceFile+@"Extraction\FMEAUpdate\"+fname,SourceFile+fname);
									wr.WriteLine(fname + "\tSuccess");
								}
							}
						}
						else if(ext.Equals(".dot")||ext.Equals(".xlt")||ext.Equals(".chm")||ext.Equals(".pps")||ext.Equals(".xls")||ext.Equals(".doc")||ext.Equals(".pdf"))
						{
							// Listed document and template types are always overwritten, whatever
							// their content.
							File.Delete(SourceFile+fname);
							File.Copy(SourceFile+@"Extraction\FMEAUpdate\"+fname,SourceFile+fname);
							wr.WriteLine(fname + "\tSuccess");
						}
					}
					else
					{
						// Together with the branch above, this means an .ini or .lic in the
						// archive is never installed, whether or not the client already has one.
						if(!(ext.Equals(".ini")||ext.Equals(".lic")))
						{
							File.Copy(SourceFile+@"Extraction\FMEAUpdate\"+fname,SourceFile+fname);
							wr.WriteLine(fname + "\tSuccess");
						}
					}
				}
				
				pb_download.Image = global::FMEAUpdateUtility.Properties.Resources.Blue_Checkmark_32_h_g;
				lbl_dfile.Text="Updated";
				btnCancel.Enabled=true;
				btnUpdate.Enabled=false;
				
				// The release notes are downloaded, inserted at the current selection in the bold
				// font set just below, then deleted. A failure here still reaches the catch, which
				// logs Failed.
				if(File.Exists(SourceFile+"versiondetails.txt"))File.Delete(SourceFile+"versiondetails.txt");
				string source2 = "http://www.updates.example/update/FMEA/FMEA6/versiondetails.txt";
				download(source2,SourceFile+"versiondetails.txt");
				Font bld = new Font("Tahoma",8,FontStyle.Bold);

				rtb_update.SelectionFont = bld;
				rtb_update.SelectionColor = Color.Black;
				
				FileStream txts =new FileStream(System.AppDomain.CurrentDomain.BaseDirectory+"versiondetails.txt",FileMode.Open);
				StreamReader sr = new StreamReader(txts);
				rtb_update.SelectedText= sr.ReadToEnd();
				txts.Flush();
				txts.Close();
				File.Delete(SourceFile+"versiondetails.txt");
				
				System.Windows.Forms.MessageBox.Show("Update Successful","FMEA Update Utility",MessageBoxButtons.OK,MessageBoxIcon.Information);
				
			}
			catch(Exception ex)
			{
				pb_download.Visible = false;
				lbl_dfile.Visible=false;
				btnCancel.Enabled=true;
				System.Windows.Forms.MessageBox.Show(ex.Message,"FMEA Update Utility",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				// The error line is written to the same log as the per-file lines, after the
				// message box closes.
				wr.WriteLine(ex.Message + "\t" + "Failed");
	
			}
			finally
			{
				// Runs on success and on failure. It flushes the writer before closing the
				// underlying stream so buffered lines reach the log, then removes the cab and the
				// extraction folder.
				wr.Flush();
				log_file.Flush();
				log_file.Close();
				File.Delete(SourceFile+@"FMEAUpdate.cab");
				Directory.Delete(SourceFile+@"Extraction",true);

			}
		}

		/// <summary>
		/// Blocks the UI thread until the file is written; DoEvents first lets pending repaints
		/// show. WebClient errors propagate to the caller.
		/// </summary>
		public void download(string copy_from,string copy_to)
		{
			WebClient w = new WebClient();
			System.Windows.Forms.Application.DoEvents();
			w.DownloadFile(copy_from,copy_to);
		}
	
		public void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Kills every process with the listed name and waits 1.5 seconds for them to exit and
		/// release their files. It then reruns the Continue handler, which checks the processes
		/// again.
		/// </summary>
		private void btn_forceclose_Click(object sender, System.EventArgs e)
		{
			Process [] procFMEA_s = Process.GetProcesses();
			ArrayList libFMEA_var  = new ArrayList();
			foreach(Process prFMEA_var in procFMEA_s)
			{
				if(prFMEA_var.ProcessName=="FMEAExe6")
				{
					prFMEA_var.Kill();
				}
			}
			Thread.Sleep(1500);
			btn_forceclose.Visible=false;
			btnUpdate_Click(sender,e);
		}
	

		/// <summary>
		/// Reports whether a GET for the URI succeeds, whatever scheme its name suggests. Any
		/// WebException, such as a 404 or an unreachable host, gives false, and a response is
		/// closed unread. Other exception types propagate to the caller.
		/// </summary>
		public bool CheckIfFtpFileExists(string fileUri)
		{
			WebRequest request = WebRequest.Create(fileUri);
			request.Credentials = new NetworkCredential("USERNAME_PLACEHOLDER", "PASSWORD_PLACEHOLDER");

			request.Method = "GET";

			try
			{
				WebResponse response = request.GetResponse();
				response.Close();
			}
			catch (WebException)
			{
				return false;
			}

			return true;
		}
	}
}
	#endregion
