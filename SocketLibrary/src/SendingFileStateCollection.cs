/*
 * Process-wide registry, reached through Instance, of per-file send progress. Entries are keyed by
 * file name plus mark ID. TickState inserts or updates one entry, and the two RemoveFile overloads
 * drop either one file or every file of a mark ID. Each operation locks the list, so sending
 * threads can update it concurrently.
 */
using System.Collections.Generic;

namespace SocketLibrary
{
    /// <summary>
    /// 正在发送的文件及其发送进度(发送线程\IP\发送数量)
    /// </summary>
    public class SendingFileStateCollection
    {
        private class SendingFileState
        {
            public string FileName;
            public string IP;
            public string MarkID;
            public string AsName;
            public long SendedSize;
            public long FileSize;
        }

        private static readonly SendingFileStateCollection fInstance = new SendingFileStateCollection();
        private readonly List<SendingFileState> fStates = new List<SendingFileState>();

        public static SendingFileStateCollection Instance
        {
            get { return fInstance; }
        }

        /// <summary>
        /// 记录文件的发送进度
        /// </summary>
        public void TickState(string FileName, string IP, string MarkID, string AsName, long SendedSize, long FileSize)
        {
            lock (fStates)
            {
                // Matching is ordinal and case-sensitive. A second tick for the same pair
                // overwrites IP, AsName and both sizes rather than adding an entry.
                SendingFileState state = fStates.Find(s => s.FileName == FileName && s.MarkID == MarkID);
                if (state == null)
                {
                    state = new SendingFileState { FileName = FileName, MarkID = MarkID };
                    fStates.Add(state);
                }
                state.IP = IP;
                state.AsName = AsName;
                state.SendedSize = SendedSize;
                state.FileSize = FileSize;
            }
        }

        /// <summary>
        /// 清除一个文件的发送信息
        /// </summary>
        public void RemoveFile(string FileName, string MarkID)
        {
            lock (fStates)
            {
                fStates.RemoveAll(s => s.FileName == FileName && s.MarkID == MarkID);
            }
        }

        /// <summary>
        /// 清除一次发送(标识号)的所有文件信息
        /// </summary>
        public void RemoveFile(string MarkID)
        {
            lock (fStates)
            {
                // Removing a mark ID that has no entries changes nothing.
                fStates.RemoveAll(s => s.MarkID == MarkID);
            }
        }
    }
}
