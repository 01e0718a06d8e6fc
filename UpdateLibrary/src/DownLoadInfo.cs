/*
 * Holds one update package as a download URL and a file name, both set only by the constructor and
 * read-only to other classes.
 */
using System;

namespace UpdateLibrary
{
    /// <summary>
    /// 一个待下载的更新包
    /// </summary>
    public class DownLoadInfo
    {
        public DownLoadInfo(String url, String fileName)
        {
            this.Url = url;
            this.FileName = fileName;
        }
        //下载地址
        public String Url { get; private set; }
        //文件名
        public String FileName { get; private set; }
    }
}
