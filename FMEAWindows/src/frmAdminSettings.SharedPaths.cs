/*
 * Keeps static state shared by every admin settings form: an INI file in the application
 * directory, plus guideline and template paths with matching flags.
 */
namespace FMEAWindows
{
    public partial class frmAdminSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Being static, the INI path is built once, when the class is first used, from the base
        /// directory and file name.
        /// </summary>
        public static Ini.IniFile ini = new Ini.IniFile(System.AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
        public static string Generalguidelinedocpath = "";
        public static string Templatepath = "";
        public static bool Guidelineflag = false;
        public static bool Templateflag = false;
    }
}
