/*
 * Static fields shared by every frmFMEATree instance for the life of the process: an INI file
 * beside the executable, a selection list, copied node details and search text.
 */
using System;
using System.Collections;
using Ini;

namespace FMEAWindows
{
    public partial class frmFMEATree : System.Windows.Forms.Form
    {
        /// <summary>
        /// The path is the application base directory joined directly to the file name, with no
        /// separator added.
        /// </summary>
        public static IniFile ini = new IniFile(AppDomain.CurrentDomain.BaseDirectory + @"FMEAEx6.ini");
        public static ArrayList selectedFMList = new ArrayList();

        public static bool FmeaAttachDocsflag = false;
        public static string copiedNodeType = "";
        public static int copiedNodeId = 0;
        public static string copiedNodeText = "";
        public static int FMID = 0;
        public static string copiedFMEA_Type = "";
        public static string txtsearch = "";
        public static string strSearchInTree = string.Empty;
    }
}
