namespace SocketLibrary
{
    /// <summary>
    /// 定制传输端口
    /// </summary>
    public class Port
    {
        /// <summary>
        /// 建立播放器时服务端与客户端通讯端口
        /// </summary>
        /// <returns></returns>
        public static int GetClienServerPort()
        {
            // These port numbers are fixed in code. Every program connecting through them must use
            // the same values, so change both ends together.
            return 10000;
        }
        /// <summary>
        /// 服务器端口
        /// </summary>
        /// <returns></returns>
        public static int GetServerPort()
        {
            return 8800;
        }

        /// <summary>
        /// 客户端端口
        /// </summary>
        /// <returns></returns>
        public static int GetClientPort()
        {
            return 8000;
        }
        /// <summary>
        /// 客户端信息反馈端口
        /// </summary>
        /// <returns></returns>
        public static int GetClientMessagePort()
        {
            return 8080;
        }

    }
}
