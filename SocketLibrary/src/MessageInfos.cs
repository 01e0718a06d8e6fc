namespace SocketLibrary
{
    /// <summary>
    /// 播放器上报的状态信息
    /// </summary>
    public class MessageInfos
    {
        public string PlayerID = "";
        public string PlayerName = "";
        public string PlayerIP = "";
        public string PlayerPort = "";
        /// <summary>
        /// 当前节目
        /// </summary>
        public string Project = "";
        /// <summary>
        /// 当前场景
        /// </summary>
        public string Scene = "";
        /// <summary>
        /// 插播消息
        /// </summary>
        public string InsertMessage = "";
        public string PlayerStatus = "";
        public string Width = "";
        public string Height = "";
        public string ServerIP = "";
        public string ServerTag = "";
        public string SecurityCode = "";
        /// <summary>
        /// 是否置顶
        /// </summary>
        public string IsTop = "";
        /// <summary>
        /// 是否全屏
        /// </summary>
        public string IsFullScrn = "";
    }
}
