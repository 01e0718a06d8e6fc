/*
 * Appends timestamped text entries to a log file, either the given path or
 * "Log\Log_WeiboCollectHandle.txt" under the application base directory. Each constructor checks
 * the file first. A missing file is created with a header. A file over 100 KB is copied to a
 * numbered backup and recreated. Header creation and every write take one static writer lock, so
 * all Log instances in the process queue on the same lock. Failures are rethrown as a plain
 * Exception whose message starts with a Chinese prefix.
 */
using System;
using System.IO;
using System.Threading;
namespace Elderel.ControllerLibrary.WeiboCollect
{
    public class Log
    {
        /// <summary>
        /// Size limit in KB, compared against the file length divided by 1024.
        /// </summary>
        private int m_maxfilesize;
        /// <summary>
        /// Rotation deletes one backup once more than this many files match the backup pattern.
        /// </summary>
        private int m_maxfilecount;
        private FileInfo m_fileinfo;
        /// <summary>
        /// Static, so separate Log objects writing the same file still exclude each other.
        /// </summary>
        private static readonly System.Threading.ReaderWriterLock m_writelocker = new System.Threading.ReaderWriterLock();

        public Log()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory+"Log\\Log_WeiboCollectHandle.txt";
            //logfile 为日志文件的路径
            m_maxfilecount = 100;
            m_maxfilesize = 100; //100k in size
            try
            {
                m_fileinfo = new FileInfo(path); //获取日志文件的信息
                if (m_fileinfo.Exists) //如果文件存在的话，则分情况
                {
                    // Integer division rounds down. 102,400 bytes gives 100, which is not over the
                    // limit; 103,424 bytes gives 101 and triggers rotation.
                    if ((m_fileinfo.Length / 1024) > m_maxfilesize)
                    {
                        Backup();
                        CreatLog();
                    }
                }
                else
                {
                    CreatLog();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("初始化日志文件发生错误" + ex.ToString());
            }
        }
        public Log(string filepath)
        {
            //logfile 为日志文件的路径
            m_maxfilecount = 100;
            m_maxfilesize = 100; //100k in size
            try
            {
                m_fileinfo = new FileInfo(filepath); //获取日志文件的信息
                if (m_fileinfo.Exists) //如果文件存在的话，则分情况
                {
                    if ((m_fileinfo.Length / 1024) > m_maxfilesize)
                    {
                        Backup();
                        CreatLog();
                    }
                }
                else
                {
                    CreatLog();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("初始化日志文件发生错误" + ex.ToString());
            }
        }
        //复制文件到备份文件，如果备份文件的数目大于 m_MaxFileCount，则删除旧的
        private void Backup()
        {
            //logfile 为要备份的文件
            int i = 0;
            string destpath = "";
            try
            {
                // Files named like the log plus any extension count as backups. Their count
                // becomes the new suffix, so 3 matches produce "<name>.3".
                FileInfo[] destfiles = m_fileinfo.Directory.GetFiles(m_fileinfo.Name + ".*");
                i = destfiles.Length;
                destpath = m_fileinfo.Name + "." + i.ToString();
                if (i > m_maxfilecount) //如果备份文件的数目大于 m_MaxFileCount，则删除旧的
                {
                    // Only one existing match is removed per rotation: the second element of the
                    // returned array.
                    destfiles[1].Delete();
                }
                // The overwrite flag replaces a backup that already has the same suffix.
                m_fileinfo.CopyTo(m_fileinfo.Directory + "//" + destpath, true); //最后复制旧文件到备份文件
                // Truncates the live file and writes a fresh header after the copy.
                CreatLog();
            }
            catch (Exception ex)
            {
                throw new Exception("备份日志文件发生错误" + ex.ToString());
            }
        }
        private void CreatLog()
        {
            TextWriter sw = null;

            try
            {
                // A timeout of -1 waits without limit.
                m_writelocker.AcquireWriterLock(-1);
                if (!m_fileinfo.Directory.Exists)
                {
                    m_fileinfo.Directory.Create();
                }
                // CreateText creates the file or truncates an existing one.
                sw = TextWriter.Synchronized(m_fileinfo.CreateText());
                sw.WriteLine("#------------------------------------------------------");
                sw.WriteLine("#     DEMO SYSTEM LOG                                  ");
                sw.WriteLine("#                                                      ");
                sw.WriteLine("#     Create by System at " + DateTime.Now.ToString() + "   ");
                sw.WriteLine("#                                                      ");
                sw.WriteLine("#------------------------------------------------------");
                sw.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("创建系统日志文件出错!" + ex.ToString());
            }
            finally
            {
                // Released in finally, so a failed write does not leave the lock held for later
                // callers.
                m_writelocker.ReleaseWriterLock();
                if (sw != null) sw.Close();
            }
        }
        public void WriteLog(string content)
        {
            TextWriter sw = null;
            try
            {
                m_writelocker.AcquireWriterLock(-1);
                // AppendText opens the file for appending and creates it if it is missing.
                sw = TextWriter.Synchronized(m_fileinfo.AppendText());
                // Each entry is a blank line, then "timestamp:content".
                sw.Write("\r\n" + DateTime.Now.ToString() + ":" + content + "\r\n");
                sw.Close();
            }
            catch (Exception ex)
            {
                // Only the inner message is kept here, while the other wrappers keep the full
                // ToString text.
                throw new Exception("记录日志发生错误" + ex.Message);
            }
            finally
            {
                if (sw != null) sw.Close();
                m_writelocker.ReleaseWriterLock();
            }
        }
    }
}
