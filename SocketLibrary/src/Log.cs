/*
 * Appends each message, prefixed with the local time, as a line to Log\SocketLibrary.txt under the
 * program's base directory; any failure is swallowed.
 */
using System;
using System.IO;
using System.Text;

namespace SocketLibrary
{
    /// <summary>
    /// 通讯日志，写入程序目录下 Log\SocketLibrary.txt；写日志失败不影响通讯
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Static, so every Log instance shares one lock and appends within the process never
        /// interleave.
        /// </summary>
        private static readonly object fLock = new object();

        public void WriteLog(string content)
        {
            try
            {
                lock (fLock)
                {
                    string path = AppDomain.CurrentDomain.BaseDirectory + "Log";
                    // Does nothing when the folder already exists.
                    Directory.CreateDirectory(path);
                    File.AppendAllText(path + "\\SocketLibrary.txt", DateTime.Now.ToString() + ":" + content + "\r\n", Encoding.Default);
                }
            }
            catch
            {
            }
        }
    }
}
