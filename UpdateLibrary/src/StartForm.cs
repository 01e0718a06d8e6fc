/*
 * Runs the updater window: it reads the main program's config for language and edition and the
 * local version.xml for the installed version and last update time. It then asks the web service
 * for update entries and compares versions. A newer minor version starts a background download
 * thread, which the timer polls to drive the progress display. A newer major version only shows a
 * notice, and closing the form then stops the main program and opens a web page. In auto mode, a
 * check within 30 days of the last one, any failure, or no newer version ends the process through
 * noUpdate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Elderel.Core.Util;
using System.Xml;
using Elderel.Core.Command;
using Elderel.ResourceLib;
using UpdateLibrary.Service;

namespace UpdateLibrary
{
    public partial class StartForm : Form
    {
        #region 初始化数据

        //下载对象
        private DownLoad downObject = null;
        //下载线程
        Thread downThread = null;
        /// <summary>
        /// Set by the one-argument constructor; when true, checks are limited to once per 30 days,
        /// the form is restored to normal only when a download begins, and noUpdate ends the
        /// process instead of showing the finished page.
        /// </summary>
        private Boolean isAuto = false;
        //强制更新标志，用于大版本升级
        private Boolean isMajorChang = false;
        //是否已经成功检测到更新
        private Boolean isNoupdate = false;
        #endregion
        /// <summary>
        /// Chains to the parameterless constructor first, so the UI culture and initial control
        /// states are set before the mode flag is stored.
        /// </summary>
        public StartForm(Boolean isauto)
            : this()
        {
            this.isAuto = isauto;
        }

        public StartForm()
        {
            // A missing or unreadable config file throws here outside any handler, before
            // InitializeComponent runs.
            String language = this.getLocalLanguage();
            // The culture is set before InitializeComponent so that localized resources load in
            // the chosen language.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
            InitializeComponent();
            this.picFlash.Visible = true;
            this.picContext.Visible = true;
            this.btnCancel.Visible = true;
            this.picFinish.Visible = false;
            this.btnFinish.Visible = false;
            this.pBar.Visible = false;
            this.labelP.Visible = false;
        }
        //检测更新条件是否满足
        //即比较上次更新时间，超过30天的才去更新
        private Boolean CheckOverThePeriod()
        {
            String path = AppDomain.CurrentDomain.BaseDirectory.ToLower() + "version.xml";
            if (!File.Exists(path))
                return true;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNode nodeTime = doc.DocumentElement.SelectSingleNode("/product/updatetime");
            DateTime dateTime;
            Boolean bFlag = DateTime.TryParse(nodeTime.InnerText, out dateTime);
            if (!bFlag)
                return true;
            if (dateTime.AddDays(30) > DateTime.Now)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Drives the whole check; each failure logs (ignoring logging errors) and calls
        /// noUpdate(false), so in auto mode every failure ends the process without touching the
        /// update time.
        /// </summary>
        private void StartForm_Load(object sender, EventArgs e)
        {
            //在线升级的更新时间判断
            if (isAuto)
            {
                // Only auto mode is rate-limited; a manual start always contacts the service.
                if (!CheckOverThePeriod())
                {
                    noUpdate(false);
                    return;
                }
            }
            String strlanguage = string.Empty;
            String strKind = string.Empty;
            try
            {
                strlanguage = getLocalLanguage();
            }
            catch (Exception ex)
            {
                try
                {
                    Log.WriteERROR("getLocalLanguage Error In Uploading", ex.Message);
                }
                catch
                {
                }
                this.noUpdate(false);
                return;
            }
            try
            {
                strKind = getLocalKind();
            }
            catch (Exception ex)
            {
                try
                {
                    Log.WriteERROR("getLocalKind Error In Uploading", ex.Message);
                }
                catch
                {
                }
                this.noUpdate(false);
                return;
            }
            try
            {
                XmlNode updatenode = null;
                try
                {
                    Service.Service service = new Service.Service();
                    // A 5 second timeout keeps an unreachable server from blocking the load
                    // handler for long.
                    service.Timeout = 5000;
                    updatenode = service.getUpdateInfo(strlanguage, strKind);
                }
                catch (Exception ex)
                {
                    try
                    {
                        Log.WriteERROR("WebService Error In Uploading", ex.Message);
                    }
                    catch
                    {
                    }
                    this.noUpdate(false);
                    return;
                }
                // A null or empty reply is treated like a failure, not like "already up to date",
                // so the 30-day period is not reset.
                if (updatenode != null && updatenode.ChildNodes.Count > 0)
                {
                    //表示已经成功访问到服务端
                    isNoupdate = true;
                    // The server version comes from the third child of the first entry, while the
                    // download loop below reads the first two children of every entry.
                    String newVersion = updatenode.ChildNodes[0].ChildNodes[2].InnerText;
                    // When version.xml is missing this call also creates it, so a later auto run
                    // finds an update time to compare.
                    String localVersion = getIsUpdate(newVersion);
                    System.Version webVersion = null;
                    System.Version localversion = null;
                    try
                    {
                        webVersion = new Version(newVersion);
                    }
                    catch
                    {
                        webVersion = null;
                    }
                    try
                    {
                        localversion = new Version(localVersion);
                    }
                    catch
                    {
                        localversion = null;
                    }
                    // Both strings must parse as System.Version; for example a value with only one
                    // component such as "3" throws, lands here and aborts the check.
                    if (webVersion == null || localversion == null)
                    {
                        try
                        {
                            Log.WriteERROR("webVersion or localVersion Init Error In Uploading");
                        }
                        catch
                        {
                        }
                        this.noUpdate(false);
                        return;
                    }
                    // Only the major parts are compared first; local 2.x against server 3.x gives
                    // -1 and takes the major-change path, which downloads nothing.
                    int iStauts = localversion.Major.CompareTo(webVersion.Major);
                    if (iStauts < 0)
                    {
                        //表示本地大版本 比 线上的 大版本 小
                        //整体功能有很不同
                        isMajorChang = true;
                        // The cancel button now acts as a confirm button; pressing it closes the
                        // form, and OnClosing takes the major-change branch.
                        btnCancel.Text = Elderel.ResourceLib.Resource.wdConfirm;
                        this.lbl_Update.Visible = true;
                        this.labStatus.Visible = false;
                        this.picFlash.Visible = false;
                        this.picContext.Visible = false;
                        btnCancel.Visible = true;
                        return;
                    }
                    // Version compares component by component as numbers, so local 2.10 against
                    // server 2.9 gives a positive result and no update, even though 2.9 looks
                    // larger as text.
                    int iStatus = localversion.CompareTo(webVersion);
                    if (iStatus < 0)
                    {
                        //需要更新
                        try
                        {
                            if (isAuto)
                                this.WindowState = FormWindowState.Normal;
                            //检测UpdateVer文件夹，如果存在那么删除之
                            String updateVerPath = AppDomain.CurrentDomain.BaseDirectory.ToLower() + "updatever";
                            // Leftover files from an earlier download are deleted first so that
                            // they are not mixed with the new package.
                            if (Directory.Exists(updateVerPath))
                                Util.DeleteFolderAndFiles(updateVerPath);
                            List<DownLoadInfo> listLoad = new List<DownLoadInfo>();
                            // Each child entry of the reply becomes one download item, built from
                            // its first two child values.
                            foreach (XmlNode node in updatenode)
                            {
                                DownLoadInfo dowload = new DownLoadInfo(node.ChildNodes[0].InnerText, node.ChildNodes[1].InnerText);
                                listLoad.Add(dowload);
                            }
                            this.downObject = new DownLoad();
                            //increase child thread
                            downThread = new Thread(new ParameterizedThreadStart(this.downObject.HttpDownLoad));
                            //set the thread as backgoround thread
                            downThread.IsBackground = true;
                            // The list reaches HttpDownLoad as the thread's object argument; being
                            // a background thread, it does not keep the process alive after
                            // Environment.Exit or the form closing.
                            downThread.Start(listLoad);
                            this.picFlash.Visible = false;
                            this.picContext.Visible = false;
                            this.btnCancel.Visible = true;
                            this.labStatus.Text = Elderel.ResourceLib.Resource.tipsDlUpdatepack;
                            this.picFinish.Visible = false;
                            this.btnFinish.Visible = false;
                            this.pBar.Visible = true;
                            this.labelP.Visible = true;
                            // The timer is the only link from the download thread back to the UI;
                            // it reads downObject's status on the UI thread.
                            timer.Enabled = true;
                            timer.Start();
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                Log.WriteERROR("Begin DownLoad Error In Uploading", ex.Message);
                            }
                            catch
                            {
                            }
                            this.noUpdate(false);
                            return;
                        }

                    }
                    else
                        this.noUpdate(true);
                }
                else
                {
                    this.noUpdate(false);
                }
            }
            catch
            {
                // Clearing the flag here means closing after a network error needs no
                // confirmation.
                isNoupdate = false;
                this.labStatus.Text = Elderel.ResourceLib.Resource.tipsCheckNetwork;
            }

        }
        /// <summary>
        /// The flag passed in is true only for a successful "no newer version" result; failures
        /// pass false so the 30-day period is not restarted.
        /// </summary>
        private void noUpdate(Boolean isUpdateTime)
        {
            // Cleared first so that closing from the finished page needs no confirmation.
            this.isNoupdate = false;
            if (this.isAuto && isUpdateTime)
            {
                try
                {
                    //write version.xml
                    String path = AppDomain.CurrentDomain.BaseDirectory.ToLower() + "version.xml";
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);
                    XmlNode nodeTime = doc.DocumentElement.SelectSingleNode("/product/updatetime");
                    // Writes the current time in the default string format, which
                    // CheckOverThePeriod later reads back with DateTime.TryParse.
                    nodeTime.InnerText = System.DateTime.Now.ToString();
                    doc.Save(path);
                }
                catch (Exception ex)
                {
                    try
                    {
                        Log.WriteERROR("write version.xml In Uploading", ex.Message);
                    }
                    catch
                    {
                    }
                }

            }
            if (this.isAuto)
            {
                // In auto mode the process always ends here, so the finished page below is shown
                // only in manual mode.
                Environment.Exit(0);
            }
            this.picFlash.Visible = false;
            this.picContext.Visible = false;
            this.btnCancel.Visible = false;
            this.labStatus.Text = Elderel.ResourceLib.Resource.tipsAlreadyNewVer;
            this.picFinish.Visible = true;
            this.btnFinish.Visible = true;
            this.pBar.Visible = false;
            this.labelP.Visible = false;
        }
        //表明升级的版本
        private String getLocalKind()
        {
            // Reads the main program's config from the updater's own folder; a missing file
            // throws, which the load handler catches.
            String path = AppDomain.CurrentDomain.BaseDirectory.ToLower() + "digital signage.exe.config";
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNodeList nodes = doc.DocumentElement.SelectNodes("/configuration/appSettings/add[@key='Version']");
            if (nodes.Count > 0)
            {
                if (nodes[0].Attributes["key"].Value == "Version")
                {
                    // The stored value is decrypted before use; if no Version entry exists the
                    // edition defaults to "online".
                    return Tools.Instance().Decrypt(nodes[0].Attributes["value"].Value);
                }
            }
            return "online";
        }
        /// <summary>
        /// 当前客户使用的语言（全部转为正确的）
        /// </summary>
        private String getLocalLanguage()
        {
            String path = AppDomain.CurrentDomain.BaseDirectory.ToLower() + "digital signage.exe.config";
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNodeList nodes = doc.DocumentElement.SelectNodes("/configuration/appSettings/add[@key='Language']");
            if (nodes.Count > 0)
            {
                if (nodes[0].Attributes["key"].Value == "Language")
                {
                    String strValue1 = Tools.Instance().Decrypt(nodes[0].Attributes["value"].Value);
                    // Any decrypted value other than the three listed, such as "ja-JP", falls back
                    // to "zh-CHS", so the culture and the service always receive one of four
                    // names.
                    switch (strValue1)
                    {
                        case "zh-TW":
                            return "zh-TW";
                        case "en-US":
                            return "en-US";
                        case "zh-CN":
                            return "zh-CN";
                        default:
                            return "zh-CHS";
                    }
                }
            }
            return "zh-CHS";
        }
        /// <summary>
        /// 获得此电脑的本地版本号
        /// </summary>
        private String getIsUpdate(String newVersion)
        {
            #region [取得version.xml内容]
            /*version.xml格式如下：
             * <?xml version="1.0" encoding="utf-8"?>
             * <product>
             *      <versiontype>online</versiontype>
             *      <version>3.105</version>
             *      <updatetime>2011-01-01</updatetime>
             *  </product>
             */
            String path = AppDomain.CurrentDomain.BaseDirectory.ToLower() + "version.xml";
            // This default is returned when the file is missing; a new file holding the same
            // version is written at the same time.
            String versionText = "3.105";
            if (!File.Exists(path))
            {
                XmlDocument docVersion = new XmlDocument();
                // The template's update time lies far in the past, so the next auto run's 30-day
                // check passes.
                docVersion.LoadXml("<?xml version='1.0' encoding='utf-8'?><product><versiontype>online</versiontype><version>3.105</version><updatetime>2011-01-01</updatetime></product>");
                docVersion.Save(path);
                versionText = "3.105";
            }
            else
            {
                XmlDocument docVersion = new XmlDocument();
                docVersion.Load(path);
                XmlNode nodeversion = docVersion.DocumentElement.SelectSingleNode("/product/version");
                // A file without a version node throws here; the load handler's outer catch then
                // shows the network tip.
                versionText = nodeversion.InnerText;
            }
            #endregion
            return versionText;
        }
        /// <summary>
        /// 最终处理方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // After a major-version notice, closing always stops every process with the main
            // program's name, opens the product page and exits, without asking.
            if (isMajorChang)
            {
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("Digital Signage");
                foreach (System.Diagnostics.Process p in processes)
                {
                    // Each process is killed and then waited on in a loop until it reports it has
                    // exited, before the browser is started.
                    p.Kill();
                    while (!p.HasExited) ;
                }
                System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.product-site.example/");
                Environment.Exit(0);
            }
            else
            {
                // IsCancelUpdate has already suspended the download thread, so the thread is
                // either aborted below or resumed in the else branch.
                e.Cancel = !IsCancelUpdate();
                if (!e.Cancel)
                {
                    //有下载线程在跑，关闭之
                    if (this.timer.Enabled)
                    {
                        this.timer.Enabled = false;
                        this.timer.Stop();
                    }
                    if (this.downThread != null)
                    {
                        try
                        {
                            this.downThread.Suspend();
                            this.downThread.Abort();
                        }
                        catch
                        {
                        }
                    }
                    // Exiting here also ends the background download thread in case the abort did
                    // not.
                    Environment.Exit(0);
                }
                else
                {
                    if (this.downThread != null)
                    {
                        try
                        {
                            // The user chose to keep the updater open, so the download suspended
                            // by IsCancelUpdate continues.
                            this.downThread.Resume();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获得是否要取消更新
        /// </summary>
        private Boolean IsCancelUpdate()
        {
            // Defaults to OK, so closing is allowed without a prompt when no check is in progress.
            DialogResult status = DialogResult.OK;
            if (this.downThread != null)
            {
                try
                {
                    // The download is paused while the dialog is open; the caller must resume or
                    // abort it afterwards.
                    this.downThread.Suspend();
                }
                catch
                {
                }
            }
            // The prompt is shown only while a server check succeeded and no end state was
            // reached; OK means the user agrees to stop.
            if (isNoupdate)
            {
                status = MessageBox.Show(this, Resource.tipsCancelWizard, Resource.wdTips, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            }
            return status == DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            Util.SetButtonBackImage(sender, Elderel.ResourceLib.Resource.focus_close);
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            Util.SetButtonBackImage(sender, Elderel.ResourceLib.Resource.lost_close);
        }

        private void btnCancel_MouseEnter(object sender, EventArgs e)
        {
            Util.SetButtonBackImage(sender, Elderel.ResourceLib.Resource.button_focus);
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            Util.SetButtonBackImage(sender, Elderel.ResourceLib.Resource.button);
        }
        private void panelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    Util.ReleaseCapture();
                    // Called after releasing the mouse capture so that the drag on the title panel
                    // moves the whole window.
                    Util.SendMessage(this.Handle.ToInt32(), 0x0112, 0xF010 + 0x0002, 0);
                }
                catch (TypeLoadException)
                {
                    //没有 user32 时（如 Mono 下）窗体不能拖动
                }
            }
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // Ends the process directly instead of closing, so OnClosing and its confirmation
            // prompt are skipped.
            Environment.Exit(0);
        }

        private void btnFinish_MouseEnter(object sender, EventArgs e)
        {
            Util.SetButtonBackImage(sender, Elderel.ResourceLib.Resource.button_focus);
        }

        private void btnFinish_MouseLeave(object sender, EventArgs e)
        {
            Util.SetButtonBackImage(sender, Elderel.ResourceLib.Resource.button);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            String text = string.Empty;
            // The download thread changes Status without locking, so each comparison below reads
            // it again and may see a newer value than this switch did.
            switch (this.downObject.Status)
            {
                case DownStatus.start:
                    text = Elderel.ResourceLib.Resource.wdDownload;
                    break;
                case DownStatus.downing:
                    text = Elderel.ResourceLib.Resource.wdDownloading;
                    break;
                case DownStatus.unziping:
                    text = Elderel.ResourceLib.Resource.wdUnzipping;
                    break;
                case DownStatus.finished:
                    text = Elderel.ResourceLib.Resource.wdFinished;
                    break;
                case DownStatus.over:
                    // The over state only stops polling; labels and the bar keep their last
                    // values.
                    timer.Enabled = false;
                    timer.Stop();
                    break;
            }
            if (this.downObject.Status == DownStatus.start || this.downObject.Status == DownStatus.downing || this.downObject.Status == DownStatus.finished)
            {
                // Lengths are bytes; for example 512000 of 1024000 gives 50, shown as
                // "(50%)(500KB/1000KB)".
                double percentDouble = (double)this.downObject.CurLength * 100F / (double)this.downObject.AllLength;
                Int32 percent = (int)(Math.Round(percentDouble, 0));
                String baifenbi = "(" + percent.ToString() + "%)";
                String notes = "(" + (this.downObject.CurLength / 1024).ToString() + "KB/" + (this.downObject.AllLength / 1024).ToString() + "KB)";
                this.labelP.Text = text + ":" + baifenbi + notes;
                // Only values from 1 to 100 are set on the bar, so 0 or a value past 100 leaves
                // the previous bar value.
                if (percent > 0 && percent <= 100)
                    this.pBar.Value = percent;
            }
            else if (this.downObject.Status == DownStatus.unziping)
            {
                if (this.labStatus.Text != Elderel.ResourceLib.Resource.tipsUnzipUpdatepack)
                    this.labStatus.Text = Elderel.ResourceLib.Resource.tipsUnzipUpdatepack;
                // This percentage covers the file now being unzipped, not the whole package, so
                // the bar restarts for each file.
                double percentDouble = (double)this.downObject.CurrentUnZipLength * 100F / (double)this.downObject.CurrentUnZipSize;
                Int32 percent = (int)(Math.Round(percentDouble, 0));
                String baifenbi = "(" + percent.ToString() + "%)";
                String filename = this.downObject.UnZipFileName;
                this.labelP.Text = text + ":" + filename + baifenbi;
                if (percent > 0 && percent <= 100)
                    this.pBar.Value = percent;
            }
            else if (this.downObject.Status == DownStatus.failure)
            {
                if (this.timer.Enabled)
                {
                    this.timer.Enabled = false;
                    this.timer.Stop();
                }
                if (this.downThread != null)
                {
                    try
                    {
                        // The thread is suspended before Abort, inside a catch that ignores any
                        // error, so a thread that already ended does not stop the failure
                        // handling.
                        this.downThread.Suspend();
                        this.downThread.Abort();
                    }
                    catch
                    {
                    }
                }
                // A failed download counts as a failure, so auto mode exits without updating the
                // check time and manual mode shows the finished page.
                this.noUpdate(false);
            }
        }

    }
}
