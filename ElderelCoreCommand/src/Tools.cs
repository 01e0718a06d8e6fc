/*
 * Gathers general helpers reached through the Tools singleton: string extraction and checks, file
 * and directory upkeep, machine and network identity, registration-code checking, release-state
 * queries, and reversible DES text encryption. Execute dispatches by name to a subset of them,
 * with args[0] naming the method and later entries giving its arguments. GetServerIP and
 * GetServerTag store the local address list and a server tag in AppSetUtility settings, which
 * SendBroadcast reads back to build its UDP message. CheckRegistCode hashes the stored MachineCode
 * setting and verifies the given code as an RSA signature of that hash.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Net.Sockets;
using System.Net;
using System.Management;
using System.Data;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Elderel.Security.Information;
using Elderel.SqliteData;
using Codes = Elderel.Core.Command.Codes;


namespace Elderel.Core.Command
{
    public class Tools : CommandBase
    {
        /// <summary>
        /// Used by the release-state queries and SchedulerDrawDownInfo.
        /// </summary>
        public SqliteAccessBlock Sqlite = SqliteAccessBlock.CreateBlock("");
        #region 单件对象
        private static Tools _tools = null;
        private Tools()
        { }

        /// <summary>
        /// The constructor is private, so this lazily filled static field is the only source of
        /// Tools objects.
        /// </summary>
        public static Tools Instance()
        {
            if (_tools == null) _tools = new Tools();
            return _tools;
        }
        #endregion

        /// <summary>
        /// 执行命令;
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override object Execute(params object[] args)
        {
            object result = null;

            // Names not listed return null, as does CheckAndCreateDir, which has no result;
            // RandomCode and SCharSubstring cast their arguments straight to int, so boxed ints
            // are expected.
            switch (args[0].ToString())
            {
                case "CheckNumber":
                    result = CheckNumber(args[1].ToString());
                    break;
                case "CheckString":
                    result = CheckString(args[1].ToString());
                    break;
                case "CheckAndCreateDir":
                    CheckAndCreateDir(args[1].ToString());
                    break;
                case "RemovePX":
                    result = RemovePX(args[1].ToString());
                    break;
                case "RandomCode":
                    result = RandomCode((int)args[1]);
                    break;
                case "SCharSubstring":
                    result = SCharSubstring(args[1].ToString(), (int)args[2]);
                    break;
                case "Decrypt":
                    result = Decrypt(args[1].ToString());
                    break;
                case "Encrypt":
                    result = Encrypt(args[1].ToString());
                    break;
            }

            return result;
        }
        /// <summary>
        /// 取得中间值（比如从<div>xxx</div>中减去<div>和</div>。必须精准，就是一个源串中只能有一个目的串
        /// </summary>
        /// <param name="sourceStr">源代码</param>
        /// <param name="beginStr">开始得字符串</param>
        /// <param name="endStr">结束的字符串</param>
        /// <returns></returns>
        public string GetMidStr(string sourceStr, string beginStr, string endStr)
        {
            string tempStr = "";
            // Finds the first beginStr and the first endStr after it, and returns the text
            // between. For example, "a<b>x</b><b>y</b>" with "<b>" and "</b>" gives "x". Either
            // marker missing gives "".
            int bl = sourceStr.IndexOf(beginStr);
            if (bl == -1)
                return "";            //没有数据
            // Cutting away everything up to the end of beginStr makes the search for endStr start
            // only after it.
            tempStr = sourceStr.Substring(bl + beginStr.Length);
            int el = tempStr.IndexOf(endStr);
            if (el == -1)
                return "";
            tempStr = tempStr.Substring(0, el);
            return tempStr;
        }
        /// <summary>
        /// 获取一段字符串中所有符合要求的字符
        /// </summary>
        /// <param name="sourceStr"></param>
        /// <param name="beginStr"></param>
        /// <param name="endStr"></param>
        /// <returns></returns>
        public ArrayList GetMidStrEX(string sourceStr, string beginStr, string endStr)
        {
            ArrayList al = new ArrayList();
            string tep = "";
            // Each pass drops the text up to and including the next beginStr, so the loop ends
            // when none is left. For example, "<b>x</b><b>y</b>" gives ["x","y"]. A beginStr with
            // no later endStr adds nothing and the search moves on.
            while (sourceStr.IndexOf(beginStr) != -1)
            {
                int b = sourceStr.IndexOf(beginStr);
                if (b == -1)
                {

                }
                else
                {
                    sourceStr = sourceStr.Substring(b + beginStr.Length);
                    int e = sourceStr.IndexOf(endStr);
                    if (e == -1)
                    {
                        continue;
                    }
                    tep = sourceStr.Substring(0, e);
                    al.Add(tep);

                }

            }
            return al;
        }
        /// <summary>
        /// 删除指定目录中的所有文件
        /// </summary>
        /// <param name="sPath"></param>
        public void DeleteTempDir(string sPath)
        {
            // Deletes files recursively under sPath but keeps every directory, including empty
            // ones; a missing path does nothing.
            if (!Directory.Exists(sPath))
                return;
            string[] sFileArray = Directory.GetFileSystemEntries(sPath);
            string sEntry;
            for (int iCnt = 0; iCnt < sFileArray.Length; ++iCnt)
            {
                sEntry = sFileArray[iCnt];
                if (File.Exists(sEntry))
                {
                    // A file that cannot be deleted is skipped silently and the walk continues.
                    try
                    {
                        File.Delete(sEntry);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Any entry that is not an existing file is treated as a directory and emptied
                    // recursively.
                    DeleteTempDir(sEntry);
                }
            }
        }

        public void DeleteTempDir(string sPath, bool bDelSelf)
        {
            DeleteTempDir(sPath);
            // With bDelSelf the whole tree is then removed; Directory.Delete throws if sPath does
            // not exist.
            if (bDelSelf)
                Directory.Delete(sPath, true);
        }

        public void deleteFile(DirectoryInfo path)
        {
            // Removes every file and subdirectory under path but keeps path itself. The first
            // exception stops the work and is swallowed, so part of the tree may already be gone.
            try
            {
                DirectoryInfo[] childDir = path.GetDirectories();

                foreach (DirectoryInfo d in childDir)
                {
                    FileInfo[] files = d.GetFiles();
                    foreach (FileInfo f in files)
                    {
                        f.Delete();
                    }
                    // Recursing first empties d's own subfolders, because Delete without recursion
                    // fails on a non-empty folder.
                    deleteFile(d);
                    d.Delete();
                }
                FileInfo[] fileArray = path.GetFiles();

                foreach (FileInfo f in fileArray)
                {
                    f.Delete();
                }


            }
            catch (Exception ex)
            {

            }
        }

        public string[] GetRegValue(string HtmlCode, string RegexString, string GroupKey, bool RightToLeft)
        {
            System.Text.RegularExpressions.MatchCollection mc;
            System.Text.RegularExpressions.Regex r;
            // Matching ignores case and lets . cross newlines; RightToLeft scans from the end, so
            // matches come out last first.
            if (RightToLeft == true)
            {
                r = new System.Text.RegularExpressions.Regex(RegexString, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.RightToLeft);
            }
            else
            {
                r = new System.Text.RegularExpressions.Regex(RegexString, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            }
            mc = r.Matches(HtmlCode);
            string[] RtnStr = new string[mc.Count];
            for (int i = 0; i < mc.Count; i++)
            {
                // A group name not in the pattern yields empty strings rather than an error.
                RtnStr[i] = mc[i].Groups[GroupKey].Value;
            }
            return RtnStr;
        }

        public void CheckAndCreateDir(string sPath)
        {
            if (!Directory.Exists(sPath))
            {
                // Builds the absolute path one segment at a time and creates each missing level.
                // For example, C:\a\b splits into C:, a and b. C:\ is skipped by the colon test,
                // then C:\a\ and C:\a\b\ are created if absent.
                string sAbPath = Path.GetFullPath(sPath);

                string[] arrPath = sAbPath.Split('\\');
                string lastDir = string.Empty;
                foreach (string item in arrPath)
                {
                    // Empty segments from doubled or trailing separators are skipped.
                    if (string.IsNullOrEmpty(item.Trim())) continue;
                    lastDir += item + @"\";
                    if (item.IndexOf(":") > 0) continue;
                    if (!Directory.Exists(lastDir)) Directory.CreateDirectory(lastDir);
                }
            }
        }

        public bool CheckString(string inputString)
        {
            ArrayList keyCharList = new ArrayList();
            keyCharList.Add("\\");
            keyCharList.Add("/");
            keyCharList.Add(",");
            keyCharList.Add(":");
            keyCharList.Add(";");
            keyCharList.Add("*");
            keyCharList.Add("?");
            keyCharList.Add("\"");
            keyCharList.Add("<");
            keyCharList.Add(">");
            keyCharList.Add("|");
            keyCharList.Add("&");
            keyCharList.Add("'");
            keyCharList.Add("%");
            keyCharList.Add("~");
            keyCharList.Add("!");
            keyCharList.Add("@");
            keyCharList.Add("#");
            keyCharList.Add("$");
            keyCharList.Add("^");
            // Returns true as soon as any listed character occurs; an empty input contains none
            // and returns false.
            foreach (string s in keyCharList)
            {
                if (inputString.IndexOf(s) != -1)
                    return true;
            }
            return false;
        }
        public bool CheckFileLength(string fileName,int limitSize)
        {
            FileInfo fi = new FileInfo(fileName);
            // Only a file strictly larger than limitSize bytes returns true; equal size returns
            // false. A missing file makes Length throw.
            if (fi.Length > limitSize)
            {
                return true;
            }
            return false;
        }
        public bool CheckNumber(string inputString)
        {
            string referString = "0123456789";
            foreach (char c in inputString.ToCharArray())
                if (referString.IndexOf(c) == -1)
                    return false;
            // Every character is an ASCII digit by this point, and the length test makes an empty
            // string count as not a number; signs and decimal points are rejected.
            return inputString.Length > 0;
        }

        public ArrayList GetFileArrayList(string AppPath,string ProjectId, string FileName, string VideoList)
        {
            ArrayList FileArrary = new ArrayList();
            // The first path is always the main file under
            // AppPath\Project\ZipProjectPage\ProjectId.
            FileArrary.Add(string.Format("{0}\\Project\\ZipProjectPage\\{1}\\{2}", AppPath, ProjectId, FileName));
            if (VideoList != "")
            {
                // Each '*'-separated name adds one more path, so "a.mp4*b.mp4" adds two; an empty
                // VideoList adds none.
                string[] VideoArray = VideoList.Split('*');
                foreach (string Str in VideoArray)
                    FileArrary.Add(string.Format("{0}\\Project\\ZipProjectPage\\{1}\\{2}", AppPath, ProjectId, Str));
            }
            return FileArrary;
        }
        /// <summary>
        /// 随机验证码
        /// </summary>
        /// <returns></returns>
        public string RandomCode(int codeLen)
        {
            // Only digits 1 to 9 are drawn, so a code never contains 0.
            string strChar = "1,2,3,4,5,6,7,8,9";
            if (codeLen == 0)
            {
                // Zero means the default length of four; a negative length gives an empty string.
                codeLen = 4;
            }
            string[] codeChars = strChar.Split(',');
            string verifyCode = "";
            int r = -1;
            using (RNGCryptoServiceProvider rd = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < codeLen; i++)
                {
                    rd.GetBytes(buffer);
                    // Four random bytes read as a uint are reduced modulo 9. For example,
                    // 4000000000 % 9 = 4 selects codeChars[4], the digit 5.
                    r = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)codeChars.Length);
                    verifyCode += codeChars[r];
                }
            }
            return verifyCode;
        }

        public System.Drawing.Size ConvertResolution(string resolutionStr)
        {
            // Parses "width*height", so "1920*1080" gives Size(1920,1080). Fewer than two parts or
            // a non-integer part gives Size.Empty, and parts after the second are ignored.
            string[] size_arr = resolutionStr.Split('*');
            if (size_arr.Length < 2) return Size.Empty;

            try
            {
                return new Size(int.Parse(size_arr[0]), int.Parse(size_arr[1]));
            }
            catch
            {
                return Size.Empty;
            }

        }

        /// <summary>
        /// 获得服务器IP;
        /// </summary>
        /// <returns></returns>
        public string GetServerIP()
        {
            IList<string> ips = ComputerInfo.Instance.Ips;
            if (ips.Count > 0)
            {
                String strIps = "127.0.0.1";
                foreach (string ip in ips)
                {
                    strIps += "," + ip;
                }
                if (AppSetUtility.Instance().GetValue("ServerIP") != strIps)
                    AppSetUtility.Instance().SetValue("ServerIP", strIps);
                // Returns the first detected address, not the loopback entry that heads the stored
                // list.
                return ips[0];
            }
            else return "127.0.0.1";
        }
        /// <summary>
        /// 获取客户端机器码;
        /// </summary>
        /// <returns></returns>
        public string getMNum()
        {
            string cpuNum = getCpu();
            string hardNum = GetDiskVolumeSerialNumber();
            string mNum = cpuNum + hardNum;
            // Keeps the first 24 characters of processor id plus volume serial; Substring throws
            // if the combined string is shorter than 24.
            string reNum = mNum.Substring(0, 24);
            return reNum;
        }
        /// <summary>
        /// 获取cpu序列号;
        /// </summary>
        /// <returns></returns>
        public string getCpu()
        {
            string strCpu = null;
            ManagementClass myCpu = new ManagementClass("win32_Processor");
            ManagementObjectCollection myCpuConnection = myCpu.GetInstances();
            // Only the first Win32_Processor instance is read; with no instance the result stays
            // null.
            foreach (ManagementObject myObject in myCpuConnection)
            {
                strCpu = myObject.Properties["Processorid"].Value.ToString();
                break;
            }
            return strCpu;
        }
        /// <summary>
        /// 获取硬件ID;
        /// </summary>
        /// <returns></returns>
        public string GetDiskVolumeSerialNumber()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                // Reads the VolumeSerialNumber of logical disk C: through WMI.
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
                disk.Get();
                return disk.GetPropertyValue("VolumeSerialNumber").ToString();
            }
            catch
            {
                // Any WMI failure returns this fixed string, so getMNum still gets a value.
                return "111111";
            }
        }

        /// <summary>
        /// 用公钥校验签名是否有效;
        /// </summary>
        /// <param name="p_strKeyPublic"></param>
        /// <param name="p_strHashbyteDeformatter"></param>
        /// <param name="p_strDeformatterData"></param>
        /// <returns></returns>
        public bool SignatureDeformatter(string p_strKeyPublic, string p_strHashbyteDeformatter, string p_strDeformatterData)
        {
            try
            {
                byte[] hashbyteDeformatter;
                // p_strHashbyteDeformatter is the Base64 MD5 hash and p_strDeformatterData the
                // Base64 signature; the public key comes as RSA XML.
                hashbyteDeformatter = Convert.FromBase64String(p_strHashbyteDeformatter);
                RSACryptoServiceProvider rsaCsp = new RSACryptoServiceProvider();
                rsaCsp.FromXmlString(p_strKeyPublic);
                RSAPKCS1SignatureDeformatter rsaDeformatter = new RSAPKCS1SignatureDeformatter(rsaCsp);
                rsaDeformatter.SetHashAlgorithm("MD5");
                byte[] rgbHash = Convert.FromBase64String(p_strDeformatterData);

                if (rsaDeformatter.VerifySignature(hashbyteDeformatter, rgbHash))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                // Bad Base64, an unreadable key or any other exception returns false, the same as
                // a signature that does not match.
                return false;
            }
        }

        public string GetHash(string m_strSource)
        {
            // Hashes the UTF-8 bytes with MD5 and returns Base64, the hash form
            // SignatureDeformatter takes.
            HashAlgorithm sha = HashAlgorithm.Create("MD5");
            byte[] data = System.Text.Encoding.GetEncoding("utf-8").GetBytes(m_strSource);
            byte[] result = sha.ComputeHash(data);
            return Convert.ToBase64String(result);
        }

        public bool CheckRegistCode(string RegistCode)
        {
            string p_strKeyPublic = "<RSAKeyValue><Modulus>7c4AIrlaldam2LqtxydOx+aCvsneQ1gD+LyhzdQDNpWApT0tZXItBa/5OcowRzTNDJRIO79QKaAoe1/CjHou5HsoHe+m3z+Z+ZFAwLnxLged+M7XFoRdrgnbFAMWE3dGJ7j63asLXu5hF+0yO6XdmMF1IcoIqiGCUag4vFI8cb0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

            bool flag = false;
            try
            {
                // The code must be a signature over the hash of this machine's stored MachineCode
                // setting, so it verifies only where that setting matches what was signed.
                string p_strHashbyteDeformatter = GetHash(AppSetUtility.Instance().GetValue("MachineCode"));
                flag = SignatureDeformatter(p_strKeyPublic, p_strHashbyteDeformatter, RegistCode);

                return flag;

            }
            catch
            {
                return false;
            }
        }
        public int RemovePX(string withPX)
        {
            // Removes every "px" and parses the rest, so "120px" gives 120. Anything not all
            // digits, including an empty result, returns 403. A digit string too large for int
            // makes int.Parse throw.
            string withoutPX = withPX.Replace("px", "");

            if (Instance().CheckNumber(withoutPX))
            {
                return int.Parse(withoutPX);
            }
            else
            {
                return 403;
            }
        }
        public string changeSrc(string tSrc)
        {
            string work_dir = tSrc.Trim();
            // Replaces the startup folder with ../../.. and turns backslashes into slashes, so
            // StartupPath\media\a.png becomes ../../../media/a.png.
            work_dir = work_dir.Replace(Application.StartupPath, "../../..");
            work_dir = work_dir.Replace("\\", "/");
            return work_dir;
        }
        /// <summary>
        /// 返回本机第一个IP地址
        /// </summary>
        /// <returns></returns>
        public string GetIp()
        {
            // Same first-address choice as GetServerIP, without updating the ServerIP setting.
            IList<string> ips = ComputerInfo.Instance.Ips;
            if (ips.Count > 0)
            {
                return ips[0].ToString();
            }
            else return "127.0.0.1";

        }

        public String SendBroadcast()
        {
            UdpClient udpClient = new UdpClient();
            String serverTag = GetServerTag();
            // GetServerIP runs first so the ServerIP setting is refreshed before it is read on the
            // next line.
            string serverIp = GetServerIP();
            string IPlist = AppSetUtility.Instance().GetValue("ServerIP");
            if (IPlist == null || String.Empty == IPlist) IPlist = "127.0.0.1";
            // The message is the server tag and the comma-separated address list joined by '|',
            // sent once as UTF-8 bytes.
            string sendMessage = serverTag + "|" + IPlist;

            try
            {
                udpClient.EnableBroadcast = true;
                IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Parse("239.255.255.255"), 51008);
                byte[] sendBytes = Encoding.UTF8.GetBytes(sendMessage);
                udpClient.Send(sendBytes, sendBytes.Length, ipEndPoint);
            }
            catch (Exception e)
            {
                // Returns the exception message on failure and an empty string on success; the
                // finally block closes the client either way.
                return e.Message;
            }
            finally
            {
                if (udpClient != null) udpClient.Close();
            }

            return String.Empty;
        }

        public string SendBroadcastE()
        {
            return String.Empty;
        }

        public string GetServerTag()
        {
            string serverTag = AppSetUtility.Instance().GetValue("ServerCupId");
            // The CPU id is cached in the ServerCupId setting on first use, and later calls return
            // the stored value.
            if (serverTag == null || serverTag == String.Empty)
            {
                serverTag = ComputerInfo.Instance.CpuId;
                AppSetUtility.Instance().SetValue("ServerCupId", serverTag);
            }
            return serverTag;
        }

        public bool IsReleasedProject()
        {
            try
            {
                // Counts releases that have both a last time and a finish time; any query error
                // gives false.
                string sqlCommand = @"SELECT COUNT(*) FROM EB_PROJECT_RELEASE WHERE PR_LAST_TIME IS NOT NULL AND PR_FINISH_TIME IS NOT NULL ";
                int ReleasedCount = Convert.ToInt32(Sqlite.ExecuteScalar(sqlCommand));
                if (ReleasedCount <= 0)

                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool IsFirstReleasedProject()
        {
            try
            {
                // True only when no release has a last time yet; a query error gives false, so a
                // failure is not read as a first release.
                string sqlCommand = @"SELECT COUNT(*) FROM EB_PROJECT_RELEASE WHERE PR_LAST_TIME IS NOT NULL  ";
                int ReleasedCount = Convert.ToInt32(Sqlite.ExecuteScalar(sqlCommand));
                if (ReleasedCount <= 0)

                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }
        public bool IsMakedProject()
        {
            try
            {
                // True when any project has PJ_AUDIT other than '0'; a query error gives false.
                string sqlCommand = @"SELECT COUNT(*) FROM EB_PROJECT WHERE PJ_AUDIT!='0' ";
                int ReleasedCount = Convert.ToInt32(Sqlite.ExecuteScalar(sqlCommand));
                if (ReleasedCount <= 0)

                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 用于发布目标端列表;
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public DataTable SchedulerDrawDownInfo(string type, string ID)
        {
            DataTable resultTable = null;
            string sqlCommand = "";
            // Type "0" lists up to 20 projects with a finished release, newest first. Type "1"
            // lists up to 50 players, newest first. Any other type leaves sqlCommand empty.
            switch (type)
            {
                case "0":
                    sqlCommand = string.Format(@"SELECT PJ_ID AS ID, PJ_NAME AS NAME FROM EB_PROJECT WHERE PJ_ID IN (SELECT PR_PJ_ID FROM EB_PROJECT_RELEASE WHERE PR_LAST_TIME IS NOT NULL AND PR_FINISH_TIME IS NOT NULL) ORDER BY PJ_CREATE_DATE DESC  LIMIT 20 ");
                    break;
                case "1":
                    if (!string.IsNullOrEmpty(ID.ToString().Trim()))
                    {
                        sqlCommand
                        = string.Format(@"SELECT PY_ID AS ID, PY_NAME AS NAME FROM EB_PLAYER WHERE 1=1 OR PY_ID='{0}' ORDER BY PY_CREATE_DATE DESC LIMIT 50 ", ID.ToString().Replace("'", "''"));
                        break;
                    }
                    sqlCommand
                        = string.Format(@"SELECT PY_ID AS ID, PY_NAME AS NAME FROM EB_PLAYER ORDER BY PY_CREATE_DATE DESC LIMIT 50 ");
                    break;
            }
            // Only the first table of the result is returned.
            resultTable = Sqlite.ExecuteDataset(sqlCommand).Tables[0];
            return resultTable;
        }

        /// <summary>
        /// 取指定长度字符串
        /// </summary>
        /// <param name="str">文本</param>
        /// <param name="l">截取长度</param>
        /// <returns></returns>
        public String SCharSubstring(String str, int l)
        {
            String temp = "";
            char[] cs = str.ToCharArray();
            int curlength = 0;
            int len;
            foreach (char cc in cs)
            {
                // Characters outside 0x00-0xFF count as two units and others as one, and a wide
                // character is never split. For example, "ab中文" with l=4 gives "ab中", because
                // adding 文 would make 6.
                len = Regex.IsMatch(cc.ToString(), @"[^\x00-\xff]") ? 2 : 1;
                if (l - curlength >= len)
                {
                    temp += cc;
                    curlength += len;
                }
                else
                    break;
            }
            return temp;
        }

        /// <summary>
        /// 目录复制;
        /// </summary>
        /// <param name="sSourcePath"></param>
        /// <param name="sTargetPath"></param>
        public void CopySourceDir(string sSourcePath, string sTargetPath)
        {
            #region CopyDir
            //创建文件夹信息对象		
            FileInfo aFileInfo = null;
            // The source prefix is stripped from each entry's full path and the rest is appended
            // to sTargetPath, which must already exist.
            string sSourcePathBak = sSourcePath;
            //取得子文件夹路径		
            string[] aSubSub = System.IO.Directory.GetFileSystemEntries(sSourcePath);
            foreach (string aChildFolder in aSubSub)
            {
                if (File.Exists(aChildFolder))
                {
                    aFileInfo = new FileInfo(aChildFolder);
                    // For example, source C:\s, target D:\t and file C:\s\x.txt give D:\t\x.txt;
                    // an existing file there is overwritten.
                    aFileInfo.CopyTo(string.Format("{0}{1}", sTargetPath, aFileInfo.FullName.Replace(sSourcePathBak, "")), true);
                }
                else
                {
                    string sNewFolder = string.Format("{0}{1}", sTargetPath, aChildFolder.Replace(sSourcePathBak, ""));
                    Directory.CreateDirectory(sNewFolder);
                    // The new folder becomes the next target, so each level strips its own source
                    // prefix and appends to its matching copy.
                    CopySourceDir(aChildFolder, sNewFolder);
                }
            }
            #endregion
        }

        
        #region 加密/解密 方法
        /// <summary>
        /// 加密 方法
        /// </summary>
        /// <param name="pToEncrypt">需要加密的字符串</param>
        /// <returns>加密后的字符串</returns>
        public string Encrypt(string pToEncrypt)
        {
            string sKey = "KEY_HERE";
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            byte[] inputByteArray = System.Text.Encoding.GetEncoding("utf-8").GetBytes(pToEncrypt);
            // One ASCII key text supplies both the DES key and the IV, so it must be exactly 8
            // bytes; Decrypt uses the same text.
            des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();

            StringBuilder byteResult = new StringBuilder();
            // Output is uppercase hex, two characters per byte. DES pads to 8-byte blocks, so a
            // 5-byte input yields 16 hex characters.
            foreach (byte b in ms.ToArray())
            {
                byteResult.AppendFormat("{0:X2}", b);
            }

            return byteResult.ToString();
        }

        /// <summary>
        /// 解密 方法
        /// </summary>
        /// <param name="pToDecrypt">需要解密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public string Decrypt(string pToDecrypt)
        {
            string sKey = "KEY_HERE";
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                // Reads the hex made by Encrypt two characters at a time; an odd trailing
                // character is ignored.
                byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
                for (int x = 0; x < pToDecrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;
                }

                des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
                des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);

                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                StringBuilder ret = new StringBuilder();

                return System.Text.Encoding.GetEncoding("utf-8").GetString(ms.ToArray()); ;
            }
            catch
            {
                // Bad hex, a different key or broken padding all return an empty string instead of
                // throwing.
                return "";
            }

        }
        #endregion
        /// <summary>
        /// 清理SQL注入的非法字符
        /// </summary>
        /// <param name="str">文本</param>
        /// <returns></returns>
        public string ClearTxtAll(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                string[] strArr1 = { "'", "--" };
                // Lowercases the text, then removes every single quote and "--", so "O'Brien--X"
                // becomes "obrienx"; null or empty returns an empty string.
                string txt = str.ToLower();
                foreach (string s in strArr1)
                {
                    txt = txt.Replace(s, "");
                }
                return txt;
            }
            else
            {
                return string.Empty;
            }
        }
    }

}
