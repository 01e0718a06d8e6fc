/*
 * Shows the update form only when no process named "EOperate" is running and this launch newly
 * created both named mutexes, so just one updater runs at a time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace VersionUpdate {

    static class Program {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main() {
            //程序互斥
            bool bExist1, bExist2;
            Mutex me = new Mutex(true, "VersionUpdate", out bExist1);
            Mutex me1 = new Mutex(true, "AutoVersionUpdate", out bExist2);

            Process[] p = Process.GetProcessesByName("EOperate");
            // A false flag means another instance already holds that name.
            if ((p == null || p.Length <= 0) && bExist1 && bExist2 != false) {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new UpdateLibrary.StartForm(false));
                // Closing both mutexes after the form returns lets a later launch create them
                // anew.
                me.Close();
                me1.Close();
            } else {
                Application.Exit();
            }
        }
    }
}
