/*
 * Runs a Weibo collector on a repeating interval and stores each record it raises in a local
 * SQLite database, living in the system tray when one exists. At launch the constructor queues
 * DoTask on a pool thread. DoTask hops to the UI thread, checks the web connection, turns the
 * minutes typed in the box into milliseconds, subscribes SaveData to the collector's TopicSaving
 * and UserSaving events, and starts CirculateCollect. SaveData writes each record into the
 * SYS_XML_SETUP tables, inserting new rows or updating existing ones. Stop only raises the
 * collector's Stop flag, and closing the form hides it to the tray unless Exit was chosen.
 */
using Elderel.ControllerLibrary.WeiboCollect;
using Elderel.SqliteData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Elderel.ManageCollect
{
    /// <summary>
    /// 微博采集控制器
    /// </summary>
    public partial class ManageCollectMain : Form
    {
        /// <summary>
        /// Created on the first connected DoTask and then reused across stop and start, which is
        /// why DoTask removes its handlers before adding them again.
        /// </summary>
        private WeiboCollectHandle collecter;

        public ManageCollectMain()
        {
            InitializeComponent();
            this.InitNotify();
            // DoTask runs here on a pool thread and marshals itself back to the UI thread, which
            // needs the handle made first, on this thread.
            this.CreateHandle();
            // Starts collection automatically at launch, with no click on the start button.
            ThreadPool.QueueUserWorkItem(DoTask);
        }

        #region 销毁
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        private void ManageCollectMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the form to the tray unless Exit was chosen or there is no tray.
            if (!_exit && TrayAvailable())
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Enables or disables the start button and the interval box together, re-invoking itself
        /// on the UI thread when called from another thread; false while collecting, true after
        /// Stop.
        /// </summary>
        private void EnabledInvokeValue(bool value)
        {
            if (btn_start.InvokeRequired)
            {
                this.Invoke(new Action<bool>(EnabledInvokeValue), value);
            }
            else
            {
                btn_start.Enabled = value;
                tbx_time.Enabled = value;
            }
        }

        /// <summary>
        /// 开始采集
        /// </summary>
        private void btn_start_Click(object sender, EventArgs e)
        {
            // Already on the UI thread here, so DoTask runs its body inline.
            this.DoTask(null);
        }

        /// <summary>
        /// 停止采集
        /// </summary>
        private void btn_stop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the collector object is kept, so a later start reuses it with
            // its existing subscriptions.
            if (collecter != null)
            {
                collecter.Stop = true;
            }
            EnabledInvokeValue(true);
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <param name="obj"></param>
        public void DoTask(Object obj)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new WaitCallback(DoTask), obj);
                return;
            }
            // Controls are disabled before the connection check, so when it fails they stay
            // disabled until Stop is pressed.
            this.EnabledInvokeValue(false);
            bool isConnected = ConfigHandle.Initializer().ConnectedToWeb();
            if (isConnected)
            {
                if (collecter == null)
                {
                    collecter = new WeiboCollectHandle();
                }
                double v; int v1;
                // Unparseable text falls back to 0.5 minutes; the value is then rounded to two
                // decimals and any zero or negative result becomes 0.5, so "abc" and "-1" both end
                // as 0.5.
                if (!double.TryParse(tbx_time.Text.Trim(), out v))
                {
                    v = 0.5;
                    this.tbx_time.Text = v.ToString();
                }
                v = Math.Round(v, 2);
                v = v > 0 ? v : 0.5;
                // Rewrites the box only when normalising changed the text, e.g. "1.50" shows as
                // "1.5".
                if (v.ToString() != tbx_time.Text.Trim())
                {
                    this.tbx_time.Text = v.ToString();
                }
                // Minutes to milliseconds, with the cast dropping any fraction: 0.5 gives 30000.
                v1 = (int)(v * 60 * 1000);
                // Removing before adding keeps repeated starts on the same collector from stacking
                // duplicate SaveData handlers.
                collecter.TopicSaving -= new DSaving(SaveData);
                collecter.UserSaving -= new DSaving(SaveData);
                collecter.TopicSaving += new DSaving(SaveData);
                collecter.UserSaving += new DSaving(SaveData);
                collecter.CirculateCollect(v1);
            }
        }

        #region 保存数据
        /// <summary>
        /// Needs at least three values: data[0] is the payload stored as SM_XML_DATA, and data[1]
        /// and data[2] are the key and data used to find an existing detail row; shorter calls are
        /// ignored and null items become empty strings. A match updates the parent row, and no
        /// match creates a parent and detail pair.
        /// </summary>
        private void SaveData(params object[] data)
        {
            if (data.Length < 3)
            {
                return;
            }

            string v = data[0] == null ? string.Empty : data[0].ToString();
            string v1 = "Weibo";
            string v2 = data[1] == null ? string.Empty : data[1].ToString();
            string v3 = data[2] == null ? string.Empty : data[2].ToString();

            string v4 = "select SMD_SM_ID from [SYS_XML_SETUP_DETAIL] where SMD_TYPE='{0}' and SMD_KEY='{1}' and SMD_DATA='{2}'";
            string v5 = string.Format(v4, v1, EscapeSql(v2), EscapeSql(v3));
            object v6 = null;
            bool v7 = false;
            // If the lookup throws, the record is dropped with nothing written.
            try
            {
                v6 = sqlite.ExecuteScalar(v5);
            }
            catch
            {
                v7 = true;
            }
            if (!v7)
            {
                // A null or DBNull scalar means no detail row matches, so a new parent and detail
                // pair is created, linked by the new GUID in v9.
                string v8 = (v6 != null && !(v6 is DBNull)) ? v6.ToString() : string.Empty;
                if (string.IsNullOrEmpty(v8))
                {
                    string v9 = Guid.NewGuid().ToString();
                    string v10 = "insert into [SYS_XML_SETUP] (SM_ID,SM_TYPE,SM_XML_DATA,SM_UPDATE_TIME) values('{0}','{1}','{2}','{3}')";
                    v10 = string.Format(v10, v9, v1, EscapeSql(v), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    string v11 = Guid.NewGuid().ToString();
                    string v12 = "insert into [SYS_XML_SETUP_DETAIL](SMD_ID,SMD_TYPE,SMD_KEY,SMD_DATA,SMD_UPDATE_TIME,SMD_SM_ID)values('{0}','{1}','{2}','{3}','{4}','{5}')";
                    v12 = string.Format(v12, v11, v1, EscapeSql(v2), EscapeSql(v3), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), v9);

                    int v13 = 0;
                    try
                    {
                        v13 = sqlite.ExecuteNonQuery(v10);
                    }
                    catch { }
                    // The detail row is written only when the parent insert reported affected
                    // rows, so it never points at a parent that failed to insert; failures in
                    // either insert are swallowed.
                    if (v13 > 0)
                    {
                        try
                        {
                            sqlite.ExecuteNonQuery(v12);
                        }
                        catch { }
                    }
                }
                else
                {
                    string v14 = "update  [SYS_XML_SETUP] set SM_XML_DATA='{0}' , SM_UPDATE_TIME = '{1}' where SM_ID ='{2}'";
                    v14 = string.Format(v14, EscapeSql(v), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), EscapeSql(v8));
                    // This update has no try block, so its exception goes back to whatever raised
                    // the collector event.
                    sqlite.ExecuteNonQuery(v14);
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value fits inside the quoted SQL literals, e.g. it's becomes
        /// it''s; callers replace null with an empty string first.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value.Replace("'", "''");
        }
        /// <summary>
        /// Points at data/DataBase.db3 under the parent of the application's base directory; being
        /// static, it is set before the instance initializer for sqlite reads it.
        /// </summary>
        private static string _DataPath = string.Format("Data Source={0};New=False;Compress=True;Synchronous=Off;UTF8Encoding=True;Version=3", Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName, "data", "DataBase.db3"));
        #endregion

        #region 后台常驻
        private IContainer components = null;
        NotifyIcon notify = null;
        private bool _exit = false;
        SqliteAccessBlock sqlite = SqliteAccessBlock.CreateBlock(_DataPath);

        /// <summary>
        /// 初始化托盘运行
        /// </summary>
        private void InitNotify()
        {
            // The tray icon copies the form's icon; VisibleChanged decides when it is shown.
            notify = new NotifyIcon();
            notify.Icon = this.Icon;
            notify.DoubleClick += new EventHandler(notify_DoubleClick);
            notify.ContextMenuStrip = new ContextMenuStrip();
            notify.ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            new ToolStripMenuItem("打开主面板",null, new EventHandler(notify_DoubleClick)),
            new ToolStripMenuItem("退出",null,new EventHandler((tos, te)=>{
                    // Setting _exit lets FormClosing allow the close instead of hiding the form
                    // again.
                    notify.Dispose();
                    _exit = true;
                    this.Close();
                }))});
        }

        /// <summary>
        /// 双击或右键->打开主面板
        /// </summary>
        void notify_DoubleClick(object sender, EventArgs e)
        {
            // Centres the form using the width and height of the working area of the screen it is
            // on, then shows it, which also hides the tray icon.
            this.TopLevel = true;
            Screen scr = Screen.FromControl(this);
            this.Location = new Point((scr.WorkingArea.Width - this.Width) / 2, (scr.WorkingArea.Height - this.Height) / 2);
            this.Show();
        }
        private bool _First_Open = true;
        private void ManageCollectMain_VisibleChanged(object sender, EventArgs e)
        {
            // The icon is visible only while the form is hidden, so one of the two is always on
            // screen.
            if (!Visible)
            {
                notify.Visible = true;
            }
            else
            {
                notify.Visible = false;
            }
        }
        private void ManageCollectMain_Shown(object sender, EventArgs e)
        {
            // The first Shown hides the form, so the app starts in the tray. VisibleChanged then
            // shows the tray icon. Without a tray the form stays open.
            if (_First_Open && TrayAvailable())
            {
                this.Hide();
                _First_Open = false;
            }
        }

        /// <summary>
        /// Windows always has a tray; under X11 there is one only while a program owns the
        /// _NET_SYSTEM_TRAY_S0 selection, which a bare Xvfb lacks.
        /// </summary>
        private static bool TrayAvailable()
        {
            // Any non-Unix platform is taken to have a tray without further checks.
            if (Environment.OSVersion.Platform != PlatformID.Unix) return true;
            try
            {
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                // No X display to open counts as no tray, so the form stays visible and closing it
                // really exits.
                if (display == IntPtr.Zero) return false;
                bool owned = XGetSelectionOwner(display, XInternAtom(display, "_NET_SYSTEM_TRAY_S0", false)) != IntPtr.Zero;
                XCloseDisplay(display);
                return owned;
            }
            catch (Exception)
            {
                // Any failure, such as libX11 not loading, also counts as no tray.
                return false;
            }
        }
        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] private static extern IntPtr XGetSelectionOwner(IntPtr display, IntPtr atom);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);
        #endregion
    }
}
