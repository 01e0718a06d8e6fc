/*
 * Runs on a worker thread and downloads each package in the given list over HTTP into an updatever
 * folder under the lowercased base directory. Each package is extracted there and its zip is then
 * deleted. Status moves through start, downing and unziping for each package and ends at finished.
 * CurLength/AllLength and CurrentUnZipLength/CurrentUnZipSize give byte counts for the current
 * package. Any exception stops the whole loop, is logged and leaves Status at failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Elderel.Core.Util;
using ICSharpCode.SharpZipLib.Zip;

namespace UpdateLibrary
{
    /// <summary>
    /// 下载更新包，并解压到程序目录下的 updatever 文件夹；状态与进度供界面的计时器读取
    /// </summary>
    public class DownLoad
    {
        //当前状态
        public DownStatus Status { get; private set; } = DownStatus.start;
        //当前文件已下载的字节数
        public long CurLength { get; private set; }
        //当前文件的总字节数
        public long AllLength { get; private set; }
        //当前更新包已解压的字节数
        public long CurrentUnZipLength { get; private set; }
        //当前更新包解压后的总字节数
        public long CurrentUnZipSize { get; private set; }
        //正在解压的文件名
        public String UnZipFileName { get; private set; } = string.Empty;

        /// <summary>
        /// 依次下载并解压（线程入口）
        /// </summary>
        /// <param name="listLoad">List&lt;DownLoadInfo&gt;</param>
        public void HttpDownLoad(object listLoad)
        {
            String updateVerPath = AppDomain.CurrentDomain.BaseDirectory.ToLower() + "updatever";
            try
            {
                Directory.CreateDirectory(updateVerPath);
                foreach (DownLoadInfo info in (List<DownLoadInfo>)listLoad)
                {
                    this.Status = DownStatus.start;
                    this.CurLength = 0;
                    String zipPath = Path.Combine(updateVerPath, info.FileName);
                    using (WebResponse response = WebRequest.Create(info.Url).GetResponse())
                    using (Stream input = response.GetResponseStream())
                    using (FileStream output = File.Create(zipPath))
                    {
                        // ContentLength is -1 when the server sends no length, so AllLength can be
                        // -1 while CurLength grows.
                        this.AllLength = response.ContentLength;
                        this.Status = DownStatus.downing;
                        byte[] buffer = new byte[8192];
                        int count;
                        while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, count);
                            this.CurLength += count;
                        }
                    }
                    this.UnZip(zipPath, updateVerPath);
                    File.Delete(zipPath);
                }
                this.Status = DownStatus.finished;
            }
            catch (Exception ex)
            {
                Log.WriteERROR("DownLoad Error In Uploading", ex.Message);
                this.Status = DownStatus.failure;
            }
        }

        private void UnZip(String zipPath, String folder)
        {
            using (ZipFile zip = new ZipFile(zipPath))
            {
                this.CurrentUnZipLength = 0;
                this.CurrentUnZipSize = 0;
                // A first pass sums the uncompressed entry sizes, so the total is known before
                // Status switches to unziping and bytes start counting.
                foreach (ZipEntry entry in zip)
                    this.CurrentUnZipSize += entry.Size;
                this.Status = DownStatus.unziping;
                byte[] buffer = new byte[8192];
                foreach (ZipEntry entry in zip)
                {
                    // Entry names may include folders, so each file's parent directory is created
                    // before writing; directory entries are only created.
                    String path = Path.Combine(folder, entry.Name);
                    this.UnZipFileName = entry.Name;
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (Stream input = zip.GetInputStream(entry))
                    using (FileStream output = File.Create(path))
                    {
                        int count;
                        while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, count);
                            // Counts across all entries of the package, matching how
                            // CurrentUnZipSize was summed.
                            this.CurrentUnZipLength += count;
                        }
                    }
                }
            }
        }
    }
}
