/*
 * Acts as an installer custom action. Install reads the target folder and a mode from the setup
 * Context and runs bundled component installers and COM registrations. Depending on the mode, it
 * then writes the player's AppConfig.config and creates shortcuts, removes staging folders and
 * finally starts a hidden helper program. Rollback and Uninstall run the same teardown: they kill
 * running program processes, delete shortcuts and generated files, then delete the installed
 * subfolders. Install sets the directory, mode and language fields first, and the shortcut and
 * config helpers read them, so those helpers only work after that setup. Nearly every helper
 * catches its own exceptions, so one failed step does not stop the steps after it.
 */
using System.ComponentModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Configuration.Install;
using System.Xml;
using System.Diagnostics;
using System.ServiceProcess;

namespace MultiMediaClass
{
    [RunInstaller(true)]//加入该标记，该自定义执行才起作用
    public class MultiMediaInstaller : Installer
    {
        /// <summary>
        /// Holds the raw "selmode" parameter. Install compares it against "1", "2" and "3"; any
        /// other value skips all mode-specific steps but still runs the common cleanup and launch.
        /// </summary>
        private string installMode;
        /// <summary>
        /// Set by Install to one of "zh-CHS", "zh-TW" or "en-US" before the player config file is
        /// written.
        /// </summary>
        private string languagetype;
        /// <summary>
        /// Both folder fields are the target directory plus a subfolder name and a trailing
        /// backslash, so the shortcut helpers can append file names such as "Start.exe" directly.
        /// </summary>
        private string managephysicaldir;
        private string playerphysicaldir;
        /// <summary>
        /// Set by InstallFlash to the bundled installer path and only read inside that method.
        /// </summary>
        private string flashPath;
        /// <summary>
        /// Container created by InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// The constructor only builds the component container; all install work waits until the
        /// framework calls Install, Rollback or Uninstall.
        /// </summary>
        public MultiMediaInstaller() 
        {
            InitializeComponent();
        }
        /// <summary>
        /// 覆盖Install方法
        /// </summary>
        /// <param name="stateSaver">用来保存状态的IDictionary，在此为空</param>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);//此行必须有
            try
            {
                // A missing parameter makes the indexer return null and ToString throw. The outer
                // catch absorbs this, so Install then does nothing beyond base.Install.
                installMode = Context.Parameters["selmode"].ToString();
                // The folders are built by plain concatenation, which assumes "targetdir" already
                // ends with a backslash; without it, "C:\App" would yield "C:\AppManage\".
                managephysicaldir = Context.Parameters["targetdir"].ToString() + "Manage\\";
                playerphysicaldir = Context.Parameters["targetdir"].ToString() + "Player\\";
                // InstalledUICulture is the operating system's installed UI language, not the
                // current user's or the thread's culture.
                string systemlanguage = System.Globalization.CultureInfo.InstalledUICulture.Name;//zh-CN zh-CHS zh-HK zh-TW zh-CHT en-US en
                // Only exact names are matched. "zh-CN" or "zh-CHS" select "zh-CHS", and "zh-TW"
                // or "zh-CHT" select "zh-TW". Everything else, including "zh-HK" or plain "zh",
                // falls back to "en-US".
                if (systemlanguage.Equals("zh-CN") || systemlanguage.Equals("zh-CHS"))
                {
                    languagetype = "zh-CHS";
                }
                else
                {
                    if (systemlanguage.Equals("zh-TW") || systemlanguage.Equals("zh-CHT"))
                    { 
                        languagetype = "zh-TW";
                    }
                    else
                    {
                        languagetype = "en-US";
                    }
                }
                // These three steps run for every mode before the mode checks. Each catches its
                // own errors, so a failed component registration does not block the config file or
                // shortcuts.
                InstallFlash();
                RegistryGMFBridge();
                RegistryMsHtml();
                // Mode "1" sets up both the management side and the player side.
                if(installMode == "1")
                {
                    try
                    { 
                        // Clears the default value of this key in the user hive chosen by
                        // GetRegistryUseID. If the write throws, Install returns at once and skips
                        // the config, shortcuts, common cleanup and final launch.
                        Registry.SetValue("HKEY_USERS\\" + GetRegistryUseID() + "\\AppEvents\\Schemes\\Apps\\Explorer\\ActivatingDocument\\.current\\", "", "");
                    }
                    catch
                    { return; }
                    // The player config is seeded with loopback addresses for both server and
                    // player, a fresh GUID as the player ID and the machine's host name as the
                    // player name. It is written into the player folder.
                    CreatePlayerAppConfig("127.0.0.1", Guid.NewGuid().ToString(), System.Net.Dns.GetHostName().ToString(), "127.0.0.1", languagetype, System.IO.Path.Combine(playerphysicaldir, "AppConfig.config"));
                    CreateManageDeskTopShortCut();
                    CreateManageStartMenuShortCut();
                    CreatePlayerDeskTopShortCut();
                    CreatePlayerStartMenuShortCut();
                }
                // Mode "2" installs only the player: it repeats the registry step and config
                // creation of mode "1", then removes the copied management folder.
                if (installMode == "2")
                {
                    try
                    {
                        Registry.SetValue("HKEY_USERS\\" + GetRegistryUseID() + "\\AppEvents\\Schemes\\Apps\\Explorer\\ActivatingDocument\\.current\\", "", "");
                    }
                    catch
                    { return; }
                    CreatePlayerAppConfig("127.0.0.1", Guid.NewGuid().ToString(), System.Net.Dns.GetHostName().ToString(), "127.0.0.1", languagetype, System.IO.Path.Combine(playerphysicaldir, "AppConfig.config"));
                    CreatePlayerDeskTopShortCut();
                    CreatePlayerStartMenuShortCut();
                    // Removes the management files that setup copied, since mode "2" creates no
                    // shortcut to them.
                    DelInstallDirectory("Manage");
                }
                // Mode "3" keeps only the management side. It skips the registry step and the
                // config file, and deletes the player folder.
                if (installMode == "3")
                {
                    CreateManageDeskTopShortCut();
                    CreateManageStartMenuShortCut();
                    DelInstallDirectory("Player");
                }
                // From here the steps run for every mode. The uninstall shortcut is added, the
                // staging folders of the bundled installers are removed, and an .rtf file at the
                // top of the target folder is deleted.
                CreateUninstallStartMenuShortCut();
                // The Flash folder is removed only after InstallFlash has run its installer from
                // it, so this order must be kept.
                DelInstallDirectory("Flash");
                DelInstallDirectory("Simpcodecs");
                DelRubbishFile("", "多媒体信息发布系统安装协议.rtf");
                // Runs last because it starts a separate program while the installer is still
                // finishing.
                AutoExitInstall();
            }
            catch
            { }
        }
        /// <summary>
        /// 覆盖Rollback方法
        /// </summary>
        /// <param name="savedState"></param>
        public override void Rollback(IDictionary savedState)
        {
            // Rollback and Uninstall share the same teardown, so a change to one usually needs the
            // same change in the other.
            base.Rollback(savedState);
            try
            {
                // Processes are killed first so their executables and files are not locked when
                // the deletions below run. CloseProcess has no catch of its own, so if a kill
                // fails, the outer catch skips every remaining step.
                CloseProcess("Digital Signage");
                CloseProcess("PlayerWeibo");
                CloseProcess("Player");
                // Deletes the two desktop shortcuts and the Start menu group that the install-side
                // shortcut helpers create, using the same names.
                DelDesktopShortCut("数字标牌管理端.lnk");
                DelDesktopShortCut("在线版播放端.lnk");
                DelStartMenuShortCut("数字标牌在线版");
                // Files are removed one by one before their folders, including the player config
                // that CreatePlayerAppConfig writes. DelRubbishFile clears a read-only flag before
                // each delete.
                DelRubbishFile("Manage", "Elderel.licence");
                DelRubbishFile("Manage", "Digital Signage.exe.config");
                DelRubbishFile("Player", "Elderel.licence");
                DelRubbishFile("Player", "AppConfig.config");
                // Each folder removal is recursive and does nothing for folders that are absent,
                // so this also copes with a partial install.
                DelInstallDirectory("Control");
                DelInstallDirectory("Manage\\Project");
                DelInstallDirectory("Manage");
                DelInstallDirectory("Player");
            }
            catch
            { }
        }
        /// <summary>
        /// 覆盖Uninstall方法
        /// </summary>
        /// <param name="savedState">空的IDictionary</param>
        public override void Uninstall(IDictionary savedState)
        {
            // Same sequence as Rollback: kill the processes, then remove shortcuts, generated
            // files and folders.
            base.Uninstall(savedState);
            try
            {
                CloseProcess("Digital Signage");
                CloseProcess("PlayerWeibo");
                CloseProcess("Player");
                DelDesktopShortCut("数字标牌管理端.lnk");
                DelDesktopShortCut("在线版播放端.lnk");
                DelStartMenuShortCut("数字标牌在线版");
                DelRubbishFile("Manage", "Elderel.licence");
                DelRubbishFile("Manage", "Digital Signage.exe.config");
                DelRubbishFile("Player", "Elderel.licence");
                DelRubbishFile("Player", "AppConfig.config");
                DelInstallDirectory("Control");
                DelInstallDirectory("Manage\\Project");
                DelInstallDirectory("Manage");
                DelInstallDirectory("Player");
            }
            catch
            { }
        }
        /// <summary>
        /// 自动退出安装
        /// </summary>
        public void AutoExitInstall()
        {
            try
            {
                // The FlashPlayerTrust folder under the system directory is created if absent, so
                // the file write below does not fail on a missing path.
                string systemPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "Macromed\\Flash\\FlashPlayerTrust");
                if (!Directory.Exists(systemPath)) { Directory.CreateDirectory(systemPath); }
                // The name joins date and time parts without zero padding. For example, month 3,
                // day 5 at 9:07:02 adds "35972" after the year. Two runs in the same second
                // produce the same name, and the second write overwrites the first.
                string fileName = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".txt";
                string filePath = System.IO.Path.Combine(systemPath, fileName);
                // The file content is the target directory with backslashes turned into forward
                // slashes, so "C:\App\" becomes "C:/App/".
                File.WriteAllText(filePath, Context.Parameters["targetdir"].ToString().Replace('\\', '/'));
                // Path.Combine adds a separator when needed, so this path is correct whether or
                // not targetdir ends with a backslash.
                string exePath = System.IO.Path.Combine(Context.Parameters["targetdir"].ToString(), "StartControl\\StartControl.exe");
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                psi.FileName = exePath;
                psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                // The helper starts hidden and is not waited on, so Install returns while it keeps
                // running. Any start failure is swallowed by the catch.
                System.Diagnostics.Process.Start(psi);
            }
            catch
            { }
        }
        /// <summary>
        /// 通过软件名称判断注册表SUBKEY是否存在
        /// </summary>
        /// <param name="SubKeyName">软件名称</param>
        /// <returns>存在，返回True;不存在，返回False</returns>
        private bool RegistryKeyIsExist(string SubKeyName)
        {
            bool IsExist = false;
            RegistryKey hkml = Registry.LocalMachine;
            // Looks only under the HKLM Uninstall key. If that key cannot be opened, OpenSubKey
            // returns null and the next line throws, so callers need their own catch.
            RegistryKey software = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
            string[] subkeyNames = software.GetSubKeyNames();
            foreach (string subkeyName in subkeyNames)
            {
                // The comparison is exact and case-sensitive, so a subkey whose name differs only
                // in letter case is not found.
                if (subkeyName == SubKeyName)
                {
                    IsExist = true;
                    break;
                }
            }
            return IsExist;
        }
        /// <summary>
        /// 进程调用路径指定的文件，无参数
        /// </summary>
        /// <param name="StrCmd">文件路径</param>
        private void ProcessCmd(string StrCmd)
        {
            // Runs the file directly without the shell and blocks until it exits. Start failures
            // are not caught here and reach the caller's catch.
            Process tempProcess = new Process();
            tempProcess.StartInfo.FileName = StrCmd;
            tempProcess.StartInfo.CreateNoWindow = true;
            tempProcess.StartInfo.UseShellExecute = false;
            tempProcess.StartInfo.RedirectStandardOutput = true;
            tempProcess.Start();
            // Output is read to the end before WaitForExit so the child cannot block on a full
            // output pipe. The text itself is discarded.
            tempProcess.StandardOutput.ReadToEnd();
            tempProcess.WaitForExit();
            tempProcess.Close();
        }
        /// <summary>
        /// 进程调用路径指定的文件，带参数
        /// </summary>
        /// <param name="StrCmd">文件路径</param>
        /// <param name="Arguments">多个参数，以空格分开</param>
        private void ProcessCmd(string StrCmd, string Arguments)
        {
            // Works like the one-argument overload but passes Arguments as a single command-line
            // string. Paths with spaces must be quoted by the caller, as RegistryMsHtml does.
            Process tempProcess = new Process();
            tempProcess.StartInfo.FileName = StrCmd;
            tempProcess.StartInfo.Arguments = Arguments;
            tempProcess.StartInfo.CreateNoWindow = true;
            tempProcess.StartInfo.UseShellExecute = false;
            tempProcess.StartInfo.RedirectStandardOutput = true;
            tempProcess.Start();
            tempProcess.StandardOutput.ReadToEnd();
            tempProcess.WaitForExit();
            tempProcess.Close();
        }
        /// <summary>
        /// 通过CMD执行DOS命令
        /// </summary>
        /// <param name="dosCommand">DOS命令脚本</param>
        private void RunCmd(string dosCommand)
        {
            try
            {
                Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.Arguments = "/c " + dosCommand;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.StandardInput.WriteLine("exit");
            }
            catch
            { }
        }
        /// <summary>
        /// 指定的服务是否存在,存在True;不存在False
        /// </summary>
        /// <param name="ServiceName"></param>
        /// <returns></returns>
        private bool ServiceIsExisted(string ServiceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (service.ServiceName == ServiceName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 服务名称是否只包含可安全放入命令行的字符
        /// </summary>
        /// <param name="ServiceName"></param>
        /// <returns></returns>
        private static bool IsSafeServiceName(string ServiceName)
        {
            return !string.IsNullOrEmpty(ServiceName) && Regex.IsMatch(ServiceName, "^[A-Za-z0-9_.-]+$");
        }
        /// <summary>
        /// 处理服务
        /// </summary>
        /// <param name="StateSaver"></param>
        /// <param name="OperationType">安装：install;卸载：uninstall;</param>
        /// <param name="ServiceName">各服务名称，全小写，中间无下划线</param>
        /// <param name="FilePath"></param>
        private void ProcessService(IDictionary StateSaver, string OperationType, string ServiceName, string FilePath)
        {
            try
            {
                if (OperationType == "install")
                {
                    if (ServiceIsExisted(ServiceName) && IsSafeServiceName(ServiceName))
                    {
                        RunCmd(string.Format("net stop {0}", ServiceName));  //首先确保服务不在运行状态
                        RunCmd(string.Format("sc delete {0}", ServiceName));  //删掉已存在的服务
                    }
                    if (File.Exists(FilePath))
                    {
                        AssemblyInstaller assemlyInstaller = new AssemblyInstaller();
                        assemlyInstaller.UseNewContext = true;
                        assemlyInstaller.Path = FilePath;
                        assemlyInstaller.Install(StateSaver);
                        assemlyInstaller.Commit(StateSaver);
                        assemlyInstaller.Dispose();
                    }
                }
                if (OperationType == "uninstall")
                {
                    if (ServiceIsExisted(ServiceName))
                    {
                        if (File.Exists(FilePath))
                        {
                            AssemblyInstaller assemlyInstaller = new AssemblyInstaller();
                            assemlyInstaller.UseNewContext = true;
                            assemlyInstaller.Path = FilePath;
                            assemlyInstaller.Uninstall(null);
                            assemlyInstaller.Dispose();
                        }
                        else if (IsSafeServiceName(ServiceName))
                        {
                            RunCmd(string.Format("net stop {0}", ServiceName));
                            RunCmd(string.Format("sc delete {0}", ServiceName));
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 返回当前登录用户的注册表ID
        /// </summary>
        /// <returns></returns>
        private string GetRegistryUseID()
        {
            try
            {
                // Searches only when HKEY_USERS has fewer than 100 subkeys; otherwise it returns
                // null.
                if (Registry.Users.SubKeyCount < 100)
                {
                    // The names are read again on each pass. The loop returns the first match in
                    // enumeration order, which is whichever loaded user hive comes first, not
                    // necessarily the installing user.
                    for (int i = 0; i < Registry.Users.SubKeyCount; i++)
                    {
                        string[] UserID = Registry.Users.GetSubKeyNames();
                        // Accepts names containing "S-1-5-21-" but rejects their class hives.
                        // "S-1-5-21-…-1001" matches, while "S-1-5-21-…-1001_Classes" fails because
                        // its upper-case form contains "CLASSES". "S-1-5-18" fails the prefix
                        // test.
                        if ((UserID[i].ToUpper().IndexOf("S-1-5-21-") != -1) && (UserID[i].ToUpper().IndexOf("CLASSES") == -1))
                        {
                            return UserID[i];
                        }
                    }
                }
            }
            catch
            { }
            // Null is returned when nothing matches or on any registry error. Install then builds
            // its key path with an empty segment where the SID would be.
            return null;
        }
        #region 安装FlashPlayer
        /// <summary>
        /// Runs the bundled player installer synchronously unless an uninstall entry reports a
        /// major version of 10 or later.
        /// </summary>
        private void InstallFlash()
        {
            flashPath = Context.Parameters["targetdir"].ToString() + "Flash\\install_flash_player_ax.exe";
            try
            {
                // For example, VersionMajor 9 runs the installer, 11 skips it, and a missing
                // uninstall entry runs it.
                if (RegistryKeyIsExist("Adobe Flash Player ActiveX"))
                {
                    RegistryKey hkml = Registry.LocalMachine;
                    RegistryKey software = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Adobe Flash Player ActiveX", true);
                    // If the value is missing, GetValue returns null and ToString throws; a
                    // non-numeric value makes Convert throw. In both cases the catch absorbs the
                    // error and the installer is not run.
                    int FlashMajorVersion = Convert.ToInt32(software.GetValue("VersionMajor").ToString());
                    if (FlashMajorVersion < 10)
                    {
                        ProcessCmd(flashPath);
                    }
                }
                else
                {
                    // ProcessCmd waits for the installer to exit, so Install does not continue
                    // until it finishes.
                    ProcessCmd(flashPath);
                }
            }
            catch
            { 
            
            }
        }
        #endregion
        #region 注册WIN7的GMFBridge
        /// <summary>
        /// Copies two DLLs from the Control folder into the system folder, overwriting older
        /// copies, and re-registers each one with regsvr32.
        /// </summary>
        private void RegistryGMFBridge()
        {
            try
            {
                string sFileName1 = "";
                string sFileName2 = "";
                string sFileName3 = "";
                sFileName1 = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "regsvr32.exe");
                sFileName2 = System.IO.Path.Combine(Context.Parameters["targetdir"].ToString(), "Control\\GMFBridge.dll");
                sFileName3 = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "GMFBridge.dll");
                File.Copy(sFileName2, sFileName3, true);
                // regsvr32 gets only the file name, so it loads the copy just placed in the system
                // folder through the normal DLL search path. The silent "/u /s" call drops any
                // earlier registration before "/s" registers again.
                ProcessCmd(sFileName1, "/u /s GMFBridge.dll");
                ProcessCmd(sFileName1, "/s GMFBridge.dll");
                // Repeats the same copy and re-registration for the second DLL. The whole method
                // shares one try, so if the first copy or registration throws, the second DLL is
                // not handled.
                sFileName1 = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "regsvr32.exe");
                sFileName2 = System.IO.Path.Combine(Context.Parameters["targetdir"].ToString(), "Control\\CloudCore.dll");
                sFileName3 = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "CloudCore.dll");
                File.Copy(sFileName2, sFileName3, true);
                ProcessCmd(sFileName1, "/u /s CloudCore.dll");
                ProcessCmd(sFileName1, "/s CloudCore.dll");
            }
            catch
            { }
        }
        /// <summary>
        /// Registers the bundled managed DLL for COM with the RegAsm copy in the Control folder,
        /// unregistering first so an older registration is replaced. The DLL path is quoted in case
        /// the target folder contains spaces.
        /// </summary>
        private void RegistryMsHtml()
        {
            try
            {
                string sFilePath = System.IO.Path.Combine(Context.Parameters["targetdir"].ToString(), "Control\\RegAsm.exe");
                string sDllPath = System.IO.Path.Combine(Context.Parameters["targetdir"].ToString(), "Control\\Microsoft.mshtml.dll");
                ProcessCmd(sFilePath, "\"" + sDllPath + "\" /u");
                ProcessCmd(sFilePath, "\"" + sDllPath + "\"");
            }
            catch
            { }
        }
        #endregion
        #region 生成播放端AppConfig.config
        /// <summary>
        /// 创建播放端AppConfig.config文件
        /// </summary>
        /// <param name="serverip">服务端ip地址</param>
        /// <param name="playerid">播放端ID</param>
        /// <param name="playername">播放端名字</param>
        /// <param name="playerip">本地ip地址</param>
        /// <param name="languageset">语言设置</param>
        private void CreatePlayerAppConfig(string serverip, string playerid, string playername, string playerip, string languageset, string filename)
        {
            try
            {
                // Builds the whole document in memory and saves it only at the end, so a failure
                // part-way leaves no new file. Save replaces any existing file of that name.
                XmlDocument xmlDoc = new XmlDocument();
                // The root element is AppConfig, and the encoding declaration makes Save write
                // UTF-8.
                xmlDoc.LoadXml("<?xml version='1.0' encoding='utf-8'?><AppConfig/>");
                XmlNode newnode = xmlDoc.DocumentElement;
                // Server holds a single ServerUrl element filled with serverip.
                XmlElement nodeserver = xmlDoc.CreateElement("Server");
                XmlElement nodeserverurl = xmlDoc.CreateElement("ServerUrl");
                nodeserverurl.InnerText = serverip;
                nodeserver.AppendChild(nodeserverurl);
                newnode.AppendChild(nodeserver);
                // Tenand holds fixed login name and password values, not taken from any parameter.
                XmlElement nodetenand = xmlDoc.CreateElement("Tenand");
                XmlElement nodetenandloginname = xmlDoc.CreateElement("TenandLoginName");
                nodetenandloginname.InnerText = "sa";
                nodetenand.AppendChild(nodetenandloginname);
                XmlElement nodetenandloginpassword = xmlDoc.CreateElement("TenandLoginPassword");
                nodetenandloginpassword.InnerText = "1";
                nodetenand.AppendChild(nodetenandloginpassword);
                newnode.AppendChild(nodetenand);
                // Player holds the generated ID, the player name and a fixed Port of 10000.
                XmlElement nodeplayer = xmlDoc.CreateElement("Player");
                XmlElement nodeplayerid = xmlDoc.CreateElement("PlayerId");
                nodeplayerid.InnerText = playerid;
                nodeplayer.AppendChild(nodeplayerid);
                XmlElement nodeplayername = xmlDoc.CreateElement("PlayerName");
                nodeplayername.InnerText = playername;
                nodeplayer.AppendChild(nodeplayername);
                XmlElement nodeport = xmlDoc.CreateElement("Port");
                nodeport.InnerText = "10000";
                nodeplayer.AppendChild(nodeport);
                newnode.AppendChild(nodeplayer);
                // Each remaining setting is its own OtherData element with one ItemName and one
                // ItemValue child, appended in order directly under the root. Readers must find
                // settings by ItemName. Defaults include a 1024 by 768 window at position 0,0 and
                // a shutdown time of 23:00.
                XmlElement nodeodspi = xmlDoc.CreateElement("OtherData");
                XmlElement nodeodspiitemname = xmlDoc.CreateElement("ItemName");
                nodeodspiitemname.InnerText = "DefaultSize";
                nodeodspi.AppendChild(nodeodspiitemname);
                XmlElement nodeodspiitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeodspiitemvalue.InnerText = "True";
                nodeodspi.AppendChild(nodeodspiitemvalue);
                newnode.AppendChild(nodeodspi);
                XmlElement nodexodpi = xmlDoc.CreateElement("OtherData");
                XmlElement nodeodpiitemname = xmlDoc.CreateElement("ItemName");
                nodeodpiitemname.InnerText = "X";
                nodexodpi.AppendChild(nodeodpiitemname);
                XmlElement nodeodpiitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeodpiitemvalue.InnerText = "0";
                nodexodpi.AppendChild(nodeodpiitemvalue);
                newnode.AppendChild(nodexodpi);
                XmlElement nodeyodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodeyodpitemname = xmlDoc.CreateElement("ItemName");
                nodeyodpitemname.InnerText = "Y";
                nodeyodp.AppendChild(nodeyodpitemname);
                XmlElement nodeyodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeyodpitemvalue.InnerText = "0";
                nodeyodp.AppendChild(nodeyodpitemvalue);
                newnode.AppendChild(nodeyodp);
                XmlElement nodewodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodewodpitemname = xmlDoc.CreateElement("ItemName");
                nodewodpitemname.InnerText = "Width";
                nodewodp.AppendChild(nodewodpitemname);
                XmlElement nodewodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodewodpitemvalue.InnerText = "1024";
                nodewodp.AppendChild(nodewodpitemvalue);
                newnode.AppendChild(nodewodp);
                XmlElement nodehodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodehodpitemname = xmlDoc.CreateElement("ItemName");
                nodehodpitemname.InnerText = "Height";
                nodehodp.AppendChild(nodehodpitemname);
                XmlElement nodehodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodehodpitemvalue.InnerText = "768";
                nodehodp.AppendChild(nodehodpitemvalue);
                newnode.AppendChild(nodehodp);
                XmlElement nodeasrodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodeasrodpitemname = xmlDoc.CreateElement("ItemName");
                nodeasrodpitemname.InnerText = "AutoStartRun";
                nodeasrodp.AppendChild(nodeasrodpitemname);
                XmlElement nodeasrodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeasrodpitemvalue.InnerText = "true";
                nodeasrodp.AppendChild(nodeasrodpitemvalue);
                newnode.AppendChild(nodeasrodp);
                XmlElement nodeaspodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodeaspodpitemname = xmlDoc.CreateElement("ItemName");
                nodeaspodpitemname.InnerText = "AutoStartPlay";
                nodeaspodp.AppendChild(nodeaspodpitemname);
                XmlElement nodeaspodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeaspodpitemvalue.InnerText = "true";
                nodeaspodp.AppendChild(nodeaspodpitemvalue);
                newnode.AppendChild(nodeaspodp);
                XmlElement nodeasdodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodeasdodpitemname = xmlDoc.CreateElement("ItemName");
                nodeasdodpitemname.InnerText = "AutoShutDown";
                nodeasdodp.AppendChild(nodeasdodpitemname);
                XmlElement nodeasdodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeasdodpitemvalue.InnerText = "true";
                nodeasdodp.AppendChild(nodeasdodpitemvalue);
                newnode.AppendChild(nodeasdodp);
                XmlElement nodesdodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodesdodpitemname = xmlDoc.CreateElement("ItemName");
                nodesdodpitemname.InnerText = "ShutDownTime";
                nodesdodp.AppendChild(nodesdodpitemname);
                XmlElement nodesdodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodesdodpitemvalue.InnerText = "23:00";
                nodesdodp.AppendChild(nodesdodpitemvalue);
                newnode.AppendChild(nodesdodp);
                XmlElement nodeppodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodeppodpitemname = xmlDoc.CreateElement("ItemName");
                nodeppodpitemname.InnerText = "ProjectPath";
                nodeppodp.AppendChild(nodeppodpitemname);
                XmlElement nodeppodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeppodpitemvalue.InnerText = "";
                nodeppodp.AppendChild(nodeppodpitemvalue);
                newnode.AppendChild(nodeppodp);
                // PlayerIP and ServerIP repeat the addresses passed in, so serverip is stored
                // twice: under Server/ServerUrl and here.
                XmlElement nodepiodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodepiodpitemname = xmlDoc.CreateElement("ItemName");
                nodepiodpitemname.InnerText = "PlayerIP";
                nodepiodp.AppendChild(nodepiodpitemname);
                XmlElement nodepiodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodepiodpitemvalue.InnerText = playerip;
                nodepiodp.AppendChild(nodepiodpitemvalue);
                newnode.AppendChild(nodepiodp);
                XmlElement nodesiodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodesiodpitemname = xmlDoc.CreateElement("ItemName");
                nodesiodpitemname.InnerText = "ServerIP";
                nodesiodp.AppendChild(nodesiodpitemname);
                XmlElement nodesiodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodesiodpitemvalue.InnerText = serverip;
                nodesiodp.AppendChild(nodesiodpitemvalue);
                newnode.AppendChild(nodesiodp);
                // Language takes languageset, which Install fills from the detected UI culture.
                XmlElement nodelodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodelodpitemname = xmlDoc.CreateElement("ItemName");
                nodelodpitemname.InnerText = "Language";
                nodelodp.AppendChild(nodelodpitemname);
                XmlElement nodelodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodelodpitemvalue.InnerText = languageset;
                nodelodp.AppendChild(nodelodpitemvalue);
                newnode.AppendChild(nodelodp);
                XmlElement nodevodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodevodpitemname = xmlDoc.CreateElement("ItemName");
                nodevodpitemname.InnerText = "version";
                nodevodp.AppendChild(nodevodpitemname);
                XmlElement nodevodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodevodpitemvalue.InnerText = "1.0.0.0";
                nodevodp.AppendChild(nodevodpitemvalue);
                newnode.AppendChild(nodevodp);
                XmlElement nodelangodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodelangodpitemname = xmlDoc.CreateElement("ItemName");
                nodelangodpitemname.InnerText = "lang";
                nodelangodp.AppendChild(nodelangodpitemname);
                XmlElement nodelangodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodelangodpitemvalue.InnerText = "1.0.0.0";
                nodelangodp.AppendChild(nodelangodpitemvalue);
                newnode.AppendChild(nodelangodp);
                XmlElement nodeutodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodeutodpitemname = xmlDoc.CreateElement("ItemName");
                nodeutodpitemname.InnerText = "updatetime";
                nodeutodp.AppendChild(nodeutodpitemname);
                XmlElement nodeutodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeutodpitemvalue.InnerText = "";
                nodeutodp.AppendChild(nodeutodpitemvalue);
                newnode.AppendChild(nodeutodp);
                XmlElement nodecodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodecodpitemname = xmlDoc.CreateElement("ItemName");
                nodecodpitemname.InnerText = "CustomerCity";
                nodecodp.AppendChild(nodecodpitemname);
                XmlElement nodecodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodecodpitemvalue.InnerText = "";
                nodecodp.AppendChild(nodecodpitemvalue);
                newnode.AppendChild(nodecodp);
                XmlElement nodeassodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodeassodpitemname = xmlDoc.CreateElement("ItemName");
                nodeassodpitemname.InnerText = "AutoSearchServer";
                nodeassodp.AppendChild(nodeassodpitemname);
                XmlElement nodeassodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodeassodpitemvalue.InnerText = "false";
                nodeassodp.AppendChild(nodeassodpitemvalue);
                newnode.AppendChild(nodeassodp);
                XmlElement nodesodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodesodpitemname = xmlDoc.CreateElement("ItemName");
                nodesodpitemname.InnerText = "ServerTag";
                nodesodp.AppendChild(nodesodpitemname);
                XmlElement nodesodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodesodpitemvalue.InnerText = "";
                nodesodp.AppendChild(nodesodpitemvalue);
                newnode.AppendChild(nodesodp);
                XmlElement nodescodp = xmlDoc.CreateElement("OtherData");
                XmlElement nodescodpitemname = xmlDoc.CreateElement("ItemName");
                nodescodpitemname.InnerText = "SecurityCode";
                nodescodp.AppendChild(nodescodpitemname);
                XmlElement nodescodpitemvalue = xmlDoc.CreateElement("ItemValue");
                nodescodpitemvalue.InnerText = "123456";
                nodescodp.AppendChild(nodescodpitemvalue);
                newnode.AppendChild(nodescodp);
                // Any error, including a missing player folder, is swallowed and no config file is
                // written.
                xmlDoc.Save(filename);
            }
            catch
            { }
        }
        #endregion
        #region 生成快捷方式
        /// <summary>
        /// Writes a desktop shortcut through the Windows Script Host COM library. If a shortcut
        /// already exists at that path, Save replaces it.
        /// </summary>
        private void CreateManageDeskTopShortCut()
        {
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                // The .lnk name must stay identical to the one DelDesktopShortCut receives in
                // Rollback and Uninstall, or the shortcut will be left behind.
                string shortcut = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\数字标牌管理端.lnk";
                IWshRuntimeLibrary.IWshShortcut shellshortcut = shell.CreateShortcut(shortcut) as IWshRuntimeLibrary.IWshShortcut;
                shellshortcut.Description = "数字标牌管理端";
                // Icon, target and working directory all come from managephysicaldir, which
                // Install must already have set.
                shellshortcut.IconLocation = managephysicaldir + "formicon.ico";
                shellshortcut.TargetPath = managephysicaldir + "Start.exe";
                shellshortcut.WorkingDirectory = managephysicaldir;
                shellshortcut.Save();
            }
            catch
            { }
        }
        /// <summary>
        /// Places the same management shortcut in a Start menu program group. The group is created
        /// on first use and shared with the player and uninstall shortcuts.
        /// </summary>
        private void CreateManageStartMenuShortCut()
        {
            try
            {
                // The group folder name matches the one DelStartMenuShortCut removes recursively,
                // which takes every shortcut in the group at once.
                string csdir = System.Environment.GetFolderPath(Environment.SpecialFolder.Programs) +  "\\数字标牌在线版";
                if (!Directory.Exists(csdir)) 
                {
                    Directory.CreateDirectory(csdir);
                }
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                string shortcut = csdir + "\\数字标牌管理端.lnk";
                IWshRuntimeLibrary.IWshShortcut shellshortcut = shell.CreateShortcut(shortcut) as IWshRuntimeLibrary.IWshShortcut;
                shellshortcut.Description = "数字标牌管理端";
                shellshortcut.IconLocation = managephysicaldir + "formicon.ico";
                shellshortcut.TargetPath = managephysicaldir + "Start.exe";
                shellshortcut.WorkingDirectory = managephysicaldir;
                shellshortcut.Save();
            }
            catch
            { }
        }
        /// <summary>
        /// Player counterpart of the management desktop shortcut, pointing at Start.exe and
        /// Player.ico in playerphysicaldir.
        /// </summary>
        private void CreatePlayerDeskTopShortCut()
        {
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                string shortcut = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\在线版播放端.lnk";
                IWshRuntimeLibrary.IWshShortcut shellshortcut = shell.CreateShortcut(shortcut) as IWshRuntimeLibrary.IWshShortcut;
                shellshortcut.Description = "在线版播放端";
                shellshortcut.IconLocation = playerphysicaldir + "Player.ico";
                shellshortcut.TargetPath = playerphysicaldir + "Start.exe";
                shellshortcut.WorkingDirectory = playerphysicaldir;
                shellshortcut.Save();
            }
            catch
            { }
        }
        /// <summary>
        /// Places the player shortcut in the shared Start menu group, creating the group if the
        /// management shortcut has not already done so.
        /// </summary>
        private void CreatePlayerStartMenuShortCut()
        {
            try
            {
                string csdir = System.Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\数字标牌在线版";
                if (!Directory.Exists(csdir))
                {
                    Directory.CreateDirectory(csdir);
                }
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                string shortcut = csdir + "\\在线版播放端.lnk";
                IWshRuntimeLibrary.IWshShortcut shellshortcut = shell.CreateShortcut(shortcut) as IWshRuntimeLibrary.IWshShortcut;
                shellshortcut.Description = "在线版播放端";
                shellshortcut.IconLocation = playerphysicaldir + "Player.ico";
                shellshortcut.TargetPath = playerphysicaldir + "Start.exe";
                shellshortcut.WorkingDirectory = playerphysicaldir;
                shellshortcut.Save();
            }
            catch
            { }

        }
        private void CreateUninstallShortCut() 
        {
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                string shortcut = Context.Parameters["targetdir"].ToString() + "在线版卸载.lnk";
                IWshRuntimeLibrary.IWshShortcut shellshortcut = shell.CreateShortcut(shortcut) as IWshRuntimeLibrary.IWshShortcut;
                shellshortcut.Arguments = "/x {472921FC-1C1A-4601-AB01-1B396B741FAF}";
                shellshortcut.Description = "在线版卸载";
                shellshortcut.IconLocation = Context.Parameters["targetdir"].ToString() + "Remove.ico";
                shellshortcut.TargetPath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\msiexec.exe";
                shellshortcut.WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System);
                shellshortcut.Save();
            }
            catch
            { }
        }
        /// <summary>
        /// Adds an uninstall entry to the shared Start menu group that runs msiexec from the system
        /// folder.
        /// </summary>
        private void CreateUninstallStartMenuShortCut()
        {
            try
            {
                string csdir = System.Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\数字标牌在线版";
                if (!Directory.Exists(csdir))
                {
                    Directory.CreateDirectory(csdir);
                }
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                string shortcut = csdir + "\\在线版卸载.lnk";
                IWshRuntimeLibrary.IWshShortcut shellshortcut = shell.CreateShortcut(shortcut) as IWshRuntimeLibrary.IWshShortcut;
                // "/x" tells msiexec to uninstall the product whose code follows. This code must
                // match the setup package's product code or the shortcut will fail.
                shellshortcut.Arguments = "/x {472921FC-1C1A-4601-AB01-1B396B741FAF}";
                shellshortcut.Description = "在线版卸载";
                // The icon is read from the root of the target folder, which relies on targetdir
                // ending with a backslash.
                shellshortcut.IconLocation = Context.Parameters["targetdir"].ToString() + "Remove.ico";
                shellshortcut.TargetPath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\msiexec.exe";
                shellshortcut.WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System);
                shellshortcut.Save();
            }
            catch
            { }
        }
        #endregion
        #region 卸载运行程序
        /// <summary>
        /// 结束指定进程
        /// </summary>
        /// <param name="ProcessName">进程名称</param>
        private void CloseProcess(string ProcessName)
        {
            // The name is matched without the ".exe" extension, so "Digital Signage" finds
            // processes started from "Digital Signage.exe".
            Process[] processes = Process.GetProcessesByName(ProcessName);
            if (processes.Length > 0)
            {
                foreach (Process p in processes)
                {
                    // Each process is killed and then waited on so it has fully exited before
                    // callers delete its files. If Kill fails, for example because access is
                    // denied, the exception goes to the caller.
                    p.Kill();
                    p.WaitForExit();
                    p.Close();
                    p.Dispose();
                }
            }
        }
        /// <summary>
        /// 删除注册表子项的值
        /// </summary>
        /// <param name="SubKeyValue">注册表子项中值的名称</param>
        private void DelRegistrySubKeyValue(string SubKeyValue)
        {
            try
            {
                RegistryKey hkml = Registry.LocalMachine;
                RegistryKey software = hkml.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                string[] RegistryKeys = software.GetValueNames();
                foreach (string RegistryKey in RegistryKeys)
                {
                    if (RegistryKey == SubKeyValue)
                    {
                        software.DeleteValue(SubKeyValue);
                        break;
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 删除指定桌面快捷方式
        /// </summary>
        /// <param name="ShortCutName">桌面快捷方式名称</param>
        private void DelDesktopShortCut(string ShortCutName)
        {
            try
            {
                // ShortCutName must include the ".lnk" extension, because it is appended unchanged
                // to the desktop folder path.
                string FilePath = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + ShortCutName;
                FileInfo fi = new FileInfo(FilePath);
                if (fi.Exists)
                {
                    // The read-only flag is cleared first because FileInfo.Delete refuses
                    // read-only files.
                    if (fi.IsReadOnly)
                    {
                        fi.IsReadOnly = false;
                    }
                    fi.Delete(); //删除指定文件  
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 删除指定开始菜单程序组
        /// </summary>
        /// <param name="ShortCutName">开始菜单程序组名称</param>
        private void DelStartMenuShortCut(string ShortCutName)
        {
            try
            {
                // ShortCutName is a folder name in the Start menu Programs folder. The recursive
                // delete removes the whole group with every shortcut in it.
                string ShortCutPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\" + ShortCutName;
                if (Directory.Exists(ShortCutPath))
                {
                    Directory.Delete(ShortCutPath, true);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 删除安装过程指定垃圾文件
        /// </summary>
        /// <param name="DirType">所在目录，如果为“”则不另追加值</param>
        /// <param name="FileName">文件名称以及扩展名</param>
        private void DelRubbishFile(string DirType, string FileName)
        {
            try
            {
                string FilePath = "";
                // An empty DirType addresses a file directly in the target folder. For example,
                // ("Manage", "Elderel.licence") resolves to targetdir + "Manage\Elderel.licence".
                // Both forms use plain concatenation and rely on targetdir ending with a
                // backslash.
                if (DirType != "")
                {
                    FilePath = Context.Parameters["targetdir"].ToString() + DirType + "\\" + FileName;
                }
                else
                {
                    FilePath = Context.Parameters["targetdir"].ToString() + FileName;
                }
                // A missing file is skipped without error.
                FileInfo fi = new FileInfo(FilePath);
                if (fi.Exists)
                {
                    if (fi.IsReadOnly)
                    {
                        fi.IsReadOnly = false;
                    }
                    fi.Delete(); //删除指定文件  
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 删除安装过程指定目录
        /// </summary>
        /// <param name="DirName">目录名称</param>
        private void DelInstallDirectory(string DirName)
        {
            try
            {
                // DirName may hold a nested path such as "Manage\Project". Path.Combine joins it
                // correctly whether or not targetdir ends with a backslash.
                string DirPath = System.IO.Path.Combine(Context.Parameters["targetdir"].ToString(), DirName);
                if (Directory.Exists(DirPath))
                {
                    // The recursive delete removes all contents. Any failure, such as a file still
                    // in use, is swallowed and can leave the folder partly deleted.
                    Directory.Delete(DirPath, true);
                }
            }
            catch
            { }
        }
        #endregion
        /// <summary>
        /// When disposing explicitly, releases the component container built in
        /// InitializeComponent, then lets the base installer clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the container that Dispose releases; no components are added to it here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
