/*
 * Keeps an XMPP connection to a server on the local machine and forwards task IDs to it as chat
 * messages. Instance lazily creates the shared client, and its constructor wires the sendTaskID
 * event to Send and then opens the connection. A caller can therefore send an ID with
 * Instance().SendTask(id).
 */
using agsXMPP;
using agsXMPP.protocol.client;

namespace Elderel.Core.Command
{
    public class xmppClient
    {
        #region 事件
        public delegate void SendTaskIDHandler(string taskID);
        public event SendTaskIDHandler sendTaskID;
        #endregion

        /// <summary>
        /// Shared instance returned by Instance; the public constructor can still build separate
        /// clients, each with its own connection.
        /// </summary>
        private static xmppClient _xmppClient = null;
        private static string _serverIP = "127.0.0.1";
        private static int _serverPort = 5222;
        private static agsXMPP.Jid to = null; //接收信息的Jid

        public static xmppClient Instance()
        {
            if (_xmppClient == null)
                _xmppClient = new xmppClient();

            return _xmppClient;
        }

        /// <summary>
        /// 服务器连接
        /// </summary>
        public agsXMPP.XmppClientConnection ServerConnection
        {
            // Created on first access, so Start, Close and Send on one client all act on the same
            // connection object.
            get { if (serverConnection == null) { serverConnection = new XmppClientConnection(); } return serverConnection; }
        } private XmppClientConnection serverConnection;

        /// <summary>
        /// 接收信息的Jid服务器
        /// </summary>
        public static agsXMPP.Jid To
        {
            // Built on first access from the server address, with XMPPServer as both user and
            // resource.
            get { if (to == null) { to = new Jid("XMPPServer", xmppClient._serverIP, "XMPPServer"); } return to; }
        }

        #region 构造器
        public xmppClient()
        {
            // A task ID raised by SendTask goes to the XMPP server as a chat message.
            sendTaskID += Send;
            Start();
        }
        #endregion

        #region 服务器连接相关方法
        public void Start()
        {
            // Opens only when the state is not Connected, so repeated Start calls do not reopen a
            // live connection.
            if (ServerConnection.XmppConnectionState != XmppConnectionState.Connected)
            {
                ServerConnection.Server = xmppClient._serverIP;
                ServerConnection.Port = xmppClient._serverPort; ;
                ServerConnection.Open("online", "online");
            }
        }

        public void Close()
        {
            if (ServerConnection.XmppConnectionState == XmppConnectionState.Connected)
            {
                ServerConnection.Close();
            }
        }

        public void Send(string message)
        {
            Message msg = new Message(xmppClient.To, MessageType.chat, message);
            msg.From = this.ServerConnection.MyJID;
            ServerConnection.Send(msg);
        }
        #endregion

        #region  事件触发相关方法
        /// <summary>
        /// Raises sendTaskID with the ID. The handler added in the constructor sends it through
        /// Send, and any handlers added by callers run as well.
        /// </summary>
        public void SendTask(string taskID)
        {
            if (this.sendTaskID != null)
            {
                sendTaskID(taskID);
            }
        }
        #endregion

    }
}
