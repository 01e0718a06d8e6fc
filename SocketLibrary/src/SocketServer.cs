/*
 * Listens on every IPv4 interface and accepts TCP clients in an ongoing asynchronous loop.
 * StartListen starts the listener and posts the first accept. Each DoAcceptTcpClientCallback
 * registers the new client in the shared ClientList, raises OnAccept and posts the next accept.
 * ClearSocketList closes every client in that process-wide list.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace SocketLibrary
{
    public class SocketServer
    {
        #region Create Listen

        private int _listenerPort;
        /// <summary>
        /// 监听端口
        /// </summary>
        public int ListenerPort
        {
            get { return _listenerPort; }
            // Changing the port or address after construction does not touch the existing
            // listener; the new values are used only when StartListen rebuilds it after error
            // 10048.
            set { _listenerPort = value; }
        }

        private IPAddress _listenerIPAddress;
        /// <summary>
        /// 被众多IP用户连接
        /// </summary>
        public IPAddress listenerIPAddress
        {
            get { return _listenerIPAddress; }
            set { _listenerIPAddress = value; }
        }

        private TcpListener _listener;

        /// <summary>
        /// 构造函数 
        /// </summary>
        public SocketServer(int listenerPort)
        {
            _listenerPort = listenerPort;
            _listenerIPAddress = new IPAddress(new byte[] { 0, 0, 0, 0 });
            _listener = new TcpListener(_listenerIPAddress, _listenerPort);
        }

        public void StartListen()
        {
            try
            {
                //开始监听， 一旦连接请求，操作系统缓存
                _listener.Start();
                //回调， 执行结束方法
                _listener.BeginAcceptTcpClient(new AsyncCallback(DoAcceptTcpClientCallback), _listener);
            }
            catch (SocketException err)
            {
                // 10048 is the Winsock address-in-use code. The next port is tried recursively
                // until one binds, so ListenerPort holds the port actually used: if 8800 is busy,
                // it becomes 8801. Other socket errors are dropped without logging.
                if (err.ErrorCode == 10048)
                {
                    _listenerPort++;
                    _listener = new TcpListener(_listenerIPAddress, _listenerPort);
                     StartListen();
                }
            }
            catch (Exception err)
            {
                Log log = new Log();
                log.WriteLog(err.Message);
            }
        }

        #endregion

        #region handler  

        private AcceptEventHandler fOnAccept = null;
        public event AcceptEventHandler OnAccept
        {
            add
            {
                fOnAccept += value;
            }
            remove
            {
                fOnAccept -= value;
            }
        }

        /// <summary>
        /// 被委托执行的方法
        /// </summary>
        /// <param name="ar">IAsyncResult,数据载体,可获取多种信息</param>
        public void DoAcceptTcpClientCallback(IAsyncResult ar)
        {
            // Takes the listener from AsyncState, so the loop follows whichever listener
            // StartListen finally bound.
            TcpListener listener = (TcpListener)ar.AsyncState;
            TcpClient client = null;
            try
            {
                //获取客户端,服务器端会启动为此客户端服务的线程
                client = listener.EndAcceptTcpClient(ar);

                //加入到客户端集合
                SocketInfo clientSocket = new SocketInfo(client);
                ClientList.AddClient(clientSocket);

                //激发OnAccept事件  
                if (fOnAccept != null) fOnAccept(clientSocket);
            }
            catch (Exception err)
            {
                // Any failure here, including one thrown by an OnAccept subscriber, closes the new
                // connection and is logged.
                if (client != null) client.Close();

                Log log = new Log();
                log.WriteLog(err.Message);
            }

            // Re-arming has its own try, so one bad client does not stop accepting; once the
            // listener is stopped, BeginAcceptTcpClient throws and the loop ends after logging.
            try
            {
                //异步开始监听，等待新的客户端请求
                listener.BeginAcceptTcpClient(new AsyncCallback(DoAcceptTcpClientCallback), listener);
            }
            catch (Exception err)
            {
                Log log = new Log();
                log.WriteLog(err.Message);
            }
        }
        #endregion

        public void ClearSocketList()
        {
            foreach (SocketInfo info in ClientList.RemoteClients)
            {
                if (info.client != null)
                {
                    if (info.client.Client != null)
                        info.client.Client.Close();
                    info.client.Close();
                }
            }
            // Emptying the static list affects every server in the process, not only this one.
            ClientList.RemoteClients.Clear();

        }
    }
}
