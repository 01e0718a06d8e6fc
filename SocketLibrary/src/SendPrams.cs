/*
 * Read-only bundle of the arguments for one asynchronous file send: the files, the mark ID and
 * AsName, all fixed at construction.
 */
using System.Collections.Generic;

namespace SocketLibrary
{
    /// <summary>
    /// 异步发送文件的参数
    /// </summary>
    public class SendPrams
    {
        private readonly Dictionary<string, string> fFilesInfo;
        private readonly string fMarkID;
        private readonly string fAsName;

        public SendPrams(Dictionary<string, string> FilesInfo, string MarkID, string AsName)
        {
            // The dictionary is stored by reference, so later changes the caller makes to it are
            // seen through FilesInfo.
            fFilesInfo = FilesInfo;
            fMarkID = MarkID;
            fAsName = AsName;
        }

        /// <summary>
        /// 文件路径 - 起始位置
        /// </summary>
        public Dictionary<string, string> FilesInfo
        {
            get { return fFilesInfo; }
        }

        public string MarkID
        {
            get { return fMarkID; }
        }

        public string AsName
        {
            get { return fAsName; }
        }
    }
}
