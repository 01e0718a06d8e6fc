/*
 * Immutable transfer header whose eight string fields are set once by the constructor. ToString
 * writes it out as a single XML element, and ProtocolHelper.GetProtocol parses that text back into
 * a Protocol.
 */
using System;

namespace SocketLibrary
{
    /// <summary>
    /// 传输文件的结构对象
    /// 发送文件格式 "类型 长度 文件名 标识号"
    /// 发送字符串格式 "类型 长度"
    /// </summary>
    public struct Protocol
    {
        private readonly string fSendType;
        /// <summary>
        /// All values, lengths and counts included, are kept as text; nothing here checks that they
        /// are numeric.
        /// </summary>
        private readonly string fFileLength;
        private readonly string fFileName;
        private readonly string fFileStartIndex;
        private readonly string fMarkID;
        private readonly string fAsName;
        private readonly string fFileCount;
        private readonly string fCurrentNum;

        /// <summary>
        /// The parameter order matches the attribute order used both in ToString and in
        /// ProtocolHelper.GetProtocol, so a new field must be added in all three places in the same
        /// position.
        /// </summary>
        public Protocol(string SendType, string FileLength, string FileName, string FileStartIndex, string MarkID, string AsName,string FileCount,string CurrentNum)
        {
            fSendType = SendType;
            fFileLength = FileLength;
            fFileName = FileName;
            fFileStartIndex = FileStartIndex;
            fMarkID = MarkID;
            fAsName = AsName;
            fFileCount = FileCount;
            fCurrentNum = CurrentNum;
        }

        public string MarkID
        {
            get { return fMarkID; }
        }

        public string SendType
        {
            get
            {
                return fSendType;
            }
        }

        public string FileLength
        {
            get
            {
                return fFileLength;
            }
        }

        public string FileName
        {
            get
            {
                return fFileName;
            }
        }

        public string FileStartIndex
        {
            get
            {
                return fFileStartIndex;
            }
        }



        public string AsName
        {
            get
            {
                return fAsName;
            }
        }

        public string FileCount
        {
            get
            {
                return fFileCount;
            }
        }

        public string CurrentNum
        {
            get
            {
                return fCurrentNum;
            }
        }

        public override string ToString()
        {
            // FileLength is written as the SendLength attribute. Only FileName and AsName are
            // XML-escaped: a name "a&b.txt" becomes FileName="a&amp;b.txt". The other fields are
            // inserted as given.
            return String.Format("<protocol><Data SendType=\"{0}\" SendLength=\"{1}\" FileName=\"{2}\" FileStartIndex=\"{3}\" MarkID=\"{4}\" AsName=\"{5}\" FileCount=\"{6}\" CurrentNum=\"{7}\" /></protocol>",
                fSendType, fFileLength, System.Security.SecurityElement.Escape(fFileName), fFileStartIndex, fMarkID, System.Security.SecurityElement.Escape(fAsName), fFileCount, fCurrentNum);
        }
    }
}
