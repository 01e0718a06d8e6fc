/*
 * Holds a download's file name, mark ID and size, and stores or reads that mark ID in an INI file
 * through the Win32 profile-string calls, under section "DownLoaderInfo" and key "MarkID".
 */
using System;
using System.Text;


namespace SocketLibrary
{
    public class FileDownInfo
    {
        private string fFileName = "";
        private string fMarkID = "";
        /// <summary>
        /// Stays 0 until a caller sets Size; the constructor does not fill it.
        /// </summary>
        private long fSize = 0;
        public FileDownInfo(string FileName, string MarkID)
        {
            fFileName = FileName;
            fMarkID = MarkID;
        }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get
            {
                return fFileName;
            }
        }
        /// <summary>
        /// 标识号
        /// </summary>
        public string MarkID
        {
            get
            {
                return fMarkID;
            }
        }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long Size
        {
            get
            {
                return fSize;
            }
            set
            {
                fSize = value;
            }
        }
    }


    /// <summary>
    /// 文件下载处理过程
    /// </summary>
    public class FileDown
    {
        /// <summary>
        /// 生存下载信息文件
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="MarkID"></param>
        public static void CreateFileInfoIni(string FilePath, string MarkID)
        {
            try
            {
                // Overwrites any MarkID already written to that file; a failure is logged, not
                // rethrown.
                Win32Api.WritePrivateProfileString("DownLoaderInfo", "MarkID", MarkID, FilePath);
            }
            catch (Exception err)
            {
                Log log = new Log();
                log.WriteLog(err.Message);
            }
        }

        /// <summary>
        /// 读取下载信息
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ReadIniFile(string path)
        {
            try
            {
                // A missing file yields null, while an existing file without the key yields the
                // empty default string, so callers can tell the two cases apart.
                if (System.IO.File.Exists(path))
                {
                    System.Text.StringBuilder temp = new System.Text.StringBuilder(500);
                    temp = new System.Text.StringBuilder(500);
                    // A value longer than the 500-character buffer comes back cut short.
                    Win32Api.GetPrivateProfileString("DownLoaderInfo", "MarkID", "", temp, 500, path);
                    return temp.ToString();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception err)
            {
                // Errors are logged and reported as null, the same as a missing file.
                Log log = new Log();
                log.WriteLog(err.Message);
                return null;
            }
        }
    }
}
