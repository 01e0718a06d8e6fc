/*
 * Wraps a TcpClient bound to a chosen local endpoint and connected on demand to a fixed remote
 * host and port. Once connected, traffic goes through the SocketInfo in Wapper.
 */
using System.Net;
using System.Net.Sockets;

namespace SocketLibrary
{
    /// <summary>
    /// 客户端：绑定本地地址，SocketConnect 连接远程端后由 Wapper 收发数据
    /// </summary>
    public class SocketClient
    {
        private TcpClient fClient;
        private SocketInfo fWapper;
        private string fRemoteIp;
        private int fRemotePort;

        /// <summary>
        /// 绑定指定的本地地址
        /// </summary>
        public SocketClient(string localIp, int localPort, string remoteIp, int remotePort)
            : this(new IPEndPoint(IPAddress.Parse(localIp), localPort), remoteIp, remotePort)
        {
        }

        /// <summary>
        /// 绑定任意本地地址
        /// </summary>
        public SocketClient(int localPort, string remoteIp, int remotePort)
            : this(new IPEndPoint(IPAddress.Any, localPort), remoteIp, remotePort)
        {
        }

        private SocketClient(IPEndPoint localEndPoint, string remoteIp, int remotePort)
        {
            // TcpClient(IPEndPoint) binds immediately, so a local port already in use fails here
            // rather than at connect. Port 0 lets the system choose a port.
            fClient = new TcpClient(localEndPoint);
            fRemoteIp = remoteIp;
            fRemotePort = remotePort;
        }

        public TcpClient Client
        {
            get { return fClient; }
        }

        /// <summary>
        /// 连接成功后的收发对象，未连接时为 null
        /// </summary>
        public SocketInfo Wapper
        {
            get { return fWapper; }
        }

        /// <summary>
        /// 连接远程端
        /// </summary>
        public void SocketConnect()
        {
            fClient.Connect(fRemoteIp, fRemotePort);
            // Connect blocks until connected and throws on failure, so Wapper is assigned only
            // after a successful connection.
            fWapper = new SocketInfo(fClient);
        }
    }
}
