/*
 * Static state shared by every FrmAudittrail instance: an INI file handle and a list of record
 * tags.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using Stimulsoft.Report.Export;
using Ini;

namespace FMEAReports
{
	public partial class FrmAudittrail : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// The file name is appended directly to the application's base directory, not resolved
		/// against the working directory.
		/// </summary>
		public static Ini.IniFile ini=new IniFile( AppDomain.CurrentDomain.BaseDirectory +"FMEAEx6.ini");
        public static ArrayList TagIDs = new ArrayList();//存放记录的Tag
    }
}
