/*
 * Starts the Windows Forms application: it switches the thread culture to en-US but keeps the
 * user's short date pattern, date separator and decimal separator, then opens one form. With
 * command-line arguments it passes the first three to MDIFMEAReports. Without them it shows
 * frmLogin. When the IsCloud setting is true, it first needs the current date inside AccessDB's
 * start and end dates and FMEAEx6.mdb under the global user path.
 */
using AccessModule;
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
namespace FMEAReports
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// 
		/// </summary>


		[STAThread]
		static void Main(string[] args)
		{
		
			Boolean IsCloud = Properties.Settings.Default.IsCloud;
		
			
			
			
			Application.EnableVisualStyles();
			// These values must be read before the culture is replaced, because afterwards they
			// are copied back onto the en-US culture.
			string sCurDateFmt = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			string sCurDateSeparator = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
			string sCurDecSeprator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.DateSeparator = sCurDateSeparator;
			System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = sCurDecSeprator;
			System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern = sCurDateFmt;
			Application.SetCompatibleTextRenderingDefault(false);
			if (args.Length != 0)
			{
				Properties.Settings.Default.arguments = true;
				Application.Run(new MDIFMEAReports(args[0], args[1], args[2], IsCloud));
			}
			else
			{

				Boolean IsPublishedWithoutChecks = Properties.Settings.Default.IsCloud;
				if (IsPublishedWithoutChecks)
				{
					
					AccessDB aaa = new AccessModule.AccessDB(IsCloud);
					string altpath = AccessModule.AccessDB.GlobalUserPath + "\\FMEAEx6.mdb";
					// Outside the allowed date range the program ends without showing any form or
					// message.
					if (AccessModule.AccessDB.currentDate < AccessModule.AccessDB.StartDate.Date || AccessModule.AccessDB.currentDate > AccessModule.AccessDB.EndDate.Date)
					{
						Application.Exit();
						return;
					}
					if (!File.Exists(altpath))
					{
						Application.Exit();
						return;
					}
					Application.Run(new frmLogin(IsCloud));
				}
				

				else if (!IsCloud)
				{
					Application.Run(new frmLogin(IsCloud));
				}
				
			}
		}
	}
}
