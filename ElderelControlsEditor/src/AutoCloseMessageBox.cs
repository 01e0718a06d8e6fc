/*
 * Shows a standard WinForms message box that closes itself after a given number of seconds. Each
 * AutoCloseShow overload follows the same steps. It creates a throwaway Control so a window handle
 * exists on the calling thread, arms AutoClose with that handle, and then blocks in
 * MessageBox.Show with the control as owner. When the timer fires on a pool thread, AutoClose
 * finds the first window of the system dialog class #32770 on that thread and posts it WM_CLOSE,
 * which ends the blocked Show call.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;

namespace Elderel.Controls.Editor{
    public class AutoCloseMessageBox
    {  
        #region 内部方法
        /// <summary>
        /// PostMessage only queues the message and returns, so the timer thread never waits on the
        /// UI thread that runs the box.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static  extern  int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Passing IntPtr.Zero for the process id pointer asks only for the id of the thread that
        /// created the window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);
        /// <summary>
        /// Returning true moves EnumThreadWindows on to the next window; returning false stops the
        /// enumeration.
        /// </summary>
        private delegate bool EnumThreadWndProc(IntPtr hWnd, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(uint dwThreadId, EnumThreadWndProc lpfn, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
        private static int WCLOSE=0x10;
        #endregion

        #region 调用方法
        public static DialogResult AutoCloseShow(string text, long time)
        {
            // Reading Handle creates the control's window on the current thread, so the timer
            // later searches the thread that runs the message box.
            Control con = new Control();
            // The timer is armed before Show because Show blocks until the box is closed.
            AutoClose(con.Handle, time);
            return MessageBox.Show(con,text);
        }
        public static DialogResult AutoCloseShow(string text, string caption, long time)
        {
            Control con = new Control();
            AutoClose(con.Handle, time);
            return MessageBox.Show(con,text, caption);
        }
        public static DialogResult AutoCloseShow(string text, string caption, MessageBoxButtons buttons, long time)
        {
            Control con = new Control();
            AutoClose(con.Handle, time);
            return MessageBox.Show(con,text, caption, buttons);
        }
        public static DialogResult AutoCloseShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, long time)
        {
            Control con = new Control();
            AutoClose(con.Handle, time);
            return MessageBox.Show(con,text, caption, buttons, icon);
        }
        /// <summary>
        /// The remaining overloads take the same steps and differ only in which MessageBox.Show
        /// arguments they forward.
        /// </summary>
        public static DialogResult AutoCloseShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, long time)        {            Control con = new Control();            AutoClose(con.Handle, time);            return MessageBox.Show(con,text, caption, buttons, icon, defaultButton);        }        public static DialogResult AutoCloseShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, long time)        {            Control con = new Control();            AutoClose(con.Handle, time);            return MessageBox.Show(con,text, caption, buttons, icon, defaultButton, options);        }        public static DialogResult AutoCloseShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, long time)        {            Control con = new Control();            AutoClose(con.Handle, time);            return MessageBox.Show(con,text, caption, buttons, icon, defaultButton, options, helpFilePath);        }        public static DialogResult AutoCloseShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator navigator, long time)        {            Control con = new Control();            AutoClose(con.Handle, time);            return MessageBox.Show(con,text, caption, buttons, icon, defaultButton, options, helpFilePath, navigator);        }        public static DialogResult AutoCloseShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string helpFilePath, HelpNavigator navigator, Object param, long time)        {            Control con = new Control();            AutoClose(con.Handle, time);            return MessageBox.Show(con,text, caption, buttons, icon, defaultButton, options, helpFilePath, navigator, param);        }
        #endregion
        #region 处理核心
        /// <summary>
        /// Posts WM_CLOSE to the topmost dialog on the given handle's thread after time seconds, once, on a thread-pool thread. A
        /// time of zero fires at once; the period of zero means it never repeats.
        /// </summary>
        public static void AutoClose(IntPtr Handle,long time)
        {
            // The variable is declared before the timer is built so that the callback can capture
            // it and dispose of the timer itself.
            System.Threading.Timer t = null;
            // A negative time gives a due time below -1 ms, which the Timer constructor rejects.
            // The exception is swallowed here, and the box then stays open until the user closes
            // it.
            try {
           
                // The due time is in milliseconds, so a time of 5 fires after 5000 ms.
                t = new System.Threading.Timer(new TimerCallback((obj) => {
                    //解除窗口，调用api函数发送窗体消息WM_CLOSE消息将窗体关闭
                    if (Handle != IntPtr.Zero)
                    {
                        // Walks the top-level windows of the thread that created Handle.
                        EnumThreadWindows(GetWindowThreadProcessId(Handle, IntPtr.Zero), (w, l) => {
                            StringBuilder sb = new StringBuilder(16);
                            // A class name longer than the buffer is cut short and so cannot
                            // match.
                            GetClassName(w, sb, sb.Capacity);
                            if (sb.ToString() != "#32770") return true;
                            // Only the first dialog found is closed, and returning false ends the
                            // search.
                            PostMessage(w, WCLOSE, IntPtr.Zero, IntPtr.Zero);
                            return false;
                        }, IntPtr.Zero);
                    }
                    if (t != null)
                    {
                        t.Dispose();
                        t = null;
                    }

                }), null, time * 1000, 0);
            }
            catch { }
        }
        #endregion
    }
}
