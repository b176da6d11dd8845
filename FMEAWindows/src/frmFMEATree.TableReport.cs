/*
 * Builds a tabular FMEA report with Stimulsoft and shows it when the table-view button is clicked.
 * Data comes from an Access database through con or from SQL Server through sqlcon, chosen by the
 * Database setting. The FMEA id comes from settings, and its type, P or D, picks the titles,
 * column captions and footer set. A header band is filled with a title, the date, an optional logo
 * and the FMEA details. The item list is then read twice: once to count rows through FindItemInner
 * so the 21-column table can be sized, and once to fill cells through setdatacell and
 * FindInnerItem, with dataindex, Cntrow and itemorprocessname shared as form fields. Finally the
 * page is made landscape, footers are added and the report opens modally in frmstimulsoftReport.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Export;

namespace FMEAWindows
{
	public partial class frmFMEATree : Form
	{
		/// <summary>
		/// Runs the whole report build on the UI thread, with the wait cursor shown until just
		/// before the viewer opens. Every step sits inside one try block, so a failure at any
		/// point, from parsing the id to reading a column, abandons the report and ends in the
		/// message box in the catch.
		/// </summary>
		private void rbtnTableView_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				int FmeaId = 0;
				// fmeatype is a form field and is reset here so a value from an earlier report
				// cannot carry over. It stays empty unless a details row holds exactly P or D.
				fmeatype = "";
				// The FMEA id is stored in settings as text. int.Parse throws on an empty or
				// non-numeric value, which sends control straight to the catch before any database
				// work. The parsed id is also kept in CurrFMEAId on the form.
				FmeaId = int.Parse(Properties.Settings.Default.FmeaID);
				CurrFMEAId = FmeaId;

				// Only the strings AccessDB and SqlDB are recognised. With any other Database
				// setting every database branch in this method is skipped: fmeatype stays empty,
				// and no report name, detail texts or item data are read.
				if(Properties.Settings.Default.Database == "AccessDB")
				{
					OleDbDataReader dr1 = con.readSelectedFMEADetails(FmeaId);
					// If the details query returns several rows, the last row whose FmeaType is P
					// or D decides, and other values leave fmeatype as it was. For a type that is
					// neither P nor D, the titles fall to the design wording, the footer lookup
					// falls to the process set, and neither caption block runs.
					while(dr1.Read())
					{
						if (dr1["FmeaType"].ToString() == "P")
							fmeatype = "P";
						else if (dr1["FmeaType"].ToString() == "D")
							fmeatype = "D";
					}
					dr1.Close();
				}
				else if (Properties.Settings.Default.Database == "SqlDB")
				{
					// Same type lookup as the Access branch, made through sqlcon with a
					// SqlDataReader.
					SqlDataReader dr1 = sqlcon.readSelectedFMEADetails(FmeaId);
					while (dr1.Read())
					{
						if (dr1["FmeaType"].ToString() == "P")
							fmeatype = "P";
						else if (dr1["FmeaType"].ToString() == "D")
							fmeatype = "D";
					}
					dr1.Close();
				}

				// A new StiReport comes with one page. The page field is set to it, so the band,
				// the table and the footers below are all added to that first page.
				StiReport report = new StiReport();
				page = report.Pages[0];
				if(Properties.Settings.Default.Database == "AccessDB")
				{
					// The report name reads FMEA : followed by the number, then Report and the
					// type in brackets. Any type other than P, including an empty one, gets the
					// design wording. The name is later handed to the viewer form as reportname.
					if (fmeatype == "P")
						report.ReportName = "FMEA : " + con.getFMEANumber(FmeaId) + " Report (Process FMEA)";
					else
						report.ReportName = "FMEA : " + con.getFMEANumber(FmeaId) + " Report (Design FMEA)";
				}
				else if (Properties.Settings.Default.Database == "SqlDB")
				{
					if (fmeatype == "P")
						report.ReportName = "FMEA : " + sqlcon.getFMEANumber(FmeaId) + " Report (Process FMEA)";
					else
						report.ReportName = "FMEA : " + sqlcon.getFMEANumber(FmeaId) + " Report (Design FMEA)";
				}

				// The header band is 10 units wide and 0.2 high, yet its texts sit at tops from 0
				// to 0.9. PrintOnAllPages repeats the band on every page.
				RectangleD rectangleHead = new RectangleD(0, 0, 10, 0.2);
				StiDataBand databandHead = new StiDataBand(rectangleHead);
				databandHead.DataSourceName = "FMEA Report";
				databandHead.Name = "DataBand";
				databandHead.PrintOnAllPages = true;
				page.Components.Add(databandHead);

				// The title spans the full 10-unit width, centred in bold 9 pt. Its wording
				// follows the same P-or-else rule as the report name.
				StiText headerText = new StiText(new RectangleD(0, 0, 10, 0.5));
				if (fmeatype == "P")
					headerText.Text = "Potential Failure Mode and Effects Analysis (Process FMEA)";
				else
					headerText.Text = "Potential Failure Mode and Effects Analysis (Design FMEA)";
				headerText.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
				headerText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9, FontStyle.Bold);
				databandHead.Components.Add(headerText);

				// The date box starts at 6.5 and is 3 wide, so its right-aligned text ends at 9.5,
				// on the same top row as the title. ToShortDateString uses the current culture, so
				// the format follows the machine's regional settings.
				headerText = new StiText(new RectangleD(6.5, 0, 3, 0.5));
				headerText.Text = "Date : " + DateTime.Now.ToShortDateString();
				headerText.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;									
				headerText.Font = new System.Drawing.Font("Microsoft Sans Serif", 7, FontStyle.Bold);
				databandHead.Components.Add(headerText);

				// The logo source depends on the backend: Access reads an image file, while SQL
				// Server reads image bytes from a table. Either way the logo goes in a 3 by 0.5
				// box at the band's top-left, under the left part of the title.
				if (Properties.Settings.Default.Database == "AccessDB")
				{
					string companyLogoFile = "";
					System.Drawing.Image CompanyLogo;

					//local login
					if (!IscloudLogin)
					{
						// A local login takes the logo path from the ini file's Info section, key
						// companyLogoPath. An empty or non-existent path is filtered out by the
						// check below, so no logo is drawn.
						companyLogoFile = ini.IniReadValue("Info", "companyLogoPath");
					}
					//cloud login 
					else if (IscloudLogin)
					{
						// For a cloud login, the folder named Company Logo under GlobalUserPath is
						// searched extension by extension in the order jpg, png, bmp, gif, ico.
						// The first extension with any match wins, and its first returned file is
						// used, so a png is passed over whenever a jpg exists.
						companyLogoFile = Path.Combine(AccessModule.AccessDB.GlobalUserPath, "Company Logo");
						string[] formats = { "*.jpg", "*.png", "*.bmp", "*.gif", "*.ico" };
						foreach (string format in formats)
						{
							// A missing folder is not searched, so the report has no logo.
							string[] filePaths = Directory.Exists(companyLogoFile) ? Directory.GetFiles(companyLogoFile, format) : new string[0];

							if (filePaths.Length > 0)
							{
								companyLogoFile = filePaths[0];
								break;
							}
						}
					}

					// If no file matched, companyLogoFile still holds the folder path. File.Exists
					// returns false for a directory, so that case also ends with no logo rather
					// than an error.
					if (companyLogoFile != "" && File.Exists(companyLogoFile))
					{
						// The using block disposes the image that FromFile loaded when the block
						// ends, which also releases the file. Inside, the variable is pointed at
						// the FixedSize result, and that is what the StiImage receives. On this
						// path FixedSize is called with a 200 by 50 target whatever the source
						// size.
						using (CompanyLogo = System.Drawing.Image.FromFile(companyLogoFile))
						{
							StiImage imagecompany = new StiImage(new RectangleD(0, 0, 3, 0.5));
							imagecompany.Left = 0;
							imagecompany.Top = 0;

							double haimg = CompanyLogo.Height;
							double waimg = CompanyLogo.Width;
							Class_Image_Resize_AspectRatio resizeimaage = new Class_Image_Resize_AspectRatio();
							CompanyLogo = resizeimaage.FixedSize(CompanyLogo, 200, 50, false);
							imagecompany.Image = CompanyLogo;

							databandHead.Components.Add(imagecompany);
						}

					}
				}
				else if (Properties.Settings.Default.Database == "SqlDB")
				{
					System.Drawing.Image CompanyLogo;
					SqlDataReader compdr = sqlcon.read_LogoDetails("companylogo");
					if(compdr.Read())
					{
						System.IO.Stream ms;
						
						// The fldvalue column is cast straight to a byte array. A NULL value
						// throws an InvalidCastException and ends the whole report in the catch.
						Byte[] img = (Byte[])(compdr["fldvalue"]);
						ms = new System.IO.MemoryStream(img);
						// Image.FromStream needs its stream to stay open for the life of the
						// image, which is why the stream is not disposed here. Empty bytes skip the
						// logo; unreadable bytes make FromStream throw.
						if(ms.Length != 0)
						{
							CompanyLogo = System.Drawing.Image.FromStream(ms);
						
							StiImage imagecompany = new StiImage(new RectangleD(0, 0, 3, 0.5));
							imagecompany.Left = 0;
							imagecompany.Top = 0;
					
							double haimg = CompanyLogo.Height;
							double waimg = CompanyLogo.Width;
							// Unlike the Access path, resizing happens only when the logo is wider
							// than 200 or taller than 50. A 400 by 100 logo goes through
							// FixedSize, while a 150 by 40 one is placed at its own size.
							if(waimg > 200 || haimg > 50)
							{
								Class_Image_Resize_AspectRatio resizeimaage = new Class_Image_Resize_AspectRatio();
								CompanyLogo = resizeimaage.FixedSize(CompanyLogo,200,50,false);
							}
							imagecompany.Image = CompanyLogo;

							databandHead.Components.Add(imagecompany);
						}
					}
					// The reader is closed and disposed whether or not a logo row was found. With
					// no row, the band simply has no logo.
					compdr.Close();
					compdr.Dispose();
				}

				// The Stimulsoft configuration is loaded, seven export formats are switched off
				// (plain text, ODS, ODT, CSV, DBF, DIF and SYLK), and Save stores the change. This
				// runs on every report build, not once per session.
				StiConfig.Load();
				StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiExportService));
				foreach (StiService service in services)
				{
					if (service is StiTxtExportService) service.ServiceEnabled = false;
					if (service is StiOdsExportService) service.ServiceEnabled = false;
					if (service is StiOdtExportService) service.ServiceEnabled = false;
					if (service is StiCsvExportService) service.ServiceEnabled = false;
					if (service is StiDbfExportService) service.ServiceEnabled = false;
					if (service is StiDifExportService) service.ServiceEnabled = false;
					if (service is StiSylkExportService) service.ServiceEnabled = false;
				}
				StiConfig.Save();

				// When the Licensed setting is false, a 50 pt watermark is drawn at 45 degrees
				// across the first page.
				if (Properties.Settings.Default.Licensed == false)
				{
					//add label watermark for demo copy
					report.Pages[0].Watermark.Font = new System.Drawing.Font("Arial", 50.0f);
					report.Pages[0].Watermark.Angle = 45;
					report.Pages[0].Watermark.Text = "FMEA Executive\nContoso Labs\nDemo Copy";
				}

				// Owners (Role O) go into CoreTeamOwner, each followed by a comma and space. Every
				// member, owners included, goes into CoreTeamMember tagged (O) or (M) and ended
				// with a semicolon and space. For owner A and member B the results are "A, " and
				// "A (O); B (M); ".
				StringBuilder CoreTeamOwner = new StringBuilder();
				string CoreTeamMember = "";
				if(Properties.Settings.Default.Database == "AccessDB")
				{
					OleDbDataReader dr = con.readCoreTeam(FmeaId);
					while(dr.Read())
					{  
						if(dr["Role"].ToString() == "O")
						{
							CoreTeamOwner.Append(dr["DisplayName"].ToString() + ", ");
							CoreTeamMember = CoreTeamMember + dr["DisplayName"].ToString() + " (O); ";
						}
						else
							CoreTeamMember = CoreTeamMember + dr["DisplayName"].ToString() + " (M); ";
					}
					dr.Close();
					con.CloseConnection();

					// Only the last two characters, the final comma and space, are removed, and
					// only when at least one owner was found: "A, " becomes "A", and with no
					// owners the text stays empty. CoreTeamMember keeps its trailing semicolon and
					// space.
					if (CoreTeamOwner.Length > 0)
					{
						CoreTeamOwner.Remove(CoreTeamOwner.Length - 2, 2);
					}
				}
				else if(Properties.Settings.Default.Database == "SqlDB")
				{
					// Same owner and member build as the Access branch, read through sqlcon.
					SqlDataReader dr = sqlcon.readCoreTeam(FmeaId);
					while(dr.Read())
					{  
						if(dr["Role"].ToString() == "O")
						{
							CoreTeamOwner.Append(dr["DisplayName"].ToString() + ", ");
							CoreTeamMember = CoreTeamMember + dr["DisplayName"].ToString() + " (O); ";
						}
						else
							CoreTeamMember = CoreTeamMember + dr["DisplayName"].ToString() + " (M); ";
					}
					dr.Close();
					sqlcon.CloseConnection();

					if (CoreTeamOwner.Length > 0)
					{
						CoreTeamOwner.Remove(CoreTeamOwner.Length - 2, 2);
					}
				}

				// The FMEA details are read a second time to fill the header band. All texts are
				// placed at fixed coordinates, so each further row in the result would add another
				// set of texts at the same spots.
				if(Properties.Settings.Default.Database == "AccessDB")
				{
					OleDbDataReader dr = con.readSelectedFMEADetails(FmeaId);
					while(dr.Read())
					{
						// Labels use the default font, while each value beside them is Verdana 8
						// underlined. Labels sit in three rows at tops 0.5, 0.7 and 0.9, in
						// columns starting at 0, 4.0 and 7.0.
						headerText = new StiText(new RectangleD(0, 0.5, 5, 0.5));
						if (fmeatype == "P")
							headerText.Text = "Item :";
						else
							headerText.Text = "System/Sub-System/Component : ";
						databandHead.Components.Add(headerText);

						// The value's left edge depends on the label length: 0.3 after the short
						// Item label, 1.7 after the longer System/Sub-System/Component label.
						if (fmeatype == "P")
						{
							headerText = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));
							headerText.Text = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
							headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
							databandHead.Components.Add(headerText);
						}
						else
						{
							headerText = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));
							headerText.Text = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
							headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
							databandHead.Components.Add(headerText);
						}

						headerText = new StiText(new RectangleD(0, 0.7, 5, 0.5));
						headerText.Text = "Model Year(s)/Program(s) :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
						headerText.Text = ReplaceUnderscore_SingleQuotes(dr["ModelYearProgram"].ToString());
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(0, 0.9, 5, 0.5));
						headerText.Text = "Core Team :";
						databandHead.Components.Add(headerText);

						// The core team text is given a width of 30, three times the band's 10, so
						// a long member list has room to run to the right of the other texts.
						headerText = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
						headerText.Text = CoreTeamMember.ToString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(4.0, 0.5, 5, 0.5));
						if (fmeatype == "P")
							headerText.Text = "Process Responsibility :";
						else
							headerText.Text = "Design Responsibility :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
						// Responsibility shows only the owners, comma-separated, from
						// CoreTeamOwner.
						headerText.Text = CoreTeamOwner.ToString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(4.0, 0.7, 5, 0.5));
						headerText.Text = "Key Date :";
						databandHead.Components.Add(headerText);

						// Column 6 of the details row is read by position, not by name, so the
						// query's column order matters, and a NULL there throws. Formatting to a
						// short date and parsing it back drops the time of day, and both steps use
						// the current culture.
						DateTime date15 = Convert.ToDateTime(dr.GetDateTime(6).ToShortDateString());

						headerText = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
						headerText.Text = date15.ToShortDateString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.0, 0.5, 5, 0.5));
						headerText.Text = "FMEA Number :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.8, 0.5, 5, 0.5));
						headerText.Text = ReplaceUnderscore_SingleQuotes(dr["FmeaNo"].ToString());
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.0, 0.7, 5, 0.5));
						headerText.Text = "Prepared By :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.8, 0.7, 5, 0.5));
						// PreparedBy is shown exactly as read. The system name, model year and
						// FMEA number values pass through ReplaceUnderscore_SingleQuotes first;
						// this one does not.
						headerText.Text = dr["PreparedBy"].ToString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.0, 0.9, 5, 0.5));
						headerText.Text = "FMEA Date(orig.) :";
						databandHead.Components.Add(headerText);

						// Column 5 is read by position in the same way and gives the original FMEA
						// date shown at the bottom of the right-hand column.
						DateTime date14 = Convert.ToDateTime(dr.GetDateTime(5).ToShortDateString());

						headerText = new StiText(new RectangleD(8.0, 0.9, 5, 0.5));
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						
						headerText.Text = date14.ToShortDateString();
						databandHead.Components.Add(headerText);
					}
					dr.Close();

				}
				else if(Properties.Settings.Default.Database == "SqlDB")
				{
					// The SQL Server branch builds the identical header layout from sqlcon. Any
					// change to positions, fonts or labels has to be made in both branches to keep
					// the two backends alike.
					SqlDataReader dr = sqlcon.readSelectedFMEADetails(FmeaId);
					while(dr.Read())
					{
						headerText = new StiText(new RectangleD(0, 0.5, 5, 0.5));
						if (fmeatype == "P")
							headerText.Text = "Item :";
						else
							headerText.Text = "System/Sub-System/Component : ";
						databandHead.Components.Add(headerText);

						if (fmeatype == "P")
						{
							headerText = new StiText(new RectangleD(0.3, 0.5, 5, 0.5));
							headerText.Text = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
							headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
							databandHead.Components.Add(headerText);
						}
						else
						{
							headerText = new StiText(new RectangleD(1.7, 0.5, 5, 0.5));
							headerText.Text = ReplaceUnderscore_SingleQuotes(dr["SystemName"].ToString());
							headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
							databandHead.Components.Add(headerText);
						}

						headerText = new StiText(new RectangleD(0, 0.7, 5, 0.5));
						headerText.Text = "Model Year(s)/Program(s) :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(1.4, 0.7, 5, 0.5));
						headerText.Text = ReplaceUnderscore_SingleQuotes(dr["ModelYearProgram"].ToString());
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(0, 0.9, 5, 0.5));
						headerText.Text = "Core Team :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(0.6, 0.9, 30, 0.5));
						headerText.Text = CoreTeamMember.ToString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(4.0, 0.5, 5, 0.5));
						if (fmeatype == "P")
							headerText.Text = "Process Responsibility :";
						else
							headerText.Text = "Design Responsibility :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(5.2, 0.5, 5, 0.5));
						headerText.Text = CoreTeamOwner.ToString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(4.0, 0.7, 5, 0.5));
						headerText.Text = "Key Date :";
						databandHead.Components.Add(headerText);

						// Same positional date reads as the Access branch: column 6 here, column 5
						// further down.
						DateTime date15 = Convert.ToDateTime(dr.GetDateTime(6).ToShortDateString());

						headerText = new StiText(new RectangleD(4.5, 0.7, 5, 0.5));
						headerText.Text = date15.ToShortDateString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.0, 0.5, 5, 0.5));
						headerText.Text = "FMEA Number :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.8, 0.5, 5, 0.5));
						headerText.Text = ReplaceUnderscore_SingleQuotes(dr["FmeaNo"].ToString());
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);
							
						headerText = new StiText(new RectangleD(7.0, 0.7, 5, 0.5));
						headerText.Text = "Prepared By :";
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.8, 0.7, 5, 0.5));
						headerText.Text = dr["PreparedBy"].ToString();
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						databandHead.Components.Add(headerText);

						headerText = new StiText(new RectangleD(7.0, 0.9, 5, 0.5));
						headerText.Text = "FMEA Date(orig.) :";
						databandHead.Components.Add(headerText);

						DateTime date14 = Convert.ToDateTime(dr.GetDateTime(5).ToShortDateString());

						headerText = new StiText(new RectangleD(8.0, 0.9, 5, 0.5));
						headerText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Underline);
						
						headerText.Text = date14.ToShortDateString();
						databandHead.Components.Add(headerText);
					}
					dr.Close();

					
				}

				//adding table, header and creating cells

				int ItemID = 0; 

				// First item pass. Cntrow starts at 1 for the header row and goes up by one per
				// item before FindItemInner runs for that item. The count has to be finished here,
				// because RowCount is taken from Cntrow before CreateCell builds the cells.
				if (Properties.Settings.Default.Database == "AccessDB")
				{
					Cntrow = 1;

					OleDbDataReader itemdr = con.readItemDetails(FmeaId);
					while (itemdr.Read())
					{
						ItemID = Convert.ToInt32(itemdr["ItemID"]);

						Cntrow++;
						FindItemInner(ItemID);
					}
					itemdr.Close();
					con.CloseConnection();
				}
				else if (Properties.Settings.Default.Database == "SqlDB")
				{
					Cntrow = 1;
					SqlDataReader itemdr = sqlcon.readItemDetails(FmeaId);
					// DataTable.Load pulls every item row into memory before the loop, so the
					// reader has reached its end before FindItemInner is called for any item.
					DataTable table = new System.Data.DataTable();
					table.Load(itemdr);	


					foreach (DataRow row in table.Rows)
					{
						ItemID = Convert.ToInt32(row["ItemID"]);

						Cntrow++;
						FindItemInner(ItemID);
					}
					itemdr.Close();
					sqlcon.CloseConnection();
				}
				//stimulsoft report table
				stitable = new StiTable(new RectangleD(0, 1, page.Width, page.GridSize * 12));
				stitable.Name = "FMEA Listing";
				// There are 21 columns, one for each of the 21 header captions set below.
				stitable.ColumnCount = 21;
				stitable.RowCount = Cntrow;
				// One header row, repeated on every page and printed even when the table has no
				// data rows.
				stitable.HeaderRowsCount = 1;
				stitable.HeaderPrintOnAllPages = true;
				stitable.HeaderPrintIfEmpty = true;
				page.Components.Add(stitable);
				// CreateCell is called after ColumnCount and RowCount are set. The code below
				// reaches the cells through stitable.Components by index, starting at 0 for the
				// first header cell.
				stitable.CreateCell();

				stitable.TableStyle = StiTableStyle.Default;
				
				// dataindex is a form field that walks through stitable.Components. After the 21
				// captions it stands at 21 and is handed on to setdatacell for the item rows.
				dataindex = 0;

				StiTableCell tableCell10;
				// The process and design captions differ only in the first column and in the line
				// breaks of the Action Taken caption, so a layout change has to be kept in step
				// across both blocks. If fmeatype is neither P nor D, neither block runs, the
				// captions stay blank and dataindex stays 0.
				if (fmeatype == "P")
				{
					// Each Left equals the previous Left plus the previous setheader value: 0 +
					// 0.8 = 0.8, 0.8 + 0.5 = 1.3, 1.3 + 0.7 = 2.0, and so on up to 9.5 + 0.4 =
					// 9.9. The last caption, 0.5 wide, ends at 10.4.
					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));	  //0
					setheader(tableCell10, "Process\r\nStepID/\r\nProcess\r\nName", 0.8);
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex])); //1
					setheader(tableCell10, "Function", 0.5);
					tableCell10.Left = 0.8;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex])); //2 
					setheader(tableCell10, "Requirement", 0.7);
					tableCell10.Left = 1.3;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex])); //3
					setheader(tableCell10, "Potential\r\nFailure\r\nMode", 0.6);
					tableCell10.Left = 2;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Potential\r\nEffect(s)\r\nof Failure", 0.6);
					tableCell10.Left = 2.6;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Severity", 0.2);
					// Narrow 0.2-wide rating captions are rotated 90 degrees so the word runs
					// vertically. Classification, at 0.4, is rotated as well.
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 3.2;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Classification", 0.4);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 3.4;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Potential\r\nCause(s)\r\n of Failure", 0.6);
					tableCell10.Left = 3.8;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Controls\r\nPrevention", 0.6);
					tableCell10.Left = 4.4;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));     
					setheader(tableCell10, "Occurrence", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 5;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Controls\r\nDetection", 0.6);
					tableCell10.Left = 5.2;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Detection", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 5.8;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					// The first RPN column is 0.5 wide. The second RPN column, after the repeated
					// rating columns, is 0.4 wide.
					setheader(tableCell10, "RPN", 0.5);
					tableCell10.Left = 6;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Recommended\r\nAction", 0.8);
					tableCell10.Left = 6.5;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
					tableCell10.Left = 7.3;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Action Taken\r\n&\r\nCompletion\r\nDate", 0.8);
					tableCell10.Left = 8.1;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					// Severity, Occurrence, Detection and RPN appear a second time after the
					// action columns, at Left 8.9 to 9.5.
					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Severity", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 8.9;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Occurrence", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 9.1;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Detection", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 9.3;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "RPN", 0.4);
					tableCell10.Left = 9.5;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);

					dataindex = dataindex + 1;

					// Status is the 21st caption, at index 20, and fills the table's last column.
					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Status", 0.5);
					tableCell10.Left = 9.9;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);

					dataindex = dataindex + 1;
				}
				else if (fmeatype == "D")
				{
					// Design captions: only the first column differs, naming the item instead of
					// the process step.
					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));	  //0
					setheader(tableCell10, "Item\r\nDescription", 0.8);
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex])); //1
					setheader(tableCell10, "Function", 0.5);
					tableCell10.Left = 0.8;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex])); //2 
					setheader(tableCell10, "Requirement", 0.7);
					tableCell10.Left = 1.3;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex])); //3
					setheader(tableCell10, "Potential\r\nFailure\r\nMode", 0.6);
					tableCell10.Left = 2;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Potential\r\nEffect(s)\r\nof Failure", 0.6);
					tableCell10.Left = 2.6;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Severity", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 3.2;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Classification", 0.4);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 3.4;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Potential\r\nCause(s)\r\n of Failure", 0.6);
					tableCell10.Left = 3.8;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Controls\r\nPrevention", 0.6);
					tableCell10.Left = 4.4;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Occurrence", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 5;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Controls\r\nDetection", 0.6);
					tableCell10.Left = 5.2;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Detection", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 5.8;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "RPN", 0.5);
					tableCell10.Left = 6;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Recommended\r\nAction", 0.8);
					tableCell10.Left = 6.5;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Responsibility\r\n& Target\r\nCompletion\r\nDate", 0.8);
					tableCell10.Left = 7.3;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					// Same column and offset as the process block; only this caption's line breaks
					// differ.
					setheader(tableCell10, "Action Taken &\r\nCompletion\r\nDate", 0.8);
					tableCell10.Left = 8.1;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Severity", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 8.9;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Occurrence", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 9.1;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Detection", 0.2);
					tableCell10.TextOptions.Angle = 90.0f;
					tableCell10.Left = 9.3;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);
					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "RPN", 0.4);
					tableCell10.Left = 9.5;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);

					dataindex = dataindex + 1;

					tableCell10 = ((StiTableCell)(stitable.Components[dataindex]));
					setheader(tableCell10, "Status", 0.5);
					tableCell10.Left = 9.9;
					tableCell10.Brush = new StiSolidBrush(System.Drawing.Color.LightGray);

					dataindex = dataindex + 1;
				}

				// Both connection objects are closed, whichever backend is in use, before the
				// items are read again.
				con.CloseConnection();
				sqlcon.CloseConnection();

				// Second item pass. The item list is read again, and for each item its
				// first-column text is written with setdatacell before FindInnerItem is called for
				// that item.
				ItemID = 0;
				if(Properties.Settings.Default.Database == "AccessDB")
				{
					OleDbDataReader itemdr = con.readItemDetails(FmeaId);
					while(itemdr.Read())
					{
						ItemID = Convert.ToInt32(itemdr["ItemID"]);

						if (fmeatype == "P")
						{
							// For a process FMEA, an empty ProcessStepID leaves the description
							// alone. Otherwise the two are joined with a spaced hyphen, so step 10
							// with description Weld shows as "10 - Weld". The same text is kept in
							// itemorprocessname.
							if (itemdr["ProcessStepID"].ToString() == "")
							{
								// The 0.8 passed here matches the first column's width, and 0 its
								// left edge. dataindex carries the cell position onward from the
								// header block.
								setdatacell(dataCell, itemdr["ItemDescription"].ToString(), 0.8, 0, dataindex);
								itemorprocessname = itemdr["ItemDescription"].ToString();
							}
							else
							{
								setdatacell(dataCell, itemdr["ProcessStepID"].ToString() + " - " + itemdr["ItemDescription"].ToString(), 0.8, 0, dataindex);
								itemorprocessname = itemdr["ProcessStepID"].ToString() + " - " + itemdr["ItemDescription"].ToString();
							}
						}
						else
						{
							// Design items, and any other type, show only the description.
							setdatacell(dataCell, itemdr["ItemDescription"].ToString(), 0.8, 0, dataindex);
							itemorprocessname = itemdr["ItemDescription"].ToString();

						}


						FindInnerItem(ItemID);
					}
					itemdr.Close();
					con.CloseConnection();
				}
				else if(Properties.Settings.Default.Database == "SqlDB")
				{
					// Mirrors the Access second pass, and the DataTable again holds every item row
					// before the loop starts.
					SqlDataReader itemdr = sqlcon.readItemDetails(FmeaId);
					DataTable table = new System.Data.DataTable();
					table.Load(itemdr);	

					foreach (DataRow row in table.Rows)
					{
						ItemID = Convert.ToInt32(row["ItemID"]);
						if (fmeatype == "P")
						{
							if (row["ProcessStepID"].ToString() == "")
							{
								setdatacell(dataCell, row["ItemDescription"].ToString(), 0.8, 0, dataindex);
								itemorprocessname = row["ItemDescription"].ToString();
							}
							else
							{
								setdatacell(dataCell, row["ProcessStepID"].ToString() + " - " + row["ItemDescription"].ToString(), 0.8, 0, dataindex);
								itemorprocessname = row["ProcessStepID"].ToString() + " - " + row["ItemDescription"].ToString();
							}
						}
						else
						{
							setdatacell(dataCell, row["ItemDescription"].ToString(), 0.8, 0, dataindex);
							itemorprocessname = row["ItemDescription"].ToString();

						}

						FindInnerItem(ItemID);
					}
					itemdr.Close();
					sqlcon.CloseConnection();
				}
				
				// The counting pass gave the exact row total, so the table keeps every filled row.
				// The footers below are placed only when the page is landscape, so the orientation
				// has to be set before that block runs.
				report.Pages[0].Orientation = StiPageOrientation.Landscape;


				// Footer text comes from a single footer record. Design FMEAs use the FMEA Design
				// key and every other type uses FMEA Process. If no record is found, no footers
				// are added.
				if(fmeatype == "D")
				{
					if(Properties.Settings.Default.Database == "AccessDB")
					{
						OleDbDataReader footerdr = con.readFooters("FMEA Design");
						if(footerdr.Read())
						{
							// Each pass adds three texts to page, the first page, and appends the
							// page name and loop index to their names so the component names
							// differ between passes.
							for(int icount = 0; icount < report.Pages.Count; ++icount)
							{
								if(page.Orientation == StiPageOrientation.Landscape)
								{                  
									StiText headerFooterText;

									// The three footers sit at top 7.8, each 3 wide and 0.2 high.
									// The document number is left-aligned at 0.1, the revision
									// number centred at 3.2 and the revision date right-aligned at
									// 6.5, so the row ends at 9.5.
									RectangleD rectangleFooterpage21_L = new RectangleD(0.1, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage21_L);
									headerFooterText.Name = "LeftFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["DocumentNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Left;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage22_L = new RectangleD(3.2, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage22_L);
									headerFooterText.Name = "CenterFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["RevisionNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Center;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage23_L = new RectangleD(6.5, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage23_L);
									headerFooterText.Name = "RightFooter" + report.Pages[icount].Name + icount;
									// RevDate is shown through ToString, so its format depends on
									// the column type and the current culture.
									headerFooterText.Text = footerdr["RevDate"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Right;
									page.Components.Add(headerFooterText);
								}

							}
						}
						footerdr.Close();
					}
					else if(Properties.Settings.Default.Database == "SqlDB")
					{
						// The SQL Server branch repeats the same footer layout, so a change must
						// be made in all four footer blocks.
						SqlDataReader footerdr = sqlcon.readFooters("FMEA Design");
						if(footerdr.Read())
						{
							for(int icount = 0; icount < report.Pages.Count; ++icount)
							{
								if(page.Orientation == StiPageOrientation.Landscape)
								{                  
									StiText headerFooterText;

									RectangleD rectangleFooterpage21_L = new RectangleD(0.1, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage21_L);
									headerFooterText.Name = "LeftFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["DocumentNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Left;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage22_L = new RectangleD(3.2, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage22_L);
									headerFooterText.Name = "CenterFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["RevisionNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Center;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage23_L = new RectangleD(6.5, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage23_L);
									headerFooterText.Name = "RightFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["RevDate"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Right;
									page.Components.Add(headerFooterText);
								}

							}
						}
						footerdr.Close();
					}

				}
				else
				{
					// Process footers use the same three positions and fields as the design
					// footers, read under the FMEA Process key.
					if(Properties.Settings.Default.Database == "AccessDB")
					{
						OleDbDataReader footerdr = con.readFooters("FMEA Process");
						if(footerdr.Read())
						{
							for(int icount = 0; icount < report.Pages.Count; ++icount)
							{
								if(page.Orientation == StiPageOrientation.Landscape)
								{                  
									StiText headerFooterText;

									RectangleD rectangleFooterpage21_L = new RectangleD(0.1, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage21_L);
									headerFooterText.Name = "LeftFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["DocumentNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Left;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage22_L = new RectangleD(3.2, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage22_L);
									headerFooterText.Name = "CenterFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["RevisionNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Center;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage23_L = new RectangleD(6.5, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage23_L);
									headerFooterText.Name = "RightFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["RevDate"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Right;
									page.Components.Add(headerFooterText);
								}

							}
						}
						footerdr.Close();
					}
					else if(Properties.Settings.Default.Database == "SqlDB")
					{
						SqlDataReader footerdr = sqlcon.readFooters("FMEA Process");
						if(footerdr.Read())
						{
							for(int icount = 0; icount < report.Pages.Count; ++icount)
							{
								if(page.Orientation == StiPageOrientation.Landscape)
								{                  
									StiText headerFooterText;

									RectangleD rectangleFooterpage21_L = new RectangleD(0.1, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage21_L);
									headerFooterText.Name = "LeftFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["DocumentNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Left;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage22_L = new RectangleD(3.2, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage22_L);
									headerFooterText.Name = "CenterFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["RevisionNo"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Center;
									page.Components.Add(headerFooterText);

									RectangleD rectangleFooterpage23_L = new RectangleD(6.5, 7.8, 3.0, 0.2);
									headerFooterText = new StiText(rectangleFooterpage23_L);
									headerFooterText.Name = "RightFooter" + report.Pages[icount].Name + icount;
									headerFooterText.Text = footerdr["RevDate"].ToString();
									headerFooterText.Font = new System.Drawing.Font("Verdana", 8.0f, FontStyle.Regular);
									headerFooterText.VertAlignment = StiVertAlignment.Center;
									headerFooterText.HorAlignment = StiTextHorAlignment.Right;
									page.Components.Add(headerFooterText);
								}

							}
						}
						footerdr.Close();
					}
				}

				// The cursor is restored before the modal viewer opens, so it is not left as a
				// wait cursor while the report is being read.
				Cursor = Cursors.Default;
				frmstimulsoftReport frmreport = new frmstimulsoftReport();
				frmreport.stiViewerControl1.Refresh();
				// reportname on the viewer form receives the name built near the start of this
				// method.
				frmreport.reportname = report.ReportName;
				{
					// Interpretation mode has Stimulsoft evaluate the report's expressions at run
					// time instead of compiling the report first.
					report.CalculationMode = StiCalculationMode.Interpretation;
				}
				// ViewerControl is set before Show, so the rendered output targets the dialog's
				// viewer. ShowDialog then blocks this handler until the viewer form closes.
				report.ViewerControl = frmreport.stiViewerControl1;
				
				
				
				report.Show(false);
				frmreport.stiViewerControl1.Focus();				
				frmreport.ShowDialog();
			}
			catch(Exception genex)
			{
				// Any exception, whether from parsing, a database read, a cast or the report
				// engine, restores the cursor and shows only its message. Nothing is rethrown.
				Cursor = Cursors.Default;
				MessageBox.Show(genex.Message, "FMEA Executive", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
