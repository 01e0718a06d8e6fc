/*
 * Appends entries to a per-day text file in a LogFile folder under the application base directory.
 * The four public methods differ only in the header label they hand to write. Each entry is a
 * banner with the label, a timestamp line, one line per info string and a closing banner, and any
 * failure while writing is swallowed so logging never throws into its callers.
 */
using Elderel.ResourceLib;
using System;
using System.IO;

namespace Elderel.Core.Util
{
    /// <summary>
    /// 日志类，对日志信息进行汇总管理
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// 记录普通事件
        /// </summary>
        /// <param name="info"></param>
        public static void WriteInfo(params string[] info)
        {
            write(Resource.wdNormalMessage, info);
        }

        /// <summary>
        /// 记录警告事件
        /// </summary>
        /// <param name="info"></param>
        public static void WriteWarn(params string[] info)
        {
            write(Resource.wdWarningMessage, info);
        }

        /// <summary>
        /// 记录错误事件
        /// </summary>
        /// <param name="info"></param>
        public static void WriteERROR(params string[] info)
        {
            write(Resource.wdErrorMessage, info);
        }

        /// <summary>
        /// 记录异常时间
        /// </summary>
        /// <param name="info"></param>
        public static void WriteException(params string[] info)
        {
            write(Resource.wdAbnormalMessage, info);
        }

        /// <summary>
        /// 记录各种事件
        /// </summary>
        /// <param name="type">事件类型</param>
        /// <param name="info">事件记录</param>
        private static void write(string type, params string[] info)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + @"\LogFile\");
                if (!dir.Exists)
                {
                    dir.Create();
                }
                // One file per calendar day, named from the current date; later entries that day
                // go to the same file.
                string file = AppDomain.CurrentDomain.BaseDirectory + @"\LogFile\" + DateTime.Now.ToString("yyyy_MM_dd") + ".txt";
                if (!File.Exists(file))
                {
                    // File.Create returns an open stream; closing it at once frees the file for
                    // the FileStream below.
                    File.Create(file).Close();
                }
                // FileShare.ReadWrite lets other writers hold the file open at the same time.
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    // Opening with FileMode.Open starts at offset zero, so the position is moved
                    // to the end to append instead of overwrite.
                    fs.Position = fs.Length;
                    StreamWriter sw = new StreamWriter(fs);
                    sw.WriteLine("*****************" + type + "*******************");
                    sw.WriteLine(Resource.tipsOccurTime + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss"));
                    foreach (string s in info)
                    {
                        sw.WriteLine(s);
                    }
                    sw.WriteLine("********************************************");
                    sw.WriteLine();
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
            catch
            {
            }
        }
    }
}
