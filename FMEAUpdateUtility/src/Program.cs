/*
 * Starts the Windows Forms update window, but only when launched with command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace FMEAUpdateUtility
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string [] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
           
            // Argument values are never read; with no arguments Main simply returns, showing no
            // window.
            if (args.Length > 0)
            {
                Application.Run(new frmUpdate());
            }
          
            
        }
    }
}
