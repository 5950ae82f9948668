/*
 * Starts the Windows Forms app on the account form when the first argument is exactly "account",
 * and on the data form otherwise.
 */
using System;
using System.Windows.Forms;

namespace fms_monitoring
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With no arguments, or any other first argument, the data form opens.
            if (args.Length > 0 && args[0] == "account")
            {
                Application.Run(new frmAccount());
            }
            else
            {
                Application.Run(new frmData());
            }
        }
    }
}
