/*
 * Turns a project's authored HTML pages into a self-contained publish folder and writes the XML
 * that describes how the project plays. The ConverPageToZip overloads read each top-level file of
 * a page folder, copy what it references (images, audio, scripts, stylesheets, Office exports,
 * video playlists) into AllRes, video or the target root, rewrite the references to those relative
 * locations, and write the page back under its own name. CreateTaskList and the
 * CreateProjectProperty overloads write the task and schedule XML. PackProject then hands a folder
 * to the IZipPack set through the constructor or SetZipClass, which must happen before packing.
 * The static lists videArrayList and videoSource are shared by every instance and are reset by the
 * parameterless constructor and by the ConverPageToZip calls.
 */
namespace Elderel.Core.Command
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Xml;
    using ZipPack;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Text;
    using Elderel.Core.Facade;
    using Elderel.ResourceLib;

    /// <summary>
    /// Command class whose Execute maps a command name onto its public methods; each instance may
    /// hold its own IZipPack, while the two video lists are static and therefore common to all
    /// instances.
    /// </summary>
    public class PackRes : CommandBase
    {
        /// <summary>
        /// Lazily created shared instance returned by Instance; it is built with the parameterless
        /// constructor, so its IZipPack stays null until SetZipClass is called on it.
        /// </summary>
        private static PackRes _packRes = null;
        /// <summary>
        /// Packer used by PackProject; it is set by the IZipPack constructor or by SetZipClass and
        /// is null otherwise.
        /// </summary>
        private IZipPack fZipPackRes;
        /// <summary>
        /// Returns the shared instance, creating it on the first call; that first creation also
        /// replaces both static video lists with empty ones.
        /// </summary>
        public static PackRes Instance()
        {
            if (_packRes == null)
            {
                _packRes = new PackRes();
            }
            return _packRes;
        }
        /// <summary>
        /// Filled by ConverPageToZip with every playlist reference found across all pages of one
        /// run; each run replaces it with a new list first, so it reflects only the latest call.
        /// </summary>
        public static ArrayList videArrayList; //视频列表
        /// <summary>
        /// 原来的视频文件路径
        /// </summary>
        public static ArrayList videoSource;
        /// <summary>
        /// Besides building the object, this replaces the static lists, so creating any PackRes
        /// this way clears what an earlier run left in videArrayList and videoSource for every
        /// other instance too.
        /// </summary>
        public PackRes()
        {
            videArrayList = new ArrayList();
            videoSource = new ArrayList();
        }

        /// <summary>
        /// Leaves the static lists untouched; if no parameterless construction has happened yet
        /// they are still null, and the four-argument ConverPageToZip creates them itself at its
        /// start.
        /// </summary>
        public PackRes(IZipPack packRes)
        {
            fZipPackRes = packRes;
        }

        /// <summary>
        /// Dispatches on the command name in args[0]; the other elements are positional and are
        /// cast or converted with ToString, so a missing element throws IndexOutOfRangeException
        /// and a wrong type throws InvalidCastException. An unrecognised name does nothing, and
        /// since res is never assigned the method returns null for every command.
        /// </summary>
        public override object Execute(params object[] args)
        {
            object res = null;

            string CmdType = args[0].ToString();
            switch (CmdType)
            {
                case "SetZipClass":
                    // args[1] must be an IZipPack; it becomes the packer that PackProject uses on
                    // this instance.
                    SetZipClass((IZipPack)args[1]);
                    break;

                case "CopyMusic":
                    // The order is source folder, target folder and music file name, matching
                    // CopyMusic's parameters.
                    CopyMusic(args[1].ToString(), args[2].ToString(), args[3].ToString());
                    break;

                case "ConverPageToZip":
                    break;

                case "CreateTaskList":
                    // args[1] must be a DataTable of task rows; args[2] is the XML file path and
                    // args[3] the task type.
                    CreateTaskList((DataTable)args[1], args[2].ToString(), args[3].ToString());
                    break;

                case "CreateProjectProperty":
                    // More than six arguments select the nine-argument schedule overload. Otherwise
                    // the five-argument form is used, which has timeType before filePath.
                    if (args.Length > 6)
                    {
                        CreateProjectProperty((bool)args[1], (bool)args[2], args[3].ToString(), (DataTable)args[4], args[5].ToString(), args[6].ToString(), args[7].ToString(), args[8].ToString(), args[9].ToString());
                    }
                    else
                    {
                        CreateProjectProperty((bool)args[1], args[2].ToString(), args[3].ToString(), args[4].ToString(), Convert.ToString(args[5]));
                    }
                    break;

                case "PackProject":
                    // args[1] to args[3] are the folder to pack, the package name and the
                    // password, passed straight on to the IZipPack.
                    PackProject(args[1].ToString(), args[2].ToString(), args[3].ToString());
                    break;
            }

            return res;
        }

        /// <summary>
        /// Replaces the packer on this instance only; other instances, including the shared one,
        /// keep their own.
        /// </summary>
        public void SetZipClass(IZipPack packRes)
        {
            fZipPackRes = packRes;
        }

        /// <summary>
        /// 将指定的绝对路径文件或者文件夹复制到指定目录下
        /// </summary>
        /// <param name="sSourcePath">原始文件路径</param>
        /// <param name="sTargetPath">目标文件路径</param>
        private void CopySourceDir(string sSourcePath, string sTargetPath)
        {
            // Copies the contents of sSourcePath into sTargetPath recursively, overwriting files
            // that already exist. Each target path is built by cutting sSourcePath out of the
            // entry's full path and appending the rest to sTargetPath, so source C:\o\PPT\a.files
            // and entry C:\o\PPT\a.files\img\1.png give sTargetPath + \img\1.png. The Replace
            // removes every occurrence of the source text in the path, not only the leading one.
            // The caller creates sTargetPath; only subfolders are created here.
            FileInfo fileInfo = null;
            string sourcePath = sSourcePath;
            // GetFileSystemEntries returns files and folders together as full paths, so each entry
            // is sorted by File.Exists: files are copied, anything else is handled as a folder.
            foreach (string sSFileName in Directory.GetFileSystemEntries(sSourcePath))
            {
                if (File.Exists(sSFileName))
                {
                    fileInfo = new FileInfo(sSFileName);
                    fileInfo.CopyTo(string.Format("{0}{1}", sTargetPath,
                        fileInfo.FullName.Replace(sourcePath, "")), true);
                }
                else
                {
                    // The subfolder is created before recursing so that the file copies inside it
                    // have a destination.
                    Directory.CreateDirectory(string.Format("{0}{1}",
                        sTargetPath, sSFileName.Replace(sourcePath, "")));
                    // The recursion passes the subfolder as the new source and the matching
                    // target subfolder, so each level strips only its own prefix.
                    CopySourceDir(sSFileName, string.Format("{0}{1}",
                        sTargetPath, sSFileName.Replace(sourcePath, "")));
                }
            }
        }

        /// <summary>
        /// 复制音频文件指定位置
        /// </summary>
        /// <param name="sourcePath">windows临时目录</param>
        /// <param name="targetPath">音频资源加载目录</param>
        /// <param name="musicName">音频名称</param>
        public void CopyMusic(string sourcePath, string targetPath, string musicName)
        {
            // Creates BackgroundMusic under targetPath when needed and copies musicName into it
            // from sourcePath, overwriting an earlier copy. When the source file is absent nothing
            // is copied and no error is raised, although the folder has already been created.
            string targetDirPath = Path.Combine(targetPath, "BackgroundMusic/");
            if (!Directory.Exists(targetDirPath))
            {
                Directory.CreateDirectory(targetDirPath);
            }
            string sourceFile = Path.Combine(sourcePath, musicName);
            if (File.Exists(sourceFile))
            {
                FileInfo fileInfo = new FileInfo(sourceFile);
                fileInfo.CopyTo(string.Format("{0}\\{1}", targetDirPath, musicName), true);
            }
        }
        /// <summary>
        /// Publish pass that throws on a missing source folder. Each top-level file of sourcePath
        /// is read as UTF-8 text, its src, background, audio and playlist references are collected,
        /// Office exports named by marker pairs are copied from the sibling OfficeHtml folder,
        /// referenced resources are copied flat into AllRes with the text pointed at AllRes/name,
        /// and HTML tweaks and app-path rewrites are applied before the page is written to
        /// targetPath under the same name. An exception while handling a page ends the whole run.
        /// </summary>
        public void ConverPageToZip(string projectID, string sourcePath, string targetPath)
        {
            // Reset here so the list holds only playlist references from this run.
            videArrayList = new ArrayList();
            if (!Directory.Exists(sourcePath))
            {
                throw new Exception(sourcePath + "不存在");
            }
            //如果目标文件夹不存在，则创建之
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }
            DirectoryInfo targetInfo = new DirectoryInfo(targetPath);
            FileInfo[] sourceInfo;//获取源目录下的文件信息
            DirectoryInfo directoryInfo = new DirectoryInfo(sourcePath);
            string stringBuilder = "";
            string resCon = "";
            FileInfo fileInfo = null;
            // The array is sized from one directory listing and filled from fresh listings below,
            // so the folder's file set has to stay the same while the run lasts.
            sourceInfo = new FileInfo[directoryInfo.GetFiles().Length];//获取源目录下的文件信息
            // Project data is loaded by ID; the first row of the first table must exist and have
            // PJ_SCREEN_RATE, or this indexing throws before any file is written.
            ProjectInfo proinfo = new ProjectInfo(projectID);

            #region 获取当前Project的分辨率
            DataTable dt = proinfo.GetProjectInfo().Tables[0];
            string stringSizeType = dt.Rows[0]["PJ_SCREEN_RATE"].ToString();
            Size sizeRes = Tools.Instance().ConvertResolution(stringSizeType);
            #endregion
            #region 获取是否为服务器段计算水印图片和首页计算的信息
            // Registers the CDCityCode command so the two GetConfigInfo calls below can run; any
            // failure while fetching or decrypting leaves both flags as empty strings because the
            // catch discards it.
            EbFacade.RegisterCommand<CDCityCode>("CDCityCode");
            string isAddPageAndWaterImage = "";
            string isAddWaterImage = "";
            try
            {
                isAddPageAndWaterImage = Convert.ToString(EbFacade.ExecuteCommand("CDCityCode", "GetConfigInfo", "IsAddPage")); ;
                isAddPageAndWaterImage = Tools.Instance().Decrypt(isAddPageAndWaterImage);
                isAddWaterImage = Convert.ToString(EbFacade.ExecuteCommand("CDCityCode", "GetConfigInfo", "IsAddWaterImage")); ;
                isAddWaterImage = Tools.Instance().Decrypt(isAddWaterImage);
            }
            catch
            { }
            if (isAddPageAndWaterImage.Split('|').Length > 0)
            {
                if (isAddPageAndWaterImage.Split('|')[0].ToString() == "IsAddPage" && isAddPageAndWaterImage.Split('|')[1].ToString() != "0")
                {
                }
            }
            #endregion
            //复制所有源目录下的文件到目标文件夹
            for (int i = 0; i < directoryInfo.GetFiles().Length; i++)
            {
                sourceInfo[i] = directoryInfo.GetFiles()[i];
            }
            //在目标目录下创建子目录allres放置共享的图片资源
            targetInfo.CreateSubdirectory("AllRes");
            // Matches names ending in .htm or .html in any case; such references are skipped in
            // the copy loop, so linked pages are neither copied into AllRes nor rewritten.
            Regex r = new Regex(".*\\.html?$", RegexOptions.IgnoreCase);

            // Every file in the folder is processed as text, whatever its extension, and written
            // back out under the same name.
            foreach (FileInfo fileData in sourceInfo)
            {
                ArrayList ar = new ArrayList();
                ArrayList imgSourceList = new ArrayList();
                ArrayList videoFileList = new ArrayList();//获取页面文件中的视频
                ArrayList backgroundList = new ArrayList();
                ArrayList fileList = new ArrayList();
                ArrayList pptFileList = new ArrayList();
                ArrayList excelFileList = new ArrayList();
                ArrayList wordFileList = new ArrayList();
                // Disposed in the finally below rather than by a using block; the processed text
                // is written only after the reader has been closed.
                StreamReader sreader = new StreamReader(fileData.FullName, System.Text.UTF8Encoding.UTF8);
                try
                {
                    resCon = sreader.ReadToEnd();
                    // Every a11=false in the page becomes a11=true; the check only spares a
                    // Replace when the text is absent.
                    if (resCon.Contains("a11=false"))
                    {
                        resCon = resCon.Replace("a11=false", "a11=true");
                    }
                    // Iframe tags are removed only from this scanning copy, so an iframe's src is
                    // never collected while the iframe itself stays in resCon and in the written
                    // page.
                    string htmltxt = Regex.Replace(resCon, "<iframe[^>]*>", "", RegexOptions.IgnoreCase);
                    // The pattern takes either a double-quoted value, so src="a b.png" gives a
                    // b.png, or an unquoted one ended by whitespace or >, so <td background=bg.gif
                    // > gives bg.gif. Empty captures are dropped in the loop below.
                    string[] str = Tools.Instance().GetRegValue(htmltxt, @"(?:(?:src|background)=""(?<Url>[^""]+?)"")|(?:(?:src|background)=(?<Url>[^>""\s]+?)[>\s])", "Url", false);
                    foreach (string str1 in str)
                    {
                        var item = str1;
                        if (!string.IsNullOrEmpty(item))
                            imgSourceList.Add(item);
                    }
                    #region 处理OFficeHtml

                    //将需要处理的office路径，从当前相对路径，处理为OfficeHtml下的office路径
                    string officeDir = sourcePath.Substring(0, sourcePath.IndexOf("ProjectPage")) + "OfficeHtml";
                    //根据标识位提取文件
                    #region 处理PPT文件
                    pptFileList = Tools.Instance().GetMidStrEX(resCon, "PPTBEGIN-", "-PPTEND");
                    // officeDir is the text of sourcePath before its first ProjectPage plus
                    // OfficeHtml, so C:\App\Project\ProjectPage\12 gives
                    // C:\App\Project\OfficeHtml; when sourcePath has no ProjectPage, Substring
                    // gets length -1 and throws ArgumentOutOfRangeException. Each value returned
                    // for the PPTBEGIN-/-PPTEND markers is used as a base name: deck is looked up
                    // as OfficeHtml\PPT\deck.html and copied to the target root.
                    foreach (string file in pptFileList)
                    {
                        string pptFilePath = Path.Combine(officeDir, @"PPT\" + file + ".html");
                        if (File.Exists(pptFilePath))
                        {
                            File.Copy(pptFilePath, Path.Combine(targetPath, file + ".html"), true);
                            string pptDir, targetDir;
                            // Only the culture name en-US selects the _files companion folder;
                            // every other culture uses .files, and the folder is copied only when
                            // it exists.
                            if (Thread.CurrentThread.CurrentCulture.Name == "en-US")
                            {
                                pptDir = Path.Combine(officeDir, @"PPT\" + file + "_files");
                                targetDir = Path.Combine(targetPath, file + "_files");
                            }
                            else
                            {
                                pptDir = Path.Combine(officeDir, @"PPT\" + file + ".files");
                                targetDir = Path.Combine(targetPath, file + ".files");
                            }
                            if (Directory.Exists(pptDir))
                            {
                                Directory.CreateDirectory(targetDir);
                                // Directory.CreateDirectory does nothing for an existing folder
                                // and CopySourceDir overwrites, so an export named on several
                                // pages is simply copied again each time.
                                CopySourceDir(pptDir, targetDir);
                            }
                        }
                    }
                    #endregion
                    #region 处理Excel文件
                    // Excel exports follow the same rules as the PPT ones, read from
                    // OfficeHtml\EXCEL.
                    excelFileList = Tools.Instance().GetMidStrEX(resCon, "EXCELBEGIN-", "-EXCELEND");
                    foreach (string file in excelFileList)
                    {
                        string excelFilePath = Path.Combine(officeDir, @"EXCEL\" + file + ".html");
                        if (File.Exists(excelFilePath))
                        {
                            File.Copy(excelFilePath, Path.Combine(targetPath, file + ".html"), true);
                            string excelDir, targetDir;
                            if (Thread.CurrentThread.CurrentCulture.Name == "en-US")
                            {
                                excelDir = Path.Combine(officeDir, @"EXCEL\" + file + "_files");
                                targetDir = Path.Combine(targetPath, file + "_files");
                            }
                            else
                            {
                                excelDir = Path.Combine(officeDir, @"EXCEL\" + file + ".files");
                                targetDir = Path.Combine(targetPath, file + ".files");
                            }
                            if (Directory.Exists(excelDir))
                            {
                                Directory.CreateDirectory(targetDir);
                                CopySourceDir(excelDir, targetDir);
                            }
                        }
                    }
                    #endregion
                    #region Word文件
                    // Word exports always use the .files companion folder, whatever the current
                    // culture.
                    wordFileList = Tools.Instance().GetMidStrEX(resCon, "WORDBEGIN-", "-WORDEND");
                    foreach (string file in wordFileList)
                    {
                        string wordFilePath = Path.Combine(officeDir, @"WORD\" + file + ".html");
                        if (File.Exists(wordFilePath))
                        {
                            File.Copy(wordFilePath, Path.Combine(targetPath, file + ".html"), true);
                            string wordDir = Path.Combine(officeDir, @"WORD\" + file + ".files");
                            string targetDir = Path.Combine(targetPath, file + ".files");
                            if (Directory.Exists(wordDir))
                            {
                                Directory.CreateDirectory(targetDir);
                                CopySourceDir(wordDir, targetDir);
                            }
                        }
                    }
                    #endregion
                    #endregion
                    // Playlist sources are rewritten to AllRes/<name>; the playlist is written to
                    // targetPath itself and the page link is pointed at it.
                    videoFileList = Tools.Instance().GetMidStrEX(resCon, ".FileName = \"", "\"");//首先尝试获取flash中的视频路径

                    // Entries from all pages accumulate here in page order, duplicates included.
                    videArrayList.AddRange(videoFileList);
                    for (int i = 0; i < videoFileList.Count; i++)
                    {
                        string videoFileName = videoFileList[i].ToString();
                        string videoContainer = "";//存视频文件内容,播放地址
                        // Entries that are not existing file paths are skipped entirely, so their
                        // text in the page stays as it was.
                        if (!File.Exists(videoFileName))
                        {
                            continue;
                        }
                        using (StreamReader sReaderVideo = new StreamReader(videoFileName, System.Text.UTF8Encoding.UTF8))
                        {
                            videoContainer = sReaderVideo.ReadToEnd();
                        }

                        #region 解析视频地址
                        if (videoSource != null)
                        {
                            videoSource = new ArrayList();
                        }
                        // Every value between src=" and "/> in the playlist is taken as a media
                        // path and reduced to AllRes/ plus its file name, so D:\media\clip.wmv
                        // becomes AllRes/clip.wmv. The media files themselves are not copied in
                        // this loop.
                        ArrayList sourceList = Tools.Instance().GetMidStrEX(videoContainer, "src=\"", "\"/>");
                        videoSource.AddRange(sourceList);//获取视频地址
                        foreach (object sourceName in sourceList)
                        {

                            string strResourceName = (string)sourceName;
                            videoContainer = videoContainer.Replace(strResourceName, "AllRes/" + Path.GetFileName(strResourceName));
                        }
                        // The rewritten playlist overwrites any file of the same name in
                        // targetPath, so two playlists sharing a name in different folders leave
                        // only the later one.
                        using (StreamWriter sWriterVideo = new StreamWriter(Path.Combine(targetPath, Path.GetFileName(videoFileName)), false, System.Text.Encoding.UTF8))
                        {
                            sWriterVideo.Write(videoContainer);
                        }
                        // The page now names the playlist by its bare file name, which is the copy
                        // written beside the page.
                        resCon = resCon.Replace(videoFileName, Path.GetFileName(videoFileName));
                        #endregion
                    }
                    #region 处理音频及背景图

                    // Values after NAME="Src" VALUE=" are treated as audio sources and values
                    // inside BACKGROUND-IMAGE: url(...); as background images; both join the copy
                    // list below.
                    fileList = Tools.Instance().GetMidStrEX(resCon, "NAME=\"Src\" VALUE=\"", "\"");//获取音频
                    backgroundList = Tools.Instance().GetMidStrEX(resCon, "BACKGROUND-IMAGE: url(", ");");
                    ArrayList cssFilesPath = Tools.Instance().GetMidStrEX(resCon.ToString().ToLower(), "type=text/css href=", ">");

                    //处理所有文件包括页面中的文件，汇总到fileList中
                    ar.AddRange(imgSourceList);
                    ar.AddRange(fileList);
                    ar.AddRange(backgroundList);
                    ar.AddRange(videoFileList);
                    // The copy list holds images first, then audio, backgrounds and playlist
                    // references; a name that appears in several lists is simply processed again.
                    foreach (string sourceFileName in ar)
                    {
                        // Empty names and .htm/.html references are skipped before any path
                        // handling.
                        if (String.IsNullOrEmpty(sourceFileName) || r.IsMatch(sourceFileName)) continue;
                        try
                        {
                            stringBuilder = sourceFileName.Replace("file:///", "");
                            if (!(sourceFileName.IndexOf("../../") == -1))
                            {
                                stringBuilder = sourceFileName.Replace("../../", Directory.GetCurrentDirectory() + "\\").Replace("/", "\\");
                            }
                            stringBuilder = Regex.Replace(stringBuilder, @"%20", " ");
                            FileInfo resource = new FileInfo(stringBuilder);
                            // This clears the read-only flag on the original file itself, not only
                            // on the copy.
                            if (resource.IsReadOnly)
                            {
                                resource.Attributes = FileAttributes.Normal;
                            }
                            // Resources are copied flat by file name, so two resources with one
                            // name in different folders share one AllRes entry and the later copy
                            // wins. A missing file throws here and the empty catch below leaves
                            // that reference unchanged in the page.
                            resource.CopyTo(string.Format("{0}\\{1}\\{2}", targetPath, "AllRes", resource.Name), true);
                            //无论视频还是音频都替换为allres目录下的路径
                            if (!File.Exists(targetPath + "\\" + "AllRes" + "\\jquery-1.6.2.min.js"))
                            {
                                // The jQuery file is copied once per target folder from the app's
                                // Project\js folder, and not at all when that source is absent.
                                if (File.Exists(Application.StartupPath + "\\Project\\js\\jquery-1.6.2.min.js"))
                                {
                                    File.Copy(Application.StartupPath + "\\Project\\js\\jquery-1.6.2.min.js", targetPath + "\\AllRes\\" + "jquery-1.6.2.min.js");
                                }
                            }
                            // Every occurrence of the raw reference text in the page is replaced,
                            // not only the one that was scanned.
                            resCon = resCon.Replace(sourceFileName, "AllRes/" + resource.Name);
                        }
                        catch
                        { }
                    }
                    #endregion
                    #region 进行XHTML兼容性处理
                    // This overload inserts a Content-type meta with a transition value after each
                    // <head> tag, matched without regard to case.
                    resCon = Regex.Replace(resCon, "<head>", "<head>\n<meta http-equiv=\"Content-type\" content=\"RevealTrans (Duration=3, Transition=23)\"\n />", RegexOptions.IgnoreCase);
                    // Every tag starting with <body, in any case, gets scroll="no" inserted after
                    // the tag name.
                    resCon = Regex.Replace(resCon, "<body", "<body scroll=\"no\"", RegexOptions.IgnoreCase);
                    // The text isClient = false, in any case, becomes isClient = true wherever it
                    // appears in the page.
                    resCon = Regex.Replace(resCon, "isClient = false", "isClient = true", RegexOptions.IgnoreCase);
                    #endregion
                    #region 替换如微博等等用到相对路径的图片
                    // App paths appear in the page with doubled backslashes, as written inside
                    // script strings, so both search strings are doubled before use. The weibo
                    // image folder is replaced first because it begins with the app path; in the
                    // other order it would become ..\\..\\weibo\\weiboImage instead of AllRes. For
                    // StartupPath C:\App, C:\\App\\weibo\\weiboImage\\x.png becomes AllRes\\x.png
                    // and C:\\App\\js\\a.js becomes ..\\..\\js\\a.js.
                    string appPath = Application.StartupPath.ToString();
                    string strWeibo = appPath + @"\weibo\weiboImage";//正常的替换路径
                    appPath = appPath.Replace(@"\", @"\\");
                    strWeibo = strWeibo.Replace(@"\", @"\\");
                    resCon = resCon.Replace(strWeibo, "AllRes");
                    resCon = resCon.Replace(appPath, @"..\\..");
                    // Any three-level climb, whether produced by the replacement above or already
                    // in the page, is shortened to two levels.
                    if (resCon.IndexOf(@"..\\..\\..\\") != -1)
                    {
                        resCon = resCon.Replace(@"..\\..\\..\\", @"..\\..\\");
                    }
                    #endregion
                }
                finally
                {
                    // The reader is released even when processing throws; the exception then
                    // leaves the method and this page is not written.
                    if (sreader != null) ((IDisposable)sreader).Dispose();
                }
                // The output keeps the source file name and overwrites any file of that name in
                // targetPath.
                using (StreamWriter resource = new StreamWriter(Path.Combine(targetPath, fileData.Name), false, System.Text.Encoding.UTF8))
                {
                    resource.Write(resCon);//将处理好后的html重新写入
                }
            }
        }
        /// <summary>
        /// 对发布页面进行音频，水印图片参数追加
        /// </summary>
        /// <param name="projectID"></param>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        /// <param name="addition"></param>
        /// <returns></returns>
        public string ConverPageToZip(string projectID, string sourcePath, string targetPath, string[] addition)
        {
            // Publish pass that returns a result string instead of throwing for a missing source
            // folder: it returns sourcePath followed by the tipsNotFind resource text. Compared
            // with the other overload it keeps the vote component's files in place, gives
            // same-named videos from different folders unique names, writes rewritten playlists
            // into a video subfolder, copies weibo images named in stylesheet comments and the
            // project's flash folder into AllRes, and rewrites gallery XML paths. Otherwise it
            // returns the full paths of referenced files that were not found, joined by |, or an
            // empty string when none were missing.
            string startupPath = AppDomain.CurrentDomain.BaseDirectory;
            // The vote component folder is kept in both separator forms because a reference may
            // use either; for BaseDirectory C:\App\ these are C:\App\Components\vote and
            // C:/App/Components/vote. References containing either are neither copied nor
            // rewritten.
            string weiboVotePath_backslash = Path.Combine(startupPath, @"Components\vote").Replace(@"/", @"\");
            string weiboVotePath_slash = Path.Combine(startupPath, @"Components\vote").Replace(@"\", @"/");
            string stringBuilder = "";
            string resCon = "";
            string stringBuilderTemp = "";
            FileInfo file = null;
            // Both static lists are replaced here, so videoSource starts empty and the
            // duplicate-name checks below only see videos met during this run.
            videArrayList = new ArrayList();
            videoSource = new ArrayList();

            if (!Directory.Exists(sourcePath))
            {
                return sourcePath + Resource.tipsNotFind;
            }
            //如果目标文件夹不存在,则创建之
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }
            DirectoryInfo targetInfo = new DirectoryInfo(targetPath);
            DirectoryInfo directoryInfo = new DirectoryInfo(sourcePath);
            FileInfo[] sourceInfo;//获取源目录下的文件信息
            FileInfo[] sourceFiles = directoryInfo.GetFiles();

            ProjectInfo proinfo = new ProjectInfo(projectID);
            // Needs a first row with PJ_SCREEN_RATE, as in the other overload.
            DataTable dt = proinfo.GetProjectInfo().Tables[0];
            string stringSizeType = dt.Rows[0]["PJ_SCREEN_RATE"].ToString();
            Size sizeRes = Tools.Instance().ConvertResolution(stringSizeType);

            #region 获取是否为服务器端计算水印图片和添加广告页计算的信息
            // Same configuration read as in the other overload; a failure leaves both flags empty.
            Facade.EbFacade.RegisterCommand<CDCityCode>("CDCityCode");
            string isAddPageAndWaterImage = "";
            string isAddWaterImage = "";
            try
            {
                isAddPageAndWaterImage = Convert.ToString(Facade.EbFacade.ExecuteCommand("CDCityCode", "GetConfigInfo", "IsAddPage")); ;
                isAddPageAndWaterImage = Tools.Instance().Decrypt(isAddPageAndWaterImage);
                isAddWaterImage = Convert.ToString(Facade.EbFacade.ExecuteCommand("CDCityCode", "GetConfigInfo", "IsAddWaterImage")); ;
                isAddWaterImage = Tools.Instance().Decrypt(isAddWaterImage);
            }
            catch
            { }
            #region 投票资源
            List<FileInfo> li = new List<FileInfo>();
            #endregion
            string ReapetRes = "0";
            // sourceInfo is the folder's files followed by the entries of li, so the page loop
            // below walks both.
            sourceInfo = new FileInfo[sourceFiles.Length + li.Count];
            sourceFiles.CopyTo(sourceInfo, 0);
            if (sourceFiles.Length < sourceInfo.Length)
            {
                for (int i = 0; i < li.Count; i++)
                {
                    sourceInfo[sourceFiles.Length + i] = li[i];
                }
            }
            #endregion

            //在目标目录下创建子目录allres放置共享的图片资源
            targetInfo.CreateSubdirectory("AllRes");
            // video receives the rewritten playlist files; AllRes receives every other copied
            // resource.
            targetInfo.CreateSubdirectory("video");
            Regex r = new Regex(".*\\.html?$", RegexOptions.IgnoreCase);
            // File.Copy without overwrite throws IOException when targetPath already holds a
            // dataConfig.xml, and that exception leaves the method.
            if (File.Exists(Application.StartupPath + "\\weibo\\dataConfig.xml"))
            {
                File.Copy(Application.StartupPath + "\\weibo\\dataConfig.xml", targetPath + "\\dataConfig.xml");
            }

            // Collects the full path of each referenced file found missing, across all pages; it
            // becomes the return value.
            ArrayList videNoExistssList = new ArrayList();//记录不存在的视频文件
            // Maps an original video path to the name of its renamed copy, so every page referring
            // to the same path gets the same new name.
            Dictionary<string, string> videoDictionary = new Dictionary<string, string>();//记录重复视频

            foreach (FileInfo fileData in sourceInfo)
            {
                ArrayList ar = new ArrayList();
                ArrayList imgSourceList = new ArrayList();//记录引用的图片资源
                ArrayList backgroundList = new ArrayList();
                ArrayList videoFileList = new ArrayList();//视频文件列表
                ArrayList fileList = new ArrayList();
                ArrayList pptFileList = new ArrayList();
                ArrayList excelFileList = new ArrayList();
                ArrayList wordFileList = new ArrayList();
                using (StreamReader sreader = new StreamReader(fileData.FullName, System.Text.UTF8Encoding.UTF8))
                {
                    resCon = sreader.ReadToEnd();
                    // The page is flattened to one line, so later marker searches never meet a
                    // line break and the written page has none either.
                    resCon = resCon.Replace("\r", "").Replace("\n", "");
                    if (resCon.Contains("a11=false"))
                    {
                        resCon = resCon.Replace("a11=false", "a11=true");
                    }
                    #region 提取所有图片,保存到入list中
                    string htmltxt = Regex.Replace(resCon, "<iframe[^>]*>", "", RegexOptions.IgnoreCase);
                    string[] str = Tools.Instance().GetRegValue(htmltxt, @"(?:(?:src|background)=""(?<Url>[^""]+?)"")|(?:(?:src|background)=(?<Url>[^>""\s]+?)[>\s])", "Url", false);
                    foreach (string str1 in str)
                    {
                        var item = str1;
                        // A capture is kept only when it is non-empty, is not the literal '' and
                        // does not point into the vote component.
                        if (!String.IsNullOrEmpty(item) && !string.Equals("''", item) && (item.IndexOf(weiboVotePath_backslash) < 0 && item.IndexOf(weiboVotePath_slash) < 0))//及''情况
                        {
                            try
                            {//处理图片引用为相对路径情况
                                // The path used for file access is lower-cased, while the
                                // replacement below still searches the page for the original
                                // capture.
                                stringBuilder = item.ToLower().Replace("file:///", "");//原始图片目录
                                stringBuilder = Regex.Replace(stringBuilder, @"%20", " ");
                                FileInfo js = new FileInfo(stringBuilder);
                                // Script references are handled here and never reach the image
                                // list: a script whose name contains weibo is rewritten with the
                                // same app-path rules as the page and saved into AllRes, any other
                                // script is copied unchanged, and both are then referenced as
                                // AllRes/name. Other captures go to imgSourceList for the copy
                                // loop. A missing or unreadable file ends only that capture,
                                // through the empty catch.
                                if (js.Extension.ToLower() == ".js")
                                {
                                    if (js.Name.ToLower().IndexOf("weibo") != -1)
                                    {
                                        stringBuilderTemp = "";
                                        using (StreamReader sreaderTemp = new StreamReader(stringBuilder, System.Text.UTF8Encoding.UTF8))
                                        {
                                            stringBuilderTemp = sreaderTemp.ReadToEnd();
                                            string appDir = Application.StartupPath.ToString();
                                            string weiboDir = appDir + @"\weibo\weiboImage";
                                            appDir = appDir.Replace(@"\", @"\\");
                                            weiboDir = weiboDir.Replace(@"\", @"\\");
                                            stringBuilderTemp = stringBuilderTemp.Replace(weiboDir, "AllRes");
                                            stringBuilderTemp = stringBuilderTemp.Replace(appDir, @"..\\..");
                                            if (stringBuilderTemp.IndexOf(@"..\\..\\..\\") != -1)
                                            {
                                                stringBuilderTemp = stringBuilderTemp.Replace(@"..\\..\\..\\", @"..\\..\\");
                                            }
                                        }
                                        // Written as UTF-8 over any file of that name already in
                                        // AllRes.
                                        StreamWriter writer = new StreamWriter(String.Format(@"{0}\{1}\{2}", targetPath, "AllRes", js.Name), false, System.Text.Encoding.UTF8);
                                        try
                                        {
                                            writer.Write(stringBuilderTemp);
                                        }
                                        finally
                                        {
                                            if (writer != null) ((IDisposable)writer).Dispose();
                                        }
                                    }
                                    else
                                    {
                                        js.CopyTo(String.Format(@"{0}\{1}\{2}", targetPath, "AllRes", js.Name), true);
                                    }
                                    resCon = resCon.Replace(item, "AllRes/" + js.Name);
                                }
                                else
                                {
                                    imgSourceList.Add(item);
                                }
                            }
                            catch
                            { }
                        }
                    }
                    #endregion
                    #region 引导页的处理
                    // Same derivation and the same ProjectPage precondition as officeDir in the
                    // three-argument overload.
                    string pathNew = sourcePath.Substring(0, sourcePath.IndexOf("ProjectPage")) + "OfficeHtml";
                    #region PPT文件
                    pptFileList = Tools.Instance().GetMidStrEX(resCon, "PPTBEGIN-", "-PPTEND");
                    foreach (string pptFile in pptFileList)
                    {
                        string pptFilePath = Path.Combine(pathNew, @"PPT\" + pptFile + ".html");
                        if (File.Exists(pptFilePath))
                        {
                            File.Copy(pptFilePath, Path.Combine(targetPath, pptFile + ".html"), true);
                            string pptDir, targetDir;
                            if (Thread.CurrentThread.CurrentCulture.Name == "en-US")
                            {
                                pptDir = Path.Combine(pathNew, @"PPT\" + pptFile + "_files");
                                targetDir = Path.Combine(targetPath, pptFile + "_files");
                            }
                            else
                            {
                                pptDir = Path.Combine(pathNew, @"PPT\" + pptFile + ".files");
                                targetDir = Path.Combine(targetPath, pptFile + ".files");
                            }
                            if (Directory.Exists(pptDir))
                            {
                                Directory.CreateDirectory(targetDir);
                                CopySourceDir(pptDir, targetDir);
                            }
                        }
                    }
                    #endregion
                    #region Excel文件
                    excelFileList = Tools.Instance().GetMidStrEX(resCon, "EXCELBEGIN-", "-EXCELEND");
                    foreach (string excelFile in excelFileList)
                    {
                        string excelFilePath = Path.Combine(pathNew, @"EXCEL\" + excelFile + ".html");
                        if (File.Exists(excelFilePath))
                        {
                            File.Copy(excelFilePath, Path.Combine(targetPath, excelFile + ".html"), true);
                            string excelDir, targetDir;
                            if (Thread.CurrentThread.CurrentCulture.Name == "en-US")
                            {
                                excelDir = Path.Combine(pathNew, @"EXCEL\" + excelFile + "_files");
                                targetDir = Path.Combine(targetPath, excelFile + "_files");
                            }
                            else
                            {
                                excelDir = Path.Combine(pathNew, @"EXCEL\" + excelFile + ".files");
                                targetDir = Path.Combine(targetPath, excelFile + ".files");
                            }
                            if (Directory.Exists(excelDir))//如果有图片的话
                            {
                                Directory.CreateDirectory(targetDir);
                                CopySourceDir(excelDir, targetDir);
                            }
                        }
                    }
                    #endregion
                    #region Word文件
                    wordFileList = Tools.Instance().GetMidStrEX(resCon, "WORDBEGIN-", "-WORDEND");
                    foreach (string wordFile in wordFileList)
                    {
                        string wordFilePath = Path.Combine(pathNew, @"WORD\" + wordFile + ".html");
                        if (File.Exists(wordFilePath))
                        {
                            File.Copy(wordFilePath, Path.Combine(targetPath, wordFile + ".html"), true);
                            string wordDir = Path.Combine(pathNew, @"WORD\" + wordFile + ".files");
                            string targetDir = Path.Combine(targetPath, wordFile + ".files");
                            if (Directory.Exists(wordDir))
                            {
                                Directory.CreateDirectory(targetDir);
                                CopySourceDir(wordDir, targetDir);
                            }
                        }
                    }
                    #endregion
                    #endregion

                    #region 所有视频文件复制到相应目录
                    //首先尝试获取flash中的视频路径
                    ArrayList videoPlayList = Tools.Instance().GetMidStrEX(resCon, @"(""Filename"",""", "\"");
                    //处理所有视频 播放列表
                    if (videoPlayList != null && videoPlayList.Count > 0)
                    {
                        // Each value found after ("Filename"," up to the next quote is a video
                        // path. After normalising, it is checked against videoSource: an already
                        // listed path maps to AllRes/name; a new path with a unique file name is
                        // listed and maps to AllRes/name; a new path whose file name matches a
                        // listed video from another folder gets a renamed entry. Videos are only
                        // listed here, and recorded in videNoExistssList when missing; this loop
                        // does not copy them.
                        foreach (string videoplayItem in videoPlayList)
                        {
                            if (String.IsNullOrEmpty(videoplayItem) || r.IsMatch(videoplayItem))
                                continue;

                            stringBuilder = videoplayItem.Replace("file:///", "");
                            stringBuilder = Regex.Replace(stringBuilder, @"%20", " ");
                            // Existing files are normalised to their full path so two spellings of
                            // one file compare equal; the list lookup itself is an ordinal,
                            // case-sensitive string match.
                            if (File.Exists(stringBuilder))
                            {
                                FileInfo fileInfoVideo = new FileInfo(stringBuilder);
                                stringBuilder = fileInfoVideo.FullName;
                            }
                            //判断路径是否与原始视频路径重复
                            if (!videoSource.Contains(stringBuilder))
                            {
                                //当视频文件名相同时，为视频文件创建副本
                                bool isCreateVideoCopy = false;
                                // File names are compared ignoring case.
                                foreach (string sourceVideoPath in videoSource)
                                {
                                    if (Path.GetFileName(stringBuilder).ToLower() == Path.GetFileName(sourceVideoPath).ToLower())
                                    {
                                        isCreateVideoCopy = true;
                                        break;
                                    }
                                }
                                if (isCreateVideoCopy && !videoDictionary.ContainsKey(stringBuilder))
                                {
                                    // For project 12, with C:\a\clip.flv already listed and
                                    // D:\b\clip.flv arriving, the new name is 12_ebs_repeat_ plus
                                    // a fresh GUID plus _clip.flv; the renamed path under D:\b is
                                    // what gets listed, not D:\b\clip.flv.
                                    string newVideoName = projectID + "_ebs_repeat_" + Guid.NewGuid().ToString() + "_" + Path.GetFileName(stringBuilder);
                                    videoSource.Add(Path.GetDirectoryName(stringBuilder) + @"\" + newVideoName);
                                    videoDictionary.Add(stringBuilder, newVideoName);

                                    FileInfo tempVideo = new FileInfo(stringBuilder);
                                    if (!tempVideo.Exists)
                                    {
                                        videNoExistssList.Add(tempVideo.FullName);
                                    }
                                    resCon = resCon.Replace(videoplayItem, "AllRes/" + newVideoName);
                                }
                                else if (isCreateVideoCopy && videoDictionary.ContainsKey(stringBuilder))
                                {
                                    // Reached on a later sighting of D:\b\clip.flv: the original
                                    // path is still not listed and its name still clashes, so the
                                    // dictionary supplies the name chosen the first time.
                                    resCon = resCon.Replace(videoplayItem, "AllRes/" + videoDictionary[stringBuilder]);
                                }
                                else
                                {
                                    videoSource.Add(stringBuilder);

                                    FileInfo tempVideo = new FileInfo(stringBuilder);
                                    if (!tempVideo.Exists)
                                    {
                                        videNoExistssList.Add(tempVideo.FullName);
                                    }
                                    resCon = resCon.Replace(videoplayItem, "AllRes/" + Path.GetFileName(stringBuilder));
                                }
                            }
                            else
                            {
                                resCon = resCon.Replace(videoplayItem, "AllRes/" + Path.GetFileName(stringBuilder));
                            }
                        }
                    }
                    #region 处理原来上传的单个视频文件播放
                    // Playlist candidates come from three places: .FileName = "..." values, embed
                    // src attributes ending in .wpl (a trailing space is also accepted there), and
                    // img filename attributes ending in .wpl. The extension checks ignore case
                    // using the current culture.
                    videoFileList = Tools.Instance().GetMidStrEX(resCon, ".FileName = \"", "\"");
                    ArrayList tmpListEmbed = new ArrayList();
                    ArrayList imgListEmbed = new ArrayList();
                    MatchCollection tmpMatchCollectionEmbed = GetAttributeValue(resCon, "src", "embed", RegexOptions.IgnoreCase);//能够兼容新人正版加载器旧视频新效果
                    foreach (Match matchEmbed in tmpMatchCollectionEmbed)
                    {
                        if (!string.IsNullOrEmpty(matchEmbed.Value) && (matchEmbed.Value.EndsWith(".wpl ", true, null) || matchEmbed.Value.EndsWith(".wpl", true, null)))
                        {
                            videoFileList.Add(matchEmbed.Value);
                        }
                        else if (!string.IsNullOrEmpty(matchEmbed.Value) && (matchEmbed.Value.EndsWith(".swf", true, null)))
                        {
                            fileList.Add(matchEmbed.Value);
                        }
                    }
                    //过滤图片
                    MatchCollection tmpMatchCollectionImg = GetAttributeValue(resCon, "filename", "img", RegexOptions.IgnoreCase);//能够兼容新人正版加载器旧视频新效果
                    foreach (Match matchEmbed in tmpMatchCollectionImg)
                    {
                        if (!string.IsNullOrEmpty(matchEmbed.Value) && (matchEmbed.Value.EndsWith(".wpl", true, null)))
                        {
                            videoFileList.Add(matchEmbed.Value);
                        }
                        else if (!string.IsNullOrEmpty(matchEmbed.Value) && (matchEmbed.Value.EndsWith(".swf", true, null)))
                        {
                            fileList.Add(matchEmbed.Value);
                        }
                    }
                    videArrayList.AddRange(videoFileList);
                    for (int i = 0; i < videoFileList.Count; i++)
                    {
                        string videoFileName = videoFileList[i].ToString();
                        string videoContainer = "";//存视频文件内容,播放地址
                        if (!File.Exists(videoFileName))
                        {
                            continue;
                        }
                        using (StreamReader sReaderVideo = new StreamReader(videoFileName, System.Text.UTF8Encoding.UTF8))
                        {
                            videoContainer = sReaderVideo.ReadToEnd();
                        }

                        //解析视频地址
                        if (videoSource == null)
                        {
                            videoSource = new ArrayList();
                        }
                        // Inside a playlist the same listing rules apply, but values are rewritten
                        // to bare file names or renamed names without the AllRes/ prefix, so
                        // src="D:\m\clip.wmv"/> becomes src="clip.wmv"/>.
                        ArrayList sourceList = Tools.Instance().GetMidStrEX(videoContainer, "src=\"", "\"/>");
                        foreach (string sourceName in sourceList)
                        {
                            //首先判断路径是否与原始视频路径重复
                            if (!videoSource.Contains(sourceName))
                            {
                                //当视频文件名相同时，为视频文件创建副本
                                bool isCreateVideoCopy = false;
                                foreach (string sourceVideoPath in videoSource)
                                {
                                    if (Path.GetFileName(sourceName).ToLower() == Path.GetFileName(sourceVideoPath).ToLower())
                                    {
                                        isCreateVideoCopy = true;
                                        break;
                                    }
                                }
                                if (isCreateVideoCopy && !videoDictionary.ContainsKey(sourceName))
                                {
                                    string newVideoName = projectID + "_ebs_repeat_" + Guid.NewGuid().ToString() + "_" + Path.GetFileName(sourceName);
                                    videoSource.Add(Path.GetDirectoryName(sourceName) + @"\" + newVideoName);
                                    videoDictionary.Add(sourceName, newVideoName);

                                    videoContainer = videoContainer.Replace(sourceName, newVideoName);
                                }
                                else if (isCreateVideoCopy && videoDictionary.ContainsKey(sourceName))
                                {
                                    videoContainer = videoContainer.Replace(sourceName, videoDictionary[sourceName]);
                                }
                                else
                                {
                                    videoSource.Add(sourceName);
                                    videoContainer = videoContainer.Replace(sourceName, Path.GetFileName(sourceName));
                                }
                            }
                            else
                            {
                                videoContainer = videoContainer.Replace(sourceName, Path.GetFileName(sourceName));
                            }
                        }
                        // The playlist is saved under its own file name in the video subfolder,
                        // replacing any earlier one with that name.
                        string strTemp = Path.Combine(targetPath, "video\\" + Path.GetFileName(videoFileName));
                        using (StreamWriter sWriterVideo = new StreamWriter(strTemp, false, System.Text.Encoding.UTF8))
                        {
                            sWriterVideo.Write(videoContainer);
                        }
                    }
                    // Runs for every candidate, including ones skipped above because the file did
                    // not exist, so the page always points at video/name.
                    foreach (string sourceName in videoFileList)
                    {
                        resCon = resCon.Replace(sourceName, "video/" + Path.GetFileName(sourceName));
                    }
                    #endregion
                    #endregion

                    // Audio values after NAME="Src" VALUE=" and background values inside
                    // BACKGROUND-IMAGE: url(...); are collected for the copy list.
                    fileList = Tools.Instance().GetMidStrEX(resCon, "NAME=\"Src\" VALUE=\"", "\"");//获取音频

                    backgroundList = Tools.Instance().GetMidStrEX(resCon, "BACKGROUND-IMAGE: url(", ");");
                    // Stylesheets are gathered from type=text/css href links, plain <LINK href=
                    // links and the weibo link with id cssLink_weibo.
                    ArrayList cssFilesPath = Tools.Instance().GetMidStrEX(resCon.ToString().Replace("\r\n", ""), "type=text/css href=\"", "\">");
                    if (!cssFilesPath.Contains(Tools.Instance().GetMidStrEX(resCon.ToString().Replace("\r\n", ""), "<LINK href=\"", "\"")))
                    {
                        cssFilesPath.AddRange(Tools.Instance().GetMidStrEX(resCon.ToString().Replace("\r\n", ""), "<LINK href=\"", "\""));
                    }
                    if (!cssFilesPath.Contains(Tools.Instance().GetMidStrEX(resCon.ToString().Replace("\r\n", ""), "<LINK id=cssLink_weibo href=\"", "\"")))
                    {
                        cssFilesPath.AddRange(Tools.Instance().GetMidStrEX(resCon.ToString().Replace("\r\n", ""), "<LINK id=cssLink_weibo href=\"", "\""));
                    }
                    #region 处理微博
                    // Walks backwards because vote stylesheets are removed with RemoveAt, which
                    // shifts later items; going from the end keeps the indexes still to be visited
                    // valid.
                    for (int i = cssFilesPath.Count - 1; i >= 0; i--)
                    {
                        string cssFilePath = cssFilesPath[i] as string;
                        //对微博或者投票点进行排除操作
                        if ((cssFilePath.IndexOf(weiboVotePath_backslash) < 0 && cssFilePath.IndexOf(weiboVotePath_slash) < 0))
                        {
                            string csspath = cssFilePath.Replace("file:///", "");
                            try
                            {
                                using (StreamReader file1 = new StreamReader(csspath, System.Text.UTF8Encoding.UTF8))
                                {
                                    string strvalue = file1.ReadToEnd();
                                    ArrayList ImageList = Tools.Instance().GetMidStrEX(strvalue.Replace("\r\n", ""), "/*", "*/");
                                    foreach (string cssFIle in ImageList)
                                    {
                                        if (!string.IsNullOrEmpty(cssFIle.Trim()))
                                        {
                                            var item = cssFIle.Trim();
                                            string[] sArray = item.Split('|');
                                            foreach (string s1 in sArray)
                                            {
                                                if (!string.IsNullOrEmpty(s1.Trim()))
                                                {
                                                    try
                                                    {
                                                        string filePath = Application.StartupPath + @"\Project\weiboImage\" + s1;
                                                        if (File.Exists(filePath))
                                                        {
                                                            FileInfo resource1 = new FileInfo(filePath);
                                                            resource1.CopyTo(string.Format(@"{0}\{1}\{2}", targetPath, "AllRes", resource1.Name), true);
                                                        }
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // Vote stylesheets leave the list here, so they are neither copied nor
                            // rewritten later.
                            cssFilesPath.RemoveAt(i);
                        }
                    }
                    #endregion

                    //处理所有文件包括页面中的文件,汇总到fileList中
                    ar.AddRange(imgSourceList);
                    ar.AddRange(fileList);
                    ar.AddRange(backgroundList);
                    if (cssFilesPath != null && cssFilesPath.Count > 0)
                    {
                        ar.AddRange(cssFilesPath);
                    }
                    // The project's flash folder is copied whole into AllRes with
                    // Tools.CopySourceDir, keeping its subfolders; path ends in a backslash, which
                    // matters below where references under it are cut by exactly path.Length
                    // characters.
                    string path = Application.StartupPath + @"\Components\flash\" + projectID + @"\";
                    if (Directory.Exists(path))//如果flash包含的flash图片路径则引用文件夹
                    {
                        Tools.Instance().CopySourceDir(path, targetPath + "\\" + "AllRes\\");
                    }

                    //删除temp
                    if (Directory.Exists(targetPath + "\\AllRes\\temp"))
                    {
                        // The temp folder inside AllRes is deleted recursively on every page pass.
                        Directory.Delete(targetPath + "\\AllRes\\temp", true);
                    }
                    // Pauses half a second on every page before the AllRes subfolders are scanned,
                    // adding that much per page to the run.
                    System.Threading.Thread.Sleep(500);
                    DirectoryInfo root = new DirectoryInfo(targetPath + "\\AllRes\\");
                    foreach (DirectoryInfo dif in root.GetDirectories())
                    {
                        // Each direct subfolder of AllRes gets its gallery_1\items.xml rewritten;
                        // since this sits inside the page loop, a folder's XML is processed once
                        // per page.
                        ProcessConfigXML(dif);
                    }
                    foreach (string sourceFileName in ar)
                    {
                        if (sourceFileName.IndexOf(weiboVotePath_backslash) > -1 || sourceFileName.IndexOf(weiboVotePath_slash) > -1) continue;
                        if (String.IsNullOrEmpty(sourceFileName) || r.IsMatch(sourceFileName)) continue;
                        string[] strHttp = Tools.Instance().GetRegValue(sourceFileName, @"\bhttp://", "http", true);//使用微博中包含静态图片需要的正则判断
                        if (strHttp.Length > 0) continue;
                        try
                        {
                            // Same path normalisation as in the three-argument overload.
                            stringBuilder = sourceFileName.Replace("file:///", "");
                            if (!(sourceFileName.IndexOf("../../") == -1))
                            {
                                stringBuilder = sourceFileName.Replace("../../", Directory.GetCurrentDirectory() + "\\").Replace("/", "\\");
                            }

                            stringBuilder = Regex.Replace(stringBuilder, @"%20", " ");
                            file = new FileInfo(stringBuilder);
                            // A missing resource is recorded for the return value, but its
                            // reference is still rewritten to AllRes/name below.
                            if (file.Exists)
                            {
                                if (file.IsReadOnly)
                                {
                                    file.Attributes = FileAttributes.Normal;
                                }
                                file.CopyTo(string.Format("{0}\\{1}\\{2}", targetPath, "AllRes", file.Name), true);
                            }
                            else
                            {
                                videNoExistssList.Add(file.FullName);
                            }

                            //无论视频还是音频都替换为allres目录下的路径
                            if (!File.Exists(targetPath + "\\" + "AllRes" + "\\jquery-1.6.2.min.js"))
                            {
                                if (File.Exists(Application.StartupPath + "\\Project" + "\\js\\jquery-1.6.2.min.js"))
                                {
                                    File.Copy(Application.StartupPath + "\\Project" + "\\js\\jquery-1.6.2.min.js", targetPath + "\\AllRes\\" + "jquery-1.6.2.min.js");
                                }
                            }
                            // References containing the flash folder keep their relative subpath:
                            // with path C:\App\Components\flash\12\,
                            // C:\App\Components\flash\12\imgs\p.jpg becomes AllRes/imgs/p.jpg. The
                            // containment test ignores case, and the cut removes the first
                            // path.Length characters. Other references become AllRes/ plus the
                            // bare file name.
                            if (!(sourceFileName.ToLower().IndexOf(path.ToLower()) == -1))
                            {
                                string fileName1 = sourceFileName.Substring(path.Length, sourceFileName.Length - path.Length).Replace(@"\", @"/");
                                resCon = resCon.Replace(sourceFileName, "AllRes/" + fileName1);
                            }
                            else
                                resCon = resCon.Replace(sourceFileName, "AllRes/" + file.Name);
                        }
                        catch
                        {
                            // When a reference fails and the last normalised path contains the
                            // app's weibo image folder in doubled-backslash form followed by
                            // marry_, both marry_01.gif and marry_02.gif are copied into AllRes or
                            // recorded as missing. Any other failure is dropped silently.
                            if (stringBuilder.IndexOf(string.Format(@"{0}\\weibo\\weiboImage\\marry_", Application.StartupPath.Replace(@"\", @"\\"))) != -1)
                            {
                                file = new FileInfo(string.Format(@"{0}\\weibo\\weiboImage\\marry_01.gif", Application.StartupPath.Replace(@"\", @"\\")));

                                if (file.Exists)
                                {
                                    if (file.IsReadOnly)
                                    {
                                        file.Attributes = FileAttributes.Normal;
                                    }
                                    file.CopyTo(string.Format("{0}\\{1}\\{2}", targetPath, "AllRes", file.Name), true);
                                }
                                else
                                {
                                    videNoExistssList.Add(file.FullName);
                                }
                                file = new FileInfo(string.Format(@"{0}\\weibo\\weiboImage\\marry_02.gif", Application.StartupPath.Replace(@"\", @"\\")));
                                if (file.Exists)
                                {
                                    if (file.IsReadOnly)
                                    {
                                        file.Attributes = FileAttributes.Normal;
                                    }
                                    file.CopyTo(string.Format("{0}\\{1}\\{2}", targetPath, "AllRes", file.Name), true);
                                }
                                else
                                {
                                    videNoExistssList.Add(file.FullName);
                                }
                            }
                        }
                    }

                    #region 进行XHTML兼容性处理
                    // This overload inserts a Page-Enter transition meta after each <head>, unlike
                    // the Content-type meta of the three-argument overload.
                    resCon = Regex.Replace(resCon, "<head>", "<head>\n<meta http-equiv=\"Page-Enter\" content=\"RevealTrans (Duration=3, Transition=23)\" />", RegexOptions.IgnoreCase);
                    resCon = Regex.Replace(resCon, "<body", "<body scroll=\"no\"", RegexOptions.IgnoreCase);
                    resCon = Regex.Replace(resCon, "isClient = false", "isClient = true", RegexOptions.IgnoreCase);
                    #endregion
                    #region 构建项目站点
                    if (ReapetRes == "1")
                    {
                        resCon = Regex.Replace(resCon, "var isShowWaterImage = false", "var isShowWaterImage = true", RegexOptions.IgnoreCase);
                    }
                    #endregion
                    #region 替换如微博等等用到相对路径的图片
                    // The project's own page folder, in doubled-backslash form, is removed so
                    // references into it become relative; for StartupPath C:\App and project 12,
                    // C:\\App\\Project\\ProjectPage\\12\\pic.png becomes pic.png. This has to run
                    // before the app-path replacement, which would otherwise turn the same text
                    // into ..\\..\\Project\\ProjectPage\\12\\pic.png.
                    string replaceImageStr = Application.StartupPath + "\\Project\\ProjectPage\\" + projectID + "\\";
                    replaceImageStr = replaceImageStr.Replace(@"\", @"\\");
                    resCon = resCon.Replace(replaceImageStr, "");
                    string appPath = Application.StartupPath.ToString(); //正常\\weibo\\weiboImage
                    string strWeibo = appPath + @"\weibo\weiboImage";//正常的替换路径
                    string format = appPath.Replace(@"\", @"\\");
                    string replaceformat = @"..\\..";
                    strWeibo = strWeibo.Replace(@"\", @"\\");//正常的替换路径
                    resCon = resCon.Replace(strWeibo, "AllRes");
                    resCon = resCon.Replace(format, replaceformat);
                    if (resCon.IndexOf(@"..\\..\\..\\") != -1)
                    {
                        resCon = resCon.Replace(@"..\\..\\..\\", @"..\\..\\");
                    }
                    #endregion
                }
                // Written after the reader is disposed, as UTF-8 under the source file name,
                // overwriting any file of that name.
                using (StreamWriter resource1 = new StreamWriter(Path.Combine(targetPath, fileData.Name), false, System.Text.Encoding.UTF8))
                {
                    resource1.Write(resCon);//将处理好后的html重新写入(将html文件以UTF8格式写入)
                }
            }
            // Two missing files give C:\a.flv|C:\b.png once the trailing separator is cut; a path
            // found missing on several pages appears once per sighting.
            string videNoExistLog = "";//打击视频文件不存在的提示信息
            foreach (string s in videNoExistssList)
            {
                videNoExistLog += s + "|";
            }
            if (!string.IsNullOrEmpty(videNoExistLog))
            {
                videNoExistLog = videNoExistLog.Substring(0, videNoExistLog.Length - 1);
            }
            return videNoExistLog;
        }

        /// <summary>
        /// EEUS-49
        /// 获取指定des标签里指定src属性
        /// </summary>
        /// <param name="source">原数据</param>
        /// <param name="attributes">des属性</param>
        /// <param name="labels">dest标签</param>
        /// <param name="options">是否忽略大小写</param>
        /// <returns>src属性list</returns>
        public static MatchCollection GetAttributeValue(string source, string attributes, string labels, RegexOptions options)
        {
            // Finds attribute values inside tags using .NET's variable-length lookbehind: the
            // first branch takes a value in single or double quotes up to the matching quote, the
            // second an unquoted value up to whitespace, a quote or >. With attributes src and
            // labels embed, <embed src="C:\v\a.wpl"> gives C:\v\a.wpl and <embed src=a.wpl> gives
            // a.wpl. Both arguments are inserted as regex text, so | lists alternatives, and an
            // empty labels matches any tag. Returns null when source or attributes is empty.
            if (source != string.Empty && attributes != string.Empty)
            {
                Regex r = new Regex(string.Format(@"(?<=<{0}[^>]*(?<start>(?:{1})(?:\s*=\s*(?<end>[""']+))))(?:[^>]+?)(?=\k<end>)|(?<=<{0}[^>]*(?<start>(?:{1})(?:\s*=\s*)))(?:[^\s""'>]+)", labels != string.Empty ? string.Format("(?:{0})", labels) : "", attributes), options);
                return r.Matches(source);
            }
            return null;
        }
        /// <summary>
        /// 创建项目下列表Task的xml文件
        /// </summary>
        /// <param name="dtInfo">自身节点信息</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="sType"> 稿件类型</param>
        public virtual void CreateTaskList(DataTable dtInfo, string filePath, string sType)
        {
            // Writes one XML file for the task rows: a TaskList root holding one nested TaskList
            // element per row, each with TaskType, Url, StayTime, BackgroundMusic, PlayOrder and
            // ItemName in that order.
            sType = "webpage";
            // An empty table returns before the writer is created, so no file is written and an
            // existing file at filePath stays as it was.
            if (dtInfo.Rows.Count == 0) return;
            // XmlTextWriter creates or overwrites filePath and writes UTF-8 with an XML
            // declaration.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteStartDocument(false);
            xmlTextWriter.WriteStartElement("TaskList");

            foreach (DataRow dr in dtInfo.Rows)
            {
                xmlTextWriter.WriteStartElement("TaskList");

                xmlTextWriter.WriteStartElement("TaskType");
                xmlTextWriter.WriteString(sType);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("Url");
                // Only the file name of IT_URL is kept, so C:\p\12\page1.htm becomes page1.htm,
                // the same flat name ConverPageToZip gives each page in its target folder.
                xmlTextWriter.WriteString(Path.GetFileName(dr["IT_URL"].ToString()));
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("StayTime");
                xmlTextWriter.WriteString(dr["IT_STAYTIME"].ToString());
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("BackgroundMusic");
                // BackgroundMusic is true only when IT_ISSETBM trims to exactly 1; empty, 0 or any
                // other value gives false.
                if (dr["IT_ISSETBM"].ToString().Trim() == string.Empty)
                {
                    xmlTextWriter.WriteString("false");
                }
                else
                {
                    if (dr["IT_ISSETBM"].ToString().Trim() == "1") xmlTextWriter.WriteString("true");
                    else xmlTextWriter.WriteString("false");
                }

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("PlayOrder");
                xmlTextWriter.WriteString(dr["IT_PLAYORDER"].ToString());
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("ItemName");
                xmlTextWriter.WriteString(dr["IT_Name"].ToString());
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();
        }

        /// <summary>
        /// 创建项目属性Priority的xml文件
        /// </summary>
        /// <param name="isDefault">是否为默认优先级</param>
        /// <param name="filePath">文件路径</param>
        public virtual void CreateProjectProperty(bool isDefault, string filePath, string bgMusicName, string availTime, string projectID, string projectName)
        {
            // Writes the boot/projectProperty XML in the newer layout without a schedule table. A
            // non-default project gets timeType week, engross False and a full-day entry for each
            // day from Monday to Sunday; a default project gets only the default flag before the
            // common tail of startTime, dueTime, backgroundmusic, priority, projectid and
            // projectName. Execute never reaches this overload, because its short branch passes
            // five arguments and so matches the other signature.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteStartDocument(false);
            xmlTextWriter.WriteStartElement("boot");
            xmlTextWriter.WriteStartElement("projectProperty");
            xmlTextWriter.WriteStartElement("default");
            xmlTextWriter.WriteString(isDefault.ToString());
            xmlTextWriter.WriteEndElement();

            // In this overload timeType is written only for non-default projects.
            if (!isDefault)
            {
                xmlTextWriter.WriteStartElement("timeType");
                xmlTextWriter.WriteString("week");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("engross");
                xmlTextWriter.WriteString("False");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTimeList");
                #region 设置一周7天的播放时间表
                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Monday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Tuesday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Wednesday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Thursday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Friday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Saturday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Sunday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();
                #endregion
                xmlTextWriter.WriteEndElement();
            }
            // startTime is always the local time of writing, formatted yyyy-MM-dd HH:mm:ss.
            xmlTextWriter.WriteStartElement("startTime");
            try
            {
                xmlTextWriter.WriteString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch
            { }
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteStartElement("dueTime");
            try
            {
                // availTime is parsed with the current culture; a value it cannot parse, such as
                // abc, leaves dueTime as an empty element because the exception is swallowed.
                xmlTextWriter.WriteString(Convert.ToDateTime(availTime).ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch
            {
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("backgroundmusic");
            // bgMusicName must not be null, since calling ToString on it would throw
            // NullReferenceException.
            xmlTextWriter.WriteString(bgMusicName.ToString());
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteStartElement("priority");
            try
            {
                // priority is always 1 in this overload.
                xmlTextWriter.WriteString("1");
            }
            catch { }
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteStartElement("projectid");
            try
            {
                xmlTextWriter.WriteString(projectID);
            }
            catch { }
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteStartElement("projectName");
            try
            {
                xmlTextWriter.WriteString(projectName);
            }
            catch
            {
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();
        }
        /// <summary>
        /// 创建项目属性Priority的xml文件---老二期创建project.xml的方式
        /// </summary>
        /// <param name="isDefault">是否为默认优先级</param>
        /// <param name="filePath">文件路径</param>
        public virtual void CreateProjectProperty(bool isDefault, string timeType, string filePath, string bgMusicName, string availTime)
        {
            // Five-argument form for the older project.xml layout, the one Execute's short branch
            // calls. It writes with the system default encoding rather than UTF-8, always writes
            // the given timeType, writes engross as lowercase false with the same fixed week of
            // full-day entries for non-default projects, and ends with backgroundmusic and
            // projectTime holding availTime as given; there is no startTime, dueTime, priority,
            // projectid or projectName.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(filePath, System.Text.Encoding.Default);
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteStartDocument(false);
            xmlTextWriter.WriteStartElement("boot");
            xmlTextWriter.WriteStartElement("projectProperty");
            xmlTextWriter.WriteStartElement("default");
            xmlTextWriter.WriteString(isDefault.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("timeType");
            xmlTextWriter.WriteString(timeType);
            xmlTextWriter.WriteEndElement();

            if (!isDefault)
            {
                xmlTextWriter.WriteStartElement("engross");
                xmlTextWriter.WriteString("false");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTimeList");
                #region 设置一周7天的播放时间表
                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Monday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Tuesday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Wednesday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Thursday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Friday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Saturday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("playTime");

                xmlTextWriter.WriteStartElement("beginDate");
                xmlTextWriter.WriteString("Sunday");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endDate");
                xmlTextWriter.WriteString(string.Empty);
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("beginTime");
                xmlTextWriter.WriteString("00:00:00");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("endTime");
                xmlTextWriter.WriteString("23:59:59");
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();
                #endregion
                xmlTextWriter.WriteEndElement();
            }

            xmlTextWriter.WriteStartElement("backgroundmusic");
            xmlTextWriter.WriteString(bgMusicName.ToString());
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteStartElement("projectTime");
            xmlTextWriter.WriteString(availTime.ToString());
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();
        }

        /// <summary>
        /// Schedule writer reached from Execute when more than six arguments are given. Unlike the
        /// six-argument form it writes the caller's timeType in lower case, takes engross from
        /// isEngross and builds playTimeList from the playTime table; its tail has the same
        /// elements except that priority comes before backgroundmusic.
        /// </summary>
        public virtual void CreateProjectProperty(bool isDefault, bool isEngross, string timeType,
            DataTable playTime, string availTime, string filePath,
            string bgMusicName, string projectID, string projectName)
        {
            XmlTextWriter xmlTextWriter = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteStartDocument(false);
            xmlTextWriter.WriteStartElement("boot");
            xmlTextWriter.WriteStartElement("projectProperty");
            //default
            xmlTextWriter.WriteStartElement("default");
            xmlTextWriter.WriteString(isDefault.ToString());
            xmlTextWriter.WriteEndElement();
            //timeType
            xmlTextWriter.WriteStartElement("timeType");
            // Written lower-cased, but the branch below compares the original value with Date
            // exactly, so date passed in lower case takes the weekly branch.
            xmlTextWriter.WriteString(timeType.ToLower());
            xmlTextWriter.WriteEndElement();

            if (!isDefault)
            {
                //engross
                xmlTextWriter.WriteStartElement("engross");
                xmlTextWriter.WriteString(isEngross.ToString());
                xmlTextWriter.WriteEndElement();
                //playTimeList
                if (playTime.Rows.Count > 0
                    && !string.IsNullOrEmpty(playTime.Rows[0][0].ToString()))
                {
                    // playTimeList is written only when the table has rows and the first column of
                    // its first row is not empty; otherwise a non-default project gets no
                    // playTimeList at all. playTime must not be null.
                    xmlTextWriter.WriteStartElement("playTimeList");

                    if (timeType == "Date")
                    {
                        // Each row becomes one entry from PT_DateStart, PT_DateEnd, PT_TimeStart
                        // and PT_TimeEnd; a value that does not convert leaves its element empty.
                        foreach (DataRow dr in playTime.Rows)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            try
                            {
                                xmlTextWriter.WriteString(Convert.ToDateTime(dr["PT_DateStart"]).ToString("yyyy-MM-dd"));
                            }
                            catch { }
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            try
                            {
                                xmlTextWriter.WriteString(Convert.ToDateTime(dr["PT_DateEnd"]).ToString("yyyy-MM-dd"));
                            }
                            catch { }
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            try
                            {
                                xmlTextWriter.WriteString(Convert.ToDateTime(dr["PT_TimeStart"]).ToString("HH:mm:ss"));
                            }
                            catch { }
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            try
                            {
                                xmlTextWriter.WriteString(Convert.ToDateTime(dr["PT_TimeEnd"]).ToString("HH:mm:ss"));
                            }
                            catch { }
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                    }
                    else
                    {
                        foreach (DataRow dr in playTime.Rows)
                        {
                            // Only rows whose PC_Flag is 0 produce entries. With a Monday row
                            // flagged 0 from 09:00 to 12:00 and a Tuesday row flagged 1, the
                            // output holds a Monday entry 09:00:00 to 12:00:00, nothing for
                            // Tuesday, and full-day entries for Wednesday to Sunday.
                            if (dr["PC_Flag"].ToString() == "0")//表示是设置的计划播放信息
                            {
                                xmlTextWriter.WriteStartElement("playTime");

                                xmlTextWriter.WriteStartElement("beginDate");
                                try
                                {
                                    xmlTextWriter.WriteString(dr["PC_CYCLE_NAME"].ToString());
                                }
                                catch { }
                                xmlTextWriter.WriteEndElement();

                                xmlTextWriter.WriteStartElement("endDate");
                                xmlTextWriter.WriteString(string.Empty);
                                xmlTextWriter.WriteEndElement();

                                xmlTextWriter.WriteStartElement("beginTime");
                                try
                                {
                                    xmlTextWriter.WriteString(Convert.ToDateTime(dr["PC_TIME_START"]).ToString("HH:mm:ss"));
                                }
                                catch { }
                                xmlTextWriter.WriteEndElement();

                                xmlTextWriter.WriteStartElement("endTime");
                                try
                                {
                                    xmlTextWriter.WriteString(Convert.ToDateTime(dr["PC_TIME_END"]).ToString("HH:mm:ss"));
                                }
                                catch { }
                                xmlTextWriter.WriteEndElement();
                                xmlTextWriter.WriteEndElement();
                            }

                        }
                        //一周中未设置的日期使用全天播放
                        DataRow[] drs = null;
                        // A day gets the full-day default only when no row names it at all,
                        // whatever that row's flag; that is why the Tuesday row flagged 1 above
                        // yields no entry.
                        drs = playTime.Select(" PC_CYCLE_NAME='Monday' ");
                        if (drs.Length == 0)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            xmlTextWriter.WriteString("Monday");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            xmlTextWriter.WriteString(string.Empty);
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            xmlTextWriter.WriteString("00:00:00");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            xmlTextWriter.WriteString("23:59:59");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                        drs = playTime.Select(" PC_CYCLE_NAME='Tuesday' ");
                        if (drs.Length == 0)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            xmlTextWriter.WriteString("Tuesday");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            xmlTextWriter.WriteString(string.Empty);
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            xmlTextWriter.WriteString("00:00:00");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            xmlTextWriter.WriteString("23:59:59");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                        drs = playTime.Select(" PC_CYCLE_NAME='Wednesday' ");
                        if (drs.Length == 0)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            xmlTextWriter.WriteString("Wednesday");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            xmlTextWriter.WriteString(string.Empty);
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            xmlTextWriter.WriteString("00:00:00");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            xmlTextWriter.WriteString("23:59:59");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                        drs = playTime.Select(" PC_CYCLE_NAME='Thursday' ");
                        if (drs.Length == 0)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            xmlTextWriter.WriteString("Thursday");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            xmlTextWriter.WriteString(string.Empty);
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            xmlTextWriter.WriteString("00:00:00");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            xmlTextWriter.WriteString("23:59:59");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                        drs = playTime.Select(" PC_CYCLE_NAME='Friday' ");
                        if (drs.Length == 0)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            xmlTextWriter.WriteString("Friday");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            xmlTextWriter.WriteString(string.Empty);
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            xmlTextWriter.WriteString("00:00:00");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            xmlTextWriter.WriteString("23:59:59");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                        drs = playTime.Select(" PC_CYCLE_NAME='Saturday' ");
                        if (drs.Length == 0)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            xmlTextWriter.WriteString("Saturday");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            xmlTextWriter.WriteString(string.Empty);
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            xmlTextWriter.WriteString("00:00:00");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            xmlTextWriter.WriteString("23:59:59");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                        drs = playTime.Select(" PC_CYCLE_NAME='Sunday' ");
                        if (drs.Length == 0)
                        {
                            xmlTextWriter.WriteStartElement("playTime");

                            xmlTextWriter.WriteStartElement("beginDate");
                            xmlTextWriter.WriteString("Sunday");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endDate");
                            xmlTextWriter.WriteString(string.Empty);
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("beginTime");
                            xmlTextWriter.WriteString("00:00:00");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteStartElement("endTime");
                            xmlTextWriter.WriteString("23:59:59");
                            xmlTextWriter.WriteEndElement();

                            xmlTextWriter.WriteEndElement();
                        }
                    }

                    xmlTextWriter.WriteEndElement();
                }
            }
            //startTime
            xmlTextWriter.WriteStartElement("startTime");
            try
            {
                xmlTextWriter.WriteString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch { }
            xmlTextWriter.WriteEndElement();
            //dueTime
            xmlTextWriter.WriteStartElement("dueTime");
            try
            {
                xmlTextWriter.WriteString(Convert.ToDateTime(availTime).ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch { }
            xmlTextWriter.WriteEndElement();
            //priority
            xmlTextWriter.WriteStartElement("priority");
            try
            {
                xmlTextWriter.WriteString("1");
            }
            catch { }
            xmlTextWriter.WriteEndElement();
            //资源包的背景音乐设置
            xmlTextWriter.WriteStartElement("backgroundmusic");
            xmlTextWriter.WriteString(bgMusicName.ToString());
            xmlTextWriter.WriteEndElement();
            //项目id
            xmlTextWriter.WriteStartElement("projectid");
            try
            {
                xmlTextWriter.WriteString(projectID);
            }
            catch { }
            xmlTextWriter.WriteEndElement();
            //项目名称
            xmlTextWriter.WriteStartElement("projectName");
            try
            {
                xmlTextWriter.WriteString(projectName);
            }
            catch
            {
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();
        }
        public void PackProject(string packPath, string packName, string password)
        {
            // fZipPackRes must be set first, through SetZipClass, the SetZipClass command or the
            // IZipPack constructor; on the instance from Instance() without that step it is null
            // and this call throws NullReferenceException.
            fZipPackRes.Pack(packPath, packName, password);
        }

        /// <summary>
        /// Turns a hidden watermark placeholder into a visible logo and hides two marked image
        /// styles. When the text contains one of the two hidden placeholder styles and the id
        /// RDWaterImageOnly anywhere, every occurrence of that style becomes a src pointing at
        /// images\powlogo.jpg under the app folder plus an absolute position at left 0 and top
        /// height minus 54. The presence checks are case-sensitive, but once one passes
        /// Regex.Replace also replaces differently cased copies. The modified text is returned;
        /// htmlString itself is not changed.
        /// </summary>
        public string ProcessWaterImage(string htmlString, Size resolutionSize)
        {
            string replace = @"POSITION: absolute; DISPLAY: none; MYPROPERTIES: UNHAVE";//自动播放的图片
            string replaceFirst = @"DISPLAY: none; POSITION: absolute; MYPROPERTIES: UNHAVE";//图片资源被选中的情况下出现
            #region 计算水印图片
            string replaceWaterImageStyle1 = "style=\"POSITION: absolute; DISPLAY: none; VISIBILITY: hidden; TOP: 10000px; LEFT: 10000px\" ";
            string replaceWaterImageStyle2 = "style=\"DISPLAY: none; LEFT: 10000px; VISIBILITY: hidden; POSITION: absolute; TOP: 10000px\"";
            string replaceWaterImageId = "id=RDWaterImageOnly";
            string tempStr = htmlString;
            if (tempStr.Contains(replaceWaterImageStyle1) && tempStr.Contains(replaceWaterImageId))
            {
                StringBuilder stringBuilder = new StringBuilder();
                string fileName = "RDWaterImageOnly";
                string powlogoImagePath = Application.StartupPath + @"\images\powlogo.jpg";
                int leftOfWaterImage = resolutionSize.Width - 130;
                // For a 1920x1080 resolution the logo is placed at top 1026px; the left value
                // written is fixed at 0.
                int topOfWaterImage = resolutionSize.Height - 54;
                stringBuilder.Remove(0, stringBuilder.Length);
                stringBuilder.Append(" src=\"" + powlogoImagePath + "\"  style=\"z-index:15;position:absolute; left:" + 0 + "px; top:" + topOfWaterImage.ToString() + "px;\" ");
                // The style strings are used as regex patterns; they contain no regex
                // metacharacters, so they match literally.
                tempStr = Regex.Replace(tempStr, replaceWaterImageStyle1, stringBuilder.ToString(), RegexOptions.IgnoreCase);
            }
            if (tempStr.Contains(replaceWaterImageStyle2) && tempStr.Contains(replaceWaterImageId))
            {
                StringBuilder stringBuilder = new StringBuilder();
                string fileName = "RDWaterImageOnly";
                string powlogoImagePath = Application.StartupPath + @"\images\powlogo.jpg";
                int leftOfWaterImage = resolutionSize.Width - 130;
                int topOfWaterImage = resolutionSize.Height - 54;
                stringBuilder.Remove(0, stringBuilder.Length);

                stringBuilder.Append(" src=\"" + powlogoImagePath + "\"  style=\"z-index:15;position:absolute; left:" + 0 + "px; top:" + topOfWaterImage.ToString() + "px;\" ");
                tempStr = Regex.Replace(tempStr, replaceWaterImageStyle2, stringBuilder.ToString(), RegexOptions.IgnoreCase);
            }
            //自动播放有水印图片的情况
            if (tempStr.Contains(replace))
            {
                // Both MYPROPERTIES: UNHAVE style orders collapse to display: none, so those
                // elements also lose their POSITION: absolute.
                tempStr = Regex.Replace(tempStr, replace, "display: none", RegexOptions.IgnoreCase);
            }
            //被选中有水印图片出现的情况
            if (tempStr.Contains(replaceFirst))
            {
                tempStr = Regex.Replace(tempStr, replaceFirst, "display: none", RegexOptions.IgnoreCase);
            }
            #endregion
            return tempStr;
        }
        /// <summary>
        /// 修正资源目录下gallery_1\items.xml中的图片路径
        /// </summary>
        /// <param name="allResInfo">资源子目录</param>
        protected void ProcessConfigXML(DirectoryInfo allResInfo)
        {
            // Makes the image URLs in the folder's gallery_1\items.xml relative: the text of
            // items/info is removed from each items/item/url, then one leading backslash is
            // dropped. With info C:\App\Components\flash\12 and url
            // C:\App\Components\flash\12\imgs\a.jpg the result is imgs\a.jpg. The file is saved
            // back even when nothing changed, and a folder without the file is skipped.
            string layerConfigSlidePath = allResInfo.FullName + @"\gallery_1\items.xml";
            if (File.Exists(layerConfigSlidePath))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(layerConfigSlidePath);
                string headInfo = "";
                if (xmlDocument.SelectSingleNode("items/info") != null)
                {
                    headInfo = xmlDocument.SelectSingleNode("items/info").InnerText;
                }
                XmlNodeList xnl = xmlDocument.SelectNodes("items/item");
                if (xnl != null)
                {
                    foreach (XmlNode ChildNode in xnl)
                    {
                        if (ChildNode.SelectSingleNode("url") != null)
                        {
                            string strImgXmlPath = ChildNode.SelectSingleNode("url").InnerText;
                            strImgXmlPath = strImgXmlPath.Replace(headInfo, "");
                            if (strImgXmlPath.StartsWith("\\"))
                            {
                                strImgXmlPath = strImgXmlPath.Substring(1);
                            }
                            ChildNode.SelectSingleNode("url").InnerText = strImgXmlPath;
                        }
                    }
                }
                xmlDocument.Save(layerConfigSlidePath);
            }
        }

    }
}
